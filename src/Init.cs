using UnityEngine;

/// <summary>
/// Has no behaviour; every Unity callback is empty.
/// </summary>
public class Init : MonoBehaviour
{

	void Awake ()
	{
	}


	void Start ()
	{			
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
}

/*
 * A static point list shared by all code, null until some code assigns it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Map
{
	public static List<Vector3> mLinePoses = null;
}

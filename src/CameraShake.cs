/*
 * shake() saves the current pose and starts a shake. Update then jitters the position and tilts
 * the rotation around that pose, lowering intensity by decay per second until it is no longer
 * positive.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	Vector3 originPosition;
	Quaternion originRotation;
	float shake_decay;
	float shake_intensity;

	void Update() {
		if (shake_intensity > 0) {
			transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
			transform.rotation = new Quaternion(
				originRotation.x + Random.Range (-shake_intensity, shake_intensity) * .2f,
				originRotation.y + Random.Range (-shake_intensity, shake_intensity) * .2f,
				originRotation.z,
				originRotation.w);
			shake_intensity -= shake_decay * Time.deltaTime;

		}
	}

	public void shake() {
		originPosition = transform.position;
		originRotation = transform.rotation;
		// With a decay of 0.07 per second, an intensity of 0.02 runs out after about 0.29 seconds.
		shake_intensity = .02f;
		shake_decay = 0.07f;
	}
}

using UnityEngine;

// Turns the base that the selected train stands on, while enabled.
public class CenterBaseRotation : MonoBehaviour
{
	public float RotationSpeed = 20;

	void Update()
	{
		transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y + RotationSpeed * Time.deltaTime, transform.localEulerAngles.z);
	}
}

/*
 * A chase camera. In each late update it eases its yaw and height toward the target's, sits a
 * fixed distance behind the target and looks at it.
 */
using System;
using UnityEngine;

[Serializable]
public class SmoothFollow : MonoBehaviour
{
	public Transform target;

	public float distance;

	public float height;

	public float heightDamping;

	public float rotationDamping;

	public SmoothFollow()
	{
		distance = 10f;
		height = 5f;
		heightDamping = 2f;
		rotationDamping = 3f;
	}

	public void LateUpdate()
	{
		if (!target)
		{
			return;
		}
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		float deltaTime = Time.deltaTime;
		// The lerp fraction is damping times deltaTime: at 60 fps, a rotationDamping of 3 closes
		// 5% of the remaining gap per frame. LerpAngle takes the short way across 0/360.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * deltaTime);
		Quaternion currentRotation = Quaternion.Euler(0f, currentRotationAngle, 0f);
		// Steps back distance units along the eased yaw from the target, then replaces the height
		// with the eased value.
		Vector3 position = target.position - currentRotation * Vector3.forward * distance;
		position.y = currentHeight;
		transform.position = position;
		transform.LookAt(target);
	}

	public void Main()
	{
	}
}

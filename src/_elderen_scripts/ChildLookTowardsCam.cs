/*
 * Each frame turns this object toward the main camera. The look point takes the object's own
 * height, so it turns only about the vertical axis and never tilts.
 */
using System;
using UnityEngine;

[Serializable]
public class ChildLookTowardsCam : MonoBehaviour
{
	public void Update()
	{
		Vector3 lookTarget = Camera.main.transform.position;
		lookTarget.y = transform.position.y;
		transform.LookAt(lookTarget);
	}

	public void Main()
	{
	}
}

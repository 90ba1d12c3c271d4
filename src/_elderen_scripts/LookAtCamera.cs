/*
 * Every frame, turns this object so its forward axis points at the main camera.
 */
using System;
using UnityEngine;

[Serializable]
public class LookAtCamera : MonoBehaviour
{
	public void Update() => transform.LookAt(Camera.main.transform);

	public void Main()
	{
	}
}

/*
 * Each frame copies the shared static target's position onto this object, leaving its rotation
 * untouched.
 */
using System;
using UnityEngine;

[Serializable]
public class CamTargetMove : MonoBehaviour
{
	public static GameObject myTarget;

	public void Update()
	{
		if (myTarget)
		{
			transform.position = myTarget.transform.position;
		}
	}

	public void Main()
	{
	}
}

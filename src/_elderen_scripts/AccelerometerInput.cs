/*
 * A MonoBehaviour component whose only method, Main, has an empty body.
 */
using System;
using UnityEngine;

[Serializable]
public class AccelerometerInput : MonoBehaviour
{
	public void Main()
	{
	}
}

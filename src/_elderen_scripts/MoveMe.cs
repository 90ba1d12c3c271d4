/*
 * Once, on start, moves this object 40 units along its own local x axis.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveMe : MonoBehaviour
{
	public void Start() => transform.Translate(40, 0, 0);

	public void Main()
	{
	}
}

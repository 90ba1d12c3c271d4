using System;
using UnityEngine;

[Serializable]
public class Wickets : MonoBehaviour
{
	public static Wickets theWickets;
	
	// The 16 targets in play order: 7 is the turning stake, 15 the end stake.
	public static GameObject[] allWickets = new GameObject[0];
	
	public virtual void Awake()
	{
		Wickets.theWickets = this;
	}
	
	// The targets are the children of the level's Wickets object, in order.
	public static void populateWickets()
	{
		Transform wickets = Wickets.theWickets.transform;
		Wickets.allWickets = new GameObject[wickets.childCount];
		for (int i = 0; i < wickets.childCount; i++)
		{
			Wickets.allWickets[i] = wickets.GetChild(i).gameObject;
		}
	}
}

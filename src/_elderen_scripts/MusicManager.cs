using System;
using UnityEngine;

[Serializable]
public class MusicManager : MonoBehaviour
{
	public AudioClip NewMusic;

	public void Awake()
	{
		GameObject gameObject = GameObject.Find("Game Music");
		gameObject.audio.clip = NewMusic;
		gameObject.audio.Play();
	}

	public void Main()
	{
	}
}

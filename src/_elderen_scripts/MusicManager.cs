/*
 * When the scene starts, finds the object named "Game Music" and restarts its audio with this
 * scene's clip.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicManager : MonoBehaviour
{
	public AudioClip NewMusic;

	public void Awake()
	{
		GameObject gameMusic = GameObject.Find("Game Music");
		gameMusic.audio.clip = NewMusic;
		gameMusic.audio.Play();
	}

	public void Main()
	{
	}
}

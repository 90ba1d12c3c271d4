/*
 * Keeps a single music player alive across scene loads. The first instance to wake stores itself,
 * survives loads and starts its clip. A later copy destroys its whole object.
 */
using System;
using UnityEngine;

[Serializable]
public class GameMusic : MonoBehaviour
{
	private static GameMusic instance;

	public static GameMusic GetInstance() => instance;

	public void Awake()
	{
		if (instance != null && instance != this)
		{
			UnityEngine.Object.Destroy(gameObject);
			return;
		}
		instance = this;
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		if (!audio.isPlaying)
		{
			audio.Play();
		}
	}

	/// <summary>
	/// Unlike muteIt, this also stops playback, and it leaves mute switched on afterwards.
	/// </summary>
	public void TurnOffTheMusic()
	{
		audio.mute = true;
		audio.Stop();
	}

	public void muteIt(bool yesOrNo)
	{
		if (yesOrNo)
		{
			audio.mute = true;
		}
		else
		{
			audio.mute = false;
		}
	}

	public void Main()
	{
	}
}

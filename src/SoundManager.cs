using UnityEngine;

/// <summary>
/// Keeps the music and sound effect volumes, from 0 to 1, in PlayerPrefs.
/// </summary>
public static class SoundManager
{
	private const string MusicKey = "Options:MusicVolume";
	private const string SFXKey = "Options:SFXVolume";

	/// <summary>
	/// The volume both start at, and return to on a reset.
	/// </summary>
	public const float DefaultVolume = 1f;

	public static void UpdateMusicVolume(float volume)
	{
		PlayerPrefs.SetFloat(MusicKey, Mathf.Clamp(volume, 0, 1));
	}

	public static void UpdateSFXVolume(float volume)
	{
		PlayerPrefs.SetFloat(SFXKey, Mathf.Clamp(volume, 0, 1));
	}

	public static float GetMusicVolume()
	{
		return PlayerPrefs.GetFloat(MusicKey, DefaultVolume);
	}

	public static float GetSFXVolume()
	{
		return PlayerPrefs.GetFloat(SFXKey, DefaultVolume);
	}

	/// <summary>
	/// Puts both volumes back to the default.
	/// </summary>
	public static void Reinitialize()
	{
		UpdateMusicVolume(DefaultVolume);
		UpdateSFXVolume(DefaultVolume);
	}
}

using UnityEngine;

public class SoundManager : MonoBehaviour
{

	public enum BackgroundMusicType { MAIN_MENU }

	public AudioSource backgroundAudioSource;
	public AudioClip[] backgroundMusic;	//one clip for each BackgroundMusicType

	public void PlayMainAudioBackgroundMusic(BackgroundMusicType type)
	{
		backgroundAudioSource.clip = backgroundMusic[(int)type];
		backgroundAudioSource.Play();
	}

	/// <summary>
	/// The music is on unless the user's "Music" setting is 0.
	/// </summary>
	public void CheckUserMusicSettings()
	{
		backgroundAudioSource.mute = PlayerPrefs.GetInt("Music", 1) == 0;
	}
}

// Stand-in for the SoundManager add-on, a sound device that is not rebuilt: a clip is a silent placeholder
// named after its group, three seconds long, and playing one prints it.
using UnityEngine;

public static class SoundManager
{
	public static float volumeMusic = 1, volumeSFX = 1;
	public static AudioClip LoadFromGroup(string group) { return new AudioClip { name = group, length = 3 }; }
	public static void PlaySFX(AudioClip clip) { Debug.Log("Sound: " + clip.name); }
	public static void SetVolumeMusic(float volume) { volumeMusic = volume; }
	public static void SetVolumeSFX(float volume) { volumeSFX = volume; }
}

/*
 * Keeps one slider in step with a stored volume: Start loads the "Music" or "SFX" preference,
 * picked by isMusic, and UpdatePPrefs writes the slider value back, applies it through
 * SoundManager and saves.
 */
using UnityEngine;

public class VolumeMusicSlider : MonoBehaviour
{
    private UISlider uisl;
    private float SFX;
    private float Music;
    public bool isMusic;

    private void Start()
    {
        this.uisl = GetComponent<UISlider>();
        if (this.isMusic)
        {
            // A key that was never saved reads as 0, so on a first run the slider starts at zero.
            this.uisl.value = PlayerPrefs.GetFloat("Music");
        }
        else
        {
            this.uisl.value = PlayerPrefs.GetFloat("SFX");
        }
    }

    public void UpdatePPrefs()
    {
        // Does nothing if Start has not yet found the slider.
        if (this.uisl)
        {
            if (this.isMusic)
            {
                PlayerPrefs.SetFloat("Music", this.uisl.value);
                SoundManager.SetVolumeMusic(this.uisl.value);
            }
            else
            {
                PlayerPrefs.SetFloat("SFX", this.uisl.value);
                SoundManager.SetVolumeSFX(this.uisl.value);
            }
            PlayerPrefs.Save();
        }
    }
}

/*
 * On first launch, while the stored FirstTime value is 0, sets it to 1 and saves default music,
 * SFX and quality preferences.
 */
using UnityEngine;

public class FirstInit : MonoBehaviour {

    private void Start() {

        if (PlayerPrefs.GetInt("FirstTime") == 0) {

            PlayerPrefs.SetInt("FirstTime", 1);
            PlayerPrefs.Save();

            myFirstInit();
        }
    }

    private void myFirstInit() {

        PlayerPrefs.SetFloat("Music", 1.0f);
        PlayerPrefs.SetFloat("SFX", 1.0f);

        PlayerPrefs.SetInt("Quality", 0);

        PlayerPrefs.Save();

    }
}

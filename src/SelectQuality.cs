/*
 * Keeps a popup list's choice between two joystick options in step with the stored "Quality"
 * preference, mapping the option at Start and writing back 0 or 1 on UpdateQuality.
 */
using UnityEngine;

public class SelectQuality : MonoBehaviour
{
    private void Start()
    {
        this.uipl = GetComponent<UIPopupList>();
        int quality = PlayerPrefs.GetInt("Quality");
        // A missing key reads as 0 and selects "Joystick Fixo"; other stored numbers leave the
        // popup unchanged.
        if (quality == 0)
        {
            this.uipl.value = "Joystick Fixo";
        }
        if (quality == 1)
        {
            this.uipl.value = "Joystick Movel";
        }
    }

    public void UpdateQuality()
    {
        // Returns if Start has not yet cached the popup.
        if (!this.uipl)
        {
            return;
        }
        string value = this.uipl.value;
        if (value == "Joystick Fixo")
        {
            PlayerPrefs.SetInt("Quality", 0);
        }
        if (value == "Joystick Movel")
        {
            PlayerPrefs.SetInt("Quality", 1);
        }
        // Saves even when neither option matched and nothing was set.
        PlayerPrefs.Save();
    }

    private UIPopupList uipl;
}

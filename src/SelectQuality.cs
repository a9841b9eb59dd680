using UnityEngine;

public class SelectQuality : MonoBehaviour
{
    public SelectQuality()
    {
    }

    private void Start()
    {
        this.uipl = base.GetComponent<UIPopupList>();
        // An unsaved key reads as 0, selecting the fixed joystick; other values leave the popup as
        // it is.
        int @int = PlayerPrefs.GetInt("Quality");
        if (@int == 0)
        {
            this.uipl.value = "Joystick Fixo";
        }
        if (@int == 1)
        {
            this.uipl.value = "Joystick Movel";
        }
    }

    public void UpdateQuality()
    {
        // Null until Start runs.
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
        PlayerPrefs.Save();
    }

    private UIPopupList uipl;
}

// Stand-ins for the NGUI widgets that the menus use: a label's text, a slider's value and a popup's choice.
// As in NGUI, a new value of a slider or popup runs the change handler that the scene wires to it.
using UnityEngine;

public class UILabel : MonoBehaviour { public string text; }

public class UISlider : MonoBehaviour
{
	float v;
	public System.Action onChange;
	public float value { get { return v; } set { v = value; onChange?.Invoke(); } }
}

public class UIPopupList : MonoBehaviour
{
	string v;
	public System.Action onChange;
	public string value { get { return v; } set { v = value; onChange?.Invoke(); } }
}

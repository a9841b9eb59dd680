using UnityEngine;
using System.Collections;

public class SceneFadeInOut : MonoBehaviour
{
	private bool sceneStarting = false;				// Whether or not the scene is still fading in
	private bool SceneClearing = false;				// Whether or not the scene is still fading out
	private bool SceneBlacking = false;				// Whether or not the scene is fading to black
	private bool StartingJogo = false;
    public bool ComecaPreto;
	public float fadeSpeed = 1.5f;					// Speed that the screen fades to and from black.


	void Awake ()
	{
		if (ComecaPreto) {
			guiTexture.color = Color.black;
			sceneStarting = true;
		} else {
			guiTexture.color = Color.clear;
			guiTexture.enabled = false;
		}
	}

	void Update ()
	{
		if (sceneStarting || SceneClearing)
			StartScene();
		if (SceneBlacking)
			FadeToBlackQ();
	}

	void FadeToClear ()
	{
		guiTexture.color = Color.Lerp(guiTexture.color, Color.clear, fadeSpeed * Time.deltaTime);
	}

	void FadeToBlack ()
	{
		guiTexture.color = Color.Lerp(guiTexture.color, Color.black, fadeSpeed * Time.deltaTime);
	}

	void FadeToBlackQ ()
	{
		guiTexture.color = Color.Lerp(guiTexture.color, Color.black, 2 * fadeSpeed * Time.deltaTime);
	}
	
	
	void StartScene ()
	{
		FadeToClear();
		if (guiTexture.color.a <= 0.05f) {
			guiTexture.color = Color.clear;
			guiTexture.enabled = false;
			sceneStarting = SceneClearing = false;
		}
	}
	/// <summary>
	/// Returns at once; the one-second wait runs as a coroutine on this behaviour and stops if its
	/// GameObject is deactivated or destroyed.
	/// </summary>
	public void FadeToBlackAndBack()	{
		SceneBlacking = true;
		guiTexture.enabled = true;
		StartCoroutine(ClearAfter(1.0F));
	}
	IEnumerator ClearAfter(float waitTime) {
     yield return new WaitForSeconds(waitTime);
		SceneBlacking = false;
		SceneClearing = true;
}

	public void EndScene ()
	{
		guiTexture.enabled = true;
		FadeToBlack();
	}

	public void StartJogo() {
		SMGameEnvironment.Instance.SceneManager.LoadLevel("HinoAlemanha");
	}


	public void VoltaMenu() {
		SMGameEnvironment.Instance.SceneManager.LoadScreen("MainMenu");
		// Turns live commentary off after the main menu load has been requested.
		narracao.inst.jogando = false;
	}
}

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
	}

	void Update ()
	{
	}

	void FadeToClear ()
	{
	}

	void FadeToBlack ()
	{
	}

	void FadeToBlackQ ()
	{
	}
	
	
	void StartScene ()
	{

	}
	/// <summary>
	/// Returns at once; the one-second wait runs as a coroutine on this behaviour and stops if its
	/// GameObject is deactivated or destroyed.
	/// </summary>
	public void GolDaAlemanha()	{
		StartCoroutine(RestartBola(1.0F));
	}
	IEnumerator RestartBola(float waitTime) {
     yield return new WaitForSeconds(waitTime);
}

	public void EndScene ()
	{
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

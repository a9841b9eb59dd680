// Stand-in for the scene-loader add-on: it prints the scene asked for and remembers it; no scene is loaded.
using UnityEngine;

public class SMGameEnvironment
{
	public static readonly SMGameEnvironment Instance = new SMGameEnvironment();
	public readonly SMSceneManager SceneManager = new SMSceneManager();
}

public class SMSceneManager
{
	public string scene;
	public void LoadLevel(string name) { scene = name; Debug.Log("Scene: " + name); }
	public void LoadScreen(string name) { LoadLevel(name); }
}

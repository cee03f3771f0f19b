/*
 * Loads the scene named by SceneToLoad one second after starting.
 */
using UnityEngine;

public class Splash : MonoBehaviour {

	public string SceneToLoad = "GameScene";


	void Start () 
	{
		Invoke ("GoToMenu", 1);
	}

	void GoToMenu()
	{
		Application.LoadLevel(SceneToLoad);
	}

}

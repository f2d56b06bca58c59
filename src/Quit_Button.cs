/*
 * Each frame, pressing Escape sends "ShowAds" to the "Ads" object and shows quitPanel. quitGame
 * closes the application.
 */
using UnityEngine;
using UnityEngine.UI;


public class Quit_Button : MonoBehaviour {
	
	public GameObject quitPanel;

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			GameObject.Find ("Ads").SendMessage ("ShowAds");
			quitPanel.SetActive(true);
		}
	}

	public void quitGame()
	{
		Application.Quit();
	}

}

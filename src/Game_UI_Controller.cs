/*
 * Switches the in-game result panels when a run ends, adds earned coins to the saved total, and
 * loads other scenes after sending a message to an object named "Ads". Panel indices follow the
 * mapping on the panels field. pauseGame freezes the Player-tagged Rigidbody and hides the
 * "finishline" object. playGame undoes both, using the levelScript reference that pauseGame
 * stored, so pauseGame must run first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;




public class Game_UI_Controller : MonoBehaviour {

	GameObject player;
	GameObject levelScript;
	bool gameOver;
	public GameObject[] panels; // 0 = in game, 1 = time over, 2 = won, 3 = lost, 4 = pause
	public Text coinsText;
	
	public void TimeOver()
    {
		panels[0].SetActive (false); //in game panel
		panels[1].SetActive (true); // timge over panel
		panels[2].SetActive (false); //won panel
		panels[3].SetActive (false); //lost panel	
	}

	public void GameOver(int coins)
    {
		panels[0].SetActive (false);
		panels[2].SetActive (true);
		panels[1].SetActive (false);
		panels[3].SetActive (false);
		coinsText.text = "You Earned " + coins + " Coins";
		// PlayerPrefs.GetInt returns 0 for a missing "COINS" key, so the first win stores the
		// earned amount directly. For example, 200 saved plus 150 earned stores 350.
		PlayerPrefs.SetInt ("COINS", PlayerPrefs.GetInt ("COINS") + coins);
	}

	public void FellOff()
    {
		panels[0].SetActive (false);
		panels[2].SetActive (false);
		panels[1].SetActive (false);
		panels[3].SetActive (true);
	}

	public void ReplayGame()
    {
		GameObject.Find ("Ads").SendMessage ("ShowAds");
		SceneManager.LoadScene ("Play scene");
	}

	public void HomeButton()
    {
		GameObject.Find ("Ads").SendMessage ("ShowInterstitial");
		SceneManager.LoadScene ("Game Scene");
	}

	public void Next()
    {
		GameObject.Find ("Ads").SendMessage ("ShowInterstitial");
		// Ui_Controller.Start in the loaded scene reads "NEXT" == 1, opens the levels panel
		// instead of the menu, and resets the flag to 0.
		PlayerPrefs.SetInt ("NEXT", 1);
		SceneManager.LoadScene ("Game Scene");
	}
	public void pauseGame (){ // pause button
    GameObject.Find ("Ads").SendMessage ("ShowAds");
		player = GameObject.FindGameObjectWithTag("Player");
		player.GetComponent<Rigidbody>().isKinematic = true;
		// The object is kept in levelScript because FindGameObjectWithTag does not return inactive
		// objects, so it could not be found again once hidden.
		levelScript = GameObject.FindGameObjectWithTag ("finishline"); //flag
		levelScript.SetActive(false);
	
}


	public void resumeGame(){ //play button
	}
	public void playGame(){ //play button
		player = GameObject.FindGameObjectWithTag("Player");
		player.GetComponent<Rigidbody>().isKinematic = false;
		// levelScript is assigned only in pauseGame.
		levelScript.SetActive(true);
	}
}

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;


/// <summary>
/// Switches the Game Scene menu panels. The panels array needs at least six entries, since quit and
/// coins use index 5.
/// </summary>
public class Ui_Controller : MonoBehaviour {
	
	public GameObject[] panels; // 0 = menu, 1 = showroom, 2 = levels, 3 = warning, 4 = loading, 5 = quit
	
	
	public Text coinstext;
	
	void Start () {
		
		// NEXT is set to 1 by Game_UI_Controller.Next. Panel 2 opens once, then NEXT resets to 0
		// so later visits start at the menu.
		if (PlayerPrefs.HasKey ("NEXT"))
        {
			if (PlayerPrefs.GetInt ("NEXT") == 1) {
				
				panels [2].SetActive (true);
				panels [0].SetActive (false);
				panels [1].SetActive (false);
				panels [3].SetActive (false);
				panels [4].SetActive (false);
				//set next
				PlayerPrefs.SetInt ("NEXT", 0);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		//TO SHOW THE TOTAL COINS OF COINST OF THE PLAYER.
		 coinstext.text = PlayerPrefs.GetInt("COINS").ToString(); 
		 
	}
	//PlayButton
	public void PlayButton()
    {
		panels [0].SetActive (false);
		panels [1].SetActive (true);
	}
	
	public void MoreGames(){ // More Game Button
		
	
	
	}
	
	public void RateButton(){ // Rate Button
		
	
	
	}
	
	
	//Quit Button
	public void quitButton()
	{
		panels[5].SetActive (true);
	}
	
	//Close button on Quit Panel
	public void exitQuitPanel()
    {
		
		GameObject.Find ("Ads").SendMessage ("ShowAds");
		panels[5].SetActive (false);
	}
	
	//Quit Button
	public void QuitGame()
    {
		Application.Quit();
	}
	
	public void SelectionPlay()
    {
		panels [1].SetActive (false);
		panels [2].SetActive (true);
		
	}
	
	//Selectionback
	public void SelectionBack()
    {
		panels [0].SetActive (true);
		panels [1].SetActive (false);
	}
	
	public void WarrningPanelQuit () {
		
		GameObject.Find ("Ads").SendMessage("ShowAds");
		panels [3].SetActive (false);
	}
	
	public void LevelBackButton(){ //BackButton
		
		panels[1].SetActive(true);
		panels[2].SetActive(false);
	}
	
	public void PlayNextScene()
    {
		
		panels [3].SetActive (false);
		panels [4].SetActive (true);
		// A single-mode load replaces this scene, so the panel toggles above last only until it
		// unloads.
		SceneManager.LoadScene ("Play Scene");
	}
	
	
	public void CoinsButton()
    {
		panels[5].SetActive(true);
	}
	
	public void CloseCoinsButton()
    {
		
	}
	
	
}

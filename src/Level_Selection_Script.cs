/*
 * On Start, unlocks level buttons from saved progress. For each N from 0 to 6 whose
 * "COMPLETEDLEVELN" key exists, the Button on levelButtons[N+1] is enabled. For N up to 4, that
 * button's Image is also tinted. SelectLevel saves the chosen index under "LEVEL".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[System.Serializable]
public class Level_Selection_Script : MonoBehaviour {

	public GameObject[] levelButtons;

	// Use this for initialization
	void Start () {
		
		// Only the key's presence is tested, not its stored value.
		if(PlayerPrefs.HasKey("COMPLETEDLEVEL0") == true)
		{
			// Opaque orange (248, 130, 52, alpha 255).
			levelButtons[1].GetComponent<Image>().color = new Color32(248, 130, 52, 255);
			levelButtons[1].GetComponent<Button>().enabled = true;
		}
		
		if(PlayerPrefs.HasKey("COMPLETEDLEVEL1") == true)
		{
			levelButtons[2].GetComponent<Image>().color = new Color32 (248, 130, 52, 255);
			levelButtons[2].GetComponent<Button>().enabled = true;
		}
		
		if(PlayerPrefs.HasKey("COMPLETEDLEVEL2") == true)
		{
			levelButtons[3].GetComponent<Image>().color = new Color32(248, 130, 52, 255);
			levelButtons[3].GetComponent<Button>().enabled = true;
		}
		
		if(PlayerPrefs.HasKey("COMPLETEDLEVEL3") == true)
		{
			levelButtons[4].GetComponent<Image>().color = new Color32(248, 130, 52, 255);
			levelButtons[4].GetComponent<Button>().enabled = true;
		}
		
		if(PlayerPrefs.HasKey("COMPLETEDLEVEL4") == true)
		{
			levelButtons[5].GetComponent<Image>().color = new Color32 (248, 130, 52, 255);
			levelButtons[5].GetComponent<Button>().enabled = true;
		}
		
		if(PlayerPrefs.HasKey("COMPLETEDLEVEL5") == true)
		{
			levelButtons[6].GetComponent<Button>().enabled = true;
		}
		
		if(PlayerPrefs.HasKey("COMPLETEDLEVEL6") == true)
		{
			levelButtons[7].GetComponent<Button>().enabled = true;
		}
	}
	
	public void SelectLevel(int level)
	{
		PlayerPrefs.SetInt("LEVEL", level);
	}
	
}

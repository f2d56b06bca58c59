using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Shows one vehicle at a time with its price and lock state, and saves the shown index as TRUCKNO
/// for the play scene.
/// </summary>
public class ShowRoom_Script : MonoBehaviour {
	
	//Array of Vehicles to show in the Selection panel
	public GameObject[] Trucks;
	
	//Park location for the first vehicle
	public Transform ShowRoom;
	
	//prices of the respective vehicles
	public int[] price;
	
	//values for vechicles
	public int[] amunation;
	
	//prefix for car id on which is bought
	string boughtPrefix = "bought";
	
	
	//Lock Button
	public GameObject LockButton;
	
	//Play Button
	public GameObject PlayButton;
	
	//Vehicle Price
	public Text TankPrice;
	
	//define the length of the akays
	int truckCount;
	
	//use as an index for arra to show the i-th vehicle in the Selection panel
	int truckNO;
	
	//The active vehicle
	GameObject go;
	
	
	//Warrning on COINS that User that faild to buy
	public GameObject warrningPanel;
	
	//Sliders panel gameobject
	public Slider[] threeSliders;
	
	
	
	void OnEnable()
	{
		
		boughtPrefix = "bought";
		
		
		// Caches the vehicle count; price needs at least this many entries.
		truckCount = Trucks.Length;
		
		truckNO = -1; //because when it starts it increments then show 0th appears
		
		
		
		NextButton ();  //to call the gameobject at zero position in the game scene
		
	}
	
	//When pressig the next Gameobject in Play Scene
	public void NextButton()
	{
		removeTank ();
		truckNO = truckNO + 1;
		
		// Wraps past the last vehicle back to 0. PreviosButton wraps -1 to the last vehicle.
		if(truckNO == truckCount)
		{
			truckNO = 0;
		}
		
		
		// Give the price of Gameobject at truckNO
		TankPrice.text = "Unlock this Vehicle for " + price [truckNO];
		
		
		//check if locked or not
		if (isLock () == true)
		{
			
			PlayButton.SetActive (false);
			
			//Lock Button Activated
			LockButton.SetActive (true);
			
		}
		else
		{
			
			PlayButton.SetActive (true);
			
			LockButton.SetActive (false);
		}
		
		
		foreach(GameObject t in Trucks)
		{
			t.SetActive(false);
		}
		
		
		Trucks [truckNO].SetActive (true);
		
		
		//saving the Gameobject at truckNO in playerspref so that will be load at the game scene
		PlayerPrefs.SetInt("TRUCKNO",truckNO);
		
	}
	
	// Previous Gameobject in Play Scene
	public void PreviosButton()
	{
		removeTank ();
		truckNO = truckNO - 1;
		
		if(truckNO == -1)
		{
			truckNO = truckCount -1;
		}
		
		
		// Give the price of Gameobject at truckNO
		TankPrice.text = "Unlock this Vehicle for " + price [truckNO];
		
		
		//check if locked or not
		if (isLock () == true) 
		{
			
			PlayButton.SetActive (false);
			
			//Lock Button Activated
			LockButton.SetActive (true);
			
		}
		else
		{
			
			PlayButton.SetActive (true);
			
			LockButton.SetActive (false);
		}
		
		
		foreach(GameObject t in Trucks)
		{
			t.SetActive(false);
		}
		
		
		Trucks [truckNO].SetActive (true);
		
		
		//saving the Gameobject at truckNO in playerspref so that will be load at the game scene
		PlayerPrefs.SetInt("TRUCKNO",truckNO);
		
		
	}
	
	public void buyButton()
	{
		
		int coins = PlayerPrefs.GetInt ("COINS");
		
		// Buys only when the saved coins cover the price. E.g. 1000 coins and a price of 600
		// leaves 400 and sets bought+truckNO to 1.
		if (coins >= price [truckNO])
        {
			coins -= price [truckNO];
			PlayerPrefs.SetInt ("COINS", coins);
			PlayerPrefs.SetInt (boughtPrefix + truckNO, 1);
			
			PlayButton.SetActive (true);
			LockButton.SetActive (false);
		}
        else
        {
			//Activate Warrning Panel
			warrningPanel.SetActive (true);
		}
		
	}
	
	//for unlocking
	bool isLock()
	{
		// A vehicle counts as bought when the key bought+truckNO exists, e.g. "bought2"; the stored
		// value is not read.
		if (PlayerPrefs.HasKey(boughtPrefix + truckNO))
        {
			return false;
		}
		
		return true;
	}
	
	//removing Tank
	void removeTank()
	{
		
		Destroy (go);
		
	}
	
	//to remove Tank
	void OnDisable()
	{
		
		removeTank();
		
	}
	
	
	
	
}

/*
 * Opens a fixed store listing page through Application.OpenURL when RateButton is invoked.
 */
using UnityEngine;

public class Rate_Button_Script : MonoBehaviour {

	public void RateButton()
	{
		
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.rg.quadbike.offroadmania.atv.simulator");
	}
	
}

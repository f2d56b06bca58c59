/*
 * Opens a fixed store web page through Application.OpenURL when moreButton is invoked.
 */
using UnityEngine;

public class More_Button_Script : MonoBehaviour {

	public void moreButton()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=DallaVo");
	}
}

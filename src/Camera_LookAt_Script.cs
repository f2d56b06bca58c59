using UnityEngine;

/// <summary>
/// Sits on the fall camera, with a trigger under the track. It starts disabled; a "carbody" entering
/// the trigger enables it, which LevelGeneric_Script reads as the vehicle falling. While enabled it
/// keeps the camera on the Player.
/// </summary>
public class Camera_LookAt_Script : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
		if (other.tag == "carbody")
		{
			enabled = true;
		}
	}

	void Update () {
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		if (player != null)
		{
			transform.LookAt (player.transform);
		}
	}
}

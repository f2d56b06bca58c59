/*
 * Declares a component holding a pauseScreen reference plus two static fields that every instance
 * shares. It has no methods.
 */
using UnityEngine;

public class pause : MonoBehaviour {
    public GameObject pauseScreen;
    public static GameObject plyr;
    public static bool istru;
	
}

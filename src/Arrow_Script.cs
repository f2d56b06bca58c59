using UnityEngine;

/// <summary>
/// Keeps the arrow over the vehicle turned toward the checkpoint the player must reach next.
/// LevelGeneric_Script calls UpdateTarget as each checkpoint is passed.
/// </summary>
public class Arrow_Script : MonoBehaviour {

	public GameObject[] targets; // the level's checkpoints, in order
	int next;

	void Update () {
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		if (player != null)
		{
			transform.position = player.transform.position;
		}
		transform.LookAt (targets [next].transform);
	}

	public void UpdateTarget () {
		next += 1;
	}
}

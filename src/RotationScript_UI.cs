using UnityEngine;

public class RotationScript_UI : MonoBehaviour {

	public float rotSpeed; // Speed of the rotation

	private Transform Model; // Model we to rotate.

	private bool playOk; // pressing the play button.

	// Use this for initialization
	void Start() {

		Model = GetComponent<Transform>(); // getting the transform component of the model.
	}

	// When mouse drag detected...
	void OnMouseDrag()
	{
		// Rotate takes degrees, so Deg2Rad makes dragging turn about 57 times slower than the idle
		// spin.
		float rotation = Input.GetAxis("Mouse X") * rotSpeed * Mathf.Deg2Rad; // rotation value according to the drag, multiplied by speed.

		Model.Rotate (Vector3.up, -rotation); // To rotate the Model according to mouse move.
	}

	// Update is called once per frame
	void Update () {

		// If no inpt detected when game is running turntable runs normally.
		Model.Rotate (Vector3.up, Time.deltaTime * rotSpeed); 

		// Speed is increased when player pressed the play button.
		if (playOk) {
			// Added every frame once playOk is set, so the spin keeps accelerating. At 60 fps that
			// is about 840 more per second, every second.
			rotSpeed = rotSpeed + 14;
		}
	}

	// by pressing the play button.
	public void PlayCLicked()
	{
		playOk = true; 
	}
}

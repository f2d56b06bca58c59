/*
 * Runs a checkpoint race. Awake spawns the truck whose index is saved under "TRUCKNO". This
 * object's trigger then moves to each next checkpoint as the car body enters it, while Update
 * counts down that checkpoint's slot in timeLeft. The gameOver flag makes the first of three
 * endings win: passing every checkpoint calls GameEnd and pays a reward, an expired slot calls
 * TimeOver, and camLookAt becoming enabled starts FallOver. Each ending is reported to
 * Game_UI_Controller.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using EasyRoads3D;
using UnityEngine.SceneManagement;



public class LevelGeneric_Script : MonoBehaviour {

	public GameObject[] trucks;
	public GameObject[] CheckPoints;
	public Transform startposition;
	public Transform finshPosition;
	public RCC_Camera rccCamera;
	public Camera_LookAt_Script camLookAt;
	
	Arrow_Script arrow;//Also called target
	
	public Game_UI_Controller uiControl;
	
	
	
	public int levelNo;
	public Text timerText;
	AudioSource cpSound;
	bool gameOver;
	int checkPointNo;
	public float[] timeLeft;
	int truckNO;
	
	GameObject go;
	float remainingTime;
	float totalTime;
	
	void Awake()
    {
		
		if (PlayerPrefs.HasKey("TRUCKNO"))
        {
			truckNO = PlayerPrefs.GetInt("TRUCKNO");
		}
		else{
			truckNO = 0;
		}
		
		go = Instantiate(trucks[truckNO]);
		go.transform.position = startposition.transform.position;
		go.transform.rotation = startposition.transform.rotation;
	}
	
	// Use this for initialization
	void Start () {
		
		
		cpSound = GetComponent<AudioSource>();
		gameOver = false;
		arrow = GameObject.FindGameObjectWithTag("arrow").GetComponent<Arrow_Script>();
		checkPointNo=0;
		// The total is summed once before any countdown starts, so it holds the full time budget
		// that GiveRewards divides by.
		CalculateTotalTime();
	}
	
	void OnEnable() {
	}
	
	/// <summary>
	/// Only "carbody" colliders count, and checkPointNo stops at CheckPoints.Length, so hits after the
	/// last checkpoint are ignored. After advancing, this trigger jumps to the next checkpoint's pose.
	/// </summary>
	void OnTriggerEnter(Collider other)
    {
		if(other.tag == "carbody" && checkPointNo < CheckPoints.Length)
        {
			CheckPoints[checkPointNo].SetActive(false);
			checkPointNo += 1;
			if(checkPointNo >= CheckPoints.Length)
            {
				GameEnd();
			}
			else
            {
				cpSound.Play();
				CheckPoints[checkPointNo].SetActive(true);
				arrow.UpdateTarget();
				transform.position = CheckPoints[checkPointNo].transform.position;
				transform.rotation = CheckPoints[checkPointNo].transform.rotation;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// camLookAt being enabled signals a fall. gameOver is set before the coroutine starts, so
		// FallOver starts only once.
		if(camLookAt.enabled && !gameOver)
        {
			gameOver = true;
			StartCoroutine(FallOver());
		}
		
		if(!gameOver)
        {
			// Only the current checkpoint's slot counts down, and later slots stay full. For 125.4
			// s, minutes is (int)125.4/60 = 2 and seconds is 5.4 formatted "f0" = "5", so the text
			// reads "2:5".
			if (timeLeft[checkPointNo] > 0)
            {
				timeLeft[checkPointNo] -= Time.deltaTime;
				
				string minutes = ((int)timeLeft[checkPointNo]/60).ToString();
				
				string seconds = (timeLeft[checkPointNo]%60).ToString("f0");
				
				timerText.text = minutes + ":" + seconds;
			}
			else if( timeLeft[checkPointNo] < 0)
            {
				TimeOver();
			}
		}
	}
	
	/// <summary>
	/// The 3-second wait runs before the player is removed and the lost panel is shown.
	/// </summary>
	IEnumerator FallOver()
    {
		yield return new WaitForSeconds(3f);
		Destroy(GameObject.FindGameObjectWithTag("Player"));
		uiControl.FellOff();
		camLookAt.enabled = false;
	}
	
	void GameEnd()
    {
		if(!gameOver)
        {
			Destroy(GameObject.FindGameObjectWithTag("Player"));
			
			
			// Level_Selection_Script checks only that this key exists, so the stored 0 still
			// unlocks the next level.
			PlayerPrefs.SetInt("COMPLETEDLEVEL" +levelNo, 0);
			// This must run before GiveRewards, which reads remainingTime.
			CalculateRemainingTime();
			gameOver = true;
			rccCamera.enabled = false;
			uiControl.GameOver(GiveRewards());
			CalculateRemainingTime();
			
		}
		
	}
	
	public void TimeOver()
    {
		if(!gameOver)
        {
			Destroy(GameObject.FindGameObjectWithTag("Player"));
			gameOver = true;
			rccCamera.enabled = false;
			uiControl.TimeOver();
		}
		
	}
	
	void CalculateRemainingTime()
    {
		remainingTime = 0;
		for(int i = 0; i < timeLeft.Length; i++)
        {
			remainingTime += timeLeft[i];
		}
	}
	
	void CalculateTotalTime()
    {
		totalTime = 0;
		for(int i = 0; i < timeLeft.Length; i++)
        {
			totalTime += timeLeft[i];
		}
	}
	
	public int GiveRewards()
    {
		// The reward is the ratio of unused time to total time. For example, 30 s left of 120 s on
		// levelNo 2 gives 0.25 * 500 * 3 = 375, and the int cast truncates any fraction.
		return (int)((remainingTime / totalTime) * 500 * (levelNo +1));
	}

}

// Plays each job of the game from the start, with the lines a player types, in a fresh save folder.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// Reaches the level list: the showroom opens on vehicle 0, whose price is 0, so buying it
	/// costs nothing and lets SelectionPlay through.
	/// </summary>
	static readonly string[] ToLevels = { "click Ui_Controller.PlayButton", "click ShowRoom_Script.buyButton", "click Ui_Controller.SelectionPlay" };
	/// <summary>
	/// The empty last line runs one more frame, because LoadScene only records the scene and
	/// SceneManager.Load builds it at the start of the next frame.
	/// </summary>
	static readonly string[] ToPlay = ToLevels.Concat (new [] { "click Ui_Controller.PlayNextScene", "" }).ToArray ();

	public GameTests () {
		// A fresh working folder means PlayerPrefs.txt does not exist yet, so every saved value
		// starts unset. The tests share Program's static lists, which is why they must not run in
		// parallel.
		Directory.SetCurrentDirectory (Directory.CreateTempSubdirectory ().FullName);
		Program.Start ();
	}

	// What the last line printed, after each line of the play is run.
	static string Play (params string[] lines) => lines.Select (Program.Run).ToArray ().Last ();

	[Fact]
	public void MenuShowsSavedCoinsAfterARestartAndSwitchesPanels () {
		PlayerPrefs.SetInt ("COINS", 700);
		// Start again, because the scene is built, and the coins read, only when Game Scene loads;
		// setting COINS afterwards does not change the text already shown.
		Assert.Equal ("Game Scene: MenuPanel Coins \"700\"\n", Program.Start ());
		Assert.StartsWith ("Game Scene: ShowroomPanel", Play ("click Ui_Controller.PlayButton"));
		Assert.StartsWith ("Game Scene: MenuPanel", Play ("click Ui_Controller.SelectionBack"));
		Assert.StartsWith ("Game Scene: LevelPanel", Play (ToLevels));
		Assert.StartsWith ("Game Scene: ShowroomPanel", Play ("click Ui_Controller.LevelBackButton"));
	}

	[Fact]
	public void ShowroomStepsThroughVehiclesWithPriceAndLock () {
		PlayerPrefs.SetInt ("bought2", 1);
		string shown = Play ("click Ui_Controller.PlayButton");
		Assert.Contains ("ShowroomPanel \"Unlock this Vehicle for 0\"", shown);
		Assert.Contains ("Vehicle0@", shown);
		Assert.Contains ("LockButton", shown);
		// Previous from vehicle 0 wraps round to vehicle 2, priced 1500. Because bought2 is set,
		// PlayButton shows instead of LockButton.
		shown = Play ("click ShowRoom_Script.PreviosButton");
		Assert.Contains ("\"Unlock this Vehicle for 1500\"", shown);
		Assert.Contains ("PlayButton", shown);
		Assert.DoesNotContain ("Vehicle0", shown);
		Assert.Equal (2, PlayerPrefs.GetInt ("TRUCKNO"));
		Assert.Contains ("Vehicle0@", Play ("click ShowRoom_Script.NextButton"));
		Assert.Equal (0, PlayerPrefs.GetInt ("TRUCKNO"));
	}

	[Fact]
	public void BuyingTakesThePriceOrWarns () {
		PlayerPrefs.SetInt ("COINS", 600);
		string shown = Play ("click Ui_Controller.PlayButton", "click ShowRoom_Script.NextButton", "click ShowRoom_Script.buyButton");
		// Vehicle 1 costs 500, so 600 - 500 leaves 100.
		Assert.Equal (100, PlayerPrefs.GetInt ("COINS"));
		Assert.True (PlayerPrefs.HasKey ("bought1"));
		Assert.Contains ("PlayButton", shown);
		// Vehicle 2 costs 1500, more than the 100 left, so the warning opens and the coins stay as
		// they were.
		Assert.Contains ("WarningPanel", Play ("click ShowRoom_Script.NextButton", "click ShowRoom_Script.buyButton"));
		shown = Play ("click Ui_Controller.WarrningPanelQuit");
		Assert.StartsWith ("ad ShowAds\n", shown);
		Assert.DoesNotContain ("WarningPanel", shown);
		Assert.Equal (100, PlayerPrefs.GetInt ("COINS"));
	}

	[Fact]
	public void TurntableSpinsIsDraggedAndSpeedsUpAfterPlay () {
		Play ("click Ui_Controller.PlayButton");
		// @31 fits 30 degrees a second over 51 frames of 0.02 s: the click's own frame plus the 50
		// frames that wait 1 asks for (1 / 0.02).
		Assert.Contains ("Vehicle0@31", Play ("wait 1"));
		Assert.Contains ("Vehicle0@339", Play ("drag 100"));
		Play ("click RotationScript_UI.PlayCLicked", "wait 1");
		Assert.Equal (30 + 51 * 14, GameObject.Find ("Vehicle0").GetComponent<RotationScript_UI> ().rotSpeed);
	}

	[Fact]
	public void LevelChoiceOpensLevelsAfterCompletedOnesAndLoadsTheLevel () {
		PlayerPrefs.SetInt ("COMPLETEDLEVEL0", 0);
		PlayerPrefs.SetInt ("COMPLETEDLEVEL5", 0);
		string shown = Play (ToLevels);
		// The keys are set to 0, so the expected rule is that a key merely exists. Level0 is
		// always enabled, and COMPLETEDLEVEL0 and COMPLETEDLEVEL5 open Level1 and Level6. Show
		// skips the other levels because their Button is disabled.
		Assert.EndsWith ("Level0 Level1 Level6\n", shown);
		Assert.Equal (new Color32 (248, 130, 52, 255), GameObject.Find ("Level1").GetComponent<Image> ().color);
		Assert.Equal (default, GameObject.Find ("Level6").GetComponent<Image> ().color);
		// Do only matches a button whose Button component is enabled, so the closed Level2 gives
		// "no button".
		Assert.StartsWith ("no button", Play ("click Level_Selection_Script.SelectLevel 2"));
		Play ("click Level_Selection_Script.SelectLevel 1");
		Assert.Equal (1, PlayerPrefs.GetInt ("LEVEL"));
		Assert.Contains ("LoadingPanel", Play ("click Ui_Controller.PlayNextScene"));
		Assert.StartsWith ("Play Scene:", Play (""));
		Assert.NotNull (GameObject.Find ("Level1"));
	}

	[Fact]
	public void DrivingThroughACheckpointMovesOnToTheNext () {
		Play (ToLevels);
		PlayerPrefs.SetInt ("TRUCKNO", 2);
		string shown = Play ("click Ui_Controller.PlayNextScene", "");
		// The arrow stands at the start position (0,0,0) and looks at Checkpoint0 at (0,0,100).
		// Atan2(0, 100) gives heading 0.
		Assert.Contains ("InGamePanel \"0:30\" Checkpoint0 VehicleCamera Arrow@0 Vehicle2(Clone)@0", shown);
		Assert.Contains ("\"0:20\"", Play ("wait 10"));
		shown = Play ("drive");
		Assert.StartsWith ("sound Level0\n", shown);
		// Drive moves the vehicle to the level object, which sits at (0,0,100). From there
		// Checkpoint1 at (100,0,100) lies at atan2(100, 0) = 90.
		Assert.Contains ("InGamePanel \"0:30\" Checkpoint1 VehicleCamera Arrow@90", shown);
	}

	[Fact]
	public void WinningPaysForUnspentTimeAndCompletesTheLevel () {
		PlayerPrefs.SetInt ("COMPLETEDLEVEL0", 0);
		PlayerPrefs.SetInt ("COINS", 100);
		Play (ToLevels.Append ("click Level_Selection_Script.SelectLevel 1").Concat (ToPlay.Skip (3)).ToArray ());
		// 14.98 + 29.98 + 29.98 of 90 s left on level 1: 74.94 / 90 * 500 * 2
		Assert.Equal ("Play Scene: WonPanel \"You Earned 832 Coins\" Arrow@180\n", Play ("wait 15", "drive", "drive", "drive"));
		Assert.Equal (932, PlayerPrefs.GetInt ("COINS"));
		Assert.True (PlayerPrefs.HasKey ("COMPLETEDLEVEL1"));
	}

	[Fact]
	public void TimeRunningOutEndsTheRun () {
		Play (ToPlay);
		Assert.Contains ("InGamePanel \"0:1\"", Play ("wait 29"));
		// The timer starts at 30 s per checkpoint, so the run is one second from time-over.
		Assert.Equal ("Play Scene: TimeOverPanel Checkpoint0 Arrow@0\n", Play ("wait 1"));
	}

	[Fact]
	public void FallingOffShowsTheVehicleThenLosesAfterThreeSeconds () {
		Play (ToPlay);
		// Fall drops the vehicle to y = -30, and the camera at (50,10,50) looks at it. Atan2(-50,
		// -50) is -135, which Show wraps to 225.
		Assert.Contains ("FallCamera@225", Play ("fall"));
		// Fall's frame plus 145 frames comes just under 3 s, so the vehicle still shows; 0.2 s
		// more passes the limit.
		Assert.Contains ("Vehicle0(Clone)", Play ("wait 2.9"));
		Assert.StartsWith ("Play Scene: LostPanel Checkpoint0 VehicleCamera Arrow@0", Play ("wait 0.2"));
		// Once the run is lost, waiting out the timer must not switch to TimeOverPanel.
		Assert.StartsWith ("Play Scene: LostPanel", Play ("wait 30"));
	}

	[Fact]
	public void PauseFreezesTheVehicleAndTimerUntilPlay () {
		Play (ToPlay);
		Assert.StartsWith ("ad ShowAds\n", Play ("click Game_UI_Controller.pauseGame"));
		Assert.True (GameObject.FindGameObjectWithTag ("Player").GetComponent<Rigidbody> ().isKinematic);
		// Hit returns at once while the Player's Rigidbody is kinematic, so drive and fall do
		// nothing. The timer text stays at 0:30.
		Assert.Contains ("\"0:30\" Checkpoint0", Play ("wait 5", "drive", "fall"));
		Play ("click Game_UI_Controller.playGame");
		Assert.False (GameObject.FindGameObjectWithTag ("Player").GetComponent<Rigidbody> ().isKinematic);
		Assert.Contains ("\"0:29\" Checkpoint0", Play ("wait 1"));
	}

	[Fact]
	public void AfterARunReplayHomeAndNextLoadTheirScenes () {
		Play (ToPlay);
		// 31 s passes the first checkpoint's 30, so TimeOverPanel with its Replay button is open.
		Play ("wait 31");
		Assert.StartsWith ("ad ShowAds\n", Play ("click Game_UI_Controller.ReplayGame"));
		Assert.Contains ("Play Scene: InGamePanel \"0:30\"", Play (""));
		// Three drives pass all three checkpoints and win the run, which opens WonPanel, the only
		// panel wired to Next.
		Play ("drive", "drive", "drive");
		Assert.StartsWith ("ad ShowInterstitial\n", Play ("click Game_UI_Controller.Next"));
		Assert.StartsWith ("Game Scene: LevelPanel", Play (""));
		Assert.Equal (0, PlayerPrefs.GetInt ("NEXT"));
		Play ("click Ui_Controller.PlayNextScene", "", "wait 31");
		Assert.StartsWith ("ad ShowInterstitial\n", Play ("click Game_UI_Controller.HomeButton"));
		Assert.StartsWith ("Game Scene: MenuPanel", Play (""));
	}

	[Fact]
	public void QuitPanelOpensWithBackKeyAndButtonsAndQuits () {
		// The back key opens QuitPanel over the menu and shows an ad.
		Assert.Equal ("ad ShowAds\nGame Scene: MenuPanel QuitPanel Coins \"0\"\n", Play ("key Escape"));
		Assert.Equal ("ad ShowAds\nGame Scene: MenuPanel Coins \"0\"\n", Play ("click Ui_Controller.exitQuitPanel"));
		Assert.Contains ("QuitPanel", Play ("click Ui_Controller.CoinsButton"));
		Assert.StartsWith ("Quit\n", Play ("click Quit_Button.quitGame"));
		// QuitGame sets Application.quit, but Run keeps working, so the panel can be closed and
		// reopened within the same test.
		Play ("click Ui_Controller.exitQuitPanel", "click Ui_Controller.quitButton");
		Assert.StartsWith ("Quit\n", Play ("click Ui_Controller.QuitGame"));
	}

	[Fact]
	public void StoreButtonsOpenTheirAddresses () {
		Assert.StartsWith ("OpenURL https://play.google.com/store/apps/developer?id=DallaVo\n", Play ("click More_Button_Script.moreButton"));
		Assert.StartsWith ("OpenURL https://play.google.com/store/apps/details?id=", Play ("click Rate_Button_Script.RateButton"));
	}
}

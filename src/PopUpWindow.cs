/*
 * Runs one mission of a level. Start reads MadLevel.arguments ("R1" to "R10") to set the time
 * limit, the briefing text, the active player object and a spawn position, and CancelCanvas starts
 * play when the briefing is closed. gameplay.OnCollisionEnter raises the public hit flags here;
 * while a flag is up, Update starts canvasshow, which shows a points popup, and canvashide, which
 * adds the points, counts the hit and lowers the flag. Update also runs the countdown and checks
 * the current mission's counters. It starts Success, which saves the score to PlayerPrefs and
 * shows the success window, or it shows the fail window when time runs out.
 */
using UnityEngine;
using System.Collections;
using MadLevelManager;
using System.Linq;
using UnityEngine.Advertisements;

public class PopUpWindow : MonoBehaviour {


	/// <summary>
	/// Update writes this label with the current mission's hit count plus one while a hit flag is
	/// up.
	/// </summary>
	public UnityEngine.UI.Text count1;
	public UnityEngine.UI.Text count2;
	public GameObject image1;
	public GameObject image2;
	/// <summary>
	/// Set only by MarkLevelCompleted; WaitForAnimation reads it to choose between moving on and
	/// returning to level select.
	/// </summary>
	private bool completed;
    /// <summary>
    /// Popup canvas that canvasshow turns on for 1.1 s, with Generatedtext naming the hit and its
    /// points.
    /// </summary>
    public Canvas ScoreGenerater;
	public UnityEngine.UI.Text Generatedtext;

	public Canvas StartCanvas;
	public UnityEngine.UI.Text StartText;

	/// <summary>
	/// Seconds left in the mission. Start sets it per mission, and Update lowers it only while
	/// TimeStart is true. The mission fails once it is no longer above 1.
	/// </summary>
	public float MyTimer;
	public UnityEngine.UI.Text TimeCount;


	public Canvas SuccessWind;
	public UnityEngine.UI.Text SuccessTotal;

	public Canvas FaildWind;
	public UnityEngine.UI.Text FailScore;

	public Canvas PausedWind;
	public UnityEngine.UI.Text PauseScore;


	public GameObject[] PlayerActive;
	/// <summary>
	/// Mirror of the PlayerPrefs key TotalScore, read again every Update and after Success adds
	/// levelscore to it.
	/// </summary>
	public int TotalScore;

	/// <summary>
	/// Stays hidden until CancelCanvas, and is hidden again on success or failure.
	/// </summary>
	public GameObject Control;

	/// <summary>
	/// Gates the countdown: CancelCanvas sets it when the briefing closes, and Success clears it.
	/// </summary>
	public bool TimeStart;

	/// <summary>
	/// Each flag below pairs with the counter after it. gameplay raises the flag on a first hit,
	/// Update starts the popup coroutines while it is up, and canvashide adds points, increments
	/// the counter and clears it. dead and deadcount track Civilian hits.
	/// </summary>
	public bool hydrantTrig;
	public int hydrantcount;
	public bool StreetLightTrig;
	public int streetlightcount;
	public bool trashTrig;
	public int trashcount;
	public bool Umbrellatrig;
	public int umbrellacount;
	public bool FencesTrig;
	public int fencecount;
	public bool gastrig;
	public int gascount;
	public bool benchesTrig;
	public int benchcount;
	public bool MailTrig;
	public int mailcount;
	public bool signboardtrig;
	public int signboardcount;
	public bool walltrig;
	public int wallcount;
	public bool dead;
	public int deadcount;
	public bool CarTrig;
	public int carcount;
	public bool animaltrig;
	public int animalcount;

	/// <summary>
	/// Points earned in this run: per-hit amounts from canvashide, plus 1000 for each goal reached;
	/// Success adds the sum to TotalScore.
	/// </summary>
	public int levelscore;
	public UnityEngine.UI.Text leveltext;

	/// <summary>
	/// Start moves one of these to this object's position, chosen by mission.
	/// </summary>
	public Transform[] PlayerPosition;

	private AudioSource audio;
	public AudioClip sound_touch;
	/// <summary>
	/// The AudioSource's clip at Start; waitSeconds puts it back after each button sound.
	/// </summary>
	private AudioClip defaultClip;


	void Start()
	{
		// The second argument false turns off Unity Ads test mode.
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		// Time.timeScale is global and survives a scene load. Pausing and failing both set it to
		// 0, so without this reset a restarted mission would stay frozen.
		Time.timeScale = 1f;

		audio = GetComponent<AudioSource>();
		defaultClip = audio.clip;
		ScoreGenerater = ScoreGenerater.GetComponent<Canvas>();
		ScoreGenerater.enabled = false;

		SuccessWind = SuccessWind.GetComponent<Canvas> ();
		SuccessWind.enabled = false;

		FaildWind = FaildWind.GetComponent<Canvas> ();
		FaildWind.enabled = false;

		PausedWind = PausedWind.GetComponent<Canvas> ();
		PausedWind.enabled = false;

		StartCanvas = StartCanvas.GetComponent<Canvas> ();
		StartCanvas.enabled = true;

		// Player controls stay off until the briefing canvas is closed in CancelCanvas.
		Control.SetActive (false);

		// PlayerActive must hold at least three entries; all three are turned off so only the one
		// chosen next is active.
		for (int i = 0; i < 3; i++) 
		{
			PlayerActive [i].SetActive (false);
		}

		// inappurchase.count must be a valid index into PlayerActive, or this throws.
		PlayerActive [(inappurchase.count)].SetActive (true);

		// At most one mission block runs, since each compares against a different literal. With
		// any value other than R1 to R10, MyTimer keeps its Inspector value and the briefing text
		// is unchanged. R1 to R6 hide image2, R7 to R10 leave it, and eight of the ten blocks move
		// one PlayerPosition entry here.
		if (MadLevel.arguments == "R1") 
		{
			MyTimer = 140;
			StartText.text = "Find And Hit 20 StreetLights to Get Points And to Complete Mission";
			image2.SetActive (false);

		}

		if (MadLevel.arguments == "R2") 
		{
			MyTimer = 140;
			StartText.text = "Find And Hit 20 Hydrants to Get Points And to Complete Mission";
			image2.SetActive (false);
			PlayerPosition [0].transform.position = transform.position;
		}

		if (MadLevel.arguments == "R3") 
		{
			MyTimer = 240;
			StartText.text = "Find And Smash 8 Animals to Get Points And to Complete Mission";
			image2.SetActive (false);
			PlayerPosition [1].transform.position = transform.position;
		}

		if (MadLevel.arguments == "R4") 
		{
			MyTimer = 140;
			StartText.text = "Find And Hit 20 Trashbins to Get Points And to Complete Mission";
			image2.SetActive (false);
			PlayerPosition [2].transform.position = transform.position;
		}

		if (MadLevel.arguments == "R5")
		{
			MyTimer = 140;
			StartText.text = "Find And Hit 10 MailBox to Get Points And to Complete Mission";
			image2.SetActive (false);
			PlayerPosition [3].transform.position = transform.position;
		}

		if (MadLevel.arguments == "R6")
		{
			MyTimer = 90;
			StartText.text = "Find And Smash 13 Vehicle to Get Points And to Complete Mission";
			image2.SetActive (false);
			PlayerPosition [4].transform.position = transform.position;
		}

		if (MadLevel.arguments == "R7") 
		{
			MyTimer = 140;
			StartText.text = "Find And Hit 25 Fence and 10 Walls to Get Points And to Complete Mission";
			PlayerPosition [1].transform.position = transform.position;
		}

		if (MadLevel.arguments == "R8")
		{
			MyTimer = 300;
			StartText.text = "Find And Smash 8 Civilian and 5 Animals to Get Points And to Complete Mission";
			PlayerPosition [3].transform.position = transform.position;
		}

		if (MadLevel.arguments == "R9") 
		{
			MyTimer = 300;
			StartText.text = "Find And Hit 20 Benches  to Get Points And to Complete Mission";
		}

		if (MadLevel.arguments == "R10") 
		{
			MyTimer = 300;
			StartText.text = "Find And Hit 13 Signboards and 5 Gas Bottel to Get Points And to Complete Mission";
			PlayerPosition [0].transform.position = transform.position;
		}

	}
	/// <summary>
	/// Stopping first makes isPlaying false, so the branch runs and the touch clip replaces
	/// whatever was playing; waitSeconds then returns to the looping default clip.
	/// </summary>
	private void Play_ButtonClickSound()
	{
		audio.Stop();
		if(audio.isPlaying==false)
		{audio.clip = sound_touch;
			audio.volume = 1f;
			audio.loop = false;
			audio.Play();
			StartCoroutine("waitSeconds");}
		
	}

	/// <summary>
	/// Runs 0.1 s after the touch clip starts. WaitForSeconds uses scaled time, so while
	/// Time.timeScale is 0 the default clip comes back only after ResumeButton restores time.
	/// </summary>
	IEnumerator waitSeconds()
	{
		yield return new WaitForSeconds(0.1f);
		audio.clip = defaultClip;
		audio.loop = true;
		audio.Play();
	}


	void Update()
	{
		// GetKey is true on every frame the key is held. Setting timeScale to 0 also freezes
		// MyTimer, because Time.deltaTime becomes 0.
		if (Input.GetKey(KeyCode.Escape)) 
		{
			PausedWind.enabled = true;
			Time.timeScale = 0;
		}
		leveltext.text = levelscore.ToString ();

		// The pause and fail windows show the saved total, not this run's levelscore.
		TotalScore = PlayerPrefs.GetInt ("TotalScore");
		PauseScore.text = TotalScore.ToString ();
		FailScore.text = TotalScore.ToString ();

		// Example: MyTimer at 140 counts down and FloorToInt shows 139 down to 1. Once it falls to
		// 1 or below, the first test fails and the second ends the mission. Before TimeStart is
		// set, a timer of 140 meets neither test, so nothing happens.
		if (MyTimer > 1 && TimeStart == true) 
		{
			MyTimer -= Time.deltaTime;
			TimeCount.text = Mathf.FloorToInt (MyTimer).ToString ();
		} 

		else if (MyTimer < 2) 
		{
			// With MyTimer at 0, this branch runs again on every later frame. The game stays
			// frozen with timeScale 0, and the static PlayerController.stopPlayer halts the
			// player.
			MyTimer = 0;
			PlayerController.stopPlayer = true;
			FaildWind.enabled = true;
			Control.SetActive (false);
			Time.timeScale = 0;

		}

		//------------------------------------MAD LEVEL 1---------------------------------------

		if (MadLevel.arguments == "R1") 
		{

			// The flag is up until canvashide adds this hit to the count, so each label below
			// shows the count plus one.
			if (StreetLightTrig == true) {
				count1.text = (streetlightcount + 1).ToString ();
			}

			// The goal is met once the counter reaches 19. Resetting it to 0 starts Success only
			// once per goal, and the 1000 bonus is in levelscore before Success reads it 3 s
			// later.
			if (streetlightcount >= 19) {
                streetlightcount = 0;
                levelscore += 1000;
				StartCoroutine (Success ());
			}

		}

		//------------------------------------MAD LEVEL 2---------------------------------------

		if (MadLevel.arguments == "R2") 
		{

			if (hydrantTrig == true) {
				count1.text = (hydrantcount + 1).ToString ();
			}

			if (hydrantcount >= 19) {
                hydrantcount = 0;
                levelscore += 1000;
				StartCoroutine (Success ());
			}

		}
		//------------------------------------MAD LEVEL 3---------------------------------------

		if (MadLevel.arguments == "R3") 
		{

			if (animaltrig == true) {
				count1.text = (animalcount + 1).ToString ();
			}

			if (animalcount >= 6) {
                animalcount = 0;
                levelscore += 1000;
				StartCoroutine (Success ());
			}

		}
		//------------------------------------MAD LEVEL 4---------------------------------------

		if (MadLevel.arguments == "R4") 
		{

			if (trashTrig  == true) {
				count1.text = (trashcount + 1).ToString ();
			}

			if (trashcount >= 19) {
                trashcount = 0;
                levelscore += 1000;
				StartCoroutine (Success ());
			}

		}
		//------------------------------------MAD LEVEL 5---------------------------------------

		if (MadLevel.arguments == "R5") 
		{

			if (MailTrig == true) {
				count1.text = (mailcount + 1).ToString ();
			}

			if (mailcount >= 10) {
                mailcount = 0;
                levelscore += 1000;
				StartCoroutine (Success ());
			}

		}
		//------------------------------------MAD LEVEL 6---------------------------------------

		if (MadLevel.arguments == "R6") 
		{

			if (CarTrig  == true) {
				count1.text = (carcount + 1).ToString ();
			}

			if (carcount >=12) {
                carcount = 0;
                levelscore += 1000;
				StartCoroutine (Success ());
			}

		}
		//------------------------------------MAD LEVEL 7---------------------------------------

		if (MadLevel.arguments == "R7") 
		{

			if (FencesTrig == true) {
				count1.text = (fencecount + 1).ToString ();
			}

			if (walltrig == true) {
				count1.text = (wallcount + 1).ToString ();
			}

			// Both counters must reach their thresholds; until then they keep growing. count1
			// shows the count whose flag is up, or the wall count if both are up.
			if (fencecount >= 25 &&wallcount >= 10) {
                fencecount = 0;
                wallcount = 0;
                levelscore += 1000;
				StartCoroutine (Success ());
			}

		}
		//------------------------------------MAD LEVEL 8---------------------------------------

		if (MadLevel.arguments == "R8") 
		{

			if (dead == true) {
				count1.text = (deadcount + 1).ToString ();
			}

			if (animaltrig == true) {
				count1.text = (animalcount + 1).ToString ();
			}

			// Needs 6 civilians and 4 animals. count1 shows the animal count when both flags are
			// up.
			if (deadcount >= 6 &&animalcount >= 4)
			{
                animalcount = 0;
                deadcount = 0;
                levelscore += 1000;
				StartCoroutine (Success ());
			}
		}
		//------------------------------------MAD LEVEL 9---------------------------------------

		if (MadLevel.arguments == "R9") 
		{

			if (benchesTrig == true)
			{
				count1.text = (benchcount + 1).ToString ();
			}

			if (benchcount >= 19) 
			{
				benchcount = 0;
				levelscore += 1000;
				StartCoroutine (Success ());
			}
		}
		//------------------------------------MAD LEVEL 10---------------------------------------

		if (MadLevel.arguments == "R10") 
		{

			if (signboardtrig == true) 
			{
				count1.text = (signboardcount + 1).ToString ();
			}
			if (gastrig == true) 
			{
				count1.text = (gascount + 1).ToString ();
			}

			// Needs 12 signboards and 4 gas bottles, with the same reset and bonus as the other
			// missions.
			if (signboardcount >= 12 && gascount >= 4)
			{
				signboardcount = 0;
				gascount = 0;
				levelscore += 1000;
				StartCoroutine (Success ());
			}
		}
		// While a flag is up, every frame starts a new canvasshow and canvashide pair. canvashide
		// waits 0.3 s, so one hit starts several pairs, but only the first canvashide to wake
		// still finds the flag set. The hit is therefore scored once, while the extra canvasshow
		// copies overlap on the same popup.
		if (hydrantTrig == true) 
		{
			StartCoroutine (canvasshow ());
			StartCoroutine (canvashide ());
		}
		if (StreetLightTrig == true) 
		{
			StartCoroutine (canvasshow ());
			StartCoroutine (canvashide ());

		}
		if (trashTrig == true)
		{
			StartCoroutine (canvasshow ());
			StartCoroutine (canvashide ());

		}
		if (Umbrellatrig == true) 
		{
			StartCoroutine (canvasshow ());
			StartCoroutine (canvashide ());

		}
		if (FencesTrig == true) 
		{
			StartCoroutine (canvasshow ());
			StartCoroutine (canvashide ());

		}
		if (gastrig  == true)
		{
			StartCoroutine (canvasshow ());
			StartCoroutine (canvashide ());

		}
		if (benchesTrig == true) 
		{
			StartCoroutine (canvasshow ());
			StartCoroutine (canvashide ());

		}
		if (MailTrig== true) 
		{
			StartCoroutine (canvasshow ());
			StartCoroutine (canvashide ());

		}
		if (signboardtrig == true)
		{
			StartCoroutine (canvasshow ());
			StartCoroutine (canvashide ());

		}
		if (walltrig  == true) 
		{
			StartCoroutine (canvasshow ());
			StartCoroutine (canvashide ());

		}
		if (dead== true) 
		{
			StartCoroutine (canvasshow ());
			StartCoroutine (canvashide ());

		}
		if (CarTrig == true)
		{
			StartCoroutine (canvasshow ());
			StartCoroutine (canvashide ());

		}
		if (animaltrig == true) 
		{
			StartCoroutine (canvasshow ());
			StartCoroutine (canvashide ());

		}

	}
	public void HomeButton()
	{
		Play_ButtonClickSound ();
		Application.LoadLevel ("MainMenu");
	}

	/// <summary>
	/// On an Android device outside the editor, shows a Unity Ads ad if one is ready and otherwise
	/// calls LoadInterstitial on the wrapper class. Reloading the scene then gives a fresh copy of
	/// this component, whose Start resets timeScale.
	/// </summary>
	public void RestartButton()
	{
		if (Application.platform == RuntimePlatform.Android && !Application.isEditor) 
        {
            if (Advertisement.isReady ())
                Advertisement.Show ();
            else 
            {
                LeadBoltWrapper.LoadInterstitial ();
            }
        }

		Play_ButtonClickSound ();
		Application.LoadLevel (Application.loadedLevel);
   	}
	public void RateButton()
	{
		Play_ButtonClickSound ();
		Application.OpenURL ("https://play.google.com/store/search?q=lorletor");
	}

	/// <summary>
	/// Loads the MadLevel scene, then makes the same ad choice as RestartButton, with LoadAlert as
	/// the fallback.
	/// </summary>
	public void nextLevel()
	{
		Play_ButtonClickSound ();
		Application.LoadLevel ("MadLevel");

		if (Application.platform == RuntimePlatform.Android && !Application.isEditor) 
		{
			if (Advertisement.isReady ())
				Advertisement.Show ();
			else {
				LeadBoltWrapper.LoadAlert ();
			}
		}
	}

	/// <summary>
	/// Restoring timeScale lets the countdown and any waiting coroutines, including waitSeconds,
	/// continue.
	/// </summary>
	public void ResumeButton()
	{
		Play_ButtonClickSound ();
		Time.timeScale = 1f;
		PausedWind.enabled = false;
	}

	/// <summary>
	/// Closing the briefing is what starts play: the controls appear, and TimeStart lets Update
	/// count MyTimer down.
	/// </summary>
	public void CancelCanvas()
	{
		Play_ButtonClickSound ();
		Control.SetActive (true);
		TimeStart = true;
		StartCanvas.enabled = false;
	}

	/// <summary>
	/// Waits 0.1 s, so it checks the flags before canvashide lowers them at 0.3 s. For a raised
	/// flag it shows the label for 1.1 s; each point value written here matches what canvashide
	/// adds for that flag.
	/// </summary>
	IEnumerator canvasshow()
	{
		yield return new WaitForSeconds (0.1f);

		if(hydrantTrig == true)
		{
			Generatedtext.text = "Hydrant +4";
			ScoreGenerater.enabled = true;
			yield return new WaitForSeconds (1.1f);
			ScoreGenerater.enabled = false;

		}
		if( StreetLightTrig  == true)
		{
			Generatedtext.text = "StreetLight +5";
			ScoreGenerater.enabled = true;
			yield return new WaitForSeconds (1.1f);
			ScoreGenerater.enabled = false;

		}
		if(trashTrig == true)
		{
			Generatedtext.text = "TrashBin +6";
			ScoreGenerater.enabled = true;
			yield return new WaitForSeconds (1.1f);
			ScoreGenerater.enabled = false;

		}
		if( Umbrellatrig == true)
		{
			Generatedtext.text = "Umbrella +10";
			ScoreGenerater.enabled = true;
			yield return new WaitForSeconds (1.1f);
			ScoreGenerater.enabled = false;

		}
		if(FencesTrig  == true)
		{
			Generatedtext.text = "Fence +4";
			ScoreGenerater.enabled = true;
			yield return new WaitForSeconds (1.1f);
			ScoreGenerater.enabled = false;

		}
		if(gastrig  == true)
		{
			Generatedtext.text = "GasBottel +10";
			ScoreGenerater.enabled = true;
			yield return new WaitForSeconds (1.1f);
			ScoreGenerater.enabled = false;

		}
		if(benchesTrig  == true)
		{
			Generatedtext.text = "Bench +7";
			ScoreGenerater.enabled = true;
			yield return new WaitForSeconds (1.1f);
			ScoreGenerater.enabled = false;

		}
		if(MailTrig  == true)
		{
			Generatedtext.text = "MailBox +8";
			ScoreGenerater.enabled = true;
			yield return new WaitForSeconds (1.1f);
			ScoreGenerater.enabled = false;

		}
		if(signboardtrig  == true)
		{
			Generatedtext.text = "SignBoard +9";
			ScoreGenerater.enabled = true;
			yield return new WaitForSeconds (1.1f);
			ScoreGenerater.enabled = false;

		}
		if(walltrig  == true)
		{
			Generatedtext.text = "Wall +15";
			ScoreGenerater.enabled = true;
			yield return new WaitForSeconds (1.1f);
			ScoreGenerater.enabled = false;

		}
		if(dead  == true)
		{
			Generatedtext.text = "Smashed You beauty +20";
			ScoreGenerater.enabled = true;
			yield return new WaitForSeconds (1.1f);
			ScoreGenerater.enabled = false;

		}
		if(CarTrig  == true)
		{
			Generatedtext.text = "Smashed You beauty +15";
			ScoreGenerater.enabled = true;
			yield return new WaitForSeconds (1.1f);
			ScoreGenerater.enabled = false;
		}
		if( animaltrig  == true)
		{
			Generatedtext.text = "Animal Smashed  +20";
			ScoreGenerater.enabled = true;
			yield return new WaitForSeconds (1.1f);
			ScoreGenerater.enabled = false;

		}

	}
	/// <summary>
	/// Waits 0.3 s, longer than canvasshow's 0.1 s, so the popup sees its flag before this clears
	/// it. Each raised flag adds its points to levelscore, increments its counter and is lowered,
	/// which stops Update from starting more coroutines for that hit.
	/// </summary>
	IEnumerator canvashide()
	{
		yield return new WaitForSeconds (0.3f);

		if(hydrantTrig == true)
		{
			levelscore += 4;
			hydrantcount += 1;
			hydrantTrig = false;

		}
		if( StreetLightTrig  == true)
		{
			levelscore += 5;
			streetlightcount += 1;
			StreetLightTrig = false;
		}
		if(trashTrig == true)
		{
			levelscore += 6 ;
			trashcount += 1;
			trashTrig = false;
		}
		if( Umbrellatrig == true)
		{
			levelscore += 10 ;
			umbrellacount += 1;
			Umbrellatrig = false;
		}
		if(FencesTrig  == true)
		{
			levelscore += 4 ;
			fencecount += 1;
			FencesTrig = false;
		}
		if(gastrig  == true)
		{
			levelscore += 10 ;
			gascount += 1;
			gastrig = false;
		}
		if(benchesTrig  == true)
		{
			levelscore += 7 ;
			benchcount += 1;
			benchesTrig = false;
		}
		if(MailTrig  == true)
		{
			levelscore += 8;
			mailcount += 1;
			MailTrig = false;
		}
		if(signboardtrig  == true)
		{
			levelscore += 9 ;
			signboardcount += 1;
			signboardtrig = false;
		}
		if(walltrig  == true)
		{
			levelscore += 15 ;
			wallcount += 1;
			walltrig = false;
		}
		if(dead  == true)
		{
			levelscore += 20 ;
			deadcount += 1;
			dead = false;
		}
		if(CarTrig  == true)
		{
			levelscore += 15 ;
			carcount += 1;
			CarTrig = false;
		}
		if( animaltrig  == true)
		{
			levelscore += 20 ;
			animalcount += 1;
			animaltrig = false;
		}
	}

	/// <summary>
	/// The goal is marked and the timer, player and controls are stopped at once, but the score is
	/// saved only after 3 s of scaled time. With TimeStart false and at least 2 s left, Update
	/// neither counts down nor fails the run meanwhile. The saved total is the stored TotalScore
	/// plus levelscore: stored 500 and levelscore 1120 give 1620.
	/// </summary>
	IEnumerator Success()
	{
		MarkLevelCompleted();
		TimeStart = false;
		PlayerController.stopPlayer = true;
		Control.SetActive (false);
		yield return new WaitForSeconds (3);
		TotalScore = PlayerPrefs.GetInt ("TotalScore");
		PlayerPrefs.SetInt ("TotalScore", TotalScore+levelscore);
		TotalScore = PlayerPrefs.GetInt ("TotalScore");
		SuccessTotal.text = TotalScore.ToString ();
		SuccessWind .enabled = true;
	}

	/// <summary>
	/// Records completion under the current level name in the MadLevel profile and sets completed
	/// for WaitForAnimation.
	/// </summary>
	private void MarkLevelCompleted() {
		MadLevelProfile.SetCompleted(MadLevel.currentLevelName, true);
		completed = true;
	}

	/// <summary>
	/// After 2 s, a completed level continues through a MadLevel extension if one can continue.
	/// Otherwise it loads the next Level-type entry in the group, and otherwise it falls back to
	/// the level select screen. An unfinished level goes straight back.
	/// </summary>
	IEnumerator WaitForAnimation() {
		yield return new WaitForSeconds(2);

		if (completed) {
			// display next level
			if (MadLevel.hasExtension && MadLevel.CanContinue()) {
				MadLevel.Continue();
			} else if (MadLevel.HasNextInGroup(MadLevel.Type.Level)) {
				MadLevel.LoadNextInGroup(MadLevel.Type.Level);
			} else {
				// no level left to display, get back to levels screen
				LoadLevelSelectScreen();
			}

		} else {
			// get back to levels screen
			LoadLevelSelectScreen();
		}
	}

	public void LoadLevelSelectScreen() {
		// Goes back to the "MainLevel" level, or else to the first
		// other level available in the current group.
		// This behavior is meant only as a fallback.

		if (MadLevel.activeConfiguration.FindLevelByName("MainLevel") != null) {
			MadLevel.LoadLevelByName("MainLevel");

		} else {
			var currentGroupName = MadLevel.currentGroupName;
			MadLevelConfiguration.Group currentGroup = MadLevel.activeConfiguration.FindGroupByName(currentGroupName);
			// Only Other-type levels in the current group qualify, sorted by order, so
			// FirstOrDefault picks the lowest. It gives null when none qualify, which leads to the
			// error log.
			var possibleLevels = from level in MadLevel.activeConfiguration.levels
				where level.groupId == currentGroup.id && level.type == MadLevel.Type.Other
				orderby level.order
				select level;
			
			var fallbackLevel = possibleLevels.FirstOrDefault();
			if (fallbackLevel != null) {
				MadLevel.LoadLevelByName(fallbackLevel.name);
			} else {
				Debug.LogError("Cannot found level to get back to :-(");
			}
		}
	}
}

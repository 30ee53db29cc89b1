/*
 * Runs one mission in the level scene. Start reads the mission string from MadLevel, turns on that
 * mission's enemies and civilians, moves the player to its spawn point, and sets the countdown and
 * the target count. Each frame, Update refreshes the health and score texts and ticks the timer.
 * It ends the mission once, through the shared isBusy flag, on a win (targets reach zero), a death
 * (playerH at or below zero) or a timeout. Other scripts feed it through UpdateTarget, UpdateScr
 * and the static playerH. A win marks the level completed, saves the running score in PlayerPrefs,
 * switches to the second camera and shows the win canvas, while death or timeout shows the lose
 * canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {
  public bool isBusy = false;
  public GameObject[] EnmiesLoc;
  public UnityEngine.UI.Text scoretext;
  public UnityEngine.UI.Text PHealthtext;

  public static int score = 0;
  public Alignment scoreAlignment;
  public bool EnableScoreText;

  public float rightOffset;
  public float bottomOffset;

  public bool EnableBonuses;
  public string BonusesName = "Coins";
  public static int bonuses = 0;

  public bool EnableBonusesPicture = false;
  public Texture2D BonusesPicture;
  public Alignment bonusesAlignment;

  public bool EnableTransferToNextLevelByScore = false;
  public int NecessaryScore = 0;
  public bool ShowNecessaryScore;
  public bool DeleteScoreAfterLevel = false;

  public bool EnableTransferToNextLevelByBonuses = false;
  public int NecessaryAmountOfBonuses = 0;
  public bool ShowNecessaryAmountOfBonuses;
  public bool DeleteBonusesAfterLevel = false;

  private bool completed = false;

  public bool EnableLives = true;
  public static int lives = 3;
  public int StartAmountOfLives = 3;
  public bool IncludeZeroLife = false;
  public bool EachLevelTheSameAmountOfLives = false;
  public bool ShowAmountOfLives;
  public Alignment LivesAlignment;
  public bool EnableLifePicture = false;
  public Texture2D LifePicture;
  public UnityEngine.UI.Text timetext;
  private float timeRemaining;
  public float totalTime;
  private float timeConsumed;
  public float slowtimeallowed;
  public bool EnableHealthPictures;
  public Texture2D HealthPicture;
  public Vector2 HealthPictureSize;
  public int PlayerStartHealth = 100;
  public int PlayerMaxHealth = 100;
  public float timebomb = 10;
  public AudioClip CollectingBonusSound;
  public bool EnableGameObjectInActiveCheckPoint = false;
  public string GameObjectName;

  public GameObject[] enemy;

  public string MenuScene;

  public string[] LevelScenes;

  public string GameOverScene;

  public int scorePoints = 0;
  public int prevScore = 0;
  public int levelScore = 0;
  /// <summary>
  /// Static so PlayerController can set it to zero from a DeathField trigger; Update treats zero or
  /// less as death.
  /// </summary>
  public static int playerH;

  public static int playerMH;
  public static UnityEngine.Transform last_CP = null;

  public static bool enableGOinCP = false;
  public static string GOinCPName;

  public GameObject OurPlayer;

  public static string main_menu;
  public GameObject[] arowLoc;

  private string LevelName = string.Empty;

  // -1 until a mission sets it, so a mission without targets is never won.
  private int targets = -1;
  public int totaltargets;
  public int PlayerHealth;

  public GameObject blodParticles;
  public GameObject BloodParticle;
  public Camera Cam1;
  public Camera Cam2;

  public Canvas[] Canvases;

  /// <summary>
  /// Counts down the remaining targets. For example, M2 starts at 2, two calls with 1 reach 0, and
  /// the next Update runs the win sequence.
  /// </summary>
  public void UpdateTarget(int count) {
    targets = targets - count;
  }

  /// <summary>
  /// Lowers PlayerHealth, the number SetHealth writes to the health text every frame.
  /// </summary>
  public void Updatehealth(int damage) {
    PlayerHealth = PlayerHealth - damage;
  }

  public GameObject[] Civilans;

  private Rect scoreR;
  private string scoreT;
  private Rect bonusesR;
  private bool onceLoad;
  private Rect livesR;
  public static string unisc;

  private void Awake() {
  }

  // Use this for initialization
  private void Start() {
    // A mission won earlier leaves time stopped, and that carries over into this scene.
    Time.timeScale = 1f;
    SetHealth();

    Cam1.enabled = true;
    Cam2.enabled = false;

    playerH = PlayerHealth;
    Setscore();
    unisc = MainMenu.unisc;
    // Saves this scene for the menu's Load and Choose Level.
    LevelName = Application.loadedLevelName;
    PlayerPrefs.SetString(unisc, LevelName);
    // The list ends each name with a semicolon, as in "Level 1;Level 2;", so splitting it gives a
    // trailing empty entry. The scene is appended only if its name is not already an entry, so
    // replays add no duplicates. An empty list splits to one empty entry, so the first scene
    // played is added.
    string levels = PlayerPrefs.GetString(unisc + "_lvls", string.Empty);
    if (System.Array.IndexOf(levels.Split(';'), LevelName) < 0)
      PlayerPrefs.SetString(unisc + "_lvls", levels + LevelName + ";");
    // playerH, the value Update's death check reads and a DeathField sets to zero, starts at
    // PlayerStartHealth.
    playerH = PlayerStartHealth;
    playerMH = PlayerMaxHealth;

    // Reset in every scene, so lives taken by PlayerController.Die do not carry into the next
    // level.
    lives = StartAmountOfLives;

    // Starts from the total saved by the last won mission, so the score text shows a running
    // total.
    prevScore = PlayerPrefs.GetInt("TotalScore");

    SetTimerText();

    // Hides the first 18 enemies, the first three canvases and the first 10 civilians, so the
    // mission branches below decide what appears. The loops need at least 18 enemies, 10 civilians
    // and 4 canvases assigned.
    for (var i = 0; i < 18; i++) {
      enemy[i].SetActive(false);
    }

    for (var i = 0; i < 3; i++) {
      Canvases[i].enabled = false;
    }

    for (var i = 0; i < 10; i++) {
      Civilans[i].SetActive(false);
    }
    // Canvas 3 is shown during play, canvas 1 is shown on loss by WaitThreeSeconds, and canvas 2
    // is shown on a win by WaitTwoSeconds.
    Canvases[3].enabled = true;

    // Each mission string picks the spawn point, enemies, civilians, countdown and target count.
    // If arguments matches none, nothing is enabled, targets stays -1 and timeRemaining 0, so Update
    // shows the lose canvas at once.
    if (MadLevelManager.MadLevel.arguments == "M1") {
      OurPlayer.transform.position = arowLoc[0].transform.position;
      enemy[0].SetActive(true);
      enemy[1].SetActive(true);
      enemy[2].SetActive(true);

      Civilans[0].SetActive(true);
      Civilans[1].SetActive(true);
      Civilans[2].SetActive(true);
      Civilans[3].SetActive(true);

      enemy[0].transform.position = EnmiesLoc[0].transform.position;
      enemy[1].transform.position = EnmiesLoc[1].transform.position;
      enemy[2].transform.position = EnmiesLoc[2].transform.position;
      timeRemaining = 90;
      targets = 3;
    }

    if (MadLevelManager.MadLevel.arguments == "M2") {
      enemy[1].SetActive(true);
      enemy[3].SetActive(true);
      enemy[1].transform.position = EnmiesLoc[3].transform.position;
      enemy[3].transform.position = EnmiesLoc[4].transform.position;
      timeRemaining = 90;
      targets = 2;
      OurPlayer.transform.position = arowLoc[1].transform.position;
    }

    if (MadLevelManager.MadLevel.arguments == "M3") {
      timeRemaining = 90;
      enemy[0].SetActive(true);
      enemy[4].SetActive(true);
      enemy[4].transform.position = EnmiesLoc[5].transform.position;
      enemy[0].transform.position = EnmiesLoc[6].transform.position;
      OurPlayer.transform.position = arowLoc[2].transform.position;
      Civilans[4].SetActive(true);
      targets = 2;
    }

    if (MadLevelManager.MadLevel.arguments == "M4") {
      timeRemaining = 90;

      enemy[2].SetActive(true);
      enemy[4].SetActive(true);
      enemy[5].SetActive(true);
      enemy[4].transform.position = EnmiesLoc[7].transform.position;
      enemy[5].transform.position = EnmiesLoc[8].transform.position;
      enemy[2].transform.position = EnmiesLoc[9].transform.position;
      OurPlayer.transform.position = arowLoc[3].transform.position;

      Civilans[5].SetActive(true);
      targets = 3;
    }

    if (MadLevelManager.MadLevel.arguments == "M5") {
      timeRemaining = 120;
      targets = 4;
      OurPlayer.transform.position = arowLoc[4].transform.position;
      enemy[1].SetActive(true);
      enemy[10].SetActive(true);
      enemy[9].SetActive(true);
      enemy[0].SetActive(true);
    }

    if (MadLevelManager.MadLevel.arguments == "M6") {
      OurPlayer.transform.position = arowLoc[5].transform.position;
      timeRemaining = 120;
      targets = 4;
      enemy[6].SetActive(true);
      enemy[7].SetActive(true);
      enemy[8].SetActive(true);
      enemy[11].SetActive(true);

      enemy[6].transform.position = EnmiesLoc[14].transform.position;
      enemy[7].transform.position = EnmiesLoc[15].transform.position;
      enemy[8].transform.position = EnmiesLoc[16].transform.position;
      enemy[11].transform.position = EnmiesLoc[17].transform.position;
    }

    if (MadLevelManager.MadLevel.arguments == "M7") {
      timeRemaining = 120;
      targets = 4;
      OurPlayer.transform.position = arowLoc[6].transform.position;
      enemy[12].SetActive(true);
      enemy[0].SetActive(true);
      enemy[1].SetActive(true);
      enemy[2].SetActive(true);
      Civilans[9].SetActive(true);
      Civilans[8].SetActive(true);
    }

    if (MadLevelManager.MadLevel.arguments == "M8") {
      timeRemaining = 150;
      targets = 5;
      OurPlayer.transform.position = arowLoc[7].transform.position;
      enemy[13].SetActive(true);
      enemy[14].SetActive(true);
      enemy[15].SetActive(true);
      enemy[16].SetActive(true);
      enemy[17].SetActive(true);
    }

    if (MadLevelManager.MadLevel.arguments == "M9") {
      timeRemaining = 150;

      OurPlayer.transform.position = arowLoc[8].transform.position;
    }

    if (MadLevelManager.MadLevel.arguments == "M10") {
      enemy[1].SetActive(true);
      enemy[6].SetActive(true);
      enemy[7].SetActive(true);
      enemy[8].SetActive(true);
      enemy[9].SetActive(true);
      enemy[2].SetActive(true);
      enemy[3].SetActive(true);
      enemy[4].SetActive(true);
      enemy[5].SetActive(true);
      timeRemaining = 180;
      targets = 9;
      OurPlayer.transform.position = arowLoc[9].transform.position;
    }
    // totalTime is kept for timeConsumed, which Update derives as totalTime minus timeRemaining;
    // for example, 90 minus 60 gives 30 seconds used.
    totaltargets = targets;
    totalTime = timeRemaining;
  }

  /// <summary>
  /// Deactivates any object on layer 10 that enters this object's trigger collider.
  /// </summary>
  private void OnTriggerEnter(Collider other) {
    if (other.gameObject.layer == 10)
      other.gameObject.SetActive(false);
  }

  public void SetTimerText() {
    // The "f0" format rounds to whole seconds, so 89.6 shows as 90.
    timetext.text = timeRemaining.ToString("f0");
  }

  public void Setscore() {
    scoretext.text = prevScore.ToString();
  }

  public void SetHealth() {
    PHealthtext.text = PlayerHealth.ToString();
  }

  /// <summary>
  /// Called once on a win, from Update under the isBusy guard.
  /// </summary>
  private void MarkLevelCompleted() {
    // Stores prevScore, the total read in Start plus what UpdateScr added, as the new running total.
    MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, true);
    PlayerPrefs.SetInt("TotalScore", prevScore);
    completed = true;
  }

  /// <summary>
  /// Adds points to the running total. For example, a stored total of 50 plus UpdateScr(20) gives
  /// 70, which Setscore shows next frame and which is saved only if the mission is won.
  /// </summary>
  public void UpdateScr(int scr) {
    prevScore = prevScore + scr;
    scorePoints = prevScore;
  }

  /// <summary>
  /// Loss sequence: switches to the second camera at once and shows the lose canvas three seconds
  /// later, leaving time running.
  /// </summary>
  private IEnumerator WaitThreeSeconds() {
    Cam1.enabled = false;
    Cam2.enabled = true;
    yield return new WaitForSeconds(3);
    Canvases[1].enabled = true;
  }

  /// <summary>
  /// Win sequence: switches cameras, shows the win canvas after two seconds, and freezes time two
  /// seconds after that. WaitForSeconds uses scaled time, so the freeze comes last.
  /// </summary>
  private IEnumerator WaitTwoSeconds() {
    Cam1.enabled = false;
    Cam2.enabled = true;
    yield return new WaitForSeconds(2);
    Canvases[2].enabled = true;

    yield return new WaitForSeconds(2);
    Time.timeScale = 0;
  }

  private void Update() {
    SetHealth();
    // isBusy is set by the first of win, death or timeout, so the mission ends once.
    if (targets == 0 && !isBusy) {
      isBusy = true;
      // MarkLevelCompleted runs in this same frame; only the canvas and the time freeze wait on
      // the coroutine.
      StartCoroutine(WaitTwoSeconds());
      MarkLevelCompleted();
    }
    Setscore();

    // Checked after the win, so a win and a death in the same frame count as a win. "Die" is sent
    // by message to the Player-tagged object, where PlayerController.Die handles it.
    if (playerH <= 0 && !isBusy) {
      isBusy = true;
      GameObject.FindGameObjectWithTag("Player").SendMessage("Die");

      StartCoroutine(WaitThreeSeconds());
    }

    // The countdown stops once it is at or below zero, so it overshoots by at most one frame. For
    // example, 0.01 minus a 0.016 frame leaves -0.006, and there is no further decrement.
    if (timeRemaining > 0) {
      timeRemaining -= Time.deltaTime;
      SetTimerText();
    }
    if (timebomb > 0) {
      timebomb -= Time.deltaTime;
    }
    timeConsumed = totalTime - timeRemaining;
    if (timeRemaining < 3) {
    }
    // Timeout is checked last, so it ends the mission only if neither a win nor a death has
    // already set isBusy.
    if (timeRemaining <= 0 && !isBusy) {
      isBusy = true;
      StartCoroutine(WaitThreeSeconds());
    }
  }

  /// <summary>
  /// Needs an AudioSource on this object; each call replaces its clip with the bonus sound and
  /// restarts it.
  /// </summary>
  public void BonusCollected() {
    GetComponent<AudioSource>().clip = CollectingBonusSound;
    GetComponent<AudioSource>().Play();
  }
}

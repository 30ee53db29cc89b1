/*
 * Drives the game through the host's text commands (clicks, frame steps, timed waits, key presses,
 * trigger entries, hits and messages sent to named objects) and checks the loaded scene, UI texts,
 * canvases, cameras, saved PlayerPrefs and console output. A scene change asked for by a command
 * shows up only after a following "frames 1", so most checks come after one. PlayerPrefs set
 * before a command stand in for saved game data, and "wait" moves game time in seconds, as the
 * timer texts show.
 */
using MadLevelManager;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the game, in the order of JOBS.md.</summary>
public class JobTests : HostTest {
  [Fact]
  public void MenuPlayLoadsTheNextSceneAndExitQuits() {
    Assert.Contains("label \"Main Menu\"", Engine.Dump());
    Run("click Play", "frames 1");
    Assert.Equal("MadLevel", Application.loadedLevelName);

    // Restarting the host brings back the main menu, so Exit can be clicked after Play has left
    // it.
    Program.Start();
    Run("click Exit");
    Assert.True(Engine.quit);
  }

  [Fact]
  public void LoadOpensTheSavedSceneOrLevel1() {
    // With nothing saved, Load falls back to "Level 1", which cannot be loaded here: the error is
    // printed and the menu scene stays.
    Run("click Load", "frames 1");
    Assert.Contains("error: Level 'Level 1' couldn't be loaded", output.ToString());
    Assert.Equal("MainMenu", Application.loadedLevelName);

    PlayerPrefs.SetString("APK3D_1", "City");
    Run("click Load", "frames 1");
    Assert.Equal("City", Application.loadedLevelName);
  }

  [Fact]
  public void ChooseLevelListsTheSavedScenesWithoutEmptyPieces() {
    // The ";;" and the trailing ";" make empty pieces, and none of them may become a button.
    PlayerPrefs.SetString("APK3D_1_lvls", "City;;Missions;");
    Run("click \"Choose Level\"");
    Assert.Equal(new[] { "label \"Main Menu\" (510, 80, 400, 100)", "button \"City\"", "button \"Missions\"", "button \"Return\"" },
      Engine.Dump().Split('\n')[3..7]);
    Run("click Missions", "frames 1");
    Assert.Equal("Missions", Application.loadedLevelName);
  }

  [Fact]
  public void CreditsBreakLinesAtDollarsAndReturn() {
    Run("click Credits");
    // Each "$" in the credits becomes a line break, and a break also follows the last line.
    Assert.Contains("text area \"Smash levels and missions\\nMade by the studio\\nThanks for playing\\n\"", Engine.Dump());
    Run("click Return");
    Assert.Contains("button \"Play\"", Engine.Dump());
  }

  [Fact]
  public void MissionSetupPlacesPlayerEnemiesAndTexts() {
    Run("level \"Mission 1\"", "frames 1");
    // Player and Enemy2 are moved to the mission's set z positions, Civilian3 is kept, and Enemy3
    // and Civilian4 are switched off.
    Assert.Equal(400, Get<Transform>("Player").position.z);
    Assert.Equal(300, Get<Transform>("Enemy2").position.z);
    Assert.True(Active("Civilian3"));
    Assert.False(Active("Enemy3"));
    Assert.False(Active("Civilian4"));
    Assert.Equal(("90", "0", "100"), (TextOf("TimeText"), TextOf("ScoreText"), TextOf("HealthText")));
  }

  [Fact]
  public void MissionCountdownEndsInTheLoseCanvas() {
    // The mission clock starts at 90 and counts down by one per second: after 1 s it reads "89".
    Run("level \"Mission 1\"", "frames 1", "wait 1");
    Assert.Equal("89", TextOf("TimeText"));
    Run("wait 89");
    // At 90 s the second camera takes over at once, and the lose canvas follows 3 s later.
    Assert.True(Get<Camera>("Camera2").enabled);
    Assert.False(Get<Canvas>("Canvas1").enabled);
    Run("wait 3");
    Assert.True(Get<Canvas>("Canvas1").enabled);
  }

  [Fact]
  public void DeathFieldKillsThePlayerOnce() {
    // Two frames inside the death field take only one life, so lives stay at 2 and the death
    // animation plays once.
    Run("level \"Mission 1\"", "frames 1", "enter Player DeathField", "frames 2");
    Assert.Equal(2, LevelManager.lives);
    Assert.Equal("dieAnimation", Get<Animation>("Player").clip.name);
    Run("wait 1");
    Assert.Equal(2, LevelManager.lives);
    Assert.Equal("idleAnimation", Get<Animation>("Player").clip.name);
    // After the death, the lose canvas shows 3 s after entry.
    Run("wait 2");
    Assert.True(Get<Canvas>("Canvas1").enabled);
  }

  [Fact]
  public void MissionWonWhenTargetsAreDown() {
    PlayerPrefs.SetInt("TotalScore", 40);
    // With 3 targets down the mission is won: the saved total goes from 40 to 40 + 30 = 70 and the
    // completion flag becomes 1.
    Run("level \"Mission 1\"", "frames 1", "send Mission UpdateScr 30", "send Mission UpdateTarget 3", "frames 1");
    Assert.True(Get<Camera>("Camera2").enabled);
    Assert.Equal(70, PlayerPrefs.GetInt("TotalScore"));
    Assert.Equal(1, PlayerPrefs.GetInt("Mission 1_completed"));
    Run("wait 2");
    Assert.True(Get<Canvas>("Canvas2").enabled);
    // The win canvas comes at 2 s with time still running, and time stops (scale 0) 2 s later.
    Assert.Equal(1, Time.timeScale);
    Run("wait 2");
    Assert.Equal(0, Time.timeScale);

    // Saved once, at the win; the next mission runs in time again and keeps the total.
    Run("send Mission UpdateScr 5", "frames 1");
    Assert.Equal(70, PlayerPrefs.GetInt("TotalScore"));
    // After a win the next mission's clock runs again (90 to 89), and a partial target count
    // leaves the saved total at 70.
    Run("level \"Mission 2\"", "frames 1", "wait 1", "send Mission UpdateTarget 2", "frames 1");
    Assert.Equal("89", TextOf("TimeText"));
    Assert.Equal(70, PlayerPrefs.GetInt("TotalScore"));
  }

  [Fact]
  public void MissionCallsUpdateTextsPlayBonusAndSwitchOffLayer10() {
    Run("level \"Mission 1\"", "frames 1", "send Mission UpdateScr 30", "send Mission Updatehealth 25",
      "send Mission BonusCollected", "enter Mission Coin", "enter Mission Enemy0", "frames 1");
    Assert.Equal(("30", "75"), (TextOf("ScoreText"), TextOf("HealthText")));
    Assert.Contains("play CollectingBonusSound", output.ToString());
    Assert.False(Active("Coin"));
    Assert.True(Active("Enemy0"));
  }

  [Fact]
  public void PlayerRunsAndAttacks() {
    Run("level \"Mission 1\"", "frames 1", "hold w", "wait 1", "release w");
    // Holding w runs the player 10 units in one second, from z 400 to 410.
    Assert.Equal(410, Get<Transform>("Player").position.z, 0.01);
    Assert.Equal("runAnimation", Get<Animation>("Player").clip.name);

    Run("press e");
    Assert.True(PlayerController.attack);
    Assert.Equal("attackAnimation", Get<Animation>("Player").clip.name);
    Assert.Contains("play SoundOfAttack", output.ToString());
    // The attack flag is cleared within 1.5 s of pressing e.
    Run("wait 1.5");
    Assert.False(PlayerController.attack);
  }

  [Fact]
  public void SmashLevelStartsWithItsTextVehicleAndTimer() {
    Run("level \"Level 2\"", "frames 1");
    // The start canvas names the level's goal, and only the first vehicle is shown because no
    // vehicles are bought.
    Assert.StartsWith("Find And Hit 20 Hydrants", TextOf("StartText"));
    Assert.True(Active("Vehicle0"));
    Assert.False(Active("Vehicle1"));
    Assert.Equal(50, Get<Transform>("PlayerPosition0").position.x);
    Assert.False(Active("Control"));

    // Cancelling the start canvas turns on the controls, starts the music and starts a count that
    // reads 139 one second later.
    Run("send Level CancelCanvas", "wait 1");
    Assert.True(Active("Control"));
    Assert.False(Get<Canvas>("StartCanvas").enabled);
    Assert.Equal("139", TextOf("TimeCount"));
    Assert.Contains("play sound_touch\nplay Music\n", output.ToString());

    // After a restart, a bought count of 2 shows Vehicle2 in place of Vehicle0.
    inappurchase.count = 2;
    Run("send Level RestartButton", "frames 1");
    Assert.True(Active("Vehicle2"));
    Assert.False(Active("Vehicle0"));
  }

  [Fact]
  public void SmashHitScoresOnce() {
    // A hit plays the hydrant sound and spawns a particle clone at once, while the score popup
    // comes later.
    Run("level \"Level 2\"", "frames 1", "hit Hydrant");
    Assert.Contains("play HydrantSound", output.ToString());
    Assert.True(Active("HydrantParticle(Clone)"));
    Run("wait 0.2");
    Assert.True(Get<Canvas>("ScoreCanvas").enabled);
    Assert.Equal("Hydrant +4", TextOf("ScoreMessage"));
    Assert.Equal("1", TextOf("Count1"));
    // About 1.4 s after the hit, the score (+4) and the hydrant count (1) are added and the popup
    // is hidden.
    Run("wait 1.2");
    var window = Get<PopUpWindow>("Level");
    Assert.Equal((4, 1), (window.levelscore, window.hydrantcount));
    Assert.False(Get<Canvas>("ScoreCanvas").enabled);
  }

  [Fact]
  public void SmashGoalCompletesTheLevel() {
    PlayerPrefs.SetInt("TotalScore", 500);
    Run("level \"Level 3\"", "frames 1");
    // Five animal hits are not enough, and the sixth completes Level 3.
    for (int i = 0; i < 5; i++)
      Run("hit Animal", "wait 0.4");
    Assert.Equal(0, PlayerPrefs.GetInt("Level 3_completed"));
    Run("hit Animal", "wait 0.4");
    // The saved total is shown as 500 + 1120 = 1620 on the success canvas, 3 s after the player
    // stops.
    Assert.Equal(1120, Get<PopUpWindow>("Level").levelscore);
    Assert.Equal(1, PlayerPrefs.GetInt("Level 3_completed"));
    Assert.True(PlayerController.stopPlayer);
    Run("wait 3");
    Assert.True(Get<Canvas>("SuccessCanvas").enabled);
    Assert.Equal("1620", TextOf("SuccessTotal"));

    Run("level \"Level 5\"", "frames 1");
    // Level 5 needs ten mailbox hits to complete.
    for (int i = 0; i < 10; i++)
      Run("hit MailBox", "wait 0.4");
    Assert.Equal(1, PlayerPrefs.GetInt("Level 5_completed"));
  }

  [Fact]
  public void SmashTimeoutFailsTheLevel() {
    // The fail canvas is still hidden after 139 s and shows at 140 s, with the controls off, the
    // player stopped and time frozen.
    Run("level \"Level 1\"", "frames 1", "send Level CancelCanvas", "wait 139");
    Assert.False(Get<Canvas>("FailCanvas").enabled);
    Run("wait 1");
    Assert.True(Get<Canvas>("FailCanvas").enabled);
    Assert.False(Active("Control"));
    Assert.True(PlayerController.stopPlayer);
    Assert.Equal(0, Time.timeScale);
  }

  [Fact]
  public void PauseStopsTimeUntilResume() {
    Run("level \"Level 1\"", "frames 1", "send Level CancelCanvas", "press escape");
    // Escape pauses the level: the timer does not move during 2 s of waiting, and after Resume it
    // drops by 1 in one second.
    float timer = Get<PopUpWindow>("Level").MyTimer;
    Run("wait 2");
    Assert.True(Get<Canvas>("PauseCanvas").enabled);
    Assert.Equal(timer, Get<PopUpWindow>("Level").MyTimer);

    Run("send Level ResumeButton", "wait 1");
    Assert.False(Get<Canvas>("PauseCanvas").enabled);
    Assert.Equal(timer - 1, Get<PopUpWindow>("Level").MyTimer, 0.01);
  }

  [Theory]
  [InlineData("HomeButton", "MainMenu")]
  [InlineData("RestartButton", "City")]
  [InlineData("nextLevel", "MadLevel")]
  [InlineData("LoadLevelSelectScreen", "MadLevel")]
  public void LevelButtonsLoadTheirScene(string button, string scene) {
    Run("level \"Level 2\"", "frames 1", "send Level " + button, "frames 1");
    // Each button's scene change is the last line the host prints.
    Assert.EndsWith("scene " + scene + "\n", output.ToString());
  }

  [Fact]
  public void RateOpensTheStorePage() {
    Run("level \"Level 2\"", "frames 1", "send Level RateButton");
    // Rate writes the store search it opens to the console.
    Assert.Contains("open https://play.google.com/store/search?q=lorletor", output.ToString());
  }

  [Fact]
  public void CoinRotatesByItsAnglesPerSecond() {
    Run("level \"Mission 1\"", "frames 1");
    float before = Get<Transform>("Coin").rotation.eulerAngles.z;
    Run("wait 1");
    // The coin turns 140 degrees about z in one second.
    Assert.Equal(before + 140, Get<Transform>("Coin").rotation.eulerAngles.z, 0.1);
  }

  [Fact]
  public void HintShowsItsTextWhenThePlayerEnters() {
    // Only the player entering the hint shows its text and hides the arrow; Enemy0 entering
    // changes nothing.
    Run("level \"Mission 1\"", "frames 1", "enter Hint Enemy0");
    Assert.False(Get<Renderer>("HintText").enabled);
    Run("enter Hint Player");
    Assert.True(Get<Renderer>("HintText").enabled);
    Assert.False(Get<Renderer>("Arrow").enabled);
  }
}

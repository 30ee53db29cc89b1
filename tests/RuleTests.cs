/*
 * Checks the branches under the jobs: which menu buttons are drawn and where, credits without line
 * breaks, level arguments that match nothing, repeated hits, per-kind scores, how saved scenes are
 * kept, per-mission enemy placement and targets, player movement modes, and the fallbacks of the
 * level-select button. Each test changes configuration, flags or objects on the fresh host before
 * running commands.
 */
using MadLevelManager;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests : HostTest {
  [Theory]
  [InlineData(true, true, true, 558)]
  [InlineData(true, true, false, 483)]
  [InlineData(true, false, true, 483)]
  [InlineData(true, false, false, 408)]
  [InlineData(false, true, true, 483)]
  [InlineData(false, true, false, 408)]
  [InlineData(false, false, true, 408)]
  [InlineData(false, false, false, 333)]
  public void MenuStacksOnlyTheEnabledButtons(bool saves, bool levelChoice, bool credits, int exitY) {
    // Each enabled optional button pushes Exit down by 75: from 333 with none up to 333 + 3 × 75 =
    // 558 with all three.
    var menu = Get<MainMenu>("Menu");
    (menu.EnableSaves, menu.EnableLevelChoice, menu.EnableCredits) = (saves, levelChoice, credits);
    Run("frames 1");
    string dump = Engine.Dump();
    Assert.Contains("button \"Exit\" (426, " + exitY + ", 426, 100)", dump);
    Assert.Equal(saves, dump.Contains("\"Load\""));
    Assert.Equal(levelChoice, dump.Contains("\"Choose Level\""));
    Assert.Equal(credits, dump.Contains("\"Credits\""));
  }

  [Fact]
  public void CreditsWithoutLinesShowTheRawText() {
    // With line breaking off, the "$" separators stay in the credits text.
    Get<MainMenu>("Menu").EnableLines = false;
    Run("click Credits");
    Assert.Contains("text area \"Smash levels and missions$Made by the studio$Thanks for playing\"", Engine.Dump());
  }

  [Fact]
  public void ArgumentsMatchingNoLevelOrMissionLoseAtOnce() {
    var levels = MadLevel.activeConfiguration.levels;
    // Both levels point at real scenes but carry arguments that match no known level or mission.
    levels.Add(new MadLevelConfiguration.Level { name = "Level 11", sceneName = "City", arguments = "R11", type = MadLevel.Type.Level });
    levels.Add(new MadLevelConfiguration.Level { name = "Mission 11", sceneName = "Missions", arguments = "M11", type = MadLevel.Type.Level });

    Run("level \"Mission 11\"", "frames 1");
    // The unmatched mission is lost at once: camera 2 at the start, the lose canvas after 3 s, and
    // no completion flag saved.
    Assert.True(Get<Camera>("Camera2").enabled);
    Run("wait 3");
    Assert.True(Get<Canvas>("Canvas1").enabled);
    Assert.Equal(0, PlayerPrefs.GetInt("Mission 11_completed"));

    Run("level \"Level 11\"", "frames 1");
    // An unmatched smash level shows its fail canvas on the first frame.
    Assert.True(Get<Canvas>("FailCanvas").enabled);
  }

  [Fact]
  public void SecondHitOnlyPushes() {
    // The repeated hit on an already hit hydrant scores nothing, so two hits count, 2 × 4 = 8.
    Run("level \"Level 2\"", "frames 1", "hit Hydrant", "wait 0.5", "hit Hydrant", "wait 0.5", "hit Hydrant1", "wait 0.5");
    var window = Get<PopUpWindow>("Level");
    Assert.Equal((2, 8), (window.hydrantcount, window.levelscore));
    // The repeat still pushes the hydrant (velocity z 5), while the untouched Hydrant2 stays at
    // rest.
    Assert.Equal(5, Get<Rigidbody>("Hydrant1").velocity.z, 0.01);
    Assert.Equal(0, Get<Rigidbody>("Hydrant2").velocity.z);
  }

  [Fact]
  public void AnimalsAndCiviliansScore20Each() {
    // Animals and civilians each add 20 with their own popup text, 20 + 20 = 40.
    Run("level \"Level 8\"", "frames 1", "hit Animal", "wait 0.2");
    Assert.Equal("Animal Smashed  +20", TextOf("ScoreMessage"));
    Run("wait 1", "hit Civilian", "wait 0.2");
    Assert.Equal("Smashed You beauty +20", TextOf("ScoreMessage"));
    Run("wait 0.3");
    var window = Get<PopUpWindow>("Level");
    Assert.Equal((1, 1, 40), (window.animalcount, window.deadcount, window.levelscore));
  }

  [Fact]
  public void PlayedMissionIsOfferedByLoadAndChooseLevel() {
    Run("level \"Mission 1\"", "frames 1", "level \"Mission 2\"", "frames 1", "level MainMenu", "frames 1");
    // Two missions in the same scene are stored as one "Missions;" entry, and both Choose Level
    // and Load then open it.
    Assert.Equal("Missions;", PlayerPrefs.GetString("APK3D_1_lvls"));
    Run("click \"Choose Level\"", "click Missions", "frames 1");
    Assert.Equal("Missions", Application.loadedLevelName);
    Run("level MainMenu", "frames 1", "click Load", "frames 1");
    Assert.Equal("Missions", Application.loadedLevelName);
  }

  [Fact]
  public void Mission4PlacesEachEnemyItEnables() {
    Run("level \"Mission 4\"", "frames 1");
    // Mission 4 puts Enemy4, Enemy5 and Enemy2 on points 7, 8 and 9.
    Assert.Equal(Get<Transform>("EnemyPoint7").position, Get<Transform>("Enemy4").position);
    Assert.Equal(Get<Transform>("EnemyPoint8").position, Get<Transform>("Enemy5").position);
    Assert.Equal(Get<Transform>("EnemyPoint9").position, Get<Transform>("Enemy2").position);
  }

  [Fact]
  public void Mission10IsWonOnlyWhenItsNineTargetsAreDown() {
    // Eight targets do not win Mission 10; the ninth brings the win canvas about 2 s later.
    Run("level \"Mission 10\"", "frames 1", "send Mission UpdateTarget 8", "wait 3");
    Assert.False(Get<Canvas>("Canvas2").enabled);
    Run("send Mission UpdateTarget 1", "wait 2.1");
    Assert.True(Get<Canvas>("Canvas2").enabled);
  }

  [Fact]
  public void PlayerWalksTurnsJumpsAndStops() {
    // After f the player walks at 1 unit per second, turns 80 degrees per second with d, and jumps
    // to about 3.5 in height.
    Run("level \"Mission 1\"", "frames 1", "press f", "hold w", "wait 1", "release w");
    Assert.Equal(401, Get<Transform>("Player").position.z, 0.01);

    Run("hold d", "wait 1", "release d");
    Assert.Equal(80, Get<Transform>("Player").rotation.eulerAngles.y, 0.1);

    Run("press space", "wait 1");
    Assert.Equal(3.5, Get<Transform>("Player").position.y, 0.2);

    // With the stop flag set, held keys no longer move the player.
    PlayerController.stopPlayer = true;
    Run("hold w", "wait 1");
    Assert.Equal(401, Get<Transform>("Player").position.z, 0.01);
  }

  [Fact]
  public void LevelSelectFallsBackToTheGroupsFirstOtherLevel() {
    var levels = MadLevel.activeConfiguration.levels;
    Run("level \"Level 2\"", "frames 1");
    // With "MainLevel" removed, the button loads MainMenu, which is still of type Other.
    levels.RemoveAll(l => l.name == "MainLevel");
    Run("send Level LoadLevelSelectScreen", "frames 1");
    Assert.Equal("MainMenu", Application.loadedLevelName);

    Run("level \"Level 2\"", "frames 1");
    levels.RemoveAll(l => l.type == MadLevel.Type.Other);
    Run("send Level LoadLevelSelectScreen", "frames 1");
    // With no Other-type level left, the error is printed and the level's own scene, City, loads
    // again.
    Assert.Equal("City", Application.loadedLevelName);
    Assert.Contains("error: Cannot found level to get back to :-(", output.ToString());
  }
}

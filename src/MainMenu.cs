/*
 * Draws the main menu with immediate-mode GUI, switching between three pages held in page: 0 for
 * the main buttons, 1 for the list of reached levels and 2 for credits. The button column changes
 * with the EnableSaves, EnableLevelChoice and EnableCredits flags, and each combination has its
 * own branch so the shown buttons stack without gaps. Awake publishes UniSaveCode as the static
 * unisc. LevelManager uses that key to save the current scene and the list of reached levels,
 * which Load and Choose Level then read.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
  public string UniSaveCode = "APK3D_1";

  public GUISkin guiSkin;

  public bool EnableSaves;

  public bool EnableLevelChoice;

  public bool EnableCredits;

  public string Credits;

  public bool EnableLines = false;

  private int page;

  private Vector2 scrollPosition;
  /// <summary>
  /// Static so it keeps its value across scene loads and LevelManager can read it in level scenes.
  /// </summary>
  public static string unisc;

  private void Awake() {
    unisc = UniSaveCode;
  }

  private void OnGUI() {
    GUI.skin = guiSkin;

    GUI.Label(new Rect((Screen.width / 2) - 130, (Screen.height / 4) - 100, 400, 100), "Main Menu", "MainMenu");

    // Buttons sit in slots 75 pixels apart, measured from Screen.height/2.5, with Play at -30. For
    // example, with saves and credits on but no level choice, Load takes +45, Credits +120 and
    // Exit +195.
    if (page == 0) {
      if (GUI.Button(new Rect(Screen.width / 3, (Screen.height / 2.5f) - 30, Screen.width / 3, 100), "Play", "MButton")) {
        // Loads the scene that follows the menu in build order.
        Application.LoadLevel(Application.loadedLevel + 1);
      }

      if (EnableSaves) {
        if (GUI.Button(new Rect(Screen.width / 3, (Screen.height / 2.5f) + 45, Screen.width / 3, 100), "Load", "MButton")) {
          // Loads the scene name LevelManager saved under this key, or the scene named "Level 1"
          // if none is stored.
          Application.LoadLevel(PlayerPrefs.GetString(UniSaveCode, "Level 1"));
        }

        if (EnableLevelChoice) {
          if (GUI.Button(new Rect(Screen.width / 3, (Screen.height / 2.5f) + 120, Screen.width / 3, 100), "Choose Level", "MButton")) {
            page = 1;
          }

          if (EnableCredits) {
            if (GUI.Button(new Rect(Screen.width / 3, (Screen.height / 2.5f) + 195, Screen.width / 3, 100), "Credits", "MButton")) {
              page = 2;
            }

            if (GUI.Button(new Rect(Screen.width / 3, (Screen.height / 2.5f) + 270, Screen.width / 3, 100), "Exit", "MButton")) {
              Application.Quit();
            }
          }
          else {
            if (GUI.Button(new Rect(Screen.width / 3, (Screen.height / 2.5f) + 195, Screen.width / 3, 100), "Exit", "MButton")) {
              Application.Quit();
            }
          }
        }
        else {
          if (EnableCredits) {
            if (GUI.Button(new Rect(Screen.width / 3, (Screen.height / 2.5f) + 120, Screen.width / 3, 100), "Credits", "MButton")) {
              page = 2;
            }

            if (GUI.Button(new Rect(Screen.width / 3, (Screen.height / 2.5f) + 195, Screen.width / 3, 100), "Exit", "MButton")) {
              Application.Quit();
            }
          }
          else {
            if (GUI.Button(new Rect(Screen.width / 3, (Screen.height / 2.5f) + 120, Screen.width / 3, 100), "Exit", "MButton")) {
              Application.Quit();
            }
          }
        }
      }
      else {
        if (EnableLevelChoice) {
          if (GUI.Button(new Rect(Screen.width / 3, (Screen.height / 2.5f) + 45, Screen.width / 3, 100), "Choose Level", "MButton")) {
            page = 1;
          }

          if (EnableCredits) {
            if (GUI.Button(new Rect(Screen.width / 3, (Screen.height / 2.5f) + 120, Screen.width / 3, 100), "Credits", "MButton")) {
              page = 2;
            }

            if (GUI.Button(new Rect(Screen.width / 3, (Screen.height / 2.5f) + 195, Screen.width / 3, 100), "Exit", "MButton")) {
              Application.Quit();
            }
          }
          else {
            if (GUI.Button(new Rect(Screen.width / 3, (Screen.height / 2.5f) + 120, Screen.width / 3, 100), "Exit", "MButton")) {
              Application.Quit();
            }
          }
        }
        else {
          if (EnableCredits) {
            if (GUI.Button(new Rect(Screen.width / 3, (Screen.height / 2.5f) + 45, Screen.width / 3, 100), "Credits", "MButton")) {
              page = 2;
            }

            if (GUI.Button(new Rect(Screen.width / 3, (Screen.height / 2.5f) + 120, Screen.width / 3, 100), "Exit", "MButton")) {
              Application.Quit();
            }
          }
          else {
            if (GUI.Button(new Rect(Screen.width / 3, (Screen.height / 2.5f) + 45, Screen.width / 3, 100), "Exit", "MButton")) {
              Application.Quit();
            }
          }
        }
      }
    }
    else if (page == 1) {
      GUILayout.BeginArea(new Rect(Screen.width / 3, (Screen.height / 2.5f) - 30, Screen.width / 3, Screen.height / 2));
      scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(Screen.width / 3), GUILayout.Height((Screen.height / 2) - 100));

      // Reads the semicolon-terminated list written by LevelManager; empty entries, such as the
      // one after the last semicolon, get no button.
      string levels = PlayerPrefs.GetString(unisc + "_lvls", string.Empty);
      if (levels.Length > 0) {
        string[] names = levels.Split(';');

        foreach (string s in names) {
          if (s != string.Empty)
            if (GUILayout.Button(s, "MButton")) {
              Application.LoadLevel(s);
            }
        }
      }

      GUILayout.EndScrollView();

      if (GUILayout.Button("Return", "MButton")) {
        page = 0;
      }
      GUILayout.EndArea();
    }
    else if (page == 2) {
      GUILayout.BeginArea(new Rect(Screen.width / 3, (Screen.height / 2.5f) - 30, Screen.width / 3, Screen.height / 2));

      if (EnableLines) {
        // With EnableLines, each $ in Credits marks a line break. For example, "A$B" becomes A and
        // B on separate lines, each followed by a newline.
        string[] Lines = Credits.Split('$');

        string AllLines = string.Empty;

        foreach (string s in Lines) {
          AllLines = AllLines + s + "\n";
        }

        GUILayout.TextArea(AllLines);
      }
      else {
        GUILayout.TextArea(Credits);
      }

      if (GUILayout.Button("Return", "MButton")) {
        page = 0;
      }
      GUILayout.EndArea();
    }
  }
}

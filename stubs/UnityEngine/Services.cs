// Stand-in for the Unity engine: time, input, saved preferences, the application, the screen, the
// immediate-mode GUI and the log, as far as the scripts call them. What a person would see or hear
// is printed to standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine {
  public static class Time {
    public static float timeScale = 1;

    /// <summary>A frame is 1/60 s of game time, scaled.</summary>
    public static float deltaTime => timeScale / 60f;
  }

  public class WaitForSeconds {
    internal readonly float seconds;

    public WaitForSeconds(float seconds) {
      this.seconds = seconds;
    }
  }

  public enum KeyCode { A, D, S, W, Escape }

  /// <summary>Keys by Unity's names ("w", "space", "escape"); the host holds and releases them.</summary>
  public static class Input {
    internal static readonly HashSet<string> held = new HashSet<string>();
    internal static readonly HashSet<string> down = new HashSet<string>();

    public static bool GetKey(KeyCode key) {
      return held.Contains(key.ToString().ToLowerInvariant());
    }

    public static bool GetKeyDown(string name) {
      return down.Contains(name);
    }

    public static bool GetButton(string buttonName) {
      // Only Jump, bound to space, answers and any other name gives false, whereas Unity throws
      // for a button not set up in its Input Manager.
      return buttonName == "Jump" && held.Contains("space");
    }

    public static void Hold(string key) {
      if (held.Add(key))
        down.Add(key);
    }

    public static void Release(string key) {
      held.Remove(key);
    }
  }

  /// <summary>Kept in memory for the run.</summary>
  public static class PlayerPrefs {
    internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

    public static int GetInt(string key, int defaultValue = 0) {
      return values.TryGetValue(key, out var value) && value is int i ? i : defaultValue;
    }

    public static void SetInt(string key, int value) {
      values[key] = value;
    }

    public static string GetString(string key, string defaultValue = "") {
      return values.TryGetValue(key, out var value) && value is string s ? s : defaultValue;
    }

    public static void SetString(string key, string value) {
      values[key] = value;
    }

    public static void DeleteAll() {
      values.Clear();
    }
  }

  public enum RuntimePlatform { LinuxPlayer, Android }

  public static class Application {
    public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
    public static bool isEditor => false;
    public static int loadedLevel => Engine.loaded;
    public static string loadedLevelName => Engine.scenes[Engine.loaded].name;

    /// <summary>The load happens at the start of the next frame.</summary>
    public static void LoadLevel(int index) {
      if (index >= 0 && index < Engine.scenes.Count)
        Engine.pending = index;
      else
        Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
    }

    public static void LoadLevel(string name) {
      int index = Engine.scenes.FindIndex(s => s.name == name);
      if (index < 0)
        Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
      else
        LoadLevel(index);
    }

    public static void Quit() {
      Console.WriteLine("quit");
      Engine.quit = true;
    }

    public static void OpenURL(string url) {
      Console.WriteLine("open " + url);
    }
  }

  public static class Screen {
    /// <summary>
    /// The screen size is fixed at 1280 by 720, whereas Unity reports the real window's size.
    /// </summary>
    public static int width => 1280;
    public static int height => 720;
  }

  /// <summary>Controls drawn in the last OnGUI pass are kept for the dump; a button answers the host's click once.</summary>
  public static class GUI {
    public static GUISkin skin;
    internal static readonly List<string> drawn = new List<string>();
    internal static string clicked;

    public static void Label(Rect position, string text, string style) {
      drawn.Add("label \"" + text + "\" " + position);
    }

    public static bool Button(Rect position, string text, string style) {
      drawn.Add("button \"" + text + "\" " + position);
      return Clicked(text);
    }

    internal static bool Clicked(string text) {
      if (clicked != text)
        return false;
      clicked = null;
      return true;
    }
  }

  public class GUILayoutOption { }

  public static class GUILayout {
    public static void BeginArea(Rect screenRect) { }

    public static void EndArea() { }

    public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) {
      // The position comes back unchanged and the options are ignored, so nothing scrolls, unlike
      // Unity, which returns the scrolled position.
      return scrollPosition;
    }

    public static void EndScrollView() { }

    public static GUILayoutOption Width(float width) {
      return new GUILayoutOption();
    }

    public static GUILayoutOption Height(float height) {
      return new GUILayoutOption();
    }

    public static bool Button(string text, string style) {
      GUI.drawn.Add("button \"" + text + "\"");
      return GUI.Clicked(text);
    }

    public static string TextArea(string text) {
      GUI.drawn.Add("text area \"" + text.Replace("\n", "\\n") + "\"");
      return text;
    }
  }

  public static class Debug {
    public static void LogError(object message) {
      Console.WriteLine("error: " + message);
    }
  }
}

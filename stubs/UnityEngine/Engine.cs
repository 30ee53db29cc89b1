// Stand-in for the Unity engine: the small host API that plays the engine's part. It keeps the
// scenes in build order and the loaded scene's objects, runs frames (load, Awake, Start, Update,
// coroutines, OnGUI), passes on the host's clicks and dumps the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine {
  public static class Engine {
    internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
    internal static readonly List<GameObject> objects = new List<GameObject>();
    static readonly List<Routine> routines = new List<Routine>();
    static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
    internal static int loaded = -1, pending = -1;
    static int frame;
    static float time;
    public static bool quit;

    class Routine {
      public IEnumerator body;
      public float until;
      public int frame;
    }

    /// <summary>Forgets the scenes, objects, preferences, input and time of an earlier run.</summary>
    public static void Reset() {
      scenes.Clear();
      objects.Clear();
      routines.Clear();
      PlayerPrefs.DeleteAll();
      Input.held.Clear();
      Input.down.Clear();
      GUI.drawn.Clear();
      GUI.clicked = null;
      Time.timeScale = 1;
      loaded = pending = -1;
      frame = 0;
      time = 0;
      quit = false;
    }

    /// <summary>Adds a scene at the end of the build order; build makes its objects and sets their fields.</summary>
    public static void AddScene(string name, Action build) {
      scenes.Add((name, build));
    }

    /// <summary>An asset such as a prefab or a clip: it lives outside the scene.</summary>
    public static Object Asset(Type type, string name) {
      var asset = (Object)Activator.CreateInstance(type);
      asset.name = name;
      objects.Remove(asset as GameObject);
      return asset;
    }

    public static void Frame() {
      frame++;
      if (pending >= 0) {
        objects.Clear();
        routines.Clear();
        loaded = pending;
        pending = -1;
        Console.WriteLine("scene " + scenes[loaded].name);
        scenes[loaded].build();
        foreach (var b in Behaviours())
          if (b.gameObject.activeSelf)
            Call(b, "Awake", null);
      }
      time += Time.deltaTime;
      foreach (var b in Behaviours())
        if (Runs(b) && !b.started) {
          b.started = true;
          Call(b, "Start", null);
        }
      foreach (var b in Behaviours())
        if (Runs(b))
          Call(b, "Update", null);
      foreach (var r in routines.ToList())
        if (r.frame < frame && time >= r.until - 0.0001f && !Step(r))
          routines.Remove(r);
      GUI.drawn.Clear();
      if (GUI.clicked != null) {
        // The click's own event pass; the repaint pass after it is what the dump keeps.
        OnGUI();
        if (GUI.clicked != null)
          Console.WriteLine("no button \"" + GUI.clicked + "\"");
        GUI.clicked = null;
        GUI.drawn.Clear();
      }
      OnGUI();
      Input.down.Clear();
    }

    static void OnGUI() {
      foreach (var b in Behaviours())
        if (Runs(b))
          Call(b, "OnGUI", null);
    }

    public static void Frames(int count) {
      for (int i = 0; i < count && !quit; i++)
        Frame();
    }

    public static void Wait(float seconds) {
      Frames((int)Math.Ceiling(seconds * 60 - 0.001));
    }

    /// <summary>Down for one frame.</summary>
    public static void Press(string key) {
      Input.Hold(key);
      Frame();
      Input.Release(key);
    }

    /// <summary>Clicks the OnGUI button with that text in the next frame, and runs it.</summary>
    public static void Click(string text) {
      GUI.clicked = text;
      Frame();
    }

    static List<MonoBehaviour> Behaviours() {
      return objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
    }

    static bool Runs(MonoBehaviour b) {
      return b.gameObject.activeSelf && b.enabled;
    }

    internal static MethodInfo Method(Type type, string name) {
      if (!methods.TryGetValue((type, name), out var method))
        methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      return method;
    }

    /// <summary>Calls a message if the behaviour has it; a script's exception is logged, as Unity does.</summary>
    internal static bool Call(MonoBehaviour b, string name, object arg) {
      var method = Method(b.GetType(), name);
      if (method == null)
        return false;
      try {
        method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { arg });
      }
      catch (TargetInvocationException e) {
        Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
      }
      return true;
    }

    /// <summary>Runs at once up to the first yield.</summary>
    internal static void StartCoroutine(IEnumerator body) {
      var routine = new Routine { body = body };
      if (Step(routine))
        routines.Add(routine);
    }

    /// <summary>Runs to the next yield: null waits a frame, WaitForSeconds that much scaled time.</summary>
    static bool Step(Routine r) {
      try {
        if (!r.body.MoveNext())
          return false;
      }
      catch (Exception e) {
        Debug.LogError(e.GetType().Name + ": " + e.Message);
        return false;
      }
      r.until = time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
      r.frame = frame;
      return true;
    }

    public static string Dump() {
      var dump = new StringBuilder("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale + "\n");
      foreach (var g in objects.Where(g => g.activeSelf))
        dump.Append(g.name + " " + g.transform.position + " " + g.transform.rotation.eulerAngles + ": "
          + string.Join(", ", g.components.Skip(1).Select(c => c.Describe())) + "\n");
      dump.Append("inactive: " + string.Join(", ", objects.Where(g => !g.activeSelf).Select(g => g.name)) + "\n");
      foreach (var control in GUI.drawn)
        dump.Append(control + "\n");
      dump.Append("prefs: " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)) + "\n");
      return dump.ToString();
    }
  }
}

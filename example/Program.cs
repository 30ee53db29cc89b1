// The start: a console host that plays Unity's part for the game's scripts. It builds the scenes
// from the real scripts with blank placeholder art, sets the Mad Level configuration, loads scene 0
// and reads one command a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each command line is applied in full, including any frames it runs, before the next line is
/// read.
/// </summary>
public static class Program {
  public static void Main() {
    Start();
    string line;
    // The loop ends at end of input or when a script calls Application.Quit, which sets
    // Engine.quit. An exception thrown by a command, such as a bad number or a missing argument,
    // is printed and the next line is still read.
    while (!Engine.quit && (line = Console.ReadLine()) != null) {
      try {
        Command(line);
      }
      catch (Exception e) {
        Console.WriteLine("error: " + e.Message);
      }
    }
  }

  /// <summary>Sets up the scenes and the level configuration, and loads scene 0.</summary>
  public static void Start() {
    // Reset comes first so that no scenes, objects or prefs survive from an earlier Start. The
    // order of AddScene is the build order, so MainMenu is 0, MadLevel 1, City 2 and Missions 3.
    Engine.Reset();
    Engine.AddScene("MainMenu", MainMenuScene);
    // The MadLevel scene builds no objects.
    Engine.AddScene("MadLevel", () => { });
    Engine.AddScene("City", CityScene);
    Engine.AddScene("Missions", MissionsScene);

    var config = new MadLevelConfiguration();
    config.groups.Add(new MadLevelConfiguration.Group { id = 0, name = "Default" });
    AddLevel(config, "MainMenu", "MainMenu", null, MadLevel.Type.Other);
    AddLevel(config, "MainLevel", "MadLevel", null, MadLevel.Type.Other);
    // A level's order is the count of levels added before it, so levels get orders 2 to 11 and
    // missions 12 to 21. All of them stay in the default group 0, so from Level 10 (order 11)
    // HasNextInGroup still finds Mission 1 (order 12).
    for (int i = 1; i <= 10; i++)
      AddLevel(config, "Level " + i, "City", "R" + i, MadLevel.Type.Level);
    for (int i = 1; i <= 10; i++)
      AddLevel(config, "Mission " + i, "Missions", "M" + i, MadLevel.Type.Level);
    MadLevel.activeConfiguration = config;

    // LoadLevel only marks scene 0 as pending. The Frame after it builds MainMenu and runs Awake,
    // Start, Update and OnGUI once.
    Application.LoadLevel(0);
    Engine.Frame();
  }

  static void AddLevel(MadLevelConfiguration config, string name, string scene, string arguments, MadLevel.Type type) {
    config.levels.Add(new MadLevelConfiguration.Level {
      name = name, sceneName = scene, arguments = arguments, type = type, order = config.levels.Count
    });
  }

  public static void Command(string line) {
    // The line is split at its first space only. The rest, trimmed and stripped of outer quotes,
    // is one argument, so click "New Game" passes New Game; args splits that rest again for
    // commands that take several words.
    string[] words = line.Trim().Split(' ', 2);
    string rest = words.Length > 1 ? words[1].Trim().Trim('"') : "";
    string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    switch (words[0]) {
      case "frames": Engine.Frames(int.Parse(rest)); break;
      // Seconds become 1/60 s frames, rounded up and not scaled by timeScale: wait 0.5 gives
      // Ceiling(29.999) = 30 frames.
      case "wait": Engine.Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
      // hold keeps a key down until release, while press holds it for exactly one frame.
      // GetKeyDown sees a key only in the first frame after it becomes held.
      case "hold": Input.Hold(rest); break;
      case "release": Input.Release(rest); break;
      case "press": Engine.Press(rest); break;
      case "click": Engine.Click(rest); break;
      case "send":
        (GameObject.Find(args[0]) ?? throw new ArgumentException("no object " + args[0])).SendMessage(args[1], args.Length > 2 ? int.Parse(args[2]) : null);
        break;
      // Going through MadLevel sets the level's arguments (R1, M3, ...) before the scene is built
      // on the next frame.
      case "level": MadLevel.LoadLevelByName(rest); break;
      case "hit": Hit(rest); break;
      case "enter": Enter(args[0], args[1]); break;
      case "show": Console.Write(Engine.Dump()); break;
      case "": break;
      default: Console.WriteLine("unknown command: " + words[0]); break;
    }
  }

  /// <summary>
  /// The player collides with the object named so, or else with a new one tagged so and named
  /// with a number after the tag (Hydrant1, Hydrant2, ...).
  /// </summary>
  static void Hit(string name) {
    var player = GameObject.FindGameObjectWithTag("Player");
    var other = GameObject.Find(name);
    if (other == null) {
      int number = 1;
      // This takes the first unused number among active objects: with Hydrant1 and Hydrant2
      // present, the new object is Hydrant3. It gets a Rigidbody so that collision.rigidbody is
      // not null.
      while (GameObject.Find(name + number) != null)
        number++;
      other = new GameObject(name + number) { tag = name };
      other.AddComponent<Rigidbody>();
    }
    // Both sides receive OnCollisionEnter, each with a Collision naming the other.
    // DontRequireReceiver keeps objects without the handler from logging an error.
    player.SendMessage("OnCollisionEnter", new Collision(other), SendMessageOptions.DontRequireReceiver);
    other.SendMessage("OnCollisionEnter", new Collision(player), SendMessageOptions.DontRequireReceiver);
  }

  /// <summary>The second object enters the first one's trigger.</summary>
  static void Enter(string trigger, string visitor) {
    Collider a = ColliderOf(trigger), b = ColliderOf(visitor);
    a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
    b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
  }

  static Collider ColliderOf(string name) {
    // A missing object is created with its tag equal to its name, so a script that checks the tag
    // of what entered it matches the name.
    var g = GameObject.Find(name) ?? new GameObject(name) { tag = name };
    return g.GetComponent<Collider>() ?? g.AddComponent<Collider>();
  }

  static void MainMenuScene() {
    // Art runs after these fields are set, so only asset fields still null get placeholders.
    var menu = new GameObject("Menu").AddComponent<MainMenu>();
    menu.EnableSaves = menu.EnableLevelChoice = menu.EnableCredits = menu.EnableLines = true;
    menu.Credits = "Smash levels and missions$Made by the studio$Thanks for playing";
    Art(menu);
  }

  static void CityScene() {
    var level = Make("Level", 50, 50);
    // The clip is an asset kept out of the scene, named Music, so playing it prints play Music.
    level.AddComponent<AudioSource>().clip = (AudioClip)Engine.Asset(typeof(AudioClip), "Music");
    var window = level.AddComponent<PopUpWindow>();
    window.ScoreGenerater = Make<Canvas>("ScoreCanvas");
    window.StartCanvas = Make<Canvas>("StartCanvas");
    window.SuccessWind = Make<Canvas>("SuccessCanvas");
    window.FaildWind = Make<Canvas>("FailCanvas");
    window.PausedWind = Make<Canvas>("PauseCanvas");
    window.count1 = Make<Text>("Count1");
    window.count2 = Make<Text>("Count2");
    window.Generatedtext = Make<Text>("ScoreMessage");
    window.StartText = Make<Text>("StartText");
    window.TimeCount = Make<Text>("TimeCount");
    window.SuccessTotal = Make<Text>("SuccessTotal");
    window.FailScore = Make<Text>("FailScore");
    window.PauseScore = Make<Text>("PauseScore");
    window.leveltext = Make<Text>("LevelScore");
    window.image1 = Make("Image1");
    window.image2 = Make("Image2");
    window.Control = Make("Control");
    var object1 = Make("object1", 5, 5).transform;
    // This makes three vehicles, each with its own gameplay script, all sharing the object1
    // transform.
    window.PlayerActive = Enumerable.Range(0, 3).Select(i => {
      var vehicle = Player("Vehicle" + i);
      var hits = vehicle.AddComponent<gameplay>();
      hits.object1 = object1;
      Art(hits);
      return vehicle;
    }).ToArray();
    window.PlayerPosition = Row("PlayerPosition", 5, 0).Select(g => g.transform).ToArray();
    Art(window);
  }

  static void MissionsScene() {
    var mission = Make("Mission");
    mission.AddComponent<AudioSource>();
    var manager = mission.AddComponent<LevelManager>();
    manager.PlayerHealth = 100;
    // Each row has its own z: 18 enemies at z 100, 10 civilians at z 200, 18 enemy points at z 300
    // and 10 spawn points at z 400.
    manager.enemy = Row("Enemy", 18, 100);
    manager.Civilans = Row("Civilian", 10, 200);
    manager.EnmiesLoc = Row("EnemyPoint", 18, 300);
    manager.arowLoc = Row("SpawnPoint", 10, 400);
    manager.Canvases = Enumerable.Range(0, 4).Select(i => Make<Canvas>("Canvas" + i)).ToArray();
    manager.Cam1 = Make<Camera>("Camera1");
    manager.Cam2 = Make<Camera>("Camera2");
    manager.scoretext = Make<Text>("ScoreText");
    manager.PHealthtext = Make<Text>("HealthText");
    manager.timetext = Make<Text>("TimeText");
    manager.OurPlayer = Player("Player");
    Art(manager);

    var coin = Make("Coin", 10, 10);
    coin.layer = 10;
    coin.AddComponent<Rotate>();
    var hint = Make("Hint", 20, 20).AddComponent<ShowText>();
    hint.go_Show = new[] { Make<Renderer>("HintText").gameObject };
    hint.go_Hide = new[] { Make<Renderer>("Arrow").gameObject };
    hint.go_Show[0].GetComponent<Renderer>().enabled = false;
  }

  /// <summary>A player tagged Player with its controller, body, animation and sound.</summary>
  static GameObject Player(string name) {
    var player = Make(name);
    player.tag = "Player";
    player.AddComponent<Rigidbody>();
    player.AddComponent<Animation>();
    player.AddComponent<AudioSource>();
    var controller = player.AddComponent<PlayerController>();
    // Art runs last so the values set just before are kept.
    controller.useAtack2 = controller.useAtack3 = true;
    controller.timeOfAttack3 = 2;
    Art(controller);
    return player;
  }

  /// <summary>
  /// The GameObject constructor adds the object to the current scene's object list.
  /// </summary>
  static GameObject Make(string name, float x = 0, float z = 0) {
    var g = new GameObject(name);
    g.transform.position = new Vector3(x, 0, z);
    return g;
  }

  static T Make<T>(string name) where T : Component, new() {
    return Make(name).AddComponent<T>();
  }

  /// <summary>Objects in a row, 10 apart, each named with its index.</summary>
  static GameObject[] Row(string name, int count, float z) {
    // For example, Row("Enemy", 18, 100) gives Enemy0 at (0, 0, 100) through Enemy17 at (170, 0,
    // 100).
    return Enumerable.Range(0, count).Select(i => Make(name + i, i * 10, z)).ToArray();
  }

  /// <summary>Blank placeholders, named after the field, for the art, clips and prefabs not yet set.</summary>
  static void Art(Component script) {
    // Only public fields are read. A field is filled when it is null and its type derives from
    // Object but not Component, such as AudioClip or a GameObject prefab. Engine.Asset takes a
    // prefab out of the scene list so it never runs or shows in the dump.
    foreach (var field in script.GetType().GetFields())
      if (field.GetValue(script) == null && typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType)
          && !typeof(Component).IsAssignableFrom(field.FieldType))
        field.SetValue(script, Engine.Asset(field.FieldType, field.Name));
  }
}

// Replacement for the Mad Level Manager plugin: a level configuration that the host sets, level
// loading by name with the level's arguments, and completed levels kept in PlayerPrefs. Only the
// members the game's scripts call.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MadLevelManager {
  public class MadLevelConfiguration {
    public List<Level> levels = new List<Level>();
    public List<Group> groups = new List<Group>();

    public class Level {
      public string name;
      public string sceneName;
      public string arguments;
      public MadLevel.Type type;
      public int groupId;
      public int order;
    }

    public class Group {
      public int id;
      public string name;
    }

    public Level FindLevelByName(string name) {
      return levels.Find(l => l.name == name);
    }

    public Group FindGroupByName(string name) {
      return groups.Find(g => g.name == name);
    }
  }

  public static class MadLevel {
    public enum Type { Other, Level }

    public static MadLevelConfiguration activeConfiguration;
    public static string currentLevelName;
    public static string currentGroupName;

    /// <summary>The arguments of the level loaded last.</summary>
    public static string arguments;

    /// <summary>No level of this configuration has an extension.</summary>
    public static bool hasExtension => false;

    public static void LoadLevelByName(string levelName) {
      var level = activeConfiguration.FindLevelByName(levelName);
      if (level == null) {
        Debug.LogError("Level not found: " + levelName);
        return;
      }
      currentLevelName = level.name;
      currentGroupName = activeConfiguration.groups.Find(g => g.id == level.groupId)?.name;
      arguments = level.arguments;
      Application.LoadLevel(level.sceneName);
    }

    static IEnumerable<MadLevelConfiguration.Level> NextInGroup(Type levelType) {
      var current = activeConfiguration.FindLevelByName(currentLevelName);
      return activeConfiguration.levels
        .Where(l => l.groupId == current.groupId && l.type == levelType && l.order > current.order)
        .OrderBy(l => l.order);
    }

    public static bool HasNextInGroup(Type levelType) {
      return NextInGroup(levelType).Any();
    }

    public static void LoadNextInGroup(Type levelType) {
      LoadLevelByName(NextInGroup(levelType).First().name);
    }

    public static bool CanContinue() {
      return hasExtension;
    }

    /// <summary>Continues a level's extension; there are none here.</summary>
    public static void Continue() { }
  }

  public static class MadLevelProfile {
    public static void SetCompleted(string levelName, bool completed) {
      PlayerPrefs.SetInt(levelName + "_completed", completed ? 1 : 0);
    }
  }
}

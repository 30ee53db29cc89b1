using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the host afresh and drives it with the host's own commands.</summary>
public abstract class HostTest {
  protected readonly StringWriter output = new StringWriter();

  protected HostTest() {
    Console.SetOut(output);
    inappurchase.count = 0;
    Program.Start();
  }

  protected static void Run(params string[] commands) {
    foreach (var command in commands)
      Program.Command(command);
  }

  protected static T Get<T>(string name) where T : Component {
    return GameObject.Find(name).GetComponent<T>();
  }

  protected static string TextOf(string name) {
    return Get<UnityEngine.UI.Text>(name).text;
  }

  protected static bool Active(string name) {
    return GameObject.Find(name) != null;
  }
}

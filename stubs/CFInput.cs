// Replacement for the Control Freak touch-input plugin: with no touch controls here, it hands on
// to the keyboard through Input.
using UnityEngine;

public static class CFInput {
  public static bool GetKey(KeyCode key) {
    return Input.GetKey(key);
  }

  public static bool GetButton(string buttonName) {
    return Input.GetButton(buttonName);
  }
}

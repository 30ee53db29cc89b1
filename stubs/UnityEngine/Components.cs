// Stand-in for the Unity engine: the built-in components and assets the scripts use. Nothing is
// drawn, simulated or heard; each keeps the state the scripts set, and a played clip is printed.
using System;

namespace UnityEngine {
  public class Rigidbody : Component {
    public float drag;
    public bool isKinematic;
    public bool useGravity = true;
    public Vector3 velocity;

    /// <summary>One 0.02 s physics step of the force on a mass of 1.</summary>
    public void AddForce(Vector3 force) {
      velocity = velocity + force * 0.02f;
    }

    internal override string Describe() {
      return "Rigidbody drag " + drag + " velocity " + velocity;
    }
  }

  public class Collider : Component { }

  /// <summary>What the host hands to OnCollisionEnter: the other object of the contact.</summary>
  public class Collision {
    public Collision(GameObject other) {
      gameObject = other;
    }

    public GameObject gameObject { get; }
    public Transform transform => gameObject.transform;
    public Rigidbody rigidbody => gameObject.rigidbody;
  }

  public class Renderer : Behaviour { }

  public class Camera : Behaviour { }

  public class Canvas : Behaviour { }

  public enum WrapMode { Default, Once }

  public class AnimationClip : Object { }

  public class Animation : Behaviour {
    public AnimationClip clip;
    public WrapMode wrapMode;
    public bool isPlaying;

    public void Play() {
      isPlaying = true;
    }

    public void Stop() {
      isPlaying = false;
    }

    internal override string Describe() {
      return base.Describe() + " " + clip?.name + (isPlaying ? " playing" : "");
    }
  }

  public class AudioClip : Object { }

  public class AudioSource : Behaviour {
    public AudioClip clip;
    public float volume = 1;
    public bool loop;
    public bool isPlaying;

    public void Play() {
      isPlaying = true;
      if (clip != null)
        Console.WriteLine("play " + clip.name);
    }

    public void Stop() {
      isPlaying = false;
    }

    public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
      Console.WriteLine("play " + clip.name + " at " + position);
    }
  }

  public class Texture2D : Object { }

  public class GUISkin : Object { }
}

namespace UnityEngine.UI {
  public class Text : Behaviour {
    public string text = "";

    internal override string Describe() {
      return base.Describe() + " \"" + text + "\"";
    }
  }
}

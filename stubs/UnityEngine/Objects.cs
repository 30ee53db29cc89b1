// Stand-in for the Unity engine: objects, components and behaviours, with only the members the
// game's scripts call. Not the engine; Engine.cs holds the small host API that drives them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
  public class Object {
    public string name { get; set; }

    /// <summary>A blank clone: same name with "(Clone)", tag and layer, placed as given.</summary>
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
      // Unity copies every component and child, but this clone has only a Transform, and an
      // original that is not a GameObject makes the cast throw.
      var source = (GameObject)original;
      var clone = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
      clone.transform.position = position;
      clone.transform.rotation = rotation;
      return clone;
    }

    public static Object FindObjectOfType(Type type) {
      return Engine.objects.Where(g => g.activeSelf).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
    }
  }

  public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

  public class GameObject : Object {
    public string tag = "Untagged";
    public int layer;
    internal readonly List<Component> components = new List<Component>();

    public GameObject() : this("New Game Object") { }

    public GameObject(string name) {
      this.name = name;
      transform = AddComponent<Transform>();
      Engine.objects.Add(this);
    }

    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;
    public Rigidbody rigidbody => GetComponent<Rigidbody>();

    public void SetActive(bool value) {
      // This only sets the flag. Unity also runs OnEnable, and Awake on first activation, which
      // this stub never does for an object that was inactive at load.
      activeSelf = value;
    }

    public T AddComponent<T>() where T : Component, new() {
      var component = new T { gameObject = this };
      components.Add(component);
      return component;
    }

    public T GetComponent<T>() where T : Component {
      return components.OfType<T>().FirstOrDefault();
    }

    public static GameObject Find(string name) {
      return Engine.objects.FirstOrDefault(g => g.activeSelf && g.name == name);
    }

    public static GameObject FindGameObjectWithTag(string tag) {
      return Engine.objects.FirstOrDefault(g => g.activeSelf && g.tag == tag);
    }

    /// <summary>Calls the method of that name, public or private, on every behaviour here.</summary>
    public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
      bool received = false;
      foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
        received |= Engine.Call(behaviour, methodName, value);
      if (!received && options == SendMessageOptions.RequireReceiver)
        Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }
  }

  public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public Rigidbody rigidbody => GetComponent<Rigidbody>();
    public Animation animation => GetComponent<Animation>();
    public AudioSource audio => GetComponent<AudioSource>();

    public T GetComponent<T>() where T : Component {
      return gameObject.GetComponent<T>();
    }

    /// <summary>The component's state as the dump shows it.</summary>
    internal virtual string Describe() {
      return GetType().Name;
    }
  }

  public class Behaviour : Component {
    public bool enabled = true;

    internal override string Describe() {
      return base.Describe() + (enabled ? "" : " (disabled)");
    }
  }

  public class MonoBehaviour : Behaviour {
    internal bool started;

    public void StartCoroutine(IEnumerator routine) {
      Engine.StartCoroutine(routine);
    }

    public void StartCoroutine(string methodName) {
      StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
    }
  }

  public class Transform : Component {
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;

    public Vector3 forward => rotation * Vector3.forward;

    /// <summary>Moves along the object's own axes.</summary>
    public void Translate(float x, float y, float z) {
      position = position + rotation * new Vector3(x, y, z);
    }

    /// <summary>Turns about the object's own axes, in degrees.</summary>
    public void Rotate(float xAngle, float yAngle, float zAngle) {
      rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
    }
  }
}

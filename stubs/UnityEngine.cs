// Stand-in for the Unity engine (UnityEngine), which is not on these machines: only the members that
// the game's scripts call, plus Engine, through which a host runs the frames. It is not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  /// <summary>Marks a private field that the scene sets.</summary>
  public class SerializeField : Attribute
  {
  }

  /// <summary>Keeps a public field out of the inspector.</summary>
  public class HideInInspector : Attribute
  {
  }

  /// <summary>Anything in a scene; a destroyed object equals null.</summary>
  public class Object
  {
    internal bool destroyed;

    /// <summary>The object's name.</summary>
    public virtual string name { get; set; }

    /// <summary>The first T on a live, active object, or null.</summary>
    public static T FindObjectOfType<T>() where T : Object => GameObject.Live<T>().FirstOrDefault();

    /// <summary>True for the same object, or when both are null or destroyed.</summary>
    public static bool operator ==(Object a, Object b)
    {
      bool aNull = (object)a == null || a.destroyed;
      bool bNull = (object)b == null || b.destroyed;
      return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
    }

    /// <summary>The opposite of ==.</summary>
    public static bool operator !=(Object a, Object b) => !(a == b);
  }

  /// <summary>An object of the scene: a tag, components and a place in the hierarchy.</summary>
  public class GameObject : Object
  {
    internal static List<GameObject> all = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    private bool activeSelf = true;

    /// <summary>The tag that CompareTag checks.</summary>
    public string tag = "Untagged";

    /// <summary>Makes an active object of the current scene, with a Transform.</summary>
    public GameObject(string name)
    {
      this.name = name;
      transform = AddComponent<Transform>();
      all.Add(this);
    }

    /// <summary>The object's Transform.</summary>
    public Transform transform { get; private set; }

    /// <summary>True when it and all its parents are active.</summary>
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    /// <summary>The active object of that name, or null.</summary>
    public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    /// <summary>Adds a component of type T.</summary>
    public T AddComponent<T>() where T : Component, new()
    {
      T component = new T();
      component.gameObject = this;
      components.Add(component);
      return component;
    }

    /// <summary>The first component of type T, or null.</summary>
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>Calls the method of that name on each of its scripts.</summary>
    public void SendMessage(string methodName, object value)
    {
      foreach(MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
      {
        script.Call(methodName, value);
      }
    }

    /// <summary>Shows or hides it; scripts that come to be active get Awake the first time, then OnEnable.</summary>
    public void SetActive(bool value)
    {
      bool was = activeInHierarchy;
      activeSelf = value;
      if(!was)
      {
        Wake();
      }
    }

    internal void Wake()
    {
      if(!activeInHierarchy)
      {
        return;
      }
      foreach(MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
      {
        script.Wake();
      }
      foreach(Transform child in transform.children.ToList())
      {
        child.gameObject.Wake();
      }
    }

    internal static List<T> Live<T>() => all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
  }

  /// <summary>A part of a GameObject.</summary>
  public class Component : Object
  {
    /// <summary>The object it is part of.</summary>
    public GameObject gameObject { get; internal set; }

    /// <summary>The object's Transform.</summary>
    public Transform transform => gameObject.transform;

    /// <summary>The object's name.</summary>
    public override string name { get => gameObject.name; set => gameObject.name = value; }

    /// <summary>The object's first component of type T, or null.</summary>
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    /// <summary>The components of type T on the object and all below it.</summary>
    public T[] GetComponentsInChildren<T>() => gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();

    /// <summary>True when the object has that tag.</summary>
    public bool CompareTag(string tag) => gameObject.tag == tag;
  }

  /// <summary>A component that can be turned off.</summary>
  public class Behaviour : Component
  {
    /// <summary>Whether it takes part.</summary>
    public bool enabled = true;
  }

  /// <summary>A script: the engine calls its messages by name.</summary>
  public class MonoBehaviour : Behaviour
  {
    internal bool awake;
    internal bool started;
    private List<IEnumerator> routines = new List<IEnumerator>();

    /// <summary>Runs the routine to its first yield, then on after each physics step.</summary>
    public void StartCoroutine(IEnumerator routine)
    {
      if(routine.MoveNext())
      {
        routines.Add(routine);
      }
    }

    /// <summary>Stops its routines.</summary>
    public void StopAllCoroutines() => routines.Clear();

    internal void Resume()
    {
      foreach(IEnumerator routine in routines.ToList())
      {
        if(routines.Contains(routine) && !routine.MoveNext())
        {
          routines.Remove(routine);
        }
      }
    }

    internal void Wake()
    {
      if(!awake)
      {
        awake = true;
        Call("Awake");
      }
      Call("OnEnable");
    }

    internal void Call(string message, params object[] args)
    {
      MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
    }
  }

  /// <summary>Where an object stands, and its place among its parent's children.</summary>
  public class Transform : Component
  {
    internal List<Transform> children = new List<Transform>();
    private Transform parentTransform;

    /// <summary>The position relative to the parent.</summary>
    public Vector3 localPosition;

    /// <summary>The scale.</summary>
    public Vector3 localScale = Vector3.one;

    /// <summary>The position in the world: the parent's position plus localPosition.</summary>
    public Vector3 position
    {
      get => parent == null ? localPosition : parent.position + localPosition;
      set => localPosition = parent == null ? value : value - parent.position;
    }

    /// <summary>The parent; setting it keeps the position in the world.</summary>
    public Transform parent
    {
      get => parentTransform;
      set
      {
        Vector3 world = position;
        parentTransform?.children.Remove(this);
        parentTransform = value;
        value?.children.Add(this);
        position = world;
      }
    }

    /// <summary>How many children it has.</summary>
    public int childCount => children.Count;

    /// <summary>The child at that index.</summary>
    public Transform GetChild(int index) => children[index];

    /// <summary>Moves it to the first place among its siblings.</summary>
    public void SetAsFirstSibling()
    {
      if(parent != null)
      {
        parent.children.Remove(this);
        parent.children.Insert(0, this);
      }
    }
  }

  /// <summary>A 2D vector.</summary>
  public struct Vector2
  {
    /// <summary>The coordinates.</summary>
    public float x, y;

    /// <summary>Makes a vector.</summary>
    public Vector2(float x, float y)
    {
      this.x = x;
      this.y = y;
    }

    /// <summary>(0, 0).</summary>
    public static Vector2 zero => new Vector2(0, 0);

    /// <summary>Drops z.</summary>
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

    /// <summary>Adds z = 0.</summary>
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
  }

  /// <summary>A 3D vector.</summary>
  public struct Vector3
  {
    /// <summary>The coordinates.</summary>
    public float x, y, z;

    /// <summary>Makes a vector.</summary>
    public Vector3(float x, float y, float z = 0)
    {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    /// <summary>(0, 0, 0).</summary>
    public static Vector3 zero => new Vector3(0, 0);

    /// <summary>(1, 1, 1).</summary>
    public static Vector3 one => new Vector3(1, 1, 1);

    /// <summary>The sum.</summary>
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    /// <summary>The difference.</summary>
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    /// <summary>The distance between two points.</summary>
    public static float Distance(Vector3 a, Vector3 b)
    {
      Vector3 d = a - b;
      return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }

    /// <summary>The point the fraction t (0 to 1) of the way from a to b.</summary>
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
      t = Mathf.Clamp(t, 0f, 1f);
      return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }
  }

  /// <summary>A colour with alpha.</summary>
  public struct Color
  {
    /// <summary>Red, green, blue and alpha, from 0 to 1.</summary>
    public float r, g, b, a;

    /// <summary>Makes a colour.</summary>
    public Color(float r, float g, float b, float a = 1)
    {
      this.r = r;
      this.g = g;
      this.b = b;
      this.a = a;
    }

    /// <summary>White.</summary>
    public static Color white => new Color(1, 1, 1);

    /// <summary>Black.</summary>
    public static Color black => new Color(0, 0, 0);
  }

  /// <summary>Maths helpers.</summary>
  public static class Mathf
  {
    /// <summary>The value kept between min and max.</summary>
    public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);

    /// <summary>The value kept between min and max.</summary>
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
  }

  /// <summary>Random numbers, drawn from System.Random.</summary>
  public static class Random
  {
    private static System.Random random = new System.Random();

    /// <summary>Starts the draws again from a seed.</summary>
    public static void InitState(int seed) => random = new System.Random(seed);

    /// <summary>A whole number from min up to max, max excluded.</summary>
    public static int Range(int min, int max) => random.Next(min, max);

    /// <summary>A number from 0 to 1.</summary>
    public static float value => (float)random.NextDouble();
  }

  /// <summary>The frame's time: each frame is 0.02 s.</summary>
  public static class Time
  {
    /// <summary>The length of a frame.</summary>
    public static float deltaTime => 0.02f;

    /// <summary>The time since the program started.</summary>
    public static float time { get; internal set; }
  }

  /// <summary>The mouse and Cancel button, as the host sets them.</summary>
  public static class Input
  {
    private static bool lastMouse, lastCancel;

    /// <summary>Whether the host holds the mouse button.</summary>
    public static bool mouse;

    /// <summary>Whether the host holds the Cancel (back) button.</summary>
    public static bool cancel;

    /// <summary>Whether the mouse is held.</summary>
    public static bool GetMouseButton(int button) => mouse;

    /// <summary>Whether the mouse was pressed this frame.</summary>
    public static bool GetMouseButtonDown(int button) => mouse && !lastMouse;

    /// <summary>Whether the mouse was let go this frame.</summary>
    public static bool GetMouseButtonUp(int button) => !mouse && lastMouse;

    /// <summary>Whether the Cancel button was pressed this frame.</summary>
    public static bool GetButtonDown(string buttonName) => buttonName == "Cancel" && cancel && !lastCancel;

    internal static void EndFrame()
    {
      lastMouse = mouse;
      lastCancel = cancel;
    }
  }

  /// <summary>Ints kept in memory for the run of the program.</summary>
  public static class PlayerPrefs
  {
    private static Dictionary<string, int> ints = new Dictionary<string, int>();

    /// <summary>The saved int, or defaultValue.</summary>
    public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;

    /// <summary>Saves an int.</summary>
    public static void SetInt(string key, int value) => ints[key] = value;

    /// <summary>Writes them out: they are only kept in memory.</summary>
    public static void Save()
    {
    }

    /// <summary>Forgets them all.</summary>
    public static void DeleteAll() => ints.Clear();
  }

  /// <summary>Log lines on standard output.</summary>
  public static class Debug
  {
    /// <summary>Prints the message.</summary>
    public static void Log(object message) => Console.WriteLine(message);

    /// <summary>Prints the message as an error.</summary>
    public static void LogError(object message) => Console.WriteLine("Error: " + message);
  }

  /// <summary>The running program.</summary>
  public static class Application
  {
    /// <summary>The game's identifier in the store; the host sets it.</summary>
    public static string bundleIdentifier;

    /// <summary>Raised by Quit.</summary>
    public static event Action quitting;

    /// <summary>Ends the program: the host stops on quitting.</summary>
    public static void Quit() => quitting?.Invoke();

    /// <summary>Prints the URL it would open.</summary>
    public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
  }

  /// <summary>The view onto the scene.</summary>
  public class Camera : Behaviour
  {
    /// <summary>Half the height of the view.</summary>
    public float orthographicSize = 5;

    /// <summary>The active camera tagged MainCamera.</summary>
    public static Camera main => GameObject.Live<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
  }

  /// <summary>A shape that the host reports contacts with.</summary>
  public class Collider2D : Behaviour
  {
  }

  /// <summary>A contact that the host reports.</summary>
  public class Collision2D
  {
    /// <summary>A contact with that collider.</summary>
    public Collision2D(Collider2D collider) => this.collider = collider;

    /// <summary>The collider touched.</summary>
    public Collider2D collider { get; private set; }

    /// <summary>The Transform of the collider touched.</summary>
    public Transform transform => collider.transform;
  }

  /// <summary>A body with a mass of 1: unless kinematic or parented, it falls under gravity.</summary>
  public class Rigidbody2D : Component
  {
    /// <summary>The velocity.</summary>
    public Vector2 velocity;

    /// <summary>Whether physics leaves it alone.</summary>
    public bool isKinematic;

    /// <summary>The position of the object.</summary>
    public Vector2 position { get => transform.position; set => transform.position = value; }

    /// <summary>Moves it there at once.</summary>
    public void MovePosition(Vector2 target) => position = target;

    /// <summary>Adds force times a frame to the velocity.</summary>
    public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x * Time.deltaTime, velocity.y + force.y * Time.deltaTime);

    internal void Step()
    {
      if(!isKinematic && transform.parent == null)
      {
        velocity.y -= 9.81f * Time.deltaTime;
        position = new Vector2(position.x + velocity.x * Time.deltaTime, position.y + velocity.y * Time.deltaTime);
      }
    }
  }

  /// <summary>A material; only its texture offset.</summary>
  public class Material
  {
    /// <summary>The texture's offset.</summary>
    public Vector2 mainTextureOffset;
  }

  /// <summary>Draws the object: a blank placeholder.</summary>
  public class Renderer : Component
  {
    /// <summary>Its material.</summary>
    public Material material = new Material();
  }

  /// <summary>Draws a sprite: a blank placeholder with a colour.</summary>
  public class SpriteRenderer : Renderer
  {
    /// <summary>The tint.</summary>
    public Color color = Color.white;
  }

  /// <summary>Plays animations: prints each trigger.</summary>
  public class Animator : Behaviour
  {
    /// <summary>Prints the object's name and the trigger.</summary>
    public void SetTrigger(string name) => Console.WriteLine(this.name + ": " + name);
  }

  /// <summary>Particles: nothing is drawn.</summary>
  public class ParticleSystem : Component
  {
    /// <summary>Starts the particles.</summary>
    public void Play()
    {
    }

    /// <summary>Stops the particles.</summary>
    public void Stop()
    {
    }
  }

  /// <summary>Plays sounds: prints each clip.</summary>
  public class AudioSource : Behaviour
  {
    /// <summary>Prints the clip's name.</summary>
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("Sound: " + clip.name);
  }

  /// <summary>A sound: a blank placeholder.</summary>
  public class AudioClip : Object
  {
  }

  /// <summary>A font: a blank placeholder.</summary>
  public class Font : Object
  {
  }

  /// <summary>A picture: a blank placeholder.</summary>
  public class Sprite : Object
  {
  }

  /// <summary>Waits for the next physics step.</summary>
  public class WaitForFixedUpdate
  {
  }

  /// <summary>Runs the scene's frames, as Unity's player loop does; the host calls it.</summary>
  public static class Engine
  {
    /// <summary>One frame: Start where due, the physics step, coroutines, Update, then LateUpdate.</summary>
    public static void Frame()
    {
      Time.time += Time.deltaTime;
      Each(script =>
      {
        if(!script.started)
        {
          script.started = true;
          script.Call("Start");
        }
      });
      GameObject.Live<Rigidbody2D>().ForEach(body => body.Step());
      Each(script => script.Resume());
      Each(script => script.Call("Update"));
      Each(script => script.Call("LateUpdate"));
      Input.EndFrame();
    }

    private static void Each(Action<MonoBehaviour> action)
    {
      foreach(MonoBehaviour script in GameObject.Live<MonoBehaviour>())
      {
        if(script != null && script.enabled && script.gameObject.activeInHierarchy)
        {
          action(script);
        }
      }
    }
  }
}

namespace UnityEngine.SceneManagement
{
  /// <summary>A scene of the build.</summary>
  public struct Scene
  {
    /// <summary>Its index in the build.</summary>
    public int buildIndex;
  }

  /// <summary>Loads the build's scenes.</summary>
  public static class SceneManager
  {
    private static int active;

    /// <summary>What builds each scene's objects, by build index; the host fills it.</summary>
    public static List<Action> scenes = new List<Action>();

    /// <summary>The scene loaded last.</summary>
    public static Scene GetActiveScene() => new Scene { buildIndex = active };

    /// <summary>Destroys the objects of the scene, builds the scene anew, then wakes its active objects.</summary>
    public static void LoadScene(int sceneBuildIndex)
    {
      foreach(GameObject old in GameObject.all)
      {
        old.destroyed = true;
        old.components.ForEach(component => component.destroyed = true);
      }
      GameObject.all.Clear();
      active = sceneBuildIndex;
      scenes[sceneBuildIndex]();
      GameObject.all.Where(g => g.transform.parent == null).ToList().ForEach(g => g.Wake());
    }
  }
}

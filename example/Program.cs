/*
 * Drives the game from text lines, in place of a player's touches. Start registers and loads the
 * scene and runs one frame. Each command then sets Input flags or sends a message straight to the
 * scripts, runs one more frame and prints a report from Screen. All state lives in the engine's
 * statics and in scene objects that are found by name, so Command must only be called after Start.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part of the game: starts the scene, runs its frames and turns typed commands into the
/// player's input, then prints what the player sees.
/// </summary>
public static class Program
{
  /// <summary>Starts the game, then runs a command a line until the input ends or the game quits.</summary>
  public static void Main()
  {
    // The quitting handler sets this flag, so a command that leads to Application.Quit ends the
    // loop before the next line is read.
    bool quit = false;
    Application.quitting += () => quit = true;
    Console.WriteLine(Start());
    string line;
    while(!quit && (line = Console.ReadLine()) != null)
    {
      Console.WriteLine(Command(line));
    }
  }

  /// <summary>Loads the scene and runs its first frame.</summary>
  /// <returns>What the player sees.</returns>
  public static string Start()
  {
    Application.bundleIdentifier = "com.example.owljump";
    // Scene.Build is registered as build index 0. LoadScene(0) destroys any old objects, runs
    // Build, then wakes the root objects, so Awake and OnEnable run before the first frame calls
    // Start.
    SceneManager.scenes = new List<Action> { Scene.Build };
    SceneManager.LoadScene(0);
    Engine.Frame();
    return Screen();
  }

  /// <summary>Runs one command: hold S, wait S, touch NAME, leave NAME, click NAME or back.</summary>
  /// <returns>What the player sees, or what was not understood.</returns>
  public static string Command(string line)
  {
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A name is taken only from exactly two words, so "hold" alone or "touch A B" falls to the
    // default reply; with a null name TryParse fails and timed is false.
    string name = words.Length == 2 ? words[1] : null;
    bool timed = float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds);
    GameObject target = name == null ? null : GameObject.Find(name);
    Collider2D collider = target?.GetComponent<Collider2D>();
    Button button = target?.GetComponent<Button>();
    Toggle toggle = target?.GetComponent<Toggle>();
    GameObject bird = GameObject.Find("Bird");
    switch(words.Length == 0 ? "" : words[0])
    {
      // The mouse is down for round(S / 0.02) frames, and the frame after the switch runs with it
      // up, which is when GetMouseButtonUp reports the release: hold 0.5 gives 25 held frames,
      // then a release frame.
      case "hold" when timed:
        Input.mouse = true;
        Frames(seconds);
        Input.mouse = false;
        break;
      case "wait" when timed:
        // One deltaTime comes off because a frame always follows the switch: wait 1 runs
        // round(0.98 / 0.02) = 49 frames plus that one, 50 frames in all.
        Frames(seconds - Time.deltaTime);
        break;
      // A platform touch stops the bird and reports a collision to the bird's scripts; any other
      // collider is reported as a trigger entry by the next case.
      case "touch" when collider != null && target.tag == Keys.Platform:
        bird.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        bird.SendMessage("OnCollisionEnter2D", new Collision2D(collider));
        break;
      case "touch" when collider != null:
        bird.SendMessage("OnTriggerEnter2D", collider);
        break;
      case "leave" when collider != null && target.tag == Keys.Platform:
        target.SendMessage("OnTriggerExit2D", Camera.main.GetComponent<Collider2D>());
        break;
      case "click" when button != null && button.enabled:
        button.onClick.Invoke();
        break;
      case "click" when toggle != null:
        // A grouped toggle can only be clicked on, since its group turns the others off; a lone
        // toggle flips.
        toggle.isOn = toggle.group != null || !toggle.isOn;
        break;
      case "back" when words.Length == 1:
        Input.cancel = true;
        break;
      default:
        return "Unknown command or name: " + line;
    }
    Engine.Frame();
    // Cancel is cleared after its one frame, so GetButtonDown reports a single press per back
    // command.
    Input.cancel = false;
    return Screen();
  }

  private static void Frames(float seconds)
  {
    // The bound is rounded, so zero or negative seconds run no frames.
    for(int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
    {
      Engine.Frame();
    }
  }

  private static string Screen()
  {
    // Find skips inactive objects, so these four objects must stay active for this line to be
    // built.
    string screen = string.Format("Score: {0}  {1}  {2}  Sound: {3}", Label("Score"), Label("HighScore"), Label("Coins"), GameObject.Find("Sound").GetComponent<Toggle>().isOn ? "on" : "off");
    foreach(string panel in new[] { "GameOverPanel", "ShopPanel", "Overlay" })
    {
      GameObject shown = GameObject.Find(panel);
      // Hidden panels are not found and add no line.
      if(shown != null)
      {
        screen += "\n" + panel + ": " + string.Join(", ", Shown(shown.transform));
      }
    }
    return screen;
  }

  private static string Label(string name) => GameObject.Find(name).GetComponent<Text>().text;

  private static IEnumerable<string> Shown(Transform parent)
  {
    for(int i = 0; i < parent.childCount; i++)
    {
      Transform child = parent.GetChild(i);
      Text text = child.GetComponentsInChildren<Text>().FirstOrDefault();
      Image image = child.GetComponent<Image>();
      if(!child.gameObject.activeInHierarchy)
      {
        continue;
      }
      else if(child.GetComponent<Toggle>() != null)
      {
        yield return child.name + (child.GetComponent<Toggle>().isOn ? " on" : " off");
      }
      else if(child.GetComponent<Button>() != null)
      {
        yield return child.name + " \"" + text.text + "\"" + (child.GetComponent<Button>().enabled ? "" : " disabled");
      }
      else if(child.childCount > 0)
      {
        foreach(string item in Shown(child))
        {
          yield return item;
        }
      }
      else if(text != null)
      {
        yield return "\"" + text.text + "\"";
      }
      else if(image.sprite != null)
      {
        yield return child.name + " " + image.sprite.name;
      }
    }
  }
}

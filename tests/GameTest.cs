using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on a new game with nothing saved, as the example starts it; the engine's state is static.</summary>
public abstract class GameTest
{
  /// <summary>What the game printed: log lines, sounds, triggers and URLs.</summary>
  protected readonly StringWriter output = new StringWriter();

  /// <summary>What the player saw at the start.</summary>
  protected readonly string start;

  /// <summary>Seed 1's first Random.value is below 0.3, so a landing shows the coin.</summary>
  protected GameTest()
  {
    // PlayerPrefs and the ad answers are static and outlive a test, so they are reset before
    // Program.Start reads them; a clean start has 25 coins and best 0.
    PlayerPrefs.DeleteAll();
    Advertisement.ready = true;
    Advertisement.result = ShowResult.Finished;
    UnityEngine.Random.InitState(1);
    // Redirected before Program.Start so whatever the start prints is captured too.
    Console.SetOut(output);
    start = Program.Start();
  }

  /// <summary>Runs the commands as typed into the example.</summary>
  /// <returns>What the player sees after the last one.</returns>
  protected static string Run(params string[] commands)
  {
    // With no commands this returns null.
    string screen = null;
    foreach(string command in commands)
    {
      screen = Program.Command(command);
    }
    return screen;
  }

  /// <summary>Ends the game on the spikes with the Video button shown (seed 5's first Range(0, 3) is 1).</summary>
  protected static string DieWithVideo()
  {
    UnityEngine.Random.InitState(5);
    return Run("touch Spikes");
  }

  /// <summary>The bird's Transform.</summary>
  protected static Transform Bird => GameObject.Find("Bird").transform;
}

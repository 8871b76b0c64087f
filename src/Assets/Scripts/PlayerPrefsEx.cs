using UnityEngine;

/// <summary>
/// Keeps bools in PlayerPrefs, as the ints 1 and 0.
/// </summary>
public static class PlayerPrefsEx
{
  /// <summary>
  /// Gets a saved bool, or defaultValue if none has been saved.
  /// </summary>
  /// <returns>The bool.</returns>
  /// <param name="key">Key.</param>
  /// <param name="defaultValue">The value when none has been saved.</param>
  public static bool GetBool(string key, bool defaultValue)
  {
    return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
  }

  /// <summary>
  /// Saves a bool as 1 or 0.
  /// </summary>
  /// <param name="key">Key.</param>
  /// <param name="value">Value.</param>
  public static void SetBool(string key, bool value)
  {
    PlayerPrefs.SetInt(key, value ? 1 : 0);
  }
}

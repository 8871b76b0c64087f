using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T:MonoBehaviour
{
  private static T _instance;

  /// <summary>
  /// Ensures that there is only one instance in the scene and provides an access point
  /// </summary>
  public static T Instance
  {
    get
    {
      if(_instance == null)
      {
        _instance = FindObjectOfType<T>();
      }
      return _instance;
    }
  }
}

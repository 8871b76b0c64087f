using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ObjectPool
{
  private List<GameObject> list = new List<GameObject>();

  public void Add(GameObject obj)
  {
    list.Add(obj);
  }

  /// <summary>
  /// Finds the first object that is not active.
  /// </summary>
  /// <returns>The first inactive object, or null if there is none.</returns>
  public GameObject GetAvailable()
  {
    GameObject obj = null;
    foreach(var item in list)
    {
      if(!item.activeInHierarchy)
      { 
        obj = item;
        break;
      }
    }

    return obj;
  }

  /// <summary>
  /// Deactivates all the objects in the pool.
  /// </summary>
  public void InactivateAll()
  {
    foreach(var item in list)
    {
      item.SetActive(false);
    }
  }

  /// <summary>
  /// Count the number of currently active objects
  /// </summary>
  /// <returns>The count.</returns>
  public int ActiveCount()
  {
    return list.Where(go => go.activeInHierarchy).Count();
  }
}

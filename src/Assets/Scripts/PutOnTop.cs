/*
 * Moves this object to the first sibling slot each time it is enabled.
 */
using UnityEngine;

public class PutOnTop : MonoBehaviour
{
  void OnEnable()
  {
    transform.SetAsFirstSibling();
  }
}

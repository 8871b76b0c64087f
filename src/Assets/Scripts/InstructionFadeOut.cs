/*
 * Fades this Text out after the first mouse click, then deactivates it; later clicks don't restart
 * the timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionFadeOut : MonoBehaviour
{
  private Text text;
  [SerializeField]
  private float fadeOutTime = 3f;
  private float timer;
  private bool fadeOutStarted;

  private void Start()
  {
    fadeOutStarted = false;
    text = GetComponent<Text>();
    timer = fadeOutTime;
  }

  private void Update()
  {
    if(Input.GetMouseButtonDown(0))
    {
      fadeOutStarted = true;
    }

    if(fadeOutStarted && text.gameObject.activeInHierarchy)
    {
      timer -= Time.deltaTime;
      if(timer <= 0)
      {
        text.gameObject.SetActive(false);
      }
      else
      {
        Color c = text.color;
        // Alpha is the fraction of the fade still left: with 3 seconds set and 1.5 remaining it is
        // 0.5.
        c.a = timer / fadeOutTime;
        text.color = c;
      }
    }
  }
}

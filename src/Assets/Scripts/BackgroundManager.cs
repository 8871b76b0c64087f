/*
 * Scrolls the material's texture with an offset taken from total elapsed time; at 0.05 per axis,
 * 10 seconds gives (0.5, 0.5).
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour
{
  private Renderer _renderer;
  public float speedX = 0.05f;
  public float speedY = 0.05f;

  private void Start()
  {
    _renderer = GetComponent<Renderer>();
  }

  private void Update()
  {
    _renderer.material.mainTextureOffset = new Vector2(Time.time * speedX, Time.time * speedY);
  }
}

using UnityEngine;
using System.Collections;

public class PlatformController : MonoBehaviour
{
  [SerializeField]
  private Vector3 topPosition;

  [SerializeField]
  private Vector3 bottomPosition;

  private Rigidbody2D rb;

  private void Start()
  {
    rb = GetComponent<Rigidbody2D>();
  }

  /// <summary>
  /// When the platform gets offscreen, remove the rigidbody and move back up
  /// </summary>
  /// <param name="other">Other.</param>
  private void OnTriggerExit2D(Collider2D other)
  {
    if(other.CompareTag(Keys.Camera))
    {
      // Remove the rigidbody
      rb.velocity = Vector2.zero;
      rb.isKinematic = true;

      // Put it back at the bottom
      transform.position = new Vector3(0, 5f);

      // Start moving to the top
      StartCoroutine(MoveTowards(topPosition));
    }
  }

  /// <summary>
  /// Moves towards the desired Vector3. Sets position at the end to handle floating point inaccuracy.
  /// </summary>
  /// <returns>The towards.</returns>
  /// <param name="pos">Position.</param>
  private IEnumerator MoveTowards(Vector3 pos)
  {
    // Wait for rigidbody to be taken off
    yield return new WaitForFixedUpdate();
    while(Vector3.Distance(rb.position, pos) > 0.1f)
    {
      rb.MovePosition(Vector3.Lerp(rb.position, pos, Time.deltaTime * 2));
      yield return new WaitForFixedUpdate();
    }

    rb.position = pos;
  }

  /// <summary>
  /// When the player touches the top of the platform, platform moves down
  /// </summary>
  public void MoveDown()
  {
    StopAllCoroutines();
    StartCoroutine(MoveTowards(bottomPosition));
  }

  /// <summary>
  /// When the player jumps off the platform, make it affected by gravity
  /// </summary>
  public void StartFalling()
  {
    rb.isKinematic = false;
  }
}

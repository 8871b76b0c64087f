using UnityEngine;

/// <summary>
/// Player bird: squashes while the mouse is held on a platform, jumps on release, scores on
/// landing, and dies on spikes.
/// </summary>
public class PlayerController : MonoBehaviour
{
  /// <summary>
  /// The body sprite
  /// </summary>
  [SerializeField]
  private SpriteRenderer bodySprite;

  /// <summary>
  /// Different colors of birds
  /// </summary>
  [SerializeField]
  private Color[] birdColors;

  /// <summary>
  /// The eyes animator.
  /// </summary>
  [SerializeField]
  private Animator eyes;

  /// <summary>
  /// The coin gameobject.
  /// </summary>
  [SerializeField]
  private GameObject coin;

  /// <summary>
  /// The particle system for the puff of paticles when the player hits the ground.
  /// </summary>
  [SerializeField]
  private ParticleSystem puffParticles;

  /// <summary>
  /// The particle system for the coin particles.
  /// </summary>
  [SerializeField]
  private ParticleSystem coinParticles;

  /// <summary>
  /// The audio clip for dying.
  /// </summary>
  [SerializeField]
  private AudioClip dieSound;

  /// <summary>
  /// The audio clip for a coin.
  /// </summary>
  [SerializeField]
  private AudioClip coinSound;

  /// <summary>
  /// The minimum time between eye blinks.
  /// </summary>
  [SerializeField]
  private float minTimeBetweenBlinks = 2f;

  /// <summary>
  /// The index of the current bird.
  /// </summary>
  private int currentBird;

  /// <summary>
  /// The blink timer.
  /// </summary>
  private float blinkTimer;

  private Rigidbody2D rb;

  private float bodyCompression;

  private bool isGrounded;
  private float lastVelocityY;

  private Vector3 lastLocalPosition;

  /// <summary>
  /// Done in Awake so the colors are in place before ShopManager.Start tints its images, since
  /// every Awake runs before any Start.
  /// </summary>
  private void Awake()
  {
    // Send the colors to the shop manager
    ShopManager.Instance.owlColors = birdColors;
  }

  private void Start()
  {
    // Get the selected bird
    currentBird = PlayerPrefs.GetInt(Keys.CurrentBird, 0);

    // The stored index must be within birdColors, or this throws.
    bodySprite.color = birdColors[currentBird];
    blinkTimer = minTimeBetweenBlinks;
    bodyCompression = 0;
    rb = GetComponent<Rigidbody2D>();
    coin.SetActive(false);
  }

  private void Update()
  {
    // If we're not grounded record our Y velocity
    if(!isGrounded)
    {
      // Only updated while airborne, so on landing it still holds the last falling velocity.
      lastVelocityY = rb.velocity.y;
    }

    // Don't go offscreen
    if(!isGrounded)
    {
      // Treats orthographicSize as the top edge. Going above it puts the bird 1.5 units lower and
      // stops it.
      if(transform.position.y > Camera.main.orthographicSize)
      {
        Vector3 newPos = transform.position;
        newPos.y = Camera.main.orthographicSize - 1.5f;
        rb.velocity = Vector3.zero;
        transform.position = newPos;
      }
    }

    if(!GameManager.Instance.IsGameOver)
    {
      //Blinking
      blinkTimer -= Time.deltaTime;
      if(blinkTimer < 0f)
      {
        // After the timer runs out each frame has a 1-in-100 chance (0 to 99), so blinks are at
        // least minTimeBetweenBlinks apart plus a random, frame-rate-dependent wait.
        if(Random.Range(0, 100) == 1)
        {
          blinkTimer = minTimeBetweenBlinks;
          eyes.SetTrigger(Keys.Blink);
        }
      }

      //Compress the bird
      if(Input.GetMouseButton(0))
      {
        if(isGrounded)
        {
          bodyCompression += Time.deltaTime;
          Vector3 newScale = transform.localScale;
          // Compression grows by 1 per second; the visible scale bottoms out at 0.3 after 0.7 s.
          newScale.y = Mathf.Clamp(1f - bodyCompression, 0.3f, 1f);
          transform.localScale = newScale;
        }
      }

      //Apply force
      if(Input.GetMouseButtonUp(0))
      {
        if(isGrounded)
        {
          isGrounded = false;
          // Called before unparenting, since the platform is only reachable through the parent.
          transform.parent.GetComponent<PlatformController>().StartFalling();
          transform.parent = null;
          // Uses the unclamped compression, so holding past 0.7 s still adds force. For example,
          // 0.5 s gives 0.5 × 600 = 300.
          rb.AddForce(new Vector2(0, bodyCompression * 600f));
          bodyCompression = 0f;
          transform.localScale = Vector3.one;
        }
      }
    }
  }

  /// <summary>
  /// Keeps the bird at the correct place on the platform from floating point
  /// </summary>
  private void LateUpdate()
  {
    if(transform.parent != null)
    {
      // While on a platform the bird is pinned to its landing offset every frame.
      transform.localPosition = lastLocalPosition;
    }
  }

  /// <summary>
  /// Checks to see if the player hits up spikes or coins
  /// </summary>
  /// <param name="other">Other.</param>
  private void OnTriggerEnter2D(Collider2D other)
  {
    if(other.CompareTag(Keys.Spikes))
    {
      //Make the player stop
      rb.velocity = Vector2.zero;
      // Kinematic so physics no longer moves the bird after death.
      rb.isKinematic = true;

      //Die
      eyes.SetTrigger(Keys.Die);
      if(GameManager.Instance.IsSoundOn)
      {
        AudioSource.PlayClipAtPoint(dieSound, Vector3.zero);
      }
      GameManager.Instance.GameOver();
    }
    else if(other.CompareTag(Keys.Coin))
    {
      // Stop then Play restarts the burst even if one is still playing.
      coinParticles.Stop();
      coinParticles.Play();
      if(GameManager.Instance.IsSoundOn)
      {
        AudioSource.PlayClipAtPoint(coinSound, Vector3.zero);
      }
      // Disabling the coin stops it from triggering again.
      other.gameObject.SetActive(false);
      GameManager.Instance.AddCoins(1);
    }
  }

  /// <summary>
  /// Make sure we only get points if we land on the top of the platform
  /// </summary>
  /// <param name="col">Col.</param>
  private void OnCollisionEnter2D(Collision2D col)
  {
    // Only a falling landing counts while airborne; side hits and rising contacts are ignored.
    if(col.collider.CompareTag(Keys.Platform) && lastVelocityY < 0 && !isGrounded)
    {
      puffParticles.Stop();
      puffParticles.Play();

      isGrounded = true;
      // Parenting makes the bird ride the platform.
      transform.parent = col.transform;
      lastLocalPosition = transform.localPosition;

      // Make sure we've landed on the top of something
      if(col.transform.position.y > 0)
      {
        GameManager.Instance.AddScore();
        col.collider.GetComponent<PlatformController>().MoveDown();
        // Add the random coin spawn to the platform
        if(!coin.activeInHierarchy && Random.value < 0.3f)
        {
          coin.SetActive(true);
        }
      }
    }
  }
}

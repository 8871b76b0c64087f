using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene-level game state. Score starts at zero on every load. High score, coin count and sound
/// setting are read from and written to PlayerPrefs.
/// </summary>
public class GameManager : Singleton<GameManager>
{
  /// <summary>
  /// The score display
  /// </summary>
  [SerializeField]
  private Text scoreText;

  /// <summary>
  /// The high score display
  /// </summary>
  [SerializeField]
  private Text highScoreText;

  /// <summary>
  /// The coin count display
  /// </summary>
  [SerializeField]
  private Text coinText;

  /// <summary>
  /// The is sound on toggle.
  /// </summary>
  [SerializeField]
  private Toggle soundToggle;

  /// <summary>
  /// The game over panel
  /// </summary>
  [SerializeField]
  private GameObject gameOverPanel;

  /// <summary>
  /// The video button for the game over panel
  /// </summary>
  [SerializeField]
  private GameObject videoButton;

  /// <summary>
  /// The player to reference when the game starts
  /// </summary>
  [SerializeField]
  private PlayerController player;

  /// <summary>
  /// The current score.
  /// </summary>
  private int score;

  /// <summary>
  /// The high score.
  /// </summary>
  private int highScore;

  /// <summary>
  /// The coin count.
  /// </summary>
  private int coinCount;

  /// <summary>
  /// A bool for whether the game is over or not
  /// </summary>
  public bool IsGameOver { get; private set; }

  /// <summary>
  /// A bool for whether the game sound is on or off
  /// </summary>
  public bool IsSoundOn
  {
    // Reads the toggle itself, so it follows the UI even before ToggleSound has saved the value.
    get
    {
      return soundToggle.isOn;
    }
  }

  private void Start()
  {
    score = 0;
    // Missing keys fall back to the defaults given here.
    highScore = PlayerPrefs.GetInt(Keys.HighScore, 0);
    coinCount = PlayerPrefs.GetInt(Keys.CoinCount, 25); // Start with 25 for testing otherwise, start with 0

    gameOverPanel.SetActive(false);
    videoButton.SetActive(false);

    IsGameOver = false;

    // Only set if it hasn't been set before to have a default of true
    soundToggle.isOn = PlayerPrefsEx.GetBool(Keys.IsSoundOn, true);

    // Runs after the stored values are loaded, so the texts show them from the first frame.
    UpdateUI();
  }

  private void Update()
  {
    if(Input.GetButtonDown("Cancel"))
    {
      // Application.Quit is ignored in the Editor.
      Application.Quit();
    }
  }

  /// <summary>
  /// Gives the player +20 coins
  /// </summary>
  public void RewardUser()
  {
    AddCoins(20);
    MessageBox.Instance.Display("You earned 20 coins.");
    // Hidden after the reward so the same panel cannot pay out twice.
    HideVideoAdButton();
  }

  /// <summary>
  /// Hides the video ad button.
  /// </summary>
  public void HideVideoAdButton()
  {
    videoButton.SetActive(false);
  }

  /// <summary>
  /// Low level error message
  /// </summary>
  public void AdFailed()
  {
    MessageBox.Instance.Display("Unable to show video. Make sure you are connected to the Internet.");
    HideVideoAdButton();
  }

  /// <summary>
  /// Function to call when the player hits the spikes
  /// </summary>
  public void GameOver()
  {
    IsGameOver = true;
    gameOverPanel.SetActive(true);
    // Random.Range with ints excludes the max, so this is a one-in-three chance, and only when an
    // ad is ready.
    if(Random.Range(0, 3) == 1 && AdController.Instance.isReady)
    {
      videoButton.SetActive(true);
    }
  }

  /// <summary>
  /// Increments the score and updates the high score. Also updates the UI.
  /// </summary>
  public void AddScore()
  {
    score++;
    if(score > highScore)
    {
      highScore = score;
      // Stored as soon as it is beaten, not only at game over.
      PlayerPrefs.SetInt(Keys.HighScore, highScore);
    }

    UpdateUI();
  }

  /// <summary>
  /// Adds to the coin count.
  /// </summary>
  /// <param name="amount">The amount coins to add. Defaults to 1. Use negative to remove coins.</param>
  public void AddCoins(int amount = 1)
  {
    // Nothing here bounds the total. Callers that spend coins check the balance first.
    coinCount += amount;
    PlayerPrefs.SetInt(Keys.CoinCount, coinCount);
    UpdateUI();
  }

  /// <summary>
  /// Changes the text of the UI Text objects.
  /// </summary>
  private void UpdateUI()
  {
    scoreText.text = score.ToString();
    highScoreText.text = string.Format(Keys.HighScoreText, highScore);
    coinText.text = string.Format(Keys.CoinText, coinCount);
  }

  /// <summary>
  /// Restarts the game
  /// </summary>
  public void StartGame()
  {
    // Reloading the scene resets every object, so Start runs again: score goes back to 0 and saved
    // values are reloaded.
    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
  }

  /// <summary>
  /// Saves the game sound on/off preference.
  /// </summary>
  public void ToggleSound()
  {
    PlayerPrefsEx.SetBool(Keys.IsSoundOn, soundToggle.isOn);
  }

  /// <summary>
  /// Opens the game in the Google Play store.
  /// </summary>
  public void RateMe()
  {
    Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
  }
}

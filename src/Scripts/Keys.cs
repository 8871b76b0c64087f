/// <summary>
/// Gathers shared string constants so callers use one spelling; Camera is the tag
/// PlatformController compares against, and HighScoreText and CoinText are format patterns whose
/// {0} takes the value.
/// </summary>
public class Keys
{
  public const string Player = "Player";
  public const string Platform = "Platform";
  public const string Spikes = "Spikes";
  public const string Camera = "MainCamera";
  public const string Coin = "Coin";
  public const string Blink = "Blink";
  public const string Die = "Die";
  public const string HighScore = "HighScore";
  public const string IsSoundOn = "IsSoundOn";

  public const string UnlockedBirds = "UnlockedBirds";
  public const string CurrentBird = "CurrentBird";
  public const string CoinCount = "Coins";

  public const string HighScoreText = "Best: {0}";
  public const string CoinText = "Coins: {0}";

  public const string OwlImage = "OwlImage";
}

/*
 * Drives whole games through typed commands and checks the screen line, the hierarchy, the saved
 * prefs and the printed output. The GameTest constructor gives each test a fresh game: nothing
 * saved, seed 1, and an ad that is ready and finishes. Frames pass only through Program commands,
 * so positions and speeds follow the fixed 0.02 s frame.
 */
using UnityEngine;
using Xunit;

public class GameTests : GameTest
{
  [Fact]
  public void NewGameStartsAtZeroWithTheFirstOwl()
  {
    // With every pref deleted by the base constructor, a new game starts with 25 coins and sound
    // on.
    Assert.Equal("Score: 0  Best: 0  Coins: 25  Sound: on", start);
    Assert.Equal(ShopManager.Instance.owlColors[0], GameObject.Find("Body").GetComponent<SpriteRenderer>().color);
  }

  [Fact]
  public void UnknownCommandsAndHiddenObjectsChangeNothing()
  {
    // Saved so the last check shows that none of the rejected commands moved the bird.
    Vector3 bird = Bird.position;
    Assert.Equal("Unknown command or name: fly", Run("fly"));
    // Coin and Play are rejected while hidden; they can be touched or clicked only once shown.
    Assert.Equal("Unknown command or name: touch Coin", Run("touch Coin"));
    Assert.Equal("Unknown command or name: click Play", Run("click Play"));
    Assert.Equal(bird, Bird.position);
  }

  [Fact]
  public void LandingOnTheStartPlatformScoresNothing()
  {
    Assert.StartsWith("Score: 0", Run("touch Platform1"));
    Assert.Equal("Platform1", Bird.parent.name);
  }

  [Fact]
  public void HoldSquashesTheBirdThenItJumpsAndThePlatformFalls()
  {
    Run("touch Platform1", "hold 0.5");
    Assert.Null(Bird.parent);
    // Once the button is let go the squash is undone, so the scale is back to 1.
    Assert.Equal(1f, Bird.localScale.y);
    // A 0.5 s hold gives an upward speed of 0.5 × 600 × 0.02 = 6, checked to three decimals.
    Assert.Equal(0.5f * 600 * Time.deltaTime, Bird.GetComponent<Rigidbody2D>().velocity.y, 3);
    Assert.False(GameObject.Find("Platform1").GetComponent<Rigidbody2D>().isKinematic);
  }

  [Fact]
  public void SquashStopsAtThreeTenths()
  {
    Run("touch Platform1");
    // The button is held through Input.mouse, not hold, so it stays down across both waits.
    Input.mouse = true;
    Run("wait 0.5");
    Assert.Equal(0.5f, Bird.localScale.y, 3);
    Run("wait 1");
    Input.mouse = false;
    // After 1.5 s held the scale has stopped at 0.3 instead of shrinking further.
    Assert.Equal(0.3f, Bird.localScale.y, 3);
  }

  [Fact]
  public void LandingOnTheUpperPlatformScoresAndCarriesTheBirdDown()
  {
    Run("touch Platform1", "hold 0.5", "wait 1");
    Assert.StartsWith("Score: 1  Best: 1", Run("touch Platform2"));
    Assert.Equal(1, PlayerPrefs.GetInt(Keys.HighScore, 0));
    Assert.NotNull(GameObject.Find("Coin"));
    Transform platform = GameObject.Find("Platform2").transform;
    // Recorded so the later check shows the bird rides down with the platform, its height above it
    // unchanged.
    float above = Bird.position.y - platform.position.y;
    Run("wait 1");
    Assert.InRange(platform.position.y, -3f, 0f);
    Assert.Equal(above, Bird.position.y - platform.position.y, 3);
  }

  [Fact]
  public void CoinAddsOneAndPlaysItsSound()
  {
    Run("touch Platform1", "hold 0.5", "wait 1", "touch Platform2");
    Assert.Contains("Coins: 26", Run("touch Coin"));
    Assert.Equal(26, PlayerPrefs.GetInt(Keys.CoinCount, 0));
    Assert.Null(GameObject.Find("Coin"));
    Assert.Contains("Sound: coin", output.ToString());
  }

  [Fact]
  public void SpikesEndTheGameAndInputStops()
  {
    Run("touch Platform1");
    // DieWithVideo reseeds with 5 so the Video button shows; the panel line lists each button's
    // name and label in order.
    Assert.Contains("GameOverPanel: Video \"Video +20\", Play \"Play\", Rate \"Rate\"", DieWithVideo());
    // Carriage returns are stripped so the order check holds with either kind of newline.
    Assert.Contains("Eyes: Die\nSound: die", output.ToString().Replace("\r", ""));
    // After game over a hold neither launches the bird nor drops the platform.
    Run("hold 0.5");
    Assert.Equal("Platform1", Bird.parent.name);
    Assert.True(GameObject.Find("Platform1").GetComponent<Rigidbody2D>().isKinematic);
  }

  [Fact]
  public void VideoShowsOnlyWhileAnAdIsReady()
  {
    UnityEngine.Advertisements.Advertisement.ready = false;
    Assert.DoesNotContain("Video", DieWithVideo());
  }

  [Fact]
  public void FallenPlatformGoesBackUpToTheTop()
  {
    Run("touch Platform1", "hold 0.5", "wait 1", "leave Platform1");
    Transform platform = GameObject.Find("Platform1").transform;
    // Once the bird has left, the fallen platform is lifted to between 4 and 5 and made kinematic,
    // then settles at (0, 2) within three seconds.
    Assert.InRange(platform.position.y, 4f, 5f);
    Assert.True(platform.GetComponent<Rigidbody2D>().isKinematic);
    Run("wait 3");
    Assert.Equal(new Vector3(0, 2), platform.position);
  }

  [Fact]
  public void PlayRestartsAndKeepsTheBest()
  {
    Run("touch Platform1", "hold 0.5", "wait 1", "touch Platform2", "touch Spikes");
    // Play resets the score to 0 but keeps Best at 1, and the coins stay at 25.
    Assert.Equal("Score: 0  Best: 1  Coins: 25  Sound: on", Run("click Play"));
  }

  [Fact]
  public void SoundOffIsSavedAndKeptAfterARestart()
  {
    Run("click Sound");
    // The default of 1 makes this fail if nothing was saved.
    Assert.Equal(0, PlayerPrefs.GetInt(Keys.IsSoundOn, 1));
    Run("touch Spikes");
    Assert.DoesNotContain("Sound: die", output.ToString());
    Assert.EndsWith("Sound: off", Run("click Play"));
  }

  [Fact]
  public void RateOpensTheStorePage()
  {
    Run("touch Spikes", "click Rate");
    Assert.Contains("Open URL: market://details?id=" + Application.bundleIdentifier, output.ToString());
  }

  [Fact]
  public void BackQuits()
  {
    bool quit = false;
    // The quitting event is the only sign that Quit ran, so the test listens to it.
    Application.quitting += () => quit = true;
    Run("back");
    Assert.True(quit);
  }
}

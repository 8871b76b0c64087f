/*
 * Tests the owl shop, owl unlocking and selection, the rewarded video offered from the shop and
 * from the game-over panel, and the message box. Each test drives the game with Run command
 * strings and checks the screen text Run returns and the values saved in PlayerPrefs. Setting
 * Advertisement.ready and Advertisement.result chooses how a video ends.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
  /// <summary>
  /// The overlay shown when Price1 is clicked without enough saved coins.
  /// </summary>
  private const string Offer = "Overlay: Icon information, \"You don't have enough coins. Do you want to watch a video to earn some?\", Button1 \"Yes\", Button2 \"No\"";

  [Fact]
  public void ShopShowsTheOwlsAndTheNextPrice()
  {
    Assert.EndsWith("ShopPanel: Owl0 on, Owl1 off, Price1 \"50\", Owl2 off, Price2 \"???\" disabled, Owl3 off, Price3 \"???\" disabled, Close \"Close\"", Run("click Shop"));
    // Each of the four owl previews must tint its first child Image with the matching owlColors
    // entry.
    for(int i = 0; i < 4; i++)
    {
      Assert.Equal(ShopManager.Instance.owlColors[i], GameObject.Find("Owl" + i).transform.GetChild(0).GetComponent<Image>().color);
    }
    Assert.DoesNotContain("ShopPanel", Run("click Close"));
  }

  [Fact]
  public void TooFewSavedCoinsOfferAVideo()
  {
    Assert.EndsWith(Offer, Run("click Shop", "click Price1"));
    Assert.DoesNotContain("Overlay", Run("click Button2"));
    Run("click Price1");
    // Coins already read 45 after Yes, while the reward message appears only after a short wait.
    Assert.Contains("Coins: 45", Run("click Button1"));
    Assert.EndsWith("Overlay: Icon information, \"You earned 20 coins.\", Button1 \"OK\"", Run("wait 0.02"));
    // A finished video adds 20 coins, so 25 becomes 45, which is still below the price of 50.
    Assert.Equal(45, PlayerPrefs.GetInt(Keys.CoinCount, 0));
  }

  [Fact]
  public void BuyingUnlocksAndSelectsTheNextOwl()
  {
    // The coin count is saved before Program.Start so that the restarted game reads it, and buying
    // Owl1 for 50 leaves 60 - 50 = 10.
    PlayerPrefs.SetInt(Keys.CoinCount, 60);
    Program.Start();
    string screen = Run("click Shop", "click Price1");
    Assert.StartsWith("Score: 0  Best: 0  Coins: 10", screen);
    Assert.EndsWith("Owl0 off, Owl1 on, Owl2 off, Price2 \"100\", Owl3 off, Price3 \"???\" disabled, Close \"Close\"", screen);
    // Two unlocked birds means Owl0 and Owl1, so the next price shown is Price2 at "100".
    Assert.Equal(2, PlayerPrefs.GetInt(Keys.UnlockedBirds, 0));
    Assert.Equal(1, PlayerPrefs.GetInt(Keys.CurrentBird, 0));
  }

  [Fact]
  public void SelectedOwlIsWornAfterARestart()
  {
    PlayerPrefs.SetInt(Keys.UnlockedBirds, 2);
    Assert.Contains("Owl0 off, Owl1 on", Run("click Shop", "click Owl1"));
    Assert.Equal(1, PlayerPrefs.GetInt(Keys.CurrentBird, 0));
    // Going through a game over and a new round shows the saved owl colour is applied to the new
    // Body.
    Run("click Close", "touch Spikes", "click Play");
    Assert.Equal(ShopManager.Instance.owlColors[1], GameObject.Find("Body").GetComponent<SpriteRenderer>().color);
  }

  [Theory]
  [InlineData(true, ShowResult.Finished, "Coins: 45", "\"You earned 20 coins.\"")]
  [InlineData(true, ShowResult.Skipped, "Coins: 25", null)]
  [InlineData(true, ShowResult.Failed, "Coins: 25", "\"Unable to show video. Make sure you are connected to the Internet.\"")]
  [InlineData(false, ShowResult.Finished, "Coins: 25", "\"Unable to show video. Make sure you are connected to the Internet.\"")]
  public void VideoOnTheGameOverPanelRewardsOrExplains(bool ready, ShowResult result, string coins, string message)
  {
    DieWithVideo();
    Advertisement.ready = ready;
    Advertisement.result = result;
    string screen = Run("click Video");
    Assert.Contains(coins, screen);
    // A null message means no overlay is expected, which is the skipped case.
    Assert.EndsWith("GameOverPanel: Play \"Play\", Rate \"Rate\"" + (message == null ? "" : "\nOverlay: Icon information, " + message + ", Button1 \"OK\""), screen);
  }

  [Fact]
  public void MessageBoxButtonsCloseThenCallBackAndANewMessageReplacesTheOld()
  {
    string called = "";
    // Each callback records its name and whether the Overlay still exists, which proves a button
    // closes the box before calling back.
    UnityEngine.Events.UnityAction Callback(string name) => () => called += name + (GameObject.Find("Overlay") == null ? " closed" : " open");
    MessageBox.Instance.Display("First", MessageBox.Icon.Warning, MessageBox.Buttons.YesNoCancel, Callback("1"), Callback("2"), Callback("3"));
    Assert.EndsWith("Overlay: Icon warning, \"First\", Button1 \"Yes\", Button2 \"No\", Button3 \"Cancel\"", Run("wait 0.02"));
    Assert.DoesNotContain("Overlay", Run("click Button3"));
    Assert.Equal("3 closed", called);
    MessageBox.Instance.Display("First", MessageBox.Icon.Error, MessageBox.Buttons.OkCancel, Callback("1"));
    // The second Display replaces the first, so the "1" callback from the first box must never
    // run.
    MessageBox.Instance.Display("Second");
    Assert.EndsWith("Overlay: Icon information, \"Second\", Button1 \"OK\"", Run("wait 0.02"));
    Run("click Button1");
    Assert.Equal("3 closed", called);
  }
}

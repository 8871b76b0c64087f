/*
 * Checks single parts of the game by stepping Engine.Frame directly or calling their public
 * members, starting from the same fresh game and seed that GameTest gives. Timing checks read
 * Time.time, which grows by 0.02 each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsTests : GameTest
{
  [Fact]
  public void EyesBlinkNoOftenerThanTheMinimumTimeAndNotOnceTheGameIsOver()
  {
    float last = Time.time;
    int blinks = 0;
    for(int i = 0; i < 1000; i++)
    {
      int printed = output.ToString().Length;
      Engine.Frame();
      // Any output printed during one frame is taken as a blink, and the gap since the last one
      // must exceed 2 s.
      if(output.ToString().Length > printed)
      {
        Assert.Contains("Eyes: Blink", output.ToString().Substring(printed));
        Assert.True(Time.time - last > 2f);
        last = Time.time;
        blinks++;
      }
    }
    // 1000 frames are 20 s, enough for more than one blink.
    Assert.True(blinks > 1);
    Run("touch Spikes");
    // Cleared after the death so that only the ten seconds after it are checked; they must print
    // nothing.
    output.GetStringBuilder().Clear();
    Run("wait 10");
    Assert.Equal("", output.ToString());
  }

  [Fact]
  public void InstructionsFadeFromTheFirstPressThenHide()
  {
    Run("hold 1.5");
    // The expected alpha is (3 − 1.52) / 3 ≈ 0.493.
    Assert.Equal((3f - 1.52f) / 3f, GameObject.Find("Instructions").GetComponent<Text>().color.a, 3);
    Run("wait 1.5");
    Assert.Null(GameObject.Find("Instructions"));
  }

  [Fact]
  public void BackgroundScrollsWithTime()
  {
    Run("wait 1");
    // Time.time is not reset between tests, so the offset is checked against its current value
    // rather than a fixed number.
    Assert.Equal(new Vector2(Time.time * 0.05f, Time.time * 0.05f), GameObject.Find("Background").GetComponent<Renderer>().material.mainTextureOffset);
  }

  [Fact]
  public void VideoButtonComesFirstEachTimeItShows()
  {
    DieWithVideo();
    Transform panel = GameObject.Find("GameOverPanel").transform;
    // The button is put out of place and hidden; reseeding with 5 and ending the game again must
    // put Video first anew.
    panel.GetChild(2).SetAsFirstSibling();
    GameManager.Instance.HideVideoAdButton();
    UnityEngine.Random.InitState(5);
    GameManager.Instance.GameOver();
    Assert.Equal("Video", panel.GetChild(0).name);
  }

  [Fact]
  public void JumpAboveTheViewPutsTheBirdBackBelowItsTop()
  {
    Run("touch Platform1", "hold 2");
    bool putBack = false;
    for(int i = 0; i < 50; i++)
    {
      Engine.Frame();
      Assert.True(Bird.position.y <= 5f);
      // The bird must be put back at 3.5 with no vertical speed at least once.
      putBack |= Bird.position.y == 3.5f && Bird.GetComponent<Rigidbody2D>().velocity.y == 0;
    }
    Assert.True(putBack);
  }

  [Fact]
  public void ObjectPoolGivesTheFirstInactiveObject()
  {
    ObjectPool pool = new ObjectPool();
    GameObject first = new GameObject("first");
    GameObject second = new GameObject("second");
    pool.Add(first);
    pool.Add(second);
    Assert.Null(pool.GetAvailable());
    second.SetActive(false);
    // The first inactive object is given.
    Assert.Same(second, pool.GetAvailable());
    Assert.Equal(1, pool.ActiveCount());
    pool.InactivateAll();
    Assert.Equal(0, pool.ActiveCount());
    // After InactivateAll the first object added is given again.
    Assert.Same(first, pool.GetAvailable());
  }
}

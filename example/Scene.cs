/*
 * Builds the game's one scene in code: a camera, a background, two platforms, spikes, a coin and
 * the bird, then the game, ad and shop managers with their labels, buttons and toggles, and a
 * message box whose overlay starts hidden. Private serialized fields are filled by name through
 * Set, so each name here must match a field of the script. The order of creation becomes the order
 * of GameObject.all, which both Find and the engine's per-frame script calls follow.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's one scene in code, as Unity's scene file would: art is blank placeholders and
/// serialized fields are set by name.
/// </summary>
public static class Scene
{
  /// <summary>Makes the scene's objects.</summary>
  public static void Build()
  {
    GameObject camera = Body("Main Camera", Keys.Camera, 0);
    camera.AddComponent<Camera>().orthographicSize = 5;
    GameObject background = Make("Background", null);
    background.AddComponent<Renderer>();
    background.AddComponent<BackgroundManager>();
    Platform("Platform1", -3);
    Platform("Platform2", 2);
    Body("Spikes", Keys.Spikes, -6);
    GameObject coin = Body("Coin", Keys.Coin, 3);

    GameObject bird = Body("Bird", Keys.Player, -2);
    // Not kinematic and without a parent, so each physics step pulls the bird down under gravity.
    bird.AddComponent<Rigidbody2D>();
    PlayerController player = bird.AddComponent<PlayerController>();
    Set(player, "bodySprite", Make("Body", bird).AddComponent<SpriteRenderer>());
    Set(player, "birdColors", new[] { new Color(0.6f, 0.4f, 0.2f), Color.white, new Color(0.3f, 0.5f, 1f), new Color(1f, 0.3f, 0.3f) });
    Set(player, "eyes", Make("Eyes", bird).AddComponent<Animator>());
    Set(player, "coin", coin);
    Set(player, "puffParticles", Make("Puff", bird).AddComponent<ParticleSystem>());
    Set(player, "coinParticles", Make("CoinParticles", bird).AddComponent<ParticleSystem>());
    Set(player, "dieSound", new AudioClip { name = "die" });
    Set(player, "coinSound", new AudioClip { name = "coin" });

    GameManager game = Make("GameManager", null).AddComponent<GameManager>();
    AdController ads = Make("Ads", null).AddComponent<AdController>();
    ShopManager shop = Make("ShopManager", null).AddComponent<ShopManager>();
    Set(game, "scoreText", Label("Score", null, ""));
    Set(game, "highScoreText", Label("HighScore", null, ""));
    Set(game, "coinText", Label("Coins", null, ""));
    Toggle sound = Make("Sound", null).AddComponent<Toggle>();
    // isOn is set before the listener is added, so ToggleSound is not called while the scene is
    // built.
    sound.isOn = true;
    sound.onValueChanged.AddListener(game.ToggleSound);
    Set(game, "soundToggle", sound);
    GameObject gameOverPanel = Make("GameOverPanel", null);
    Button("Play", gameOverPanel, "Play", game.StartGame);
    Button("Rate", gameOverPanel, "Rate", game.RateMe);
    GameObject video = Button("Video", gameOverPanel, "Video +20", ads.ShowRewardedAd);
    video.AddComponent<PutOnTop>();
    Set(game, "gameOverPanel", gameOverPanel);
    Set(game, "videoButton", video);
    Set(game, "player", player);
    Label("Instructions", null, "Hold to squash the bird, let go to jump").gameObject.AddComponent<InstructionFadeOut>();

    Button("Shop", null, "Shop", shop.ShowShop);
    GameObject shopPanel = Make("ShopPanel", null);
    ToggleGroup group = shopPanel.AddComponent<ToggleGroup>();
    Toggle[] owls = new Toggle[4];
    Button[] prices = new Button[4];
    for(int i = 0; i < 4; i++)
    {
      GameObject owl = Make("Owl" + i, shopPanel);
      Make(Keys.OwlImage, owl).AddComponent<Image>();
      owls[i] = owl.AddComponent<Toggle>();
      // Joining the group before the listener is added. All four start off; once grouped, turning
      // one on turns the others off, and each change raises SelectOwl.
      owls[i].group = group;
      owls[i].onValueChanged.AddListener(shop.SelectOwl);
      // Owls and prices are made in turn, so the panel lists Owl0, Price0, Owl1, Price1 and so on,
      // then Close; the prices start with empty text.
      prices[i] = Button("Price" + i, shopPanel, "", shop.UnlockOwn).GetComponent<Button>();
    }
    Button("Close", shopPanel, "Close", shop.CloseShop);
    Set(shop, "owlToggles", owls);
    Set(shop, "priceButtons", prices);
    Set(shop, "shopPanel", shopPanel);

    MessageBox box = Make("MessageBox", null).AddComponent<MessageBox>();
    GameObject overlay = Make("Overlay", box.gameObject);
    GameObject panel = Make("Panel", overlay);
    Set(box, "font", new Font { name = "font" });
    Set(box, "overlayCanvas", overlay);
    Set(box, "messagePanel", panel.AddComponent<Image>());
    Set(box, "iconImage", Make("Icon", panel).AddComponent<Image>());
    Set(box, "messageText", Label("Message", panel, ""));
    for(int i = 1; i <= 3; i++)
    {
      // A null onClick adds no listener, so these three buttons get none here.
      Set(box, "button" + i, Button("Button" + i, panel, "", null).GetComponent<Button>());
    }
    foreach(string icon in new[] { "warning", "error", "information", "question" })
    {
      Set(box, icon + "Sprite", new Sprite { name = icon });
    }
    // Hidden after it is built but before LoadScene wakes the roots, so Find("Overlay") returns
    // null and Screen omits it; its parent MessageBox stays active.
    overlay.SetActive(false);
  }

  private static GameObject Make(string name, GameObject parent)
  {
    GameObject made = new GameObject(name);
    if(parent != null)
    {
      // The parent setter keeps the world position, so a child made at the origin under the Bird
      // at y -2 gets a local y of 2.
      made.transform.parent = parent.transform;
    }
    return made;
  }

  private static GameObject Body(string name, string tag, float y)
  {
    GameObject body = Make(name, null);
    body.tag = tag;
    // Each body stands at x 0 at the given height, with the Collider2D that the touch and leave
    // commands need.
    body.transform.position = new Vector3(0, y);
    body.AddComponent<Collider2D>();
    return body;
  }

  private static void Platform(string name, float y)
  {
    GameObject platform = Body(name, Keys.Platform, y);
    // Kinematic, so the physics step never moves it. Its two serialized positions are y 2 and y
    // -3, the heights at which Platform2 and Platform1 start.
    platform.AddComponent<Rigidbody2D>().isKinematic = true;
    PlatformController controller = platform.AddComponent<PlatformController>();
    Set(controller, "topPosition", new Vector3(0, 2));
    Set(controller, "bottomPosition", new Vector3(0, -3));
  }

  private static Text Label(string name, GameObject parent, string text)
  {
    Text label = Make(name, parent).AddComponent<Text>();
    label.text = text;
    return label;
  }

  private static GameObject Button(string name, GameObject parent, string text, UnityAction onClick)
  {
    GameObject button = Make(name, parent);
    button.AddComponent<Image>();
    Button clickable = button.AddComponent<Button>();
    if(onClick != null)
    {
      clickable.onClick.AddListener(onClick);
    }
    // The caption child is named Text, and Program.Shown prints the first Text under a button as
    // its caption.
    Label("Text", button, text);
    return button;
  }

  private static void Set(Component component, string field, object value)
  {
    // Only private instance fields are searched; a misspelt or public field name makes GetField
    // return null, and SetValue then throws a NullReferenceException.
    component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
  }
}

using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class ShopManager : Singleton<ShopManager>
{
  /// <summary>
  /// The owl colors.
  /// </summary>
  [HideInInspector]
  public Color[] owlColors;

  /// <summary>
  /// The owl toggles.
  /// </summary>
  [SerializeField]
  private Toggle[] owlToggles;

  /// <summary>
  /// A reverences to the buttons that cost money - should be one less than owl toggles
  /// since the first one is free.
  /// </summary>
  [SerializeField]
  private Button[] priceButtons;

  /// <summary>
  /// The "Price" texts that are children of the price buttons.
  /// </summary>
  private Text[] priceText;

  /// <summary>
  /// The owl images
  /// </summary>
  private Image[] owlImages;

  /// <summary>
  /// The shop panel that holds all the UI.
  /// </summary>
  [SerializeField]
  private GameObject shopPanel;

  /// <summary>
  /// The count of how many owls have been unlocked.
  /// </summary>
  private int unlocked;

  /// <summary>
  /// The index of the currently selected owl.
  /// </summary>
  private int currentOwl;

  private void Start()
  {
    // owlColors needs at least as many entries as owlToggles; PlayerController.Awake fills it
    // before this runs.
    owlImages = new Image[owlToggles.Length];

    for(int i = 0; i < owlImages.Length; i++)
    {
      for(int j = 0; j < owlToggles[i].transform.childCount; j++)
      {
        Transform child = owlToggles[i].transform.GetChild(j);
        // The image is found by child name. A toggle without such a child leaves its slot null.
        if(child.name == Keys.OwlImage)
        {
          owlImages[i] = child.GetComponent<Image>();
          owlImages[i].color = owlColors[i];
          break;
        }
      }
    }

    priceText = new Text[priceButtons.Length];

    //Assign the price and get a reference to the price text
    for(int i = 0; i < priceButtons.Length; i++)
    {
      priceText[i] = priceButtons[i].GetComponentsInChildren<Text>().FirstOrDefault();

      if(priceText[i] == null)
      {
        Debug.LogError("Unable to find a text component in the child of priceButtons[" + i + "]");
      }
      else
      {
        // Price is index × 50, so button 2 shows 100.
        priceText[i].text = (i * 50).ToString();
      }
    }

    shopPanel.SetActive(false);
  }

  public void ShowShop()
  {
    // Get count of unlocked birds
    unlocked = Mathf.Clamp(PlayerPrefs.GetInt(Keys.UnlockedBirds, 1), 1, owlImages.Length);

    // Get the selected bird
    currentOwl = Mathf.Clamp(PlayerPrefs.GetInt(Keys.CurrentBird, 0), 0, unlocked - 1);

    //Start with the selected bird shown
    owlToggles[currentOwl].isOn = true;

    //Set price buttons
    for(int i = 0; i < unlocked; i++)
    {
      priceButtons[i].gameObject.SetActive(false);
    }
  
    // Only the button at index unlocked is buyable; later ones are disabled and show "???". For
    // example, with 2 unlocked, button 2 costs 100 and button 3 onward is hidden behind "???".
    for(int i = unlocked; i < priceText.Length; i++)
    {
      //Keep until the user unlocks it sequentially
      if(i > unlocked)
      {
        priceButtons[i].enabled = false;
        priceText[i].text = "???";
      }
      else
      {
        priceButtons[i].enabled = true;
        priceText[i].text = (i * 50).ToString();
      }
    }

    shopPanel.SetActive(true);
  }

  public void CloseShop()
  {
    shopPanel.SetActive(false);
  }

  /// <summary>
  /// Unlock the next owl, if the user has enough coins.
  /// </summary>
  public void UnlockOwn()
  {
    //Get count of unlocked owls
    int owlCount = unlocked;
    Debug.Log(unlocked);
    // How many coins do we have?
    int coins = PlayerPrefs.GetInt(Keys.CoinCount, 0);
    // Current cost of bird is 50 * count of unlocked birds
    int cost = owlCount * 50;

    // Can't afford!
    if(coins < cost)
    {
      // ShowVideo is bound to Yes (button1); No only closes the box.
      MessageBox.Instance.Display("You don't have enough coins. Do you want to watch a video to earn some?", MessageBox.Icon.Information, MessageBox.Buttons.YesNo, ShowVideo);
    }
    else
    {
      // Subtract cost
      coins -= cost;
      // Set the current bird to the index of the unlocked bird
      currentOwl = owlCount;
      // Save new coin balance
      GameManager.Instance.AddCoins(-cost);
      // Hide the price button
      priceButtons[owlCount].gameObject.SetActive(false);
      // Add it to the unlocked bird count
      owlCount++;
      // The field is raised too, so a second purchase this session is priced from the new count;
      // for example, 3 unlocked means the next costs 150.
      unlocked++;
      // Save it
      PlayerPrefs.SetInt(Keys.UnlockedBirds, owlCount);
      // Save the current owl index
      PlayerPrefs.SetInt(Keys.CurrentBird, currentOwl);
      // Select the new bird
      owlToggles[currentOwl].isOn = true;

      //If there is still an owl left to buy, update the price
      if(owlCount < priceButtons.Length)
      {
        priceButtons[owlCount].enabled = true;
        priceText[owlCount].text = (50 * owlCount).ToString();
      }
    }
    // Save any changes
    PlayerPrefs.Save();
  }

  /// <summary>
  /// Save the currently selected owl.
  /// </summary>
  public void SelectOwl()
  {
    // The first toggle found on wins. If none is on, the selection is left unchanged.
    for(int i = 0; i < owlToggles.Length; i++)
    {
      if(owlToggles[i].isOn)
      {
        currentOwl = i;
        PlayerPrefs.SetInt(Keys.CurrentBird, i);
        break;
      }
    }
  }

  /// <summary>
  /// If the player doesn't have enough money, they can watch a video to get 20 coins.
  /// </summary>
  private void ShowVideo()
  {
    AdController.Instance.ShowRewardedAd();
  }
}

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Message box overlay reached through Instance. Only the first instance to run Awake registers and
/// caches its button parts; any later copy leaves Instance alone.
/// </summary>
public class MessageBox : MonoBehaviour
{
  /// <summary>
  /// An enum for showing what kind of buttons you want. Unlike the .NET framework, ok
  /// and cancel show as one pair and yes/no as another pair.
  /// </summary>
  public enum Buttons { OkOnly, YesNo, YesNoCancel, OkCancel };

  /// <summary>
  /// Makes it easy to choose an icon to display in the message box.
  /// </summary>
  public enum Icon { NoIcon, Warning, Error, Information, Question };

  //Exposed to the inspector
  [SerializeField]
  private Font font;
  [SerializeField]
  private GameObject overlayCanvas;
  [SerializeField]
  private Image iconImage;
  [SerializeField]
  private Image messagePanel;
  [SerializeField]
  private Text messageText;
  [SerializeField]
  private Button button1;
  [SerializeField]
  private Button button2;
  [SerializeField]
  private Button button3;
  [SerializeField]
  private Sprite backgroundSprite;
  [SerializeField]
  private Sprite warningSprite;
  [SerializeField]
  private Sprite errorSprite;
  [SerializeField]
  private Sprite informationSprite;
  [SerializeField]
  private Sprite questionSprite;

  private Text button1Text, button2Text, button3Text;
  private Image button1Image, button2Image, button3Image;

  /// <summary>
  /// The text you want to display for the OK button. Defaults to "OK".
  /// </summary>
  [SerializeField]
  private string okText = "OK";

  /// <summary>
  /// The text you want to display for the cancel button. Defaults to "Cancel"
  /// </summary>
  [SerializeField]
  private string cancelText = "Cancel";

  /// <summary>
  /// The text you want to display for the yes button. Defaults to "Yes".
  /// </summary>
  [SerializeField]
  private string yesText = "Yes";

  /// <summary>
  /// The text you want to display for the no button. Defaults to "No".
  /// </summary>
  [SerializeField]
  private string noText = "No";

  /// <summary>
  /// The background color of the message box.
  /// </summary>
  [SerializeField]
  private Color backGroundColor = Color.white;

  /// <summary>
  /// The text button's colors.
  /// </summary>
  [SerializeField]
  private Color buttonColor = new Color(0.7f, 0.7f, 0.7f);

  /// <summary>
  /// The text's color
  /// </summary>
  [SerializeField]
  private Color textColor = Color.black;

  public static MessageBox Instance { get; private set; }

  private void Awake()
  {
    // A second MessageBox keeps its text and image fields null.
    if(Instance == null)
    {
      Instance = this;
      //Set colors and fonts
      button1Text = button1.transform.GetChild(0).GetComponent<Text>();
      button2Text = button2.transform.GetChild(0).GetComponent<Text>();
      button3Text = button3.transform.GetChild(0).GetComponent<Text>();

      button1Text.font = font;
      button2Text.font = font;
      button3Text.font = font;
      messageText.font = font;

      button1Image = button1.GetComponent<Image>();
      button2Image = button2.GetComponent<Image>();
      button3Image = button3.GetComponent<Image>();
    }
  }

  /// <summary>
  /// Displays the a message box with an OK pushbutton and information icon.
  /// </summary>
  /// <param name="message">The message you want to display.</param>
  public void Display(string message)
  {
    Display(message, Icon.Information, Buttons.OkOnly);
  }

  /// <summary>
  /// Displays a message box with an OK pushbutton and the specified icon.
  /// </summary>
  /// <param name="message">The message you want to display.</param>
  /// <param name="icon">The icon you want to use.</param>
  public void Display(string message, Icon icon)
  {
    Display(message, icon, Buttons.OkOnly);
  }

  /// <summary>
  /// Displays a message box with the specified icon and buttons.
  /// </summary>
  /// <param name="message">The message you want to display.</param>
  /// <param name="icon">The icon you want to use.</param>
  /// <param name="buttons">The type of buttons you want to show.</param>
  /// <param name="buttonCallbacks">The callback functions (0-3) for the buttons.</param>
  public void Display(string message, Icon icon, Buttons buttons, params UnityAction[] buttonCallbacks)
  {
    //activate the canvas
    overlayCanvas.SetActive(true);

    //Hide buttons and icon.
    SetColorsAndHide();
    //Show the icon
    ShowIcon(icon);
    //Show the buttons
    ShowButtons(buttons);
    //Set the message
    messageText.text = message;

    //Make sure every button always closes the panel
    Button[] allButtons = new Button[] { button1, button2, button3 };

    // Listeners are cleared on every call, so callbacks from an earlier message never fire.
    // ClosePanel is added first, so every button closes the box before any caller callback is
    // added after it.
    foreach(Button b in allButtons)
    {
      b.onClick.RemoveAllListeners();
      b.onClick.AddListener(ClosePanel);
    }

    // A params array is empty rather than null when no callbacks are passed; null only arrives if
    // passed explicitly.
    if(buttonCallbacks != null)
    {
      int callbackCount = buttonCallbacks.Length;
      // Callbacks map by position: 0 to button1 (OK/Yes), 1 to button2 (Cancel/No), 2 to button3
      // (Cancel in YesNoCancel). For example, YesNo with one callback runs it on Yes, while No
      // only closes.
      if(callbackCount > 3)
      {
        callbackCount = 3; // If somebody put more than 3 buttonCallbacks we still only allow a maximum of 3
      }

      // Assign OnClick explicitly since Unity doesn't handle multiple listeners functions aren't cleared in the Editor
      for(int i = 0; i < callbackCount; i++)
      {
        // A callback for a button the chosen layout leaves hidden is still attached but cannot be
        // clicked.
        allButtons[i].onClick.AddListener(buttonCallbacks[i]);
      }
    }
  }

  /// <summary>
  /// Hide everything and change text colors.
  /// </summary>
  private void SetColorsAndHide()
  {
    //Set colors
    messagePanel.color = backGroundColor;
    messageText.color = textColor;

    button1Image.color = buttonColor;
    button2Image.color = buttonColor;
    button3Image.color = buttonColor;

    button1Text.color = textColor;
    button2Text.color = textColor;
    button3Text.color = textColor;

    //Hide icon and buttons
    iconImage.gameObject.SetActive(false);
    // Everything is switched off here, so this must run before ShowIcon and ShowButtons, which
    // only switch on what they need. In the other order nothing would be visible.
    button1.gameObject.SetActive(false);
    button2.gameObject.SetActive(false);
    button3.gameObject.SetActive(false);

    //Reset the background - custom ones can change it
    messagePanel.sprite = backgroundSprite;
  }

  /// <summary>
  /// Displays an icon in the message box.
  /// </summary>
  /// <param name="icon"></param>
  private void ShowIcon(Icon icon)
  {
    // NoIcon returns before activation, so the icon stays hidden. An unlisted value reaches
    // default and shows the icon with whatever sprite it had last.
    switch(icon)
    {
      case Icon.NoIcon:
        return; //don't show an icon!
      case Icon.Error:
        iconImage.sprite = errorSprite;
        break;
      case Icon.Information:
        iconImage.sprite = informationSprite;
        break;
      case Icon.Question:
        iconImage.sprite = questionSprite;
        break;
      case Icon.Warning:
        iconImage.sprite = warningSprite;
        break;
      default:
        break;
    }
    iconImage.gameObject.SetActive(true);
  }

  /// <summary>
  /// Shows button(s) in the message box.
  /// </summary>
  /// <param name="buttons"></param>
  private void ShowButtons(Buttons buttons)
  {
    // Labels are set on every call because button2 and button3 change text between layouts.
    // Buttons a layout does not use stay hidden.
    switch(buttons)
    {
      case Buttons.OkCancel:
        button1Text.text = okText;
        button2Text.text = cancelText;
        button1.gameObject.SetActive(true);
        button2.gameObject.SetActive(true);
        break;
      case Buttons.OkOnly:
        button1Text.text = okText;
        button1.gameObject.SetActive(true);
        break;
      case Buttons.YesNo:
        button1Text.text = yesText;
        button2Text.text = noText;
        button1.gameObject.SetActive(true);
        button2.gameObject.SetActive(true);
        break;
      case Buttons.YesNoCancel:
        button1Text.text = yesText;
        button2Text.text = noText;
        button3Text.text = cancelText;
        button1.gameObject.SetActive(true);
        button2.gameObject.SetActive(true);
        button3.gameObject.SetActive(true);
        break;
      default:
        break;
    }
  }

  /// <summary>
  /// Hides the overlay and message box - standard call back for buttons.
  /// </summary>
  private void ClosePanel()
  {
    // Listeners stay attached until the next Display replaces them.
    overlayCanvas.SetActive(false);
  }

}

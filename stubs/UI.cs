// Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events): only the members that the
// game's scripts and its host call. Nothing is drawn; the host prints what a player would see.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
  /// <summary>A listener.</summary>
  public delegate void UnityAction();

  /// <summary>A list of listeners.</summary>
  public class UnityEvent
  {
    private List<UnityAction> listeners = new List<UnityAction>();

    /// <summary>Adds a listener.</summary>
    public void AddListener(UnityAction call) => listeners.Add(call);

    /// <summary>Removes every listener.</summary>
    public void RemoveAllListeners() => listeners.Clear();

    /// <summary>Calls the listeners it has now, in order, even if one of them changes the list.</summary>
    public void Invoke() => listeners.ToList().ForEach(call => call());
  }
}

namespace UnityEngine.UI
{
  using UnityEngine.Events;

  /// <summary>Something drawn with a colour.</summary>
  public class Graphic : Behaviour
  {
    /// <summary>The colour.</summary>
    public Color color = Color.white;
  }

  /// <summary>A label.</summary>
  public class Text : Graphic
  {
    /// <summary>What it says.</summary>
    public string text = "";

    /// <summary>Its font.</summary>
    public Font font;
  }

  /// <summary>A picture.</summary>
  public class Image : Graphic
  {
    /// <summary>The sprite shown.</summary>
    public Sprite sprite;
  }

  /// <summary>A button.</summary>
  public class Button : Behaviour
  {
    /// <summary>Raised on a click.</summary>
    public UnityEvent onClick = new UnityEvent();
  }

  /// <summary>Toggles of which at most one is on.</summary>
  public class ToggleGroup : Behaviour
  {
    internal List<Toggle> toggles = new List<Toggle>();
  }

  /// <summary>An on/off switch.</summary>
  public class Toggle : Behaviour
  {
    private bool on;
    private ToggleGroup toggleGroup;

    /// <summary>Raised when isOn changes.</summary>
    public UnityEvent onValueChanged = new UnityEvent();

    /// <summary>The group it belongs to, or null.</summary>
    public ToggleGroup group
    {
      get => toggleGroup;
      set
      {
        toggleGroup = value;
        value.toggles.Add(this);
      }
    }

    /// <summary>Whether it is on; one turned on turns the others of its group off.</summary>
    public bool isOn
    {
      get => on;
      set
      {
        if(on == value)
        {
          return;
        }
        on = value;
        if(on && group != null)
        {
          group.toggles.Where(t => t != this).ToList().ForEach(t => t.isOn = false);
        }
        onValueChanged.Invoke();
      }
    }
  }
}

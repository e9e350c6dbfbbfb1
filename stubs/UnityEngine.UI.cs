// Stand-in for the Unity engine's UI: only the members that the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI;

public class Text : Behaviour { public string text; }

public class Button : Behaviour
{
    public bool interactable = true;
    public ButtonClickedEvent onClick { get; } = new();

    public class ButtonClickedEvent
    {
        readonly List<Action> listeners = new();
        public void AddListener(Action call) => listeners.Add(call);

        // The click: the start fires it on a tap that reaches the button.
        public void Invoke() => listeners.ForEach(call => call());
    }
}

// Plain stand-in for the game's interface parts (Terminal, UITooltip, GuiBar, InventoryElement and
// the Hoverable, Interactable and TextReceiver contracts). The terminal really runs typed lines
// through the console commands added with the helper library's CommandManager; output goes to the
// process console.
using System;
using System.Collections.Generic;
using UnityEngine;

public interface Hoverable
{
	string GetHoverText();
	string GetHoverName();
}

public interface Interactable
{
	bool Interact(Humanoid user, bool hold, bool alt);
	bool UseItem(Humanoid user, ItemDrop.ItemData item);
}

public interface TextReceiver
{
	string GetText();
	void SetText(string text);
}

/// <summary>The game console.</summary>
public class Terminal : MonoBehaviour
{
	public static Terminal instance;
	public readonly List<string> m_chatBuffer = new List<string>();
	void Awake() => instance = this;

	/// <summary>Runs a typed line "name arg ..." through the added console commands.</summary>
	public void TryRunCommand(string text, bool silentFail = false, bool skipAllowedCheck = false)
	{
		if (string.IsNullOrWhiteSpace(text)) return;
		AddString(text);
		if (!Jotunn.Managers.CommandManager.Instance.TryRun(text.Trim()) && !silentFail)
			AddString("Unknown command: " + text.Trim());
	}

	public void AddString(string text)
	{
		m_chatBuffer.Add(text);
		Console.WriteLine(text);
	}
}

public class UITooltip : MonoBehaviour { }

public class GuiBar : MonoBehaviour { }

/// <summary>One slot of an inventory grid on screen.</summary>
public class InventoryElement { }

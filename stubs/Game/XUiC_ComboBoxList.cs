// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A selector over a list of elements. Setting SelectedIndex selects quietly; the player's arrows (ChangeIndex) raise OnValueChanged.</summary>
public class XUiC_ComboBoxList<TElement> : XUiC_ComboBox<TElement>
{
	public readonly List<TElement> Elements = new List<TElement>();
	public int currentIndex;

	public int SelectedIndex
	{
		get => currentIndex;
		set => currentIndex = value;
	}

	public TElement Value => currentIndex >= 0 && currentIndex < Elements.Count ? Elements[currentIndex] : default;

	/// <summary>An arrow pressed: the next (+1) or previous (-1) element, wrapping around.</summary>
	public void ChangeIndex(int _direction)
	{
		if (Elements.Count == 0)
		{
			return;
		}
		TElement old = Value;
		currentIndex = ((currentIndex + _direction) % Elements.Count + Elements.Count) % Elements.Count;
		ValueChanged(old, Value);
	}
}

// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Runtime.CompilerServices;

/// <summary>The window that starts a new game or continues a saved one.</summary>
public class XUiC_NewContinueGame : XUiController
{
	public XUiC_SavegamesList savesList = new XUiC_SavegamesList();
	public bool isContinueGame;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void OnOpen()
	{
		base.OnOpen();
	}

	/// <summary>The delete confirmation: the selected save leaves the list.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void BtnConfirmDelete_OnPressed(XUiController _sender, int _mouseButton)
	{
		savesList.allEntries.Remove(savesList.SelectedEntry.GetEntry());
		savesList.SelectedEntry = null;
		savesList.RefreshView();
	}
}

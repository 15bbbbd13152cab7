// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>The page arrows of a list: the page shown and the last one.</summary>
public class XUiC_Paging : XUiController
{
	public int currentPageNumber;
	public int LastPageNumber;

	public int GetPage() => currentPageNumber;

	public void SetLastPageByElementsAndPageLength(int _elementCount, int _pageLength) => LastPageNumber = _pageLength < 1 ? 0 : System.Math.Max(0, (_elementCount - 1) / _pageLength);
}

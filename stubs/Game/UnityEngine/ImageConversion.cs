// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	public static class ImageConversion
	{
		/// <summary>Loads an encoded image (jpg, png) into the texture; the stand-in decodes nothing and keeps the bytes.</summary>
		public static bool LoadImage(Texture2D tex, byte[] data)
		{
			tex.encodedImage = data;
			return true;
		}
	}
}

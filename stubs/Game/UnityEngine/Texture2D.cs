// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24
	}

	/// <summary>A picture; the stand-in keeps the encoded image it was loaded from.</summary>
	public class Texture2D : Object
	{
		public int width;
		public int height;
		public TextureFormat format;
		public byte[] encodedImage;

		public Texture2D(int _width, int _height, TextureFormat _textureFormat, bool mipChain)
		{
			width = _width;
			height = _height;
			format = _textureFormat;
		}
	}
}

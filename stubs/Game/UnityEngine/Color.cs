// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public static Color white => new Color(1f, 1f, 1f, 1f);

		public static Color grey => new Color(0.5f, 0.5f, 0.5f, 1f);

		public static Color black => new Color(0f, 0f, 0f, 1f);

		public float grayscale => 0.299f * r + 0.587f * g + 0.114f * b;

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public Color(float _r, float _g, float _b, float _a = 1f)
		{
			r = _r;
			g = _g;
			b = _b;
			a = _a;
		}
	}
}

// Stand-in for the host game's API, written from the mod's calls, not the game's code.

namespace UnityEngine
{
	/// <summary>A curve through keys, straight between them; without keys it is the line y = x.</summary>
	public class AnimationCurve
	{
		public Vector2[] keys = { new Vector2(0f, 0f), new Vector2(1f, 1f) };

		public float Evaluate(float time)
		{
			if (time <= keys[0].x)
			{
				return keys[0].y;
			}
			for (int i = 1; i < keys.Length; i++)
			{
				if (time <= keys[i].x)
				{
					return Mathf.Lerp(keys[i - 1].y, keys[i].y, (time - keys[i - 1].x) / (keys[i].x - keys[i - 1].x));
				}
			}
			return keys[keys.Length - 1].y;
		}
	}
}

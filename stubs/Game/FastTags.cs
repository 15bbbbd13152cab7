// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System.Collections.Generic;

/// <summary>A set of tags of one tag group.</summary>
public struct FastTags<TTagGroup>
{
	public static readonly FastTags<TTagGroup> none = default;

	HashSet<string> tags;

	public static FastTags<TTagGroup> Parse(string _tags)
	{
		var parsed = new FastTags<TTagGroup> { tags = new HashSet<string>() };
		foreach (string tag in (_tags ?? "").Split(','))
		{
			if (tag.Trim().Length > 0)
			{
				parsed.tags.Add(tag.Trim());
			}
		}
		return parsed;
	}

	public bool Test_AnySet(FastTags<TTagGroup> _other)
	{
		return tags != null && _other.tags != null && tags.Overlaps(_other.tags);
	}

	/// <summary>The tags of both.</summary>
	public static FastTags<TTagGroup> operator |(FastTags<TTagGroup> a, FastTags<TTagGroup> b)
	{
		var both = new FastTags<TTagGroup> { tags = new HashSet<string>() };
		both.tags.UnionWith(a.tags ?? new HashSet<string>());
		both.tags.UnionWith(b.tags ?? new HashSet<string>());
		return both;
	}

	public List<string> GetTagNames() => tags == null ? new List<string>() : new List<string>(tags);

	public override string ToString() => tags == null ? "" : string.Join(",", tags);

	public bool Test_AllSet(FastTags<TTagGroup> _other)
	{
		return _other.tags == null || _other.tags.Count == 0 || tags != null && tags.IsSupersetOf(_other.tags);
	}
}

using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ExtensionMethodsTests
{
	[Fact]
	public void Settings_MissingOrUnparsableValuesReadAsDefaults()
	{
		var settings = new Dictionary<string, string> { { "flag", "true" }, { "count", "12" }, { "bad", "twelve" } };
		Assert.True(settings.GetBool("flag"));
		Assert.Equal(12, settings.GetInt("count"));
		Assert.Equal("twelve", settings.GetString("bad"));
		Assert.False(settings.GetBool("bad"));
		Assert.Equal(0, settings.GetInt("bad"));
		Assert.False(settings.GetBool("missing"));
		Assert.Equal(0, settings.GetInt("missing"));
		Assert.Equal(string.Empty, settings.GetString("missing"));

		settings.Set("count", 13);
		settings.Set("added", false);
		Assert.Equal(13, settings.GetInt("count"));
		Assert.Equal("False", settings.GetString("added"));
	}

	[Fact]
	public void AttackVector_AimsAtABodyPartOfTheTarget()
	{
		// The body tag is drawn again for each collider: a fixed seed keeps the draw from hanging on the tests run before.
		Random.generator = new System.Random(1);
		var attacker = new EntityAlive { walkType = 21 };
		attacker.gameObject = new GameObject("attacker");
		Assert.True(attacker.GetAttackVector() == new Vector3(0f, 0f, 1f));

		// One collider for every body tag, all at the same spot, so any drawn tag finds one.
		var target = new EntityAlive();
		target.gameObject = new GameObject("target");
		foreach (string bodyTag in RebirthVariables.bodyTags)
		{
			var part = new GameObject(bodyTag) { tag = bodyTag };
			part.transform.position = new Vector3(3f, 1.2f, 4f);
			part.transform.parent = target.transform;
			target.transform.children.Add(part.transform);
			part.AddComponent<Collider>();
		}
		attacker.attackTarget = target;
		Assert.True(attacker.GetAttackVector() == new Vector3(3f, 1f, 4f));
		Assert.True(attacker.GetAttackRay().origin == new Vector3(0f, 0.2f, 0f));
	}
}

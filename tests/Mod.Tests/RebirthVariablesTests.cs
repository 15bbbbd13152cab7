/*
 * Checks that UpdateLocalVariables fills the local tables from the player's cvars, that values
 * already held in the tables win and are written back to the player, and that _Cst cvars go to the
 * constants table.
 */
using System.Collections.Generic;
using Xunit;

public class RebirthVariablesTests
{
	[Fact]
	public void UpdateLocalVariables_LoadsMissingCvarsAndSavesProgressKeptHere()
	{
		TestWorld.Start();
		var player = new EntityPlayerLocal { entityId = 7 };
		player.Buffs.SetCustomVar("$varZalroDexHunterPercUnit", 2.5f);
		player.Buffs.SetCustomVar("$varZalroDexStrengthPercUnit", 1f);
		player.Buffs.SetCustomVar("$varZalroDexRampageMax_Cst", 50f);
		player.Buffs.SetCustomVar("$ActiveClass_FR", 1f);
		var variables = RebirthVariables.localVariables;
		var constants = RebirthVariables.localConstants;
		// Fresh tables are swapped in so the test starts empty; the old ones are restored in
		// finally.
		RebirthVariables.localVariables = new Dictionary<string, float>();
		RebirthVariables.localConstants = new Dictionary<string, float>();
		try
		{
			// Raised here since the last save: the table's value wins over the player's cvar.
			RebirthVariables.localVariables["$varZalroDexStrengthPercUnit"] = 3f;
			RebirthVariables.localConstants["$varZalroDexHNKills_Cst"] = 4f;

			GameManager.Instance.StartCoroutine(RebirthVariables.UpdateLocalVariables(player));
			GameManager.Instance.RunCoroutines();

			// A cvar missing from the table is loaded (2.5); a value held in the table (3)
			// overwrites the player's cvar.
			Assert.Equal(2.5f, RebirthVariables.localVariables["$varZalroDexHunterPercUnit"]);
			Assert.Equal(3f, player.Buffs.GetCustomVar("$varZalroDexStrengthPercUnit"));
			// Names ending in _Cst, and $ActiveClass_FR, stay out of the variables table; _Cst
			// values go to the constants table.
			Assert.False(RebirthVariables.localVariables.ContainsKey("$varZalroDexRampageMax_Cst"));
			Assert.False(RebirthVariables.localVariables.ContainsKey("$ActiveClass_FR"));
			Assert.Equal(50f, RebirthVariables.localConstants["$varZalroDexRampageMax_Cst"]);
			Assert.Equal(4f, player.Buffs.GetCustomVar("$varZalroDexHNKills_Cst"));

			// A constant kept here is not overwritten by the player's older cvar.
			RebirthVariables.localConstants["$varZalroDexHNKills_Cst"]++;
			// RefreshConstants pushes the raised 5 to the player; a null player is accepted.
			RebirthVariables.RefreshConstants(player);
			Assert.Equal(5f, player.Buffs.GetCustomVar("$varZalroDexHNKills_Cst"));
			RebirthVariables.RefreshConstants(null);
		}
		finally
		{
			RebirthVariables.localVariables = variables;
			RebirthVariables.localConstants = constants;
		}
	}
}

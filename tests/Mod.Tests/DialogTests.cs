/*
 * Checks buff and cvar requirements on the player and on the NPC, the leader requirement, and the
 * SetCVar and AddBuff actions. Player and Npc build a player with entity id 7 and an NPC with id
 * 42, each holding the listed buffs. Requirements take a name and a value string through Check,
 * and actions run through Perform with only the player.
 */
using static TestDialog;
using Xunit;

public class DialogTests
{
	/// <summary>
	/// The id 7 set here is the value $Leader must hold in the leader test.
	/// </summary>
	static EntityPlayerLocal Player(params string[] buffs)
	{
		var player = new EntityPlayerLocal { entityId = 7 };
		foreach (string buff in buffs)
		{
			player.Buffs.AddBuff(buff);
		}
		return player;
	}

	static EntityNPC Npc(params string[] buffs)
	{
		var npc = new EntityNPC { entityId = 42 };
		foreach (string buff in buffs)
		{
			npc.Buffs.AddBuff(buff);
		}
		return npc;
	}

	[Fact]
	public void PlayerBuffRequirements()
	{
		var player = Player("buffA");
		// A comma list passes if any one buff is present, and a name with ! passes when that buff
		// is absent.
		Assert.True(Check(new DialogRequirementHasBuffRebirth(), "", "buffX,buffA", player, null));
		Assert.False(Check(new DialogRequirementHasBuffRebirth(), "", "buffX,buffY", player, null));
		Assert.True(Check(new DialogRequirementHasBuffRebirth(), "", "!buffX", player, null));
		Assert.False(Check(new DialogRequirementHasBuffRebirth(), "", "missingBuff", player, null));

		// The Not variant fails if any listed buff is present.
		Assert.False(Check(new DialogRequirementNotHasBuffRebirth(), "", "buffX,buffA", player, null));
		Assert.True(Check(new DialogRequirementNotHasBuffRebirth(), "", "missingBuff", player, null));
	}

	[Fact]
	public void NpcBuffRequirements()
	{
		var npc = Npc("buffN");
		Assert.True(Check(new DialogRequirementNPCHasBuffSDX(), "", "buffN", Player(), npc));
		Assert.True(Check(new DialogRequirementNPCHasBuffSDX(), "", "!buffX", Player(), npc));
		// Only the NPC's buffs are read; the player holding buffA does not help.
		Assert.False(Check(new DialogRequirementNPCHasBuffSDX(), "", "buffA", Player("buffA"), npc));

		Assert.False(Check(new DialogRequirementNPCNotHasBuffSDX(), "", "buffX,buffN", Player(), npc));
		// NPCNotHasBuff is the inverse of NPCHasBuff, so !buffX, which passes there, fails here.
		Assert.False(Check(new DialogRequirementNPCNotHasBuffSDX(), "", "!buffX", Player(), npc));
		Assert.True(Check(new DialogRequirementNPCNotHasBuffSDX(), "", "buffX", Player(), npc));
	}

	[Fact]
	public void PlayerCVarRequirements()
	{
		var player = Player();
		player.Buffs.SetCustomVar("$level", 3f);
		// An empty value only asks that the cvar exists; a number asks for that exact value.
		Assert.True(Check(new DialogRequirementPlayerHasCVarRebirth(), "$level", "", player, null));
		Assert.True(Check(new DialogRequirementPlayerHasCVarRebirth(), "$level", "3", player, null));
		Assert.False(Check(new DialogRequirementPlayerHasCVarRebirth(), "$level", "2", player, null));
		// For the player a missing cvar fails even against 0.
		Assert.False(Check(new DialogRequirementPlayerHasCVarRebirth(), "$missing", "0", player, null));

		// With an empty value the Not variant asks that the cvar is absent; with a number it asks
		// that the value differs.
		Assert.False(Check(new DialogRequirementPlayerNotHasCVarRebirth(), "$level", "", player, null));
		Assert.True(Check(new DialogRequirementPlayerNotHasCVarRebirth(), "$missing", "", player, null));
		Assert.False(Check(new DialogRequirementPlayerNotHasCVarRebirth(), "$level", "3", player, null));
		Assert.True(Check(new DialogRequirementPlayerNotHasCVarRebirth(), "$level", "4", player, null));
	}

	[Fact]
	public void NpcCVarRequirements_MissingCountsAsZero()
	{
		var npc = Npc();
		npc.Buffs.SetCustomVar("$order", 2f);
		Assert.True(Check(new DialogRequirementNPCHasCVarRebirth(), "$order", "2", Player(), npc));
		// For the NPC a missing cvar reads as 0, so it matches 0 but not 1.
		Assert.True(Check(new DialogRequirementNPCHasCVarRebirth(), "$missing", "0", Player(), npc));
		Assert.False(Check(new DialogRequirementNPCHasCVarRebirth(), "$missing", "1", Player(), npc));

		Assert.False(Check(new DialogRequirementNPCNotHasCVarRebirth(), "$order", "", Player(), npc));
		Assert.False(Check(new DialogRequirementNPCNotHasCVarRebirth(), "$order", "2", Player(), npc));
		// The missing cvar reads as 0, which differs from 2, so the Not check passes.
		Assert.True(Check(new DialogRequirementNPCNotHasCVarRebirth(), "$missing", "2", Player(), npc));
	}

	[Fact]
	public void LeaderRequirement()
	{
		var player = Player();
		var npc = Npc();
		Assert.False(Check(new DialogRequirementIsLeaderRebirth(), "", "", player, npc));
		// The NPC counts as led by the player once $Leader holds the player's entity id.
		npc.Buffs.SetCustomVar("$Leader", player.entityId);
		Assert.True(Check(new DialogRequirementIsLeaderRebirth(), "", "", player, npc));
	}

	[Fact]
	public void SetCVarAction_EmptyValueSetsZero()
	{
		var player = Player();
		Perform(new DialogActionSetCVarRebirth(), "$quest", "5", player);
		Assert.Equal(5f, player.Buffs.GetCustomVar("$quest"));
		Perform(new DialogActionSetCVarRebirth(), "$quest", "", player);
		// An empty value writes 0 instead of removing the cvar.
		Assert.Equal(0f, player.Buffs.GetCustomVar("$quest"));
		Assert.True(player.Buffs.HasCustomVar("$quest"));
	}

	[Fact]
	public void AddBuffAction_SelfGoesToRespondent()
	{
		var player = Player();
		var npc = Npc();
		// Without a target argument the buff goes to the player.
		Perform(new DialogActionAddBuffRebirth(), "buffHello", "", player);
		Assert.True(player.Buffs.HasBuff("buffHello"));

		Perform(new DialogActionAddBuffRebirth(), "buffSelf", "SELF", player);
		// With no dialog respondent set, SELF does not put the buff on the player.
		Assert.False(player.Buffs.HasBuff("buffSelf"));

		// Once the player's dialog has a respondent, self in any case puts the buff on that NPC
		// and not on the player.
		LocalPlayerUI.GetUIForPlayer(player).xui.Dialog.Respondent = npc;
		Perform(new DialogActionAddBuffRebirth(), "buffSelf", "self", player);
		Assert.True(npc.Buffs.HasBuff("buffSelf"));
		Assert.False(player.Buffs.HasBuff("buffSelf"));
	}
}

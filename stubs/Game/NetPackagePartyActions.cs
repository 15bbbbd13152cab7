// Stand-in for the host game's API, written from the mod's calls, not the game's code.

/// <summary>Asks the server to do a party action for a player.</summary>
public class NetPackagePartyActions : NetPackage
{
	public enum PartyActions
	{
		AutoJoinParty
	}

	public PartyActions currentOperation;
	public int invitedByEntityID;
	public int invitedEntityID;

	public NetPackagePartyActions Setup(PartyActions _operation, int _invitedByEntityID, int _invitedEntityID, int[] _disconnectedIDs = null, string _voiceLobbyId = null)
	{
		currentOperation = _operation;
		invitedByEntityID = _invitedByEntityID;
		invitedEntityID = _invitedEntityID;
		return this;
	}

	public override void read(PooledBinaryReader _reader)
	{
		currentOperation = (PartyActions)_reader.ReadByte();
		invitedByEntityID = _reader.ReadInt32();
		invitedEntityID = _reader.ReadInt32();
	}

	public override void write(PooledBinaryWriter _writer)
	{
		_writer.Write((byte)currentOperation);
		_writer.Write(invitedByEntityID);
		_writer.Write(invitedEntityID);
	}

	public override void ProcessPackage(World _world, GameManager _callbacks)
	{
		if (currentOperation == PartyActions.AutoJoinParty && _world.GetEntity(invitedEntityID) is EntityPlayer player)
		{
			Party.ServerHandleAutoJoinParty(player);
		}
	}
}

/*
 * Opens a tile entity window while the server tracks which positions are already held, in three
 * steps. A client sends setOpen false, and the server checks RebirthVariables.accessedTileEntities
 * for the position and sends the package back to that player with isAccessed set. The client then
 * either opens the window and, on success, sends setOpen true so the server records the player as
 * owner, or shows a denied tooltip. The fields travel as four Int32 values, three strings and two
 * booleans, in that order.
 */
using UnityEngine;

public class NetPackageOpenTileEntityRebirth : NetPackage
{
	private int playerId = -1;

	private int posX = 0;

	private int posY = 0;

	private int posZ = 0;

    /// <summary>
    /// The window, window group and sound names pass through the server unchanged and reach
    /// RebirthUtilities.OpenTileWindow on the client.
    /// </summary>
    private string window;
    private string windowGroup;
    private string sound;
    bool isAccessed = false;
    bool setOpen = false;

	public NetPackageOpenTileEntityRebirth Setup(int _playerId, int _posX, int _posY, int _posZ, string _window, string _windowGroup, string _sound, bool _isAccessed = false, bool _setOpen = false)
	{
		playerId = _playerId;
		posX = _posX;
		posY = _posY;
		posZ = _posZ;
		window = _window;
		windowGroup = _windowGroup;
        sound = _sound;
        isAccessed = _isAccessed;
        setOpen = _setOpen;
        return this;
	}

	public override void read(PooledBinaryReader _br)
	{
		playerId = _br.ReadInt32();
		posX = _br.ReadInt32();
		posY = _br.ReadInt32();
		posZ = _br.ReadInt32();
		window = _br.ReadString();
		windowGroup = _br.ReadString();
		sound = _br.ReadString();
        isAccessed = _br.ReadBoolean();
        setOpen = _br.ReadBoolean();
    }

	public override void write(PooledBinaryWriter _bw)
	{
		base.write(_bw);
		_bw.Write(playerId);
		_bw.Write(posX);
		_bw.Write(posY);
		_bw.Write(posZ);
		_bw.Write(window);
		_bw.Write(windowGroup);
		_bw.Write(sound);
        _bw.Write(isAccessed);
        _bw.Write(setOpen);
    }

	public override void ProcessPackage(World _world, GameManager _callbacks)
	{
		if (_world == null)
		{
			return;
		}
		Vector3i blockPos = default(Vector3i);
		blockPos.x = posX;
		blockPos.y = posY;
		blockPos.z = posZ;
		if (SingletonMonoBehaviour<ConnectionManager>.Instance.IsServer)
		{
            // The isAccessed value sent by the client is replaced; the server's own list decides.
            if (!setOpen) {
                isAccessed = false;

                foreach (TileEntityOwners tileEntityOwner in RebirthVariables.accessedTileEntities) {
                    // Matching is by location only, so an entry from any owner, including the
                    // requesting player, counts as accessed.
                    if (tileEntityOwner.location == blockPos) {
                        isAccessed = true;
                        break;
                    }
                }

                // The reply goes only to the requesting player's id, with setOpen false.
                SingletonMonoBehaviour<ConnectionManager>.Instance.SendPackage(NetPackageManager.GetPackage<NetPackageOpenTileEntityRebirth>().Setup(playerId, blockPos.x, blockPos.y, blockPos.z, window, windowGroup, sound, isAccessed, false), false, playerId);
            } else {
                TileEntityOwners newTileEntityOwner = new TileEntityOwners();
                newTileEntityOwner.location = blockPos;
                newTileEntityOwner.owner = playerId;

                // The entry is added without checking for an existing one at the same location.
                RebirthVariables.accessedTileEntities.Add(newTileEntityOwner);
            }
		}
        else
        {
			EntityPlayerLocal primaryPlayer = GameManager.Instance.World.GetPrimaryPlayer();
			if (primaryPlayer != null)
			{
				LocalPlayerUI playerUI = LocalPlayerUI.GetUIForPlayer(primaryPlayer);
				GUIWindowManager guiWindowManager = playerUI.windowManager;
				if (!isAccessed)
				{
					// The chunk is found from x and z so that its cluster index can be used for
					// the tile entity lookup.
					Chunk tileEntityChunk = (Chunk)_world.GetChunkFromWorldPos(blockPos.x, blockPos.z);
					TileEntity tileEntity = _world.GetTileEntity(tileEntityChunk.ClrIdx, blockPos);
                    bool success = RebirthUtilities.OpenTileWindow(primaryPlayer, tileEntity, windowGroup, window, sound);
                    if (success) {
                        // Only a successful open is reported back, with isAccessed and setOpen
                        // true, so the server adds the owner record.
                        SingletonMonoBehaviour<ConnectionManager>.Instance.SendToServer(NetPackageManager.GetPackage<NetPackageOpenTileEntityRebirth>().Setup(playerUI.entityPlayer.entityId, blockPos.x, blockPos.y, blockPos.z, window, windowGroup, sound, true, true), false);
                    }
				}
				else
				{
					// A position that is already in the list shows the ttNoInteractItem tooltip
					// with the denied sound instead of opening.
					GameManager.ShowTooltip(playerUI.entityPlayer, Localization.Get("ttNoInteractItem", false), string.Empty, "ui_denied", null);
				}
			}
		}
	}

	public override int GetLength()
	{
		return 12;
	}
}

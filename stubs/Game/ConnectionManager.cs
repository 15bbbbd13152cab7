// Stand-in for the host game's API, written from the mod's calls, not the game's code.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The network of a single machine that is server and client at once: a package sent to the server
/// or to the clients is written, read back into a new package and processed here with the local
/// world. While a package is processed, this machine answers as the side it was sent to: as the
/// server for one sent to the server, as a client for one sent to the clients.
/// </summary>
public class ConnectionManager : SingletonMonoBehaviour<ConnectionManager>
{
	public bool isServer = true;
	public bool IsSinglePlayer;
	/// <summary>Every package sent, in order: (package, sent to the server?).</summary>
	public readonly List<(NetPackage package, bool toServer)> Sent = new List<(NetPackage, bool)>();

	public bool IsConnected { get; set; } = true;
	/// <summary>The connection to the server, one per channel: here it hands packages to this machine's server side.</summary>
	public INetConnection[] connectionToServer;
	/// <summary>How many times the send queue to the server was flushed.</summary>
	public int Flushes;

	/// <summary>The clients disconnected, in order.</summary>
	public readonly List<ClientInfo> Disconnected = new List<ClientInfo>();

	/// <summary>Drops a client's connection (_bShutdown: the server is shutting down).</summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void DisconnectClient(ClientInfo _cInfo, bool _bShutdown = false, bool _clientDisconnect = false)
	{
		Disconnected.Add(_cInfo);
	}

	public ConnectionManager()
	{
		connectionToServer = new INetConnection[] { new ServerConnection(this), new ServerConnection(this) };
	}

	/// <summary>The side each package being processed was sent to (true: the server), innermost on top.</summary>
	readonly Stack<bool> processingAs = new Stack<bool>();

	public bool IsServer => processingAs.Count > 0 ? processingAs.Peek() : isServer;
	public bool IsClient => !IsServer;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void SendToServer(NetPackage _package, bool _flush = false)
	{
		connectionToServer[_package.Channel]?.AddToSendQueue(_package);
		if (_flush)
		{
			connectionToServer[_package.Channel]?.FlushSendQueue();
		}
	}

	public void SendPackage(NetPackage _package, bool _onlyClientsAttachedToAnEntity = false, int _attachedToEntityId = -1, int _allButAttachedToEntityId = -1, int _entitiesInRangeOfEntity = -1, Vector3? _entitiesInRangeOfWorldPos = null, int _range = 192)
	{
		Deliver(_package, false);
	}

	void Deliver(NetPackage _package, bool _toServer)
	{
		Sent.Add((_package, _toServer));
		var stream = new MemoryStream();
		_package.write(new PooledBinaryWriter(stream));
		stream.Position = 0;
		var received = (NetPackage)Activator.CreateInstance(_package.GetType());
		received.Sender = _package.Sender;
		received.read(new PooledBinaryReader(stream));
		processingAs.Push(_toServer);
		try
		{
			received.ProcessPackage(GameManager.Instance?.World, GameManager.Instance);
		}
		finally
		{
			processingAs.Pop();
		}
	}

	class ServerConnection : INetConnection
	{
		readonly ConnectionManager manager;

		public ServerConnection(ConnectionManager _manager)
		{
			manager = _manager;
		}

		public void AddToSendQueue(NetPackage _package) => manager.Deliver(_package, true);

		public void FlushSendQueue() => manager.Flushes++;
	}

	public ProtocolManager.NetworkType CurrentMode = ProtocolManager.NetworkType.Server;
	public GameServerInfo LocalServerInfo = new GameServerInfo();
	public GameServerInfo LastGameServerInfo = new GameServerInfo();

	/// <summary>To the clients when this machine is the server, else to the server.</summary>
	public void SendToClientsOrServer(NetPackage _package)
	{
		if (IsServer)
		{
			SendPackage(_package);
		}
		else
		{
			SendToServer(_package);
		}
	}
}

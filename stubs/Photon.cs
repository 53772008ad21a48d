// Stand-in for Photon PUN and its cloud server: a server inside this process. The remote player is driven by the host.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer }
public enum ConnectionState { Disconnected, Connecting, Connected, Disconnecting }
public enum PeerState { Disconnected, Connecting, ConnectedToMaster, Joining, Joined, Leaving }
public enum DisconnectCause { ExceptionOnConnect, MaxCcuReached }

public class RoomOptions { public byte maxPlayers; }
public class TypedLobby { }
public class PhotonStream { }
public class PhotonMessageInfo { }
public class PhotonPlayer { public string name; public bool isLocal; }

public class NetworkingPeer
{
	public List<string> AvailableRegions;
	public string CloudRegion;
}

public class PhotonView : Photon.MonoBehaviour
{
	internal bool instantiated;

	// An instantiated view is its creator's; a scene view is the master's.
	public bool isMine { get { return instantiated || PhotonNetwork.isMasterClient; } }

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		// Only AllViaServer waits for the next frame; every other target, Others and MasterClient
		// included, runs on this client at once, whereas PUN never runs Others locally and sends
		// MasterClient calls only to the master.
		if (target == PhotonTargets.AllViaServer) PhotonNetwork.Queue(() => Run(methodName, parameters));
		else Run(methodName, parameters);
	}

	// A client that has left runs no RPC, however it came, as PUN drops on Disconnect what it has not dispatched.
	internal void Run(string methodName, object[] parameters)
	{
		if (destroyed || !PhotonNetwork.connected) return;
		foreach (Component c in gameObject.GetComponents<Component>())
			if (c is UnityEngine.MonoBehaviour mb && !mb.destroyed) Engine.Call(mb, methodName, parameters);
	}
}

public static class PhotonNetwork
{
	public static bool autoJoinLobby = true;
	public static string playerName = "";
	public static NetworkingPeer networkingPeer = new NetworkingPeer();
	public static ConnectionState connectionState { get; private set; }
	public static PeerState connectionStateDetailed { get; private set; }
	public static bool connected { get { return connectionState == ConnectionState.Connected; } }
	public static bool isMasterClient { get; private set; }
	static int playersInRoom;
	static List<Action> queue = new List<Action>();

	// What the host says of the server and the remote player.
	public static bool serverOffline, serverFull, remoteRoomOpen;

	public static PhotonPlayer[] playerList
	{
		get
		{
			var list = new List<PhotonPlayer>();
			for (int i = 0; i < playersInRoom; i++) list.Add(new PhotonPlayer { isLocal = i == 0, name = i == 0 ? playerName : "Opponent" });
			return list.ToArray();
		}
	}

	internal static void Queue(Action a) { queue.Add(a); }
	static void Callback(string name, params object[] args) { Queue(() => Engine.Broadcast(name, args)); }

	// Step 2 of a frame: what the server sent during the last one arrives now, in order.
	internal static void Deliver()
	{
		List<Action> now = queue;
		queue = new List<Action>();
		foreach (Action a in now) a();
	}

	public static bool ConnectUsingSettings(string gameVersion)
	{
		if (serverOffline) { serverOffline = false; Callback("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect); return true; }
		if (serverFull) { serverFull = false; Callback("OnPhotonMaxCccuReached"); return true; }
		connectionState = ConnectionState.Connecting;
		connectionStateDetailed = PeerState.Connecting;
		Queue(() =>
		{
			connectionState = ConnectionState.Connected;
			connectionStateDetailed = PeerState.ConnectedToMaster;
			Engine.Broadcast("OnConnectedToMaster");
		});
		return true;
	}

	public static bool JoinRandomRoom()
	{
		if (!connected) return false;
		if (!remoteRoomOpen) { Callback("OnPhotonRandomJoinFailed"); return true; }
		remoteRoomOpen = false;
		EnterRoom(2, false);
		return true;
	}

	/// <summary>
	/// roomName, options and lobby are ignored, although PUN uses them to name and cap the room;
	/// here the room always starts with just this client as master.
	/// </summary>
	public static bool CreateRoom(string roomName, RoomOptions options, TypedLobby lobby)
	{
		if (!connected) return false;
		EnterRoom(1, true);
		return true;
	}

	static void EnterRoom(int players, bool master)
	{
		playersInRoom = players;
		isMasterClient = master;
		connectionStateDetailed = PeerState.Joined;
		if (master) Callback("OnCreatedRoom");
		Callback("OnJoinedRoom");
	}

	public static void Disconnect()
	{
		bool wasInRoom = playersInRoom > 0;
		playersInRoom = 0;
		isMasterClient = false;
		connectionState = ConnectionState.Disconnected;
		connectionStateDetailed = PeerState.Disconnected;
		if (wasInRoom) Callback("OnLeftRoom");
		Callback("OnDisconnectedFromPhoton");
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		// The group argument is ignored and the room is not checked, while PUN refuses to
		// instantiate outside a room.
		var go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefabName), position, rotation);
		go.GetComponent<PhotonView>().instantiated = true;
		return go;
	}

	// The remote player, as the host plays it.
	public static bool RemoteJoins()
	{
		if (playersInRoom != 1) return false;
		playersInRoom = 2;
		Callback("OnPhotonPlayerConnected", new PhotonPlayer { name = "Opponent" });
		return true;
	}

	public static bool RemoteLeaves()
	{
		if (playersInRoom != 2) return false;
		playersInRoom = 1;
		isMasterClient = true;
		Callback("OnPhotonPlayerDisconnected", new PhotonPlayer { name = "Opponent" });
		return true;
	}

	public static bool RemoteRpc(string methodName, object[] parameters)
	{
		if (playersInRoom != 2) return false;
		foreach (PhotonView view in Engine.Active<PhotonView>())
		{
			PhotonView v = view;
			Queue(() => v.Run(methodName, parameters));
		}
		return true;
	}

	public static void Reset()
	{
		autoJoinLobby = true; playerName = ""; playersInRoom = 0; isMasterClient = false;
		connectionState = ConnectionState.Disconnected; connectionStateDetailed = PeerState.Disconnected;
		serverOffline = serverFull = remoteRoomOpen = false; queue.Clear();
	}
}

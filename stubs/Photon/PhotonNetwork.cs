// Stand-in for the Photon cloud and its client (not rebuilt): one local client in process, its rooms and callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum ConnectionState { Disconnected, Connected }
public enum ClientState { Disconnected, ConnectedToMaster, JoinedLobby, Joined }
public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered }
public enum CustomAuthenticationType { Custom, None }

public class AuthenticationValues
{
	public CustomAuthenticationType AuthType = CustomAuthenticationType.None;
	public readonly Dictionary<string, string> parameters = new Dictionary<string, string>();
	public void AddAuthParameter(string pKey, string pValue) { parameters[pKey] = pValue; }
}

public class RoomOptions
{
	public bool isVisible = true;
	public int maxPlayers;
}

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby();
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public class PhotonPlayer
{
	public string name;
	public int ID;
	public bool isLocal;
	public override string ToString() { return "#" + ID + " '" + name + "'"; }
}

public class RoomInfo
{
	public string name;
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	public int playerCount { get { return players.Count; } }
}

public class PhotonMessageInfo
{
	public PhotonPlayer sender;
}

/// <summary>Written in order by the owner, read back in the same order.</summary>
public class PhotonStream
{
	readonly Queue<object> values = new Queue<object>();
	public bool isWriting { get; }
	public PhotonStream(bool pIsWriting, object[] pIncoming = null)
	{
		isWriting = pIsWriting;
		foreach (object tValue in pIncoming ?? new object[0]) values.Enqueue(tValue);
	}
	public void SendNext(object pValue) { values.Enqueue(pValue); }
	public object ReceiveNext() { return values.Dequeue(); }
	public object[] ToArray() { return values.ToArray(); }
}

/// <summary>Runs the queued callbacks in the frame loop, as Photon's own handler object does.</summary>
class PhotonHandler : MonoBehaviour
{
	void Update() { PhotonNetwork.DispatchCallbacks(); }
}

public static class PhotonNetwork
{
	static readonly Queue<KeyValuePair<string, object[]>> callbacks = new Queue<KeyValuePair<string, object[]>>();
	static readonly List<RoomInfo> rooms = new List<RoomInfo>();
	static PhotonHandler handler;
	static int lastPlayerID = 1, lastViewID;
	static bool insideLobby;

	public static PhotonPlayer player = new PhotonPlayer { ID = 1, isLocal = true };
	public static ConnectionState connectionState;
	public static AuthenticationValues AuthValues;
	public static bool offlineMode, autoJoinLobby = true, isMessageQueueRunning = true;
	public static int sendRate = 20, sendRateOnSerialize = 10;
	public static RoomInfo room { get; private set; }

	public static string playerName { get { return player.name; } set { player.name = value; } }
	public static bool inRoom { get { return room != null; } }
	public static PhotonPlayer masterClient { get { return room == null ? null : room.players[0]; } }
	public static bool isMasterClient { get { return room != null && masterClient == player; } }
	public static ClientState connectionStateDetailed
	{
		get { return connectionState == ConnectionState.Disconnected ? ClientState.Disconnected : inRoom ? ClientState.Joined : insideLobby ? ClientState.JoinedLobby : ClientState.ConnectedToMaster; }
	}

	public static void Reset()
	{
		callbacks.Clear();
		rooms.Clear();
		room = null;
		insideLobby = false;
		connectionState = ConnectionState.Disconnected;
		isMessageQueueRunning = true;
		player = new PhotonPlayer { ID = 1, isLocal = true };
		lastPlayerID = 1;
	}

	static void Enqueue(string pCallback, params object[] pArgs)
	{
		if (handler == null)
		{
			handler = new GameObject("PhotonMono").AddComponent<PhotonHandler>();
			UnityEngine.Object.DontDestroyOnLoad(handler);
		}
		callbacks.Enqueue(new KeyValuePair<string, object[]>(pCallback, pArgs));
	}

	/// <summary>Each callback queued before this frame goes to every active script, while the message queue runs.</summary>
	internal static void DispatchCallbacks()
	{
		for (int tCount = callbacks.Count; isMessageQueueRunning && tCount > 0; tCount--)
		{
			KeyValuePair<string, object[]> tCallback = callbacks.Dequeue();
			foreach (MonoBehaviour tBehaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
				if (tBehaviour != null) Engine.Call(tBehaviour, tCallback.Key, tCallback.Value);
		}
	}

	public static bool ConnectUsingSettings(string pGameVersion)
	{
		connectionState = ConnectionState.Connected;
		// Connects at once and ignores the game version and autoJoinLobby. In PUN the connection
		// is asynchronous, and with autoJoinLobby set the client enters the lobby and gets
		// OnJoinedLobby instead of OnConnectedToMaster.
		Enqueue("OnConnectedToMaster");
		return true;
	}

	public static void Disconnect()
	{
		if (room != null) Leave();
		insideLobby = false;
		connectionState = ConnectionState.Disconnected;
		Enqueue("OnDisconnectedFromPhoton");
	}

	public static bool JoinLobby()
	{
		insideLobby = true;
		Enqueue("OnJoinedLobby");
		Enqueue("OnReceivedRoomListUpdate");
		return true;
	}

	public static bool JoinOrCreateRoom(string pRoomName, RoomOptions pOptions, TypedLobby pLobby)
	{
		// Room options and lobby are ignored, so maxPlayers is never enforced. Only OnJoinedRoom
		// is queued, while PUN also calls OnCreatedRoom when the room is new.
		room = Room(pRoomName);
		room.players.Add(player);
		insideLobby = false;
		Enqueue("OnJoinedRoom");
		return true;
	}

	/// <summary>Back on the master server after leaving, as Photon does.</summary>
	public static bool LeaveRoom()
	{
		if (room == null) return false;
		Leave();
		Enqueue("OnLeftRoom");
		Enqueue("OnConnectedToMaster");
		return true;
	}

	static void Leave()
	{
		room.players.Remove(player);
		if (room.players.Count == 0) rooms.Remove(room);
		room = null;
	}

	static RoomInfo Room(string pName)
	{
		RoomInfo tRoom = rooms.FirstOrDefault(r => r.name == pName);
		if (tRoom == null) rooms.Add(tRoom = new RoomInfo { name = pName });
		return tRoom;
	}

	/// <summary>
	/// Returns every room at any time, while PUN's list comes from updates received in the lobby.
	/// </summary>
	public static RoomInfo[] GetRoomList() { return rooms.ToArray(); }

	/// <summary>The host lets another player join a room, ours when none is named.</summary>
	public static PhotonPlayer AddPlayer(string pName, string pRoomName = null)
	{
		PhotonPlayer tPlayer = new PhotonPlayer { name = pName, ID = ++lastPlayerID };
		RoomInfo tRoom = pRoomName == null ? room : Room(pRoomName);
		tRoom.players.Add(tPlayer);
		if (tRoom == room) Enqueue("OnPhotonPlayerConnected", tPlayer);
		if (insideLobby) Enqueue("OnReceivedRoomListUpdate");
		return tPlayer;
	}

	public static PhotonPlayer GetPlayer(string pName) { return room?.players.FirstOrDefault(p => p.name == pName); }

	public static GameObject Instantiate(string pPrefabName, Vector3 pPosition, Quaternion pRotation, int pGroup, object[] pData = null)
	{
		return Spawn(pPrefabName, pPosition, pRotation, pData, player);
	}

	/// <summary>Scene objects belong to the room's master client.</summary>
	public static GameObject InstantiateSceneObject(string pPrefabName, Vector3 pPosition, Quaternion pRotation, int pGroup, object[] pData)
	{
		if (!isMasterClient) { Debug.LogError("InstantiateSceneObject: only the master client can do this"); return null; }
		return Spawn(pPrefabName, pPosition, pRotation, pData, null);
	}

	static GameObject Spawn(string pPrefabName, Vector3 pPosition, Quaternion pRotation, object[] pData, PhotonPlayer pOwner)
	{
		GameObject tGameObject = UnityEngine.Object.Instantiate(Resources.Load(pPrefabName)) as GameObject;
		tGameObject.transform.position = pPosition;
		tGameObject.transform.rotation = pRotation;
		PhotonView tView = tGameObject.GetComponent<PhotonView>() ?? tGameObject.AddComponent<PhotonView>();
		// View IDs here count up from 1 for everyone, while PUN gives each player a block of IDs:
		// the player's ID times 1000 plus a counter.
		tView.viewID = ++lastViewID;
		tView.owner = pOwner;
		tView.instantiationData = pData;
		foreach (MonoBehaviour tBehaviour in tGameObject.GetComponents<MonoBehaviour>())
			Engine.Call(tBehaviour, "OnPhotonInstantiate", new PhotonMessageInfo { sender = player });
		return tGameObject;
	}

	/// <summary>
	/// Destroys only locally and checks no ownership. PUN's Destroy needs the view to be mine or
	/// the client to be master, and it removes the object on every client.
	/// </summary>
	public static void Destroy(PhotonView pView) { UnityEngine.Object.Destroy(pView.gameObject); }

	/// <summary>A joined player asks for a view: its owner gets OnOwnershipRequest, as Photon delivers it.</summary>
	internal static void RequestOwnership(PhotonView pView, PhotonPlayer pRequester)
	{
		if (pView.isMine) Enqueue("OnOwnershipRequest", new object[] { new object[] { pView, pRequester } });
		else Debug.Log("[photon] ownership request for " + pView.name + " from " + pRequester.name + " to " + (pView.owner ?? masterClient)?.name);
	}
	public static void RequestOwnership(string pPlayerName, PhotonView pView) { RequestOwnership(pView, GetPlayer(pPlayerName)); }

	/// <summary>
	/// RPCs to other players are only logged and never run; in PUN they run on the target clients.
	/// </summary>
	internal static void SendRPC(PhotonView pView, string pMethodName, PhotonPlayer pTarget, object[] pArgs)
	{
		if (pTarget == player)
		{
			foreach (MonoBehaviour tBehaviour in pView.GetComponents<MonoBehaviour>())
				if (tBehaviour.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
					.Any(m => m.Name == pMethodName && m.IsDefined(typeof(PunRPC), true))) Engine.Call(tBehaviour, pMethodName, pArgs);
		}
		else Debug.Log("[photon] RPC " + pMethodName + " on " + pView.name + " to " + pTarget.name + ": " + string.Join(", ", pArgs.Select(a => a is Array tArray ? string.Join("|", tArray.Cast<object>()) : a)));
	}

	internal static IEnumerable<PhotonPlayer> Targets(PhotonTargets pTargets)
	{
		if (room == null) return pTargets == PhotonTargets.Others || pTargets == PhotonTargets.OthersBuffered ? new PhotonPlayer[0] : new[] { player };
		// Buffered targets are handled like their unbuffered forms, so nothing is kept for players
		// who join later, as PUN would do.
		switch (pTargets)
		{
			case PhotonTargets.MasterClient: return new[] { masterClient };
			case PhotonTargets.Others:
			case PhotonTargets.OthersBuffered: return room.players.Where(p => p != player).ToArray();
			default: return new[] { player }.Concat(room.players.Where(p => p != player)).ToArray();
		}
	}
}

public class PhotonView : MonoBehaviour
{
	public int viewID;
	public PhotonPlayer owner;
	public object[] instantiationData;

	/// <summary>A scene view, with no owner, belongs to the master client.</summary>
	public bool isMine { get { return owner == null ? PhotonNetwork.isMasterClient : owner == PhotonNetwork.player; } }

	public void RequestOwnership() { PhotonNetwork.RequestOwnership(this, PhotonNetwork.player); }

	public void TransferOwnership(int pPlayerID)
	{
		owner = PhotonNetwork.player.ID == pPlayerID ? PhotonNetwork.player : PhotonNetwork.room?.players.FirstOrDefault(p => p.ID == pPlayerID);
		Debug.Log("[photon] ownership of " + name + " to " + owner?.name);
	}

	public void RPC(string pMethodName, PhotonTargets pTargets, params object[] pArgs)
	{
		foreach (PhotonPlayer tPlayer in PhotonNetwork.Targets(pTargets)) PhotonNetwork.SendRPC(this, pMethodName, tPlayer, pArgs);
	}

	public void RPC(string pMethodName, PhotonPlayer pTarget, params object[] pArgs) { PhotonNetwork.SendRPC(this, pMethodName, pTarget, pArgs); }
}

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

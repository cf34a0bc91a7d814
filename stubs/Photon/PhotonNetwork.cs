// Stand-in for Photon Unity Networking (PUN): the client's side, talking to the in-process server
// in PhotonServer.cs. Callbacks reach every active script on the next frame, as PUN sends them.
// Other devices are stand-ins: an RPC runs here only, and what this client writes goes nowhere.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Photon {
	public class MonoBehaviour : UnityEngine.MonoBehaviour {
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

/// <summary>
/// Only All is defined; PUN's enum also has Others, MasterClient and buffered targets.
/// </summary>
public enum PhotonTargets { All }

public class PhotonPlayer {
	public readonly int ID;
	public PhotonPlayer(int id) { ID = id; }
}

public class Room {
	public string name;
	public bool visible, open;
	public int maxPlayers;
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	internal int lastId;
}

public class PhotonMessageInfo {}

public class PhotonStream {
	internal readonly Queue<object> data;
	public readonly bool isWriting;

	internal PhotonStream(bool writing, object[] values) {
		isWriting = writing;
		data = new Queue<object>(values);
	}

	public void SendNext(object value) { data.Enqueue(value); }
	public object ReceiveNext() { return data.Dequeue(); }
}

public class PhotonView : Photon.MonoBehaviour {
	// 0 for an object that the room owns.
	public int ownerId;
	// What this client wrote for the other devices in the last frame.
	public object[] lastSent;

	public bool isMine { get { return ownerId == 0 ? PhotonNetwork.isMasterClient : ownerId == PhotonNetwork.player.ID; } }

	// Runs the [RPC] method on this client; the other devices are stand-ins and run nothing.
	public void RPC(string methodName, PhotonTargets target, params object[] parameters) {
		foreach (var b in gameObject.components.OfType<UnityEngine.MonoBehaviour>().ToArray())
			foreach (var m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (m.Name == methodName && m.IsDefined(typeof(RPC), true)) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, parameters, null);
	}

	internal object[] Serialize(bool writing, object[] values) {
		var stream = new PhotonStream(writing, values);
		foreach (var b in gameObject.components.OfType<UnityEngine.MonoBehaviour>().ToArray())
			Engine.Call(b, "OnPhotonSerializeView", stream, new PhotonMessageInfo());
		return stream.data.ToArray();
	}
}

public static class PhotonNetwork {
	static readonly List<Action> pending = new List<Action>();
	public static Room room { get; private set; }
	public static PhotonPlayer player { get; private set; }

	public static PhotonPlayer[] playerList { get { return room == null ? new PhotonPlayer[0] : room.players.ToArray(); } }

	// The master is the lowest ID in the room.
	public static bool isMasterClient { get { return room != null && room.players[0] == player; } }

	internal static void Reset() {
		pending.Clear();
		PhotonServer.rooms.Clear();
		room = null;
		player = new PhotonPlayer(-1);
	}

	internal static void Queue(string callback, object value = null) { pending.Add(() => Engine.Broadcast(callback, value)); }

	internal static void Dispatch() {
		var now = pending.ToArray();
		pending.Clear();
		foreach (var callback in now) callback();
	}

	internal static void Serialize() {
		if (room != null)
			foreach (var view in Engine.All<PhotonView>()) if (view.isMine) view.lastSent = view.Serialize(true, new object[0]);
	}

	/// <summary>
	/// No connection is made and gameVersion is ignored, where PUN uses it to keep players of
	/// different versions apart; OnJoinedLobby simply follows on the next frame.
	/// </summary>
	public static void ConnectUsingSettings(string gameVersion) { Queue("OnJoinedLobby"); }

	public static void JoinRandomRoom() {
		var open = PhotonServer.rooms.FirstOrDefault(r => r.visible && r.open && r.players.Count < r.maxPlayers);
		if (open == null) Queue("OnPhotonRandomJoinFailed");
		else Join(open);
	}

	/// <summary>
	/// Never fails and queues only OnJoinedRoom; PUN also sends OnCreatedRoom, or
	/// OnPhotonCreateRoomFailed when the name is in use.
	/// </summary>
	public static void CreateRoom(string roomName, bool isVisible, bool isOpen, int maxUsers) { Join(PhotonServer.CreateRoom(roomName, isVisible, isOpen, maxUsers)); }

	static void Join(Room joined) {
		player = PhotonServer.Join(joined);
		room = joined;
		Queue("OnJoinedRoom");
	}

	public static void Disconnect() {
		pending.Clear();
		if (room != null) PhotonServer.Leave(room, player);
		room = null;
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group) { return Spawn(prefabName, position, rotation, player.ID); }

	/// <summary>
	/// group and data are ignored; in PUN, data reaches the new view as its instantiation data.
	/// </summary>
	public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data) { return Spawn(prefabName, position, rotation, 0); }

	internal static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, int ownerId) {
		var go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefabName), position, rotation);
		go.GetComponent<PhotonView>().ownerId = ownerId;
		return go;
	}

	public static void LoadLevel(int level) { Application.LoadLevel(level); }
}

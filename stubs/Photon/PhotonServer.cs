// Stand-in for the Photon server, in process. Its public calls are the host's: they stand for the
// other devices, which join and leave rooms, spawn their objects and send their views' data.
using System.Collections.Generic;
using UnityEngine;

public static class PhotonServer {
	public static readonly List<Room> rooms = new List<Room>();
	static int roomCount;

	// A null name lets the server name the room.
	public static Room CreateRoom(string name, bool visible, bool open, int maxPlayers) {
		var room = new Room { name = name ?? "room" + ++roomCount, visible = visible, open = open, maxPlayers = maxPlayers };
		rooms.Add(room);
		return room;
	}

	// IDs count from 1 in each room.
	public static PhotonPlayer Join(Room room) {
		var player = new PhotonPlayer(++room.lastId);
		room.players.Add(player);
		return player;
	}

	// An empty room is gone. When the master leaves, the next player is master.
	public static void Leave(Room room, PhotonPlayer player) {
		bool wasMaster = room.players[0] == player;
		room.players.Remove(player);
		if (room.players.Count == 0) rooms.Remove(room);
		else if (wasMaster && PhotonNetwork.room == room && player != PhotonNetwork.player) PhotonNetwork.Queue("OnMasterClientSwitched", room.players[0]);
	}

	// An object that another device spawned, as it arrives on this client.
	public static GameObject Instantiate(PhotonPlayer owner, string prefabName, Vector3 position) { return PhotonNetwork.Spawn(prefabName, position, Quaternion.identity, owner.ID); }

	// Data that the owner's device sent for a view, read by this client's copy.
	public static void Send(PhotonView view, params object[] data) { view.Serialize(false, data); }
}

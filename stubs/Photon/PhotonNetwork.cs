// Stand-in for Photon PUN's PhotonNetwork and the Photon cloud: one client in this process, the cloud's
// rooms kept in memory. Operations take effect at once; their callbacks are queued and handed out by
// name to the scene's components on the next frame, from a service object's Update, as PUN does.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class PhotonNetwork
{
	// Photon's error codes for the failures the cloud answers.
	const short ERR_GAME_EXISTS = 32766, ERR_GAME_FULL = 32765, ERR_NO_GAME = 32758, ERR_NO_MATCH = 32760;

	static readonly Dictionary<string, Room> s_dicRooms = new Dictionary<string, Room>();
	static List<Tuple<string, object[], Action>> s_listQueue = new List<Tuple<string, object[], Action>>();
	static PhotonService s_cService;
	static bool s_bInLobby;		// in the lobby or joining it

	public static bool connected { get; private set; }
	public static PhotonPlayer player { get; } = new PhotonPlayer();
	public static Room room { get; private set; }

	public static PhotonPlayer[] playerList
	{
		get { return room != null ? room.m_listPlayer.ToArray() : new[] { player }; }
	}

	// Nobody else is in this process.
	public static PhotonPlayer[] otherPlayers { get { return new PhotonPlayer[0]; } }

	public static bool isMasterClient { get { return player.isMasterClient; } }
	public static int countOfPlayers { get { return connected ? 1 : 0; } }
	public static int countOfRooms { get { return s_dicRooms.Count; } }
	public static int ServerTimestamp { get { return Environment.TickCount; } }

	public static bool ConnectToRegion(CloudRegionCode region, string gameVersion)
	{
		Console.WriteLine("[Photon] connect to region " + region + ", version " + gameVersion);
		connected = true;
		Queue("OnConnectedToPhoton");
		Queue("OnConnectedToMaster");
		EnterLobby();
		return true;
	}

	public static void Disconnect()
	{
		Console.WriteLine("[Photon] disconnect");
		if (room != null)
			RemoveLocalPlayer();
		connected = false;
		s_bInLobby = false;
		Queue("OnDisconnectedFromPhoton");
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		if (roomName == null)
			roomName = Guid.NewGuid().ToString();

		if (s_dicRooms.ContainsKey(roomName))
		{
			Console.WriteLine("[Photon] create room " + roomName + " failed: it exists");
			Queue("OnPhotonCreateRoomFailed", new object[] { ERR_GAME_EXISTS, "A game with the specified id already exist." });
			return true;
		}

		Room r = new Room();
		r.name = roomName;
		r.maxPlayers = roomOptions.MaxPlayers;
		r.customProperties = roomOptions.CustomRoomProperties ?? new ExitGames.Client.Photon.Hashtable();
		r.m_bOpen = roomOptions.IsOpen;
		r.m_bVisible = roomOptions.IsVisible;
		s_dicRooms[roomName] = r;
		Console.WriteLine("[Photon] create room " + roomName + " (max " + r.maxPlayers + ")");

		Enter(r);
		r.masterClientId = player.ID;
		Queue("OnCreatedRoom");
		Queue("OnJoinedRoom");
		return true;
	}

	public static bool JoinRoom(string roomName)
	{
		Room r;
		if (!s_dicRooms.TryGetValue(roomName, out r) || !HasSlot(r))
		{
			Console.WriteLine("[Photon] join room " + roomName + " failed");
			Queue("OnPhotonJoinRoomFailed", r == null ? new object[] { ERR_NO_GAME, "Game does not exist" } : new object[] { ERR_GAME_FULL, "Game full" });
			return true;
		}

		Enter(r);
		Queue("OnJoinedRoom");
		return true;
	}

	public static bool JoinRandomRoom(ExitGames.Client.Photon.Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
	{
		foreach (Room r in s_dicRooms.Values)
		{
			if (!r.m_bOpen || !r.m_bVisible || !HasSlot(r))
				continue;
			if (expectedMaxPlayers != 0 && r.maxPlayers != expectedMaxPlayers)
				continue;

			bool bMatch = true;
			foreach (KeyValuePair<object, object> kv in expectedCustomRoomProperties)
			{
				if (!r.customProperties.ContainsKey(kv.Key) || !Equals(r.customProperties[kv.Key], kv.Value))
					bMatch = false;
			}
			if (!bMatch)
				continue;

			Console.WriteLine("[Photon] random join: found " + r.name);
			Enter(r);
			Queue("OnJoinedRoom");
			return true;
		}

		Console.WriteLine("[Photon] random join: no match");
		Queue("OnPhotonRandomJoinFailed", new object[] { ERR_NO_MATCH, "No match found" });
		return true;
	}

	public static bool LeaveRoom()
	{
		if (room == null)
		{
			Console.WriteLine("[Photon] leave room: not in a room");
			return false;
		}

		// As in PUN, the room stays until the server has answered.
		Console.WriteLine("[Photon] leave room " + room.name);
		Queue("OnLeftRoom", null, RemoveLocalPlayer);
		EnterLobby();
		return true;
	}

	public static bool JoinLobby()
	{
		if (!connected || room != null || s_bInLobby)
			return false;

		EnterLobby();
		return true;
	}

	static void EnterLobby()
	{
		Console.WriteLine("[Photon] join lobby");
		s_bInLobby = true;
		Queue("OnJoinedLobby");
	}

	static bool HasSlot(Room r)
	{
		return r.maxPlayers == 0 || r.playerCount < r.maxPlayers;
	}

	static void Enter(Room r)
	{
		player.ID = r.m_nNextID++;
		r.m_listPlayer.Add(player);
		room = r;
		s_bInLobby = false;
		Console.WriteLine("[Photon] joined room " + r.name + " as player " + player.ID);
	}

	// The local player leaves its room; a room left empty is closed by the cloud.
	static void RemoveLocalPlayer()
	{
		room.m_listPlayer.Remove(player);
		if (room.playerCount == 0)
			s_dicRooms.Remove(room.name);
		room = null;
		player.ID = -1;
	}

	// apply runs when the server's answer arrives, just before the callback.
	static void Queue(string strCallback, object arg = null, Action apply = null)
	{
		if (s_cService == null)
			s_cService = new GameObject("PhotonService").AddComponent<PhotonService>();
		s_listQueue.Add(Tuple.Create(strCallback, arg == null ? new object[0] : new[] { arg }, apply));
	}

	// Hands the queued callbacks to every component on the scene's active objects, private methods too.
	internal static void Deliver()
	{
		List<Tuple<string, object[], Action>> listNow = s_listQueue;
		s_listQueue = new List<Tuple<string, object[], Action>>();

		foreach (Tuple<string, object[], Action> cb in listNow)
		{
			if (cb.Item3 != null)
				cb.Item3();
			foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
			{
				foreach (MethodInfo mi in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (mi.Name != cb.Item1)
						continue;
					object[] args = mi.GetParameters().Length == 0 ? null : cb.Item2;
					mi.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
					break;
				}
			}
		}
	}
}

// PUN's service loop: the object that hands out the queued callbacks each frame.
internal class PhotonService : MonoBehaviour
{
	void Update()
	{
		PhotonNetwork.Deliver();
	}
}

// Stand-in for Photon PUN's data types (player, room, room options, lobby, region, disconnect cause)
// and the Photon client's Hashtable: plain holders of what the game reads and sets.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	// A dictionary whose indexer answers null for a key it does not hold.
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key]
		{
			get
			{
				object value;
				TryGetValue(key, out value);
				return value;
			}
		}
	}
}

public class PhotonPlayer
{
	// -1 outside a room; the room hands out a new number on each join.
	public int ID { get; internal set; } = -1;
	public string name { get; set; } = "";

	public bool isMasterClient
	{
		get { return PhotonNetwork.room != null && PhotonNetwork.room.masterClientId == ID; }
	}
}

public class Room
{
	public string name { get; internal set; }
	public int maxPlayers { get; internal set; }
	public ExitGames.Client.Photon.Hashtable customProperties { get; internal set; }
	public int masterClientId { get; internal set; }
	public int playerCount { get { return m_listPlayer.Count; } }

	internal bool m_bOpen;
	internal bool m_bVisible;
	internal int m_nNextID = 1;
	internal List<PhotonPlayer> m_listPlayer = new List<PhotonPlayer>();
}

public class RoomOptions
{
	public bool IsOpen { get; set; } = true;
	public bool IsVisible { get; set; } = true;
	public bool CleanupCacheOnLeave { get; set; } = true;
	public byte MaxPlayers { get; set; }
	public ExitGames.Client.Photon.Hashtable CustomRoomProperties { get; set; }
	public string[] CustomRoomPropertiesForLobby { get; set; }
}

public enum LobbyType { Default }

public class TypedLobby
{
	public LobbyType Type { get; set; }
}

public enum CloudRegionCode { jp }

// Named only by the failure callbacks; the in-process cloud never drops the connection.
public enum DisconnectCause { }

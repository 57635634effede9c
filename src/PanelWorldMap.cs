using UnityEngine;

/// <summary>
/// The world map: one ButtonCounterPlayers per map, counting the players in that map's room.
/// </summary>
public class PanelWorldMap : PanelBasic {

	#region Attributes
	private static PanelWorldMap _instance;
	#endregion

	#region Methods

	public static PanelWorldMap GetInstance() {
		return _instance;
	}

	void Start () {
		_instance = this;
		HideMe();
	}

	public void Refresh() {
		RoomInfo[] tRooms = PhotonNetwork.GetRoomList();
		foreach (ButtonCounterPlayers tButton in GetComponentsInChildren<ButtonCounterPlayers>(true)) {
			int tCounter = 0;
			foreach (RoomInfo tRoom in tRooms) {
				if (tRoom.name == MapManager.PREFIX_ROOM + tButton.GetMapName()) {
					tCounter = tRoom.playerCount;
				}
			}
			tButton.SetCounter(tCounter + "");
		}
	}

	#endregion
}

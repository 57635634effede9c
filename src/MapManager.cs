/*
 * Keeps one persistent manager that moves the local player between maps, each map being its own
 * Photon room named PREFIX_ROOM plus the map name. ChangeMap and ChangeMapFromWorldMap store the
 * target map, a spawn point (coordinates or the name of an entry object) and the facing, then
 * StartLoadNextMap shows the "LoadMap" scene and either leaves the current room or joins the new
 * one directly. Photon callbacks carry the flow on: OnConnectedToMaster joins the map's room or
 * the lobby, OnJoinedLobby shows the world map, and OnJoinedRoom starts IEInstantiateMap, which
 * loads the map scene, spawns the networked character and points the cameras at it. The flags
 * isChangingRoomByGame, isChangingRoomFromWorldMap and isFirstLoading pick the branch taken in
 * each of these steps.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MapManager : MonoBehaviour {
	/// <summary>
	/// Assigned in Start, so GetInstance returns null until this component's Start has run.
	/// </summary>
	private static MapManager _instance;
	/// <summary>
	/// Room name example: map "CountrysideMap" becomes room "BBLV3_CountrysideMap".
	/// </summary>
	public static string PREFIX_ROOM = "BBLV3_";
	/// <summary>
	/// True after an in-game ChangeMap, so OnConnectedToMaster joins the map's room instead of the
	/// lobby, and OnJoinedLobby does not show the world map.
	/// </summary>
	public bool isChangingRoomByGame;
	/// <summary>
	/// Cleared at the end of IEInstantiateMap; while it is true, OnConnectedToMaster targets
	/// "CountrysideMap" and adds the interface scenes.
	/// </summary>
	public bool isFirstLoading = true;

	public bool isChangingRoom = true;
	public bool isChangingRoomFromWorldMap = true;

	/// <summary>
	/// Fallback spawn coordinates, returned by GetPositionX/Y when no entry object is found.
	/// </summary>
	private float positionX;
	private float positionY;
	private string nextMapName = string.Empty;
	/// <summary>
	/// Name of a root-level scene object whose position becomes the spawn point.
	/// </summary>
	private string entryGameObjectName;
	/// <summary>
	/// Passed to SetFlip once the new character exists.
	/// </summary>
	private bool directionLeft;
	/// <summary>
	/// The local player's networked character; OnPhotonPlayerConnected does nothing while it is
	/// null.
	/// </summary>
	private GameObject characterGameObject;

	public static MapManager GetInstance() {
		return _instance;
	}
	
	/// <summary>
	/// DontDestroyOnLoad lets the stored target map and spawn data survive the LoadLevel calls that
	/// follow.
	/// </summary>
	private void Start () {
		_instance = this;
		DontDestroyOnLoad(this.gameObject);
		StartCoroutine("GeneratePets");
	}
	
	private void Update () {
	}

	/// <summary>
	/// Coordinate variant: clears the entry name, and GetPositionX/Y return these coordinates when
	/// no object is found for that name.
	/// </summary>
	public void ChangeMap(string pMapName, float tPosX, float tPosY, bool pDirectionLeft) {
		isChangingRoomFromWorldMap = false;
		isChangingRoomByGame = true;
		print("Changing the map...");
		this.nextMapName = pMapName;
		this.positionX = tPosX;
		this.positionY = tPosY;
		this.entryGameObjectName = null;
		this.directionLeft = pDirectionLeft;

		StartLoadNextMap();
	}

	/// <summary>
	/// Entry-object variant: leaves positionX/Y as they were, so they still serve as the fallback.
	/// </summary>
	public void ChangeMap(string pMapName, string pEntryGameObjectName, bool pDirectionLeft) {
		isChangingRoomFromWorldMap = false;
		isChangingRoomByGame = true;
		this.nextMapName = pMapName;
		this.entryGameObjectName = pEntryGameObjectName;
		this.directionLeft = pDirectionLeft;
		StartLoadNextMap();
	}

	/// <summary>
	/// The flags are set the other way round, so StartLoadNextMap joins the room directly instead
	/// of leaving the current one.
	/// </summary>
	public void ChangeMapFromWorldMap(string pMapName, string pEntryGameObjectName, bool pDirectionLeft) {
		isChangingRoomFromWorldMap = true;
		isChangingRoomByGame = false;
		this.nextMapName = pMapName;
		this.entryGameObjectName = pEntryGameObjectName;
		this.directionLeft = pDirectionLeft;
		StartLoadNextMap();
	}

	/// <summary>
	/// With isChangingRoomByGame cleared, the next OnConnectedToMaster joins the lobby, and
	/// OnJoinedLobby then shows the world map.
	/// </summary>
	public void GoToLobby() {
		isChangingRoomByGame = false;

		PanelSaveGame.GetInstance().SetEnable(false);

		PhotonNetwork.LeaveRoom();
		if (Application.loadedLevelName != "LoadMap") {
			Application.LoadLevel("LoadMap");
		}
	}
	
	private void TalkTest(CharacterContainerScript characterContainerScript) {
		characterContainerScript.isTalking = PanelChat.Talking();
	}
	
	/// <summary>
	/// Disables the save panel before the switch; IEInstantiateMap enables it again after spawning.
	/// </summary>
	private void StartLoadNextMap() {
		if(PanelSaveGame.GetInstance() != null) {
			PanelSaveGame.GetInstance().SetEnable(false);
		}

		// In-game change: stops the cameras from following, sends the own character to zero over
		// RPC, and leaves the room. OnConnectedToMaster then joins the new room because
		// isChangingRoomByGame is true.
		if(!isChangingRoomFromWorldMap) {
			PanelSettings.GetInstance().PrepareMapChanging();
			PanelProfil.GetInstance().PrepareMapChanging();
			
			Camera.main.GetComponent<UnityStandardAssets._2D.Camera2DFollow>().enabled = false;
			Camera.main.GetComponent<Camera2DView>().enabled = false;
			Camera.main.GetComponent<Camera2DFollowSmooth>().enabled = false;
			GameObject.Find("/CameraRenderTextureCharacter").GetComponent<UnityStandardAssets._2D.Camera2DFollow>().enabled = false;
			
			GameObject.Find("/Character_" + PhotonNetwork.playerName).GetComponent<CharacterContainerScript>().RPCUpdateImmediatePosition(PhotonNetwork.playerName, Vector3.zero, false);
			
			
			
			PhotonNetwork.LeaveRoom();
		}
		
		else {
			// World-map change: the client is in the lobby, so it can join or create the target
			// room at once.
			PanelWorldMap.GetInstance().HideMe();
			isChangingRoom = false;

			RoomOptions roomOptions = new RoomOptions() { isVisible = true, maxPlayers = 0 };
			print("JoinOrCreateRoom " + MapManager.PREFIX_ROOM + nextMapName);
			PhotonNetwork.JoinOrCreateRoom(MapManager.PREFIX_ROOM + nextMapName, roomOptions, TypedLobby.Default);
		}
		isChangingRoom = true;
		// Both branches show "LoadMap"; the map scene itself is loaded only after the room is
		// joined.
		Application.LoadLevel("LoadMap");
	}
	
	/// <summary>
	/// "/" + name searches root objects only. When found, the object's x is stored in positionX,
	/// e.g. an entry object at (12, -3) yields 12; otherwise the last stored value is returned.
	/// </summary>
	public float GetPositionX() {
		Transform entryGameObjectTransform =  transform.Find ("/" + entryGameObjectName);
		print("transform.FindChild(entryGameObjectName); /" + entryGameObjectName);
		if(entryGameObjectTransform != null) {
			positionX = entryGameObjectTransform.position.x;
		}
		return positionX;
	}
	
	public float GetPositionY() {
		Transform entryGameObjectTransform =  transform.Find ("/" + entryGameObjectName);
		if(entryGameObjectTransform != null) {
			positionY = entryGameObjectTransform.position.y;
		}
		
		return positionY;
	}
	
	public string GetGameObjectInitialName() {
		return entryGameObjectName;
	}
	
	public bool IsFirstLoading() {
		return isFirstLoading;
	}
	
	/// <summary>
	/// On first connection this loads the interface scenes additively; on later ones it only hides
	/// the save panel.
	/// </summary>
	void OnConnectedToMaster() {
		print("[PHOTON_EVENT] OnConnectedToMaster");
		if(isFirstLoading) {
			nextMapName = "CountrysideMap";
			Application.LoadLevelAdditive ("Interface");
			Application.LoadLevelAdditive ("InterfaceAndroid");
		}

		else {
			PanelSaveGame.GetInstance().SetEnable(false);
		}

		// CHECK IF LOADED THE LEVEL LOAD MAP
		if(Application.loadedLevelName != "LoadMap") {
			Application.LoadLevel("LoadMap");
		}

		// An in-game change goes straight to the map's room; any other case goes through the lobby
		// and world map.
		if(isChangingRoomByGame) {
			isChangingRoom = false;
			
			RoomOptions roomOptions = new RoomOptions() { isVisible = true, maxPlayers = 0 };
			PhotonNetwork.JoinOrCreateRoom(MapManager.PREFIX_ROOM + nextMapName, roomOptions, TypedLobby.Default);
		}
		else {
			PhotonNetwork.JoinLobby();
		}
	}
	
	void OnJoinedLobby() {
		print("[PHOTON_EVENT] OnJoinedLobby");

		if(isChangingRoomByGame) {
		}

		else {
			PanelWorldMap.GetInstance().ShowMe();
		}
	}
	
	/// <summary>
	/// Keeps the world map's room list in step with Photon's lobby updates.
	/// </summary>
	void OnReceivedRoomListUpdate() {
		PanelWorldMap.GetInstance().Refresh();
	}
	
	void OnJoinedRoom() {
		
		print("Joined room");
		StartCoroutine("IEInstantiateMap");
		
		PanelObjectsInventory.GetInstance().ResetQuantities();
	}

	/// <summary>
	/// Brings a newcomer up to date: the local skin always, and from the master client also the
	/// diamonds and, on "ParanormalMap-1", the scores.
	/// </summary>
	void OnPhotonPlayerConnected(PhotonPlayer newPlayer) {
		if(this.characterGameObject != null) {
			this.characterGameObject.GetComponent<CharacterContainerScript>().SendSkinUpdateNowTo(newPlayer);
			print ("SKIN SENT BY: " + this.characterGameObject.gameObject.name + " to " + newPlayer.name);
			
			if (PhotonNetwork.isMasterClient) {
				PanelDiamonds.GetInstance().SendAllCurrentDiamondsToPhotonPlayer(newPlayer);
				if(AccountManager.GetInstance().room == "ParanormalMap-1") {
					PanelGameFootStatus.GetInstance().SendAllScoresToPhotonPlayer(newPlayer);					
				}
			}
		}
	}
	
	/// <summary>
	/// Pauses Photon's message queue while the map scene loads, so that incoming network messages
	/// wait until the new scene exists. LoadLevel finishes by the next frame, so after one yield
	/// the queue resumes.
	/// </summary>
	IEnumerator IEInstantiateMap() {
		print("Application.LoadLevel: " + nextMapName);
		PhotonNetwork.isMessageQueueRunning = false;
		Application.LoadLevel(nextMapName);
		AccountManager.GetInstance().room = nextMapName;

		yield return null;
		
		PhotonNetwork.isMessageQueueRunning = true;		
		
		// Runs after the scene load, so the entry object is looked up in the new map.
		Vector3 vectPosition = new Vector3(GetInstance().GetPositionX(), GetInstance().GetPositionY(), 0.0f);
		print("INstantiate perso pos: " + vectPosition);
		// Network-instantiates the "Character" prefab in group 0, making it visible to every
		// client in the room.
		characterGameObject = PhotonNetwork.Instantiate("Character", vectPosition, Quaternion.identity, 0);
		this.TalkTest(characterGameObject.GetComponent<CharacterContainerScript>());
		characterGameObject.GetComponent<CharacterContainerScript>().SetIsMine(true);
		
		characterGameObject.GetComponent<UnityStandardAssets._2D.Platformer2DUserControl>().enabled = true;
		
		characterGameObject.GetComponent<PlatformerCharacter2D>().SetIsMine(true);
		
		// Points the main camera's follow scripts at the new character; StartLoadNextMap had
		// disabled them.
		Camera.main.GetComponent<UnityStandardAssets._2D.Camera2DFollow>().target = characterGameObject.transform;
		Camera.main.GetComponent<Camera2DView>().target = characterGameObject.transform;
		Camera.main.GetComponent<Camera2DFollowSmooth>().target = characterGameObject.transform;
		
		print("/CameraRenderTextureCharacter dddddd");
		
		if(characterGameObject.transform != null) {
			GameObject.Find("/CameraRenderTextureCharacter").GetComponent<UnityStandardAssets._2D.Camera2DFollow>().target = characterGameObject.transform;

			print("/CameraRenderTextureCharacter ENABLED");
			GameObject.Find("/CameraRenderTextureCharacter").GetComponent<UnityStandardAssets._2D.Camera2DFollow>().enabled = true;
		}
		
		PanelSaveGame.GetInstance().SetEnable(true);
		
		PanelSettings.GetInstance().Ready();
		PanelProfil.GetInstance().Ready();
		// room was set to nextMapName above, so the football status panel shows only on that map.
		if(AccountManager.GetInstance().room == "ParanormalMap-1") {
			PanelGameFootStatus.GetInstance().ShowMe();
			PanelGameFootStatus.GetInstance().Reset();
		}
		
		
		else {
			PanelGameFootStatus.GetInstance().HideMe();
		}
		
		characterGameObject.GetComponent<PlatformerCharacter2D>().SetFlip(directionLeft);
		
		// Later connections now take the non-first branch of OnConnectedToMaster.
		isFirstLoading = false;
	}
	
	
	/// <summary>
	/// Runs on every client, but only the master client spawns a bird at the origin. It then waits
	/// between 0 and 30 seconds, e.g. 15 s for Random.value 0.5.
	/// </summary>
	IEnumerator GeneratePets() {
		while(true) {
			if (PhotonNetwork.isMasterClient == true) {
				PhotonNetwork.InstantiateSceneObject("Monsters/Pets_Bird_01", Vector3.zero, Quaternion.identity, 0, null);
			}
			yield return new WaitForSeconds(UnityEngine.Random.value * 30);
		}
	}
}

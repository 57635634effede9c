// The engine's part: the levels and prefabs that the scripts load, built in code with just the objects they look up.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets._2D;

/// <summary>
/// Each builder creates GameObjects under the names and tags that the scripts search for, and adds
/// their components. Levels go into Engine.levels and prefabs into Engine.prefabs, and Game.Start
/// calls Register before it first loads "Login".
/// </summary>
public static class Levels
{
	/// <summary>
	/// The keys match the names that other code asks for, such as "Login" in Game.Start, "Diamond"
	/// in PanelDiamonds and "MapPlayerObject" in PanelObjectsInventory.
	/// </summary>
	public static void Register()
	{
		Engine.levels["Login"] = Login;
		Engine.levels["Interface"] = Interface;
		// Script builds the Android canvas's widget children, and Keep stops the canvas from being
		// destroyed on later level loads.
		Engine.levels["InterfaceAndroid"] = () => Keep(Script<AndroidInterfaceControl>("CanvasAndroid").gameObject).AddComponent<CanvasGroup>();
		Engine.levels["LoadMap"] = () => Text("LoadingScreen", null, "Chargement...");
		Engine.levels["CountrysideMap"] = Countryside;
		Engine.levels["ParanormalMap-1"] = Paranormal;
		Engine.levels["Jail"] = () => Text("Jail", null, "Prison");
		Engine.levels["ColorPickerDemo"] = ColorPickerDemo;
		Engine.prefabs["Character"] = Character;
		// The image is a child of the HeaderProgressBar object, so transform.parent makes that
		// object the prefab's root rather than the bar image.
		Engine.prefabs["HeaderProgressBar"] = () => Image("ImageBar", Script<HeaderProgressBar>("HeaderProgressBar").transform).transform.parent.gameObject;
		Engine.prefabs["PreviewItem"] = () => Image("PreviewItem", null).AddComponent<PreviewItemScript>().gameObject;
		// Each AddComponent(...).gameObject returns to the same object, so the lambda yields the
		// finished GameObject.
		Engine.prefabs["MazoNumber"] = () => Obj("MazoNumber").AddComponent<SpriteRenderer>().gameObject.AddComponent<MazoNumberScript>().gameObject;
		Engine.prefabs["Diamond"] = () => Obj("Diamond").AddComponent<BoxCollider2D>().gameObject.AddComponent<MapElementDynamicDiamond>().gameObject;
		Engine.prefabs["MapPlayerObject"] = MapPlayerObject;
		Engine.prefabs["Monsters/Pets_Bird_01"] = () => Obj("Pets_Bird_01").AddComponent<PhotonView>().gameObject.AddComponent<MonsterControllerScript>().gameObject;
	}

	/// <summary>
	/// The parent is set before localPosition, so pX and pY count from the parent; without a parent
	/// they are world coordinates at the scene root.
	/// </summary>
	static GameObject Obj(string pName, Transform pParent = null, float pX = 0, float pY = 0, string pTag = "Untagged")
	{
		GameObject tObject = new GameObject(pName) { tag = pTag };
		if (pParent != null) tObject.transform.SetParent(pParent);
		tObject.transform.localPosition = new Vector3(pX, pY, 0);
		return tObject;
	}

	/// <summary>
	/// Returns the object it was given, so calls can chain, as in Keep(Obj("Canvas")).transform.
	/// </summary>
	static GameObject Keep(GameObject pObject)
	{
		Object.DontDestroyOnLoad(pObject);
		return pObject;
	}

	static GameObject Text(string pName, Transform pParent, string pText = "", float pY = 0)
	{
		GameObject tObject = Obj(pName, pParent, 0, pY);
		tObject.AddComponent<Text>().text = pText;
		return tObject;
	}

	static GameObject Image(string pName, Transform pParent, float pY = 0)
	{
		GameObject tObject = Obj(pName, pParent, 0, pY);
		tObject.AddComponent<Image>();
		return tObject;
	}

	/// <summary>
	/// The label child is named "Text" and starts empty.
	/// </summary>
	static GameObject Button(string pName, Transform pParent, float pX = 0, float pY = 0)
	{
		GameObject tObject = Obj(pName, pParent, pX, pY);
		tObject.AddComponent<Button>();
		Text("Text", tObject.transform);
		return tObject;
	}

	/// <summary>Adds the script and gives each of its GameObject fields a child named after the field, holding the
	/// widget that its name tells (input field, button, toggle, text, image, on-screen button), one below the other.</summary>
	static T Script<T>(string pName, Transform pParent = null, float pX = 0, float pY = 0) where T : MonoBehaviour
	{
		T tScript = Obj(pName, pParent, pX, pY).AddComponent<T>();
		// Each built field moves the next child one unit down: the first sits at y 0, the second
		// at -1, and so on.
		float tY = 0;
		foreach (FieldInfo tField in typeof(T).GetFields())
		{
			// Only public GameObject fields get a child; names starting with "GO" are left for the
			// caller to fill, as MapPlayerObject does for GOSpriteRenderer and GOText.
			if (tField.FieldType != typeof(GameObject) || tField.Name.StartsWith("GO")) continue;
			string n = tField.Name;
			// The tests run in order, so any name containing "Button" becomes a button unless it
			// starts with "UIInputField"; a field "UITextButton" would get a Button, not a Text.
			// Lower-case "buttonLeft" fails the case-sensitive test and becomes a plain object.
			GameObject tChild = n.StartsWith("UIInputField") ? Obj(n, tScript.transform, 0, tY) : n.Contains("Button") ? Button(n, tScript.transform, 0, tY)
				: n.StartsWith("UIText") ? Text(n, tScript.transform, "", tY) : n.StartsWith("UIImage") ? Image(n, tScript.transform, tY) : Obj(n, tScript.transform, 0, tY);
			if (n.StartsWith("UIInputField"))
			{
				// The input field gets a "Placeholder" text child and a "Text" child, with the
				// caret script added last.
				tChild.AddComponent<InputField>().placeholder = Text("Placeholder", tChild.transform).GetComponent<Text>();
				Text("Text", tChild.transform);
				tChild.AddComponent<FixInputFieldCaret>();
			}
			// A toggle is added on top of whatever widget the name chose above.
			if (n.StartsWith("UICheckbox") || n.StartsWith("UIToggle")) tChild.AddComponent<Toggle>();
			if (n.StartsWith("button")) tChild.AddComponent<AndroidButtonArea>();
			// Stores the child in the script's field, so the script reads it there instead of
			// searching for it.
			tField.SetValue(tScript, tChild);
			tY -= 1;
		}
		return tScript;
	}

	/// <summary>
	/// The register panel sits at x 10 beside the login panel. The forgot-password panel gets no
	/// widgets, and the two managers are placed at the scene root.
	/// </summary>
	static void Login()
	{
		Transform tCanvas = Obj("Canvas").transform;
		Script<PanelLogin>("PanelLogin", tCanvas);
		Script<PanelRegister>("PanelRegister", tCanvas, 10);
		Obj("PanelForgotPassword", tCanvas).AddComponent<PanelForgotPassword>();
		Alert(tCanvas);
		Obj("MapManager").AddComponent<MapManager>();
		Obj("AccountManager").AddComponent<AccountManager>();
	}

	/// <summary>
	/// The confirm button and description text exist before PanelAlert is attached. Interface also
	/// calls this method, so each of those two levels has its own alert.
	/// </summary>
	public static PanelAlert Alert(Transform pCanvas)
	{
		GameObject tPanel = Obj("PanelAlert", pCanvas);
		Button("ButtonConfirm", tPanel.transform);
		Text("TextDescription", tPanel.transform);
		return tPanel.AddComponent<PanelAlert>();
	}

	static void Interface()
	{
		// The canvas, HeaderMazo and HeaderSmiley are kept across level loads, so the interface
		// survives while the map levels replace each other.
		Transform tCanvas = Keep(Obj("Canvas")).transform;
		Alert(tCanvas);
		Transform tWorldMap = Obj("PanelWorldMap", tCanvas).AddComponent<PanelWorldMap>().transform;
		// There is one world-map button per map. Each button's entryName points at
		// "EntryWorldMap", which every Map call creates at (2, 1).
		foreach (string tMap in new[] { "CountrysideMap", "ParanormalMap-1" })
		{
			ButtonCounterPlayers tCounter = Button(tMap, tWorldMap).AddComponent<ButtonCounterPlayers>();
			tCounter.nameMap = tMap;
			tCounter.isAbleToChangeMap = true;
			tCounter.entryName = "EntryWorldMap";
		}
		PanelProfil tProfil = Obj("PanelProfil", tCanvas).AddComponent<PanelProfil>();
		// There are six swatches, placed at x 0 to 5. PanelProfil.Ready fills them from the skin's
		// colour groups, in order.
		tProfil.colorPickers = new ButtonColorPicker[6];
		for (int i = 0; i < 6; i++)
		{
			tProfil.colorPickers[i] = Script<ButtonColorPicker>("ButtonColorPicker" + i, tProfil.transform, i);
			tProfil.colorPickers[i].gameObject.AddComponent<Button>();
		}
		Transform tColorSelect = Script<PanelColorSelect>("PanelColorSelect", tCanvas).transform;
		string[] tNames = { "Red", "Green", "Blue" };
		// The swatch colours are red, green and blue at x 1, 2 and 3. For i = 1 the tint is (0, 1,
		// 0), green.
		for (int i = 0; i < 3; i++)
		{
			GameObject tEntry = Button("ButtonColor" + tNames[i], tColorSelect, i + 1);
			Image("ImageColor", tEntry.transform).GetComponent<Image>().color = new Color(i == 0 ? 1 : 0, i == 1 ? 1 : 0, i == 2 ? 1 : 0);
			tEntry.AddComponent<ButtonColorSelectScript>();
		}
		Obj("PanelSettings", tCanvas).AddComponent<PanelSettings>();
		Script<PanelSaveGame>("PanelSaveGame", tCanvas);
		// PhotonView is added to these panels because they send RPCs through
		// GetComponent<PhotonView>().
		Script<PanelGameFootStatus>("PanelGameFootStatus", tCanvas).gameObject.AddComponent<PhotonView>();
		Obj("PanelDiamonds", tCanvas).AddComponent<PanelDiamonds>().gameObject.AddComponent<PhotonView>();
		Transform tInventory = Obj("PanelObjectsInventory", tCanvas).transform;
		// There are four slots at x 0 to 3. The child "Image" is the one
		// PanelObjectsInventory.DropItem reads the sprite from, and each slot reads its item
		// definitions from the "Items" text resource.
		for (int i = 0; i < 4; i++)
		{
			GameObject tSlot = Button("Slot" + i, tInventory, i);
			Image("Image", tSlot.transform);
			Text("Text", Obj("ClipQuantity", tSlot.transform).transform);
			tSlot.AddComponent<ButtonInventoryItemScript>().xmlDefinition = Resources.Load<TextAsset>("Items");
		}
		Script<ButtonItemActionInventory>("ButtonAction", tInventory, 0, -1).SetTypeAction("Bonjour tout le monde!");
		// PanelObjectsInventory finds these four slots by their ButtonInventoryItemScript when its
		// Start runs.
		tInventory.gameObject.AddComponent<PanelObjectsInventory>();
		Script<PanelChat>("PanelChat", tCanvas).gameObject.AddComponent<PhotonView>();
		Script<PanelQuestInfo>("PanelQuestInfo", tCanvas);
		Script<PanelFriendRequest>("PanelFriendRequest", tCanvas);
		Script<PanelProfilPlayer>("PanelProfilPlayer", tCanvas);
		Script<FriendItemListScript>("FriendItem", tCanvas).gameObject.AddComponent<Button>();
		Text("HackAlert", tCanvas).AddComponent<HackAlertScript>();
		Script<ButtonDifficultyQuest>("ButtonDifficultyQuest", tCanvas);
		// HeaderMazo gets two AudioSource children for its up and lose sounds.
		HeaderMazoScript tMazo = Keep(Obj("HeaderMazo")).AddComponent<HeaderMazoScript>();
		tMazo.gameObject.AddComponent<UnityStandardAssets.Utility.FollowTarget>();
		tMazo.audioMazoUp = Obj("AudioMazoUp", tMazo.transform).AddComponent<AudioSource>();
		tMazo.audioMazoLose = Obj("AudioMazoLose", tMazo.transform).AddComponent<AudioSource>();
		Obj("ImageSmiley", Keep(Obj("HeaderSmiley")).AddComponent<HeaderSmileyScript>().transform).AddComponent<SpriteRenderer>();
	}

	/// <summary>Cameras, an entry from the world map and one from the other map, an exit with progress bar and one
	/// without, diamond and monster spawns.</summary>
	static void Map(string pName, string pOther)
	{
		// The camera is tagged "MainCamera"; the render-texture camera gets a Camera2DFollow that
		// starts disabled.
		GameObject tCamera = Obj("MainCamera", null, 0, 0, "MainCamera");
		tCamera.AddComponent<Camera>();
		tCamera.AddComponent<Camera2DFollow>();
		tCamera.AddComponent<Camera2DView>();
		tCamera.AddComponent<Camera2DFollowSmooth>();
		Obj("CameraRenderTextureCharacter").AddComponent<Camera2DFollow>().enabled = false;
		Obj("EntryWorldMap", null, 2, 1);
		// The exit at x 25 sends the player to pOther at "EntryFrom" + pName, which the other map
		// creates at x 20. For example, CountrysideMap's ExitToParanormalMap-1 names
		// EntryFromCountrysideMap, built by Paranormal's Map call at (20, 1).
		Obj("EntryFrom" + pOther, null, 20, 1);
		ColliderChangeMap tExit = Exit("ExitTo" + pOther, 25);
		tExit.nameLevel = pOther;
		tExit.nameGameObject = "EntryFrom" + pName;
		tExit.modeProgressBar = true;
		// The direct exit at x -5 gives a position of (7, 3) instead of an entry name, and faces
		// left.
		tExit = Exit("ExitDirectTo" + pOther, -5);
		tExit.nameLevel = pOther;
		tExit.positionX = 7;
		tExit.positionY = 3;
		tExit.directionLeft = true;
		// PanelDiamonds finds these spawns by the "SpawnDiamond" tag and keys each diamond by the
		// spawn's index.
		Obj("SpawnDiamond0", null, 5, 2, "SpawnDiamond");
		Obj("SpawnDiamond1", null, 10, 2, "SpawnDiamond");
		Obj("SpawnFlyingMonster", null, 0, 8, "SpawnFlyingMonster");
	}

	static ColliderChangeMap Exit(string pName, float pX)
	{
		// The trigger collider sits at y 1, on the same row as the map's entries.
		GameObject tExit = Obj(pName, null, pX, 1, "ColliderChangeMap");
		tExit.AddComponent<BoxCollider2D>().isTrigger = true;
		return tExit.AddComponent<ColliderChangeMap>();
	}

	static void Countryside()
	{
		Map("CountrysideMap", "ParanormalMap-1");
		// The PNJ stands at (8, 1) with quest type 2 and becomes the QuestManager's current
		// container. Quest items 1 and 2 stand beside it at x 9 and 10, and each one's questID
		// equals its number.
		PNJContainer tPNJ = Obj("PNJ", null, 8, 1).AddComponent<PNJContainer>();
		tPNJ.gameObject.AddComponent<SpriteRenderer>();
		tPNJ.questTypeID = 2;
		Obj("QuestManager").AddComponent<QuestManager>().currentPNJContainer = tPNJ;
		for (int i = 1; i <= 2; i++)
		{
			MapElementDynamic tItem = Obj("QuestItem" + i, null, 8 + i, 1).AddComponent<MapElementDynamic>();
			tItem.questID = i;
			tItem.audioSource = tItem.gameObject.AddComponent<AudioSource>();
		}
	}

	static void Paranormal()
	{
		Map("ParanormalMap-1", "CountrysideMap");
		// The ball and its centre point both start at (0, 3). The goals at x -10 and 10 share the
		// "Goal" tag and are told apart only by name.
		GameObject tBall = Obj("Ball", null, 0, 3);
		tBall.AddComponent<PhotonView>();
		tBall.AddComponent<Rigidbody2D>();
		tBall.AddComponent<BallInteractiveScript>();
		Obj("BallCenterPoint", null, 0, 3);
		Obj("ColliderRedGoal", null, -10, 0, "Goal").AddComponent<BoxCollider2D>().isTrigger = true;
		Obj("ColliderBlueGoal", null, 10, 0, "Goal").AddComponent<BoxCollider2D>().isTrigger = true;
	}

	/// <summary>The colour-picker asset's demo: its camera, three pickers and the drawer that loads them from the scene.</summary>
	static void ColorPickerDemo()
	{
		Obj("Camera", null, 0, 0, "MainCamera").AddComponent<Camera>().gameObject.AddComponent<DemoGUI_ColorPickerDemo>();
		// The pickers are created in the order 1, 3, 2 and each drawOrder equals its number, so
		// creation order and draw order differ.
		foreach (int tOrder in new[] { 1, 3, 2 }) Obj("ColorPicker" + tOrder).AddComponent<ColorPicker>().drawOrder = tOrder;
		Obj("DrawGUIOrderColorPicker").AddComponent<DrawGUIOrderColorPicker>();
	}

	static GameObject Character()
	{
		// Tagged "Player" and networked. CharacterContainerScript renames the object "Character_"
		// plus the owner's name on instantiation, and user control starts disabled.
		GameObject tCharacter = Obj("Character", null, 0, 0, "Player");
		tCharacter.AddComponent<PhotonView>();
		tCharacter.AddComponent<Rigidbody2D>();
		tCharacter.AddComponent<BoxCollider2D>();
		tCharacter.AddComponent<CharacterContainerScript>();
		tCharacter.AddComponent<PlatformerCharacter2D>();
		tCharacter.AddComponent<Platformer2DUserControl>().enabled = false;
		return tCharacter;
	}

	static GameObject MapPlayerObject()
	{
		GameObject tObject = Obj("MapPlayerObject");
		tObject.AddComponent<PhotonView>();
		tObject.AddComponent<Rigidbody2D>();
		MapPlayerObject tScript = tObject.AddComponent<MapPlayerObject>();
		// The GO fields are filled by hand because Script skips names starting with "GO".
		tScript.GOSpriteRenderer = Obj("Sprite", tObject.transform);
		tScript.GOSpriteRenderer.AddComponent<SpriteRenderer>();
		tScript.GOSpriteRenderer.AddComponent<PolygonCollider2D>();
		tScript.GOText = Obj("Text", tObject.transform);
		tScript.GOText.AddComponent<TextMesh>();
		tScript.GOText.AddComponent<MeshRenderer>();
		return tObject;
	}
}

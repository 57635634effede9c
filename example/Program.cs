// The host: starts the game server stand-in, loads the Login level, runs the frames and takes typed input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds a game and drives it from text commands, printing one line per error.
/// </summary>
public static class Game
{
	/// <summary>A new game: every object and room gone, the levels registered, Login loaded and its first frame run.</summary>
	public static void Start()
	{
		Engine.Reset();
		PhotonNetwork.Reset();
		Levels.Register();
		// The levels are registered before this first load, which asks for "Login" by name.
		Application.LoadLevel("Login");
		Engine.Frame();
	}

	static void Main()
	{
		// With the invariant culture, float.Parse in the commands and the colour floats
		// PanelProfil writes into the skin use '.' on every machine.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		GameServer tServer = null;
		// A local GameServer starts only when URL_PHP is unset. The URL it returns goes into the
		// environment, where Config.GetURL_PHP reads it.
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("URL_PHP")))
		{
			tServer = new GameServer();
			Environment.SetEnvironmentVariable("URL_PHP", tServer.Start());
		}
		Start();
		for (string tLine; (tLine = Console.ReadLine()) != null;)
		{
			// Blank lines and lines starting with "#" are skipped; every other line is echoed
			// before it runs.
			if (tLine.Trim().Length == 0 || tLine.StartsWith("#")) continue;
			Console.WriteLine("> " + tLine);
			Run(tLine);
		}
		// The server is stopped only if Main started it.
		tServer?.Stop();
	}

	static GameObject Find(string pPath)
	{
		// A null result from Engine.Find becomes an ArgumentException, which Run prints.
		return Engine.Find(pPath, false) ?? throw new ArgumentException("no active object " + pPath);
	}

	static void Pointer<T>(string pPath, Action<T, PointerEventData> pAction)
	{
		GameObject tObject = Find(pPath);
		// The walk goes from the object up to the root. An ancestor with x scale 0, such as a
		// panel hidden by PanelBasic.HideMe, makes the pointer command fail.
		for (Transform tTransform = tObject.transform; tTransform != null; tTransform = tTransform.parent)
			if (tTransform.localScale.x == 0) throw new ArgumentException(pPath + " is hidden");
		T[] tHandlers = tObject.GetComponents<T>();
		if (tHandlers.Length == 0) throw new ArgumentException(pPath + " takes no " + typeof(T).Name);
		foreach (T tHandler in tHandlers) pAction(tHandler, new PointerEventData(EventSystem.current) { position = Input.mousePosition });
	}

	/// <summary>One command, then one frame (a wait runs its own frames); an error is printed and the game goes on.</summary>
	public static void Run(string pLine)
	{
		// RemoveEmptyEntries lets repeated spaces pass. A missing argument throws an index error,
		// which the catch below prints.
		string[] t = pLine.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (t[0])
			{
				case "click": Pointer<IPointerClickHandler>(t[1], (h, e) => h.OnPointerClick(e)); break;
				case "type": Find(t[1]).GetComponent<InputField>().text = string.Join(" ", t.Skip(2)); break;
				case "toggle": Find(t[1]).GetComponent<Toggle>().isOn = t[2] == "on"; break;
				case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(t[1])); break;
				case "down": Pointer<IPointerDownHandler>(t[1], (h, e) => h.OnPointerDown(e)); break;
				case "up": Pointer<IPointerUpHandler>(t[1], (h, e) => h.OnPointerUp(e)); break;
				case "drag":
					Input.mousePosition = new Vector3(float.Parse(t[2]), float.Parse(t[3]));
					Pointer<IDragHandler>(t[1], (h, e) => h.OnDrag(e));
					break;
				case "touch": Input.touches.Add(new Touch { deltaPosition = new Vector2(0, float.Parse(t[1])) }); break;
				case "accel": Input.acceleration = new Vector3(float.Parse(t[1]), float.Parse(t[2]), float.Parse(t[3])); break;
				case "send":
					// OnMouseUp also marks mouse button 0 as released for the frame.
					if (t[2] == "OnMouseUp") Input.mouseButtonsUp.Add(0);
					// The optional third word passes that object's Collider2D, or its Collider
					// when it has no Collider2D.
					Find(t[1]).SendMessage(t[2], t.Length > 3 ? (object)Find(t[3]).GetComponent<Collider2D>() ?? Find(t[3]).GetComponent<Collider>() : null);
					break;
				case "move": Find(t[1]).transform.position = new Vector3(float.Parse(t[2]), float.Parse(t[3])); break;
				case "call": Call(t); break;
				case "join": PhotonNetwork.AddPlayer(t[1], t.Length > 2 ? t[2] : null); break;
				case "request": PhotonNetwork.RequestOwnership(t[1], Find(t[2]).GetComponent<PhotonView>()); break;
				// A wait returns here, so the extra frame at the end is skipped.
				case "wait": Engine.Run(float.Parse(t[1])); return;
				case "show": Show(Find(t[1])); break;
				default: throw new ArgumentException("unknown command " + t[0]);
			}
		}
		catch (Exception e)
		{
			// Errors thrown inside a method called by reflection are unwrapped, so their own
			// message is printed.
			Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
		}
		Engine.Frame();
	}

	/// <summary>"call P Type.Method ARGS" on P's component, or "call Type.Method ARGS" for a static method.</summary>
	static void Call(string[] t)
	{
		// A dot in the second word marks the static form. "call AccountManager
		// AccountManager.SetMazo 5" has no dot there, so it calls SetMazo on the object
		// AccountManager.
		bool tStatic = t[1].Contains('.');
		string[] tName = t[tStatic ? 1 : 2].Split('.');
		// The type is matched by its short name in the assembly holding MapManager; the first
		// match wins.
		Type tType = typeof(MapManager).Assembly.GetTypes().FirstOrDefault(c => c.Name == tName[0]) ?? throw new ArgumentException("no type " + tName[0]);
		object tTarget = tStatic ? null : Find(t[1]).GetComponent(tType) ?? throw new ArgumentException(t[1] + " has no " + tName[0]);
		string[] tArgs = t.Skip(tStatic ? 2 : 3).ToArray();
		// The method is the first one, public or not, whose name and parameter count match.
		// Overloads with the same count are not told apart.
		MethodInfo tMethod = tType.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
			.FirstOrDefault(m => m.Name == tName[1] && m.GetParameters().Length == tArgs.Length) ?? throw new ArgumentException("no method " + t[tStatic ? 1 : 2]);
		object[] tValues = tMethod.GetParameters().Select((p, i) => Convert(tArgs[i], p.ParameterType)).ToArray();
		object tResult = tMethod.Invoke(tTarget, tValues);
		if (tMethod.ReturnType != typeof(void)) Console.WriteLine("=> " + tResult);
	}

	static object Convert(string pValue, Type pType)
	{
		// GameObject and Component parameters are given as object paths; anything else goes
		// through ChangeType with the invariant culture.
		if (pType == typeof(GameObject)) return Find(pValue);
		if (typeof(Component).IsAssignableFrom(pType)) return Find(pValue).GetComponent(pType);
		return System.Convert.ChangeType(pValue, pType, CultureInfo.InvariantCulture);
	}

	static void Show(GameObject pObject)
	{
		Console.WriteLine(pObject.name + " at " + pObject.transform.position + (EventSystem.current.currentSelectedGameObject == pObject ? " (selected)" : ""));
		foreach (Component tComponent in pObject.GetComponents<Component>())
		{
			Console.WriteLine("  " + tComponent.GetType().Name);
			// The loop climbs the base types until UnityEngine's Component, Behaviour or
			// MonoBehaviour, printing the fields each level declares. Auto-property backing
			// fields, whose names contain "k__", are left out.
			for (Type tType = tComponent.GetType(); tType.Namespace != "UnityEngine" || tType.Name != "Component" && tType.Name != "Behaviour" && tType.Name != "MonoBehaviour"; tType = tType.BaseType)
				foreach (FieldInfo tField in tType.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (!tField.Name.Contains("k__")) Console.WriteLine("    " + tField.Name + " = " + tField.GetValue(tComponent));
		}
	}
}

// Stand-in for the Unity engine (not rebuilt): levels, resources and the WWW download.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName;
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "game");
		public static string dataPath { get { return AppContext.BaseDirectory; } }

		/// <summary>Destroys the objects that were not kept with DontDestroyOnLoad and builds the level the host registered.</summary>
		public static void LoadLevel(string pName)
		{
			if (!Engine.levels.ContainsKey(pName)) { Debug.LogError("Level '" + pName + "' is not registered"); return; }
			foreach (GameObject tRoot in Engine.roots.ToArray()) if (!tRoot.persistent) tRoot.DestroyNow();
			loadedLevelName = pName;
			Debug.Log("[level] " + pName);
			Engine.levels[pName]();
		}

		/// <summary>Builds the level the host registered beside the objects already there.</summary>
		public static void LoadLevelAdditive(string pName)
		{
			Debug.Log("[level+] " + pName);
			Engine.levels[pName]();
		}

		public static void Quit() { Debug.Log("[application] Quit"); }
		public static void OpenURL(string pUrl) { Debug.Log("[application] OpenURL " + pUrl); }
	}

	public class Sprite : Object { }

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>Prefabs are the ones the host registers; sprites and texts are files of the Resources folder.</summary>
	public static class Resources
	{
		public static string folder = FindFolder();

		static string FindFolder()
		{
			foreach (string tStart in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo tDirectory = new DirectoryInfo(tStart); tDirectory != null; tDirectory = tDirectory.Parent)
					if (File.Exists(Path.Combine(tDirectory.FullName, "Resources", "Items.xml"))) return Path.Combine(tDirectory.FullName, "Resources");
			return "Resources";
		}

		public static Object Load(string pPath)
		{
			if (Engine.prefabs.TryGetValue(pPath, out Func<GameObject> tBuilder)) return new GameObject(Path.GetFileName(pPath), false) { prefab = tBuilder };
			return Load<TextAsset>(pPath) ?? (Object)Load<Sprite>(pPath);
		}

		public static T Load<T>(string pPath) where T : Object
		{
			string tFile = Path.Combine(folder, pPath);
			if (typeof(T) == typeof(Sprite) && File.Exists(tFile + ".png")) return new Sprite { name = Path.GetFileName(pPath) } as T;
			string tText = new[] { ".xml", ".txt", ".json" }.Select(e => tFile + e).FirstOrDefault(File.Exists);
			if (typeof(T) == typeof(TextAsset) && tText != null) return new TextAsset { name = Path.GetFileName(pPath), text = File.ReadAllText(tText) } as T;
			return typeof(T) == typeof(GameObject) ? Load(pPath) as T : null;
		}

		public static T[] LoadAll<T>(string pPath) where T : Object
		{
			string tFolder = Path.Combine(folder, pPath);
			if (!Directory.Exists(tFolder)) return new T[0];
			return Directory.GetFiles(tFolder, "*.png").OrderBy(f => f).Select(f => Load<T>(Path.Combine(pPath, Path.GetFileNameWithoutExtension(f)))).Where(o => o != null).ToArray();
		}
	}

	/// <summary>A real HTTP GET, done when the answer is in: the request is made at once and the coroutine that
	/// yields it goes on in the next frame.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string text = string.Empty;
		public byte[] bytes = new byte[0];
		public string error;
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }

		public WWW(string pUrl)
		{
			try
			{
				using (HttpResponseMessage tResponse = client.GetAsync(pUrl).GetAwaiter().GetResult())
				{
					bytes = tResponse.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					text = System.Text.Encoding.UTF8.GetString(bytes);
					if (!tResponse.IsSuccessStatusCode) error = (int)tResponse.StatusCode + " " + tResponse.ReasonPhrase;
				}
			}
			catch (Exception e) { error = e.Message; }
		}
	}
}

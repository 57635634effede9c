using UnityEngine;
using System.IO;

/// <summary>
/// The remembered username and password, kept in a file of the persistent data folder.
/// </summary>
public class CookieSession {

	#region Attributes

	private static CookieSession _instance;

	public string username;
	public string password;

	#endregion

	#region Methods

	public static CookieSession GetInstance() {
		if (_instance == null) {
			_instance = new CookieSession();
		}
		return _instance;
	}

	private string GetPath() {
		return Path.Combine(Application.persistentDataPath, "session.txt");
	}

	public void Save() {
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllLines(GetPath(), new string[] { username, password });
	}

	/// <summary>
	/// With no file, there is no session.
	/// </summary>
	public void Load() {
		string[] tLines = File.Exists(GetPath()) ? File.ReadAllLines(GetPath()) : new string[2];
		username = tLines[0];
		password = tLines[1];
	}

	#endregion
}

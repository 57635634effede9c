// Stands in for the game's PHP web service: answers WWWSecureForm requests from accounts kept in memory.
using System;
using System.Buffers.Text;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public class GameServer
{
	#region Attributes
	JsonArray accounts;
	string version;
	HttpListener listener;
	HashSet<string> credited = new HashSet<string>();
	Random random = new Random();
	#endregion

	#region Methods
	public GameServer(string pAccountsFile = null, string pVersion = null)
	{
		JsonNode tRoot = JsonNode.Parse(File.ReadAllText(pAccountsFile ?? Path.Combine(AppContext.BaseDirectory, "accounts.json")));
		accounts = tRoot["accounts"].AsArray();
		version = pVersion ?? (string)tRoot["version"];
	}

	public string Start(int pPort = 0)
	{
		if (pPort == 0)
		{
			TcpListener tProbe = new TcpListener(IPAddress.Loopback, 0);
			tProbe.Start();
			pPort = ((IPEndPoint)tProbe.LocalEndpoint).Port;
			tProbe.Stop();
		}
		string tURL = "http://127.0.0.1:" + pPort + "/";
		listener = new HttpListener();
		listener.Prefixes.Add(tURL);
		listener.Start();
		Task.Run(Loop);
		return tURL;
	}

	public void Stop()
	{
		listener?.Close();
	}

	async Task Loop()
	{
		while (listener.IsListening)
		{
			HttpListenerContext tContext;
			try { tContext = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			JsonObject tReply;
			try { tReply = Answer(tContext.Request.QueryString["hash"]); }
			catch (Exception) { tReply = new JsonObject { ["status"] = "ERROR" }; }
			tReply["keyhash"] = random.Next();
			tReply["keytime"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			byte[] tBytes = Encoding.UTF8.GetBytes(Base64Url.EncodeToString(Encoding.UTF8.GetBytes(tReply.ToJsonString())));
			tContext.Response.OutputStream.Write(tBytes);
			tContext.Response.Close();
		}
	}

	JsonObject Answer(string pHash)
	{
		JsonNode tRequest = JsonNode.Parse(Base64Url.DecodeFromChars(pHash));
		JsonObject tFields = tRequest["fields"].AsObject();
		string F(string pName) => (string)tFields[pName] ?? "";
		JsonNode tAccount = accounts.FirstOrDefault(a => (string)a["username"] == F("username"));
		JsonObject tReply = new JsonObject();
		switch ((string)tRequest["action"])
		{
			case "Account.login":
				if (F("username") == "" || F("password") == "")
					tReply["info"] = "NOTUSERNAME";
				else if (!decimal.TryParse(F("version"), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal tVersion) || tVersion < decimal.Parse(version, CultureInfo.InvariantCulture))
					tReply["info"] = "ERROR_UPDATE_VERSION";
				else if (tAccount == null || (string)tAccount["password"] != F("password"))
					tReply["info"] = "ERROR_ACCOUNT";
				else if ((bool?)tAccount["banned"] == true)
					tReply["info"] = "BAN";
				else if (tAccount["jail"] != null)
				{
					tReply["info"] = "JAIL";
					tReply["sanction"] = tAccount["jail"].DeepClone();
					tReply["user"] = new JsonObject { ["id"] = tAccount["id"].DeepClone() };
				}
				else
				{
					JsonObject tUser = new JsonObject();
					foreach (string tKey in new[] { "id", "sign", "gender", "skin", "security_key", "settings", "inventory", "money", "diamonds", "xp" })
						tUser[tKey] = tAccount[tKey]?.DeepClone();
					tReply["info"] = "SUCCESS";
					tReply["user"] = tUser;
					tReply["skins"] = tAccount["skins"]?.DeepClone() ?? new JsonArray();
				}
				break;
			case "Account.register":
				if (new[] { "username", "password", "password2", "mail", "gender" }.Any(n => F(n) == ""))
					tReply["messageError"] = "Vous devez remplir tous les champs!";
				else if (F("password") != F("password2"))
					tReply["messageError"] = "Les deux mots de passe ne sont pas identiques!";
				else if (tAccount != null)
					tReply["messageError"] = "Ce nom d'utilisateur est déjà pris!";
				else
				{
					accounts.Add(new JsonObject
					{
						["id"] = accounts.Select(a => (int)a["id"]).DefaultIfEmpty().Max() + 1,
						["username"] = F("username"), ["password"] = F("password"), ["mail"] = F("mail"),
						["gender"] = int.Parse(F("gender")), ["skin"] = "", ["security_key"] = Guid.NewGuid().ToString("N"),
						["settings"] = "1|1", ["inventory"] = "", ["money"] = 0, ["diamonds"] = 0, ["xp"] = 0,
						["friends"] = new JsonArray(), ["skins"] = new JsonArray()
					});
					tReply["info"] = "SUCCESS";
				}
				break;
			case "Friend.delete_friend":
				JsonArray tFriends = accounts.FirstOrDefault(a => a["id"].ToString() == F("user_id"))?["friends"]?.AsArray();
				JsonNode tFriend = tFriends?.FirstOrDefault(f => (string)f == F("friend_username"));
				tReply["status"] = tFriend != null && tFriends.Remove(tFriend) ? "SUCCESS" : "ERROR";
				break;
			case "Account.add_diamond":
				bool tOk = tAccount != null && tAccount["id"].ToString() == F("id") && (string)tAccount["security_key"] == F("security_key")
					&& credited.Add(F("id") + "|" + F("map_id") + "|" + F("item_key"));
				if (tOk)
					tAccount["diamonds"] = (int)tAccount["diamonds"] + 1;
				tReply["status"] = tOk ? "SUCCESS" : "ERROR";
				break;
			default:
				tReply["status"] = "ERROR";
				break;
		}
		return tReply;
	}
	#endregion
}

using System;
using System.Buffers.Text;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

public class WWWSecureForm
{
	#region Attributes
	public static int keyHash;
	static long _serverTimeOffset;

	string action;
	Dictionary<string, string> fields = new Dictionary<string, string>();
	#endregion

	#region Methods
	public WWWSecureForm(string pAction)
	{
		action = pAction;
	}

	public void AddField(string pName, string pValue)
	{
		fields[pName] = pValue;
	}

	public static void SetServerTimestamp(int pServerTime)
	{
		_serverTimeOffset = pServerTime - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	// The action, the fields, keyHash and the server time as JSON, in URL-safe Base64.
	public string GetHash()
	{
		var tRequest = new Dictionary<string, object>
		{
			["action"] = action,
			["fields"] = fields,
			["keyhash"] = keyHash,
			["time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + _serverTimeOffset
		};
		return Base64Url.EncodeToString(JsonSerializer.SerializeToUtf8Bytes(tRequest));
	}

	// The JSON text of a reply written the same way, or "" when the text is not one.
	public static string GetJSONStringFromHashString(string pHash)
	{
		try
		{
			string tJson = Encoding.UTF8.GetString(Base64Url.DecodeFromChars(pHash.Trim()));
			using (JsonDocument tDocument = JsonDocument.Parse(tJson))
				return tDocument.RootElement.ValueKind == JsonValueKind.Object ? tJson : "";
		}
		catch (Exception)
		{
			return "";
		}
	}
	#endregion
}

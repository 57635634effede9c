// Stands in for the SimpleJSON library, handing on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string pText)
		{
			if (string.IsNullOrEmpty(pText)) return null;
			try
			{
				using (JsonDocument tDocument = JsonDocument.Parse(pText))
					return new JSONNode(tDocument.RootElement.Clone());
			}
			catch (JsonException) { return null; }
		}
	}

	public class JSONNode
	{
		#region Attributes
		JsonElement? element;
		#endregion

		#region Methods
		public JSONNode(JsonElement? pElement) { element = pElement; }

		public JSONNode this[string pKey]
		{
			get
			{
				if (element?.ValueKind == JsonValueKind.Object && element.Value.TryGetProperty(pKey, out JsonElement tChild))
					return new JSONNode(tChild);
				return new JSONNode(null);
			}
		}

		// null for a missing key or a JSON null; strings unquoted; anything else its JSON text.
		public string Value
		{
			get
			{
				// SimpleJSON itself returns an empty string as the Value of a missing key and the
				// text "null" for a JSON null, so comparisons can come out differently there.
				if (element == null || element.Value.ValueKind == JsonValueKind.Null) return null;
				return element.Value.ValueKind == JsonValueKind.String ? element.Value.GetString() : element.Value.GetRawText();
			}
		}

		public static implicit operator string(JSONNode pNode) { return pNode?.Value; }

		public static bool operator ==(JSONNode pNode, object pOther)
		{
			return pNode?.Value == (pOther is JSONNode tNode ? tNode.Value : pOther?.ToString());
		}

		public static bool operator !=(JSONNode pNode, object pOther) { return !(pNode == pOther); }

		public override bool Equals(object pOther) { return this == pOther; }

		public override int GetHashCode() { return Value?.GetHashCode() ?? 0; }

		public override string ToString() { return element?.GetRawText() ?? ""; }
		#endregion
	}
}

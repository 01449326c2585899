// Stand-in for the SimpleJSON library: the members LeaderBoardController reads, with the parsing
// handed to System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		protected readonly JsonElement _element;

		internal JSONNode(JsonElement element) { _element = element; }

		public static JSONNode Parse(string aJSON) { return Wrap(JsonDocument.Parse(aJSON).RootElement); }

		internal static JSONNode Wrap(JsonElement element)
		{
			return element.ValueKind == JsonValueKind.Array ? new JSONArray(element) : new JSONNode(element);
		}

		public JSONNode this[string aKey]
		{
			get
			{
				JsonElement value;
				return _element.ValueKind == JsonValueKind.Object && _element.TryGetProperty(aKey, out value) ? Wrap(value) : new JSONNode(default(JsonElement));
			}
		}

		public string Value
		{
			get
			{
				if (_element.ValueKind == JsonValueKind.String) return _element.GetString();
				return _element.ValueKind == JsonValueKind.Undefined ? string.Empty : _element.GetRawText();
			}
		}

		public int AsInt { get { int v; return int.TryParse(Value, out v) ? v : 0; } }
		public bool AsBool { get { bool v; return bool.TryParse(Value, out v) ? v : AsInt != 0; } }
		public JSONArray AsArray { get { return this as JSONArray; } }
	}

	public class JSONArray : JSONNode
	{
		internal JSONArray(JsonElement element) : base(element) { }

		public IEnumerable<JSONNode> Childs { get { return _element.EnumerateArray().Select(Wrap); } }
	}
}

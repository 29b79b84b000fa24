// Stand-in for Facebook.MiniJSON (the Facebook SDK's JSON helper): objects as Dictionary<string, object>, arrays as List<object>, numbers as long or double, on System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
				return Read(doc.RootElement, () => new Dictionary<string, object>());
		}

		public static string Serialize(object obj)
		{
			return JsonSerializer.Serialize<object>(obj);
		}

		// Also reads WyrmTale.JSON's text, which makes its objects as newObject gives them.
		internal static object Read(JsonElement e, System.Func<Dictionary<string, object>> newObject)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> o = newObject();
					foreach (JsonProperty p in e.EnumerateObject()) o[p.Name] = Read(p.Value, newObject);
					return o;
				case JsonValueKind.Array:
					List<object> a = new List<object>();
					foreach (JsonElement x in e.EnumerateArray()) a.Add(Read(x, newObject));
					return a;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: long l; return e.TryGetInt64(out l) ? l : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}

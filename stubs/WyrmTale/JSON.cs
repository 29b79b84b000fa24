// Stand-in for WyrmTale.JSON (a JSON object class): a Dictionary whose missing keys read null, written and read as JSON text with System.Text.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace WyrmTale
{
	public class JSON : Dictionary<string, object>
	{
		public new object this[string key]
		{
			get { object value; return TryGetValue(key, out value) ? value : null; }
			set { base[key] = value; }
		}

		public string serialized
		{
			get { return JsonSerializer.Serialize<object>(this); }
			set
			{
				Clear();
				using (JsonDocument doc = JsonDocument.Parse(value))
					foreach (JsonProperty p in doc.RootElement.EnumerateObject())
						base[p.Name] = Facebook.MiniJSON.Json.Read(p.Value, () => new JSON());
			}
		}

		public int ToInt(string key)
		{
			object value = this[key];
			return value == null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}

		public float ToFloat(string key)
		{
			object value = this[key];
			return value == null ? 0f : Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}
	}
}

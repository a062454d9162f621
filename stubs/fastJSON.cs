// Stand-in for the fastJSON parser that the scripts call: it hands on to Newtonsoft.Json, and gives
// objects as Dictionary<string,object> and arrays as ArrayList, as the scripts cast them.
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace fastJSON
{
	public static class JsonParser
	{
		public static object JsonDecode(string json)
		{
			bool success = true;
			return JsonDecode(json, ref success);
		}

		/// <summary>
		/// success is false, and null comes back, when the text is not JSON.
		/// </summary>
		public static object JsonDecode(string json, ref bool success)
		{
			try
			{
				success = true;
				return toObject(JToken.Parse(json));
			}
			catch (JsonReaderException)
			{
				success = false;
				return null;
			}
		}

		static object toObject(JToken token)
		{
			if (token is JObject obj)
			{
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				foreach (JProperty property in obj.Properties())
					dictionary[property.Name] = toObject(property.Value);
				return dictionary;
			}
			if (token is JArray array)
			{
				ArrayList list = new ArrayList();
				foreach (JToken item in array)
					list.Add(toObject(item));
				return list;
			}
			return ((JValue)token).Value;
		}
	}
}

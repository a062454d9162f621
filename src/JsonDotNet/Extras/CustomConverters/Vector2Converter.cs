/*
 * Writes UnityEngine Vector2 values with Json.NET and adds a Keys array naming which of the x and
 * y properties the value serialized to. Reading is switched off, so deserializing a Vector2 falls
 * back to Json.NET's normal handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace JsonDotNet.Extras.CustomConverters
{
	public class Vector2Converter : JsonConverter
	{
		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			JToken token = JToken.FromObject(value);
			// A value that does not serialize to a JSON object is written unchanged. Otherwise
			// Keys is inserted as the first property, as in {"Keys":["x","y"],"x":1.0,...}.
			if (token.Type != JTokenType.Object)
			{
				token.WriteTo(writer);
			}
			else
			{
				JObject obj = (JObject)token;
				IList<string> names = obj.Properties()
					.Where(p => p.Name == "x" || p.Name == "y")
					.Select(p => p.Name)
					.ToList();
				obj.AddFirst(new JProperty("Keys", new JArray(names)));
				obj.WriteTo(writer);
			}
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			throw new NotImplementedException("Unnecessary because CanRead is false. The type will skip the converter.");
		}

		public override bool CanRead
		{
			get { return false; }
		}

		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(Vector2);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Converts a message to the JSON object of its [JsonProperty] properties, inherited ones (classID,
/// receiverID, playerID) first, each under its PropertyName, and back. Properties missing from the
/// JSON keep the value the parameterless constructor gave them. Nested messages, lists and plain
/// data classes go through the serializer, so this converter is applied to them again as needed.
/// </summary>
public class JavaWrapper : JsonConverter
{
	public override bool CanConvert(Type objectType)
	{
		if (typeof(AbstractMessage).IsAssignableFrom(objectType))
		{
			return true;
		}
		JsonConverterAttribute attribute = objectType.GetCustomAttribute<JsonConverterAttribute>(true);
		return attribute != null && attribute.ConverterType == typeof(JavaWrapper);
	}

	public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
	{
		if (reader.TokenType == JsonToken.Null)
		{
			return null;
		}
		JObject json = JObject.Load(reader);
		object message = objectType == typeof(AbstractMessage) ? new AbstractMessage(0, 0, 0) : Activator.CreateInstance(objectType, true);
		foreach (KeyValuePair<string, PropertyInfo> property in jsonProperties(objectType))
		{
			JToken token = json.GetValue(property.Key, StringComparison.OrdinalIgnoreCase);
			Type type = property.Value.PropertyType;
			if (token == null || !property.Value.CanWrite
				|| (token.Type == JTokenType.Null && type.IsValueType && Nullable.GetUnderlyingType(type) == null))
			{
				continue;
			}
			property.Value.SetValue(message, token.ToObject(type, serializer));
		}
		return message;
	}

	public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
	{
		writer.WriteStartObject();
		foreach (KeyValuePair<string, PropertyInfo> property in jsonProperties(value.GetType()))
		{
			if (property.Value.CanRead)
			{
				writer.WritePropertyName(property.Key);
				serializer.Serialize(writer, property.Value.GetValue(value));
			}
		}
		writer.WriteEndObject();
	}

	/// <summary>
	/// The [JsonProperty] properties of type by JSON name, base class first.
	/// </summary>
	private static List<KeyValuePair<string, PropertyInfo>> jsonProperties(Type type)
	{
		List<Type> hierarchy = new List<Type>();
		for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
		{
			hierarchy.Insert(0, t);
		}
		List<KeyValuePair<string, PropertyInfo>> properties = new List<KeyValuePair<string, PropertyInfo>>();
		foreach (Type t in hierarchy)
		{
			foreach (PropertyInfo property in t.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				JsonPropertyAttribute attribute = property.GetCustomAttribute<JsonPropertyAttribute>(true);
				if (attribute != null && property.GetIndexParameters().Length == 0)
				{
					// A property redeclared lower down replaces the base one of the same JSON name.
					properties.RemoveAll(p => p.Key == (attribute.PropertyName ?? property.Name));
					properties.Add(new KeyValuePair<string, PropertyInfo>(attribute.PropertyName ?? property.Name, property));
				}
			}
		}
		return properties;
	}
}

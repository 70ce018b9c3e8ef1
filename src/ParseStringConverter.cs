using System;
using Newtonsoft.Json;

namespace GaldaLia
{
    /// <summary>
    /// Reads a number that the server sends as a string into a long, and writes it back as a string.
    /// </summary>
    internal class ParseStringConverter : JsonConverter
    {
        public static readonly ParseStringConverter Singleton = new ParseStringConverter();

        public override bool CanConvert(Type t) => t == typeof(long) || t == typeof(long?);

        public override object ReadJson(JsonReader reader, Type t, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            var text = serializer.Deserialize<string>(reader);
            if (long.TryParse(text, out var number))
                return number;

            throw new JsonSerializationException("Cannot unmarshal type long from \"" + text + "\"");
        }

        public override void WriteJson(JsonWriter writer, object untypedValue, JsonSerializer serializer)
        {
            serializer.Serialize(writer, untypedValue?.ToString());
        }
    }
}

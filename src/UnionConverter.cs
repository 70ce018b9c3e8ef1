using System;
using System.Collections;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GaldaLia
{
    /// <summary>
    /// Reads and writes a union of the shapes one field takes: the server sends an empty list where it
    /// has nothing, and an object where it has one. A JSON list goes into the union's list field, an
    /// object into its other field; writing gives back whichever field is set.
    /// </summary>
    internal class UnionConverter<TUnion> : JsonConverter where TUnion : struct
    {
        public override bool CanConvert(Type t) => t == typeof(TUnion) || t == typeof(TUnion?);

        public override object ReadJson(JsonReader reader, Type t, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            var token = JToken.ReadFrom(reader);
            var isList = token.Type == JTokenType.Array;
            if (!isList && token.Type != JTokenType.Object)
                throw new JsonSerializationException("Cannot unmarshal type " + typeof(TUnion).Name);

            object union = new TUnion();
            var field = typeof(TUnion).GetFields().First(f => typeof(IList).IsAssignableFrom(f.FieldType) == isList);
            field.SetValue(union, token.ToObject(field.FieldType, serializer));
            return union;
        }

        public override void WriteJson(JsonWriter writer, object untypedValue, JsonSerializer serializer)
        {
            serializer.Serialize(writer, typeof(TUnion).GetFields().Select(f => f.GetValue(untypedValue)).FirstOrDefault(v => v != null));
        }
    }
}

/*
 * Holds shared Json.NET settings used when deserializing responses.
 */
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace GaldaLia
{
    internal static class Converter
    {
        /// <summary>
        /// Metadata properties such as $id are read as ordinary data, date-like strings stay
        /// strings unless a DateTime is requested, and offset-less ISO dates are taken as UTC.
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            Converters =
            {
                ParseStringConverter.Singleton,
                new IsoDateTimeConverter { DateTimeStyles = DateTimeStyles.AssumeUniversal }
            }
        };
    }
}

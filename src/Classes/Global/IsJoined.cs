/*
 * A JSON value that may be a boolean or a string; each implicit conversion sets exactly one field.
 */
namespace GaldaLia.Classes.Global
{
    public struct IsJoined
    {
        /// <summary>
        /// Default instances have both fields null.
        /// </summary>
        public bool? Boolean;
        public string String;

        public static implicit operator IsJoined(bool Boolean) => new IsJoined { Boolean = Boolean };

        public static implicit operator IsJoined(string String) => new IsJoined { String = String };
    }
}

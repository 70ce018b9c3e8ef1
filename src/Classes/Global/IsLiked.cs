/*
 * A JSON value that may be a boolean or a string; each implicit conversion sets only its matching
 * field.
 */
namespace GaldaLia.Classes.Global
{
    public struct IsLiked
    {
        /// <summary>
        /// Default instances have both fields null.
        /// </summary>
        public bool? Boolean;
        public string String;

        public static implicit operator IsLiked(bool Boolean) => new IsLiked { Boolean = Boolean };

        public static implicit operator IsLiked(string String) => new IsLiked { String = String };
    }
}

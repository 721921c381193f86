using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Maps enum members to the literals services use and back: the member's [EnumMember] value,
    /// else its [Description], else its name.
    /// </summary>
    public static class Extensions_Enum
    {
        public static string GetLiteral(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            if (field == null)
                return value.ToString();
            var member = field.GetCustomAttribute<EnumMemberAttribute>();
            if (member?.Value != null)
                return member.Value;
            var description = field.GetCustomAttribute<DescriptionAttribute>();
            return description?.Description ?? value.ToString();
        }

        /// <summary>
        /// The member whose literal (or name) equals the text, ignoring case and surrounding
        /// spaces; text that matches no member gives default(T).
        /// </summary>
        public static T GetEnum<T>(this string literal) where T : struct
        {
            if (literal == null)
                return default(T);
            string text = literal.Trim();
            foreach (T candidate in Enum.GetValues(typeof(T)))
            {
                var e = (Enum)(object)candidate;
                if (string.Equals(e.GetLiteral().Trim(), text, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(e.ToString(), text, StringComparison.OrdinalIgnoreCase))
                    return candidate;
            }
            return default(T);
        }
    }
}

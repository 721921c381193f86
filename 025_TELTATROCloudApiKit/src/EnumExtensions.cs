/*
 * Gives an enum value a display text: the Description attribute on its field when there is one,
 * else the value's name.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace TELTATRO.CloudApiKit
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The member's [Description] text, else its name.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            // When ToString gives no field name, for example for an undefined number, GetField
            // returns null and the name string is returned.
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }
    }
}

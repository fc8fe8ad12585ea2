/*
 * Gets the text of an enum value's Description attribute by finding the public static field whose
 * value equals it, or falls back to ToString when the field has no description.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace IxveRix.Services.Sdk.Extensions
{
    public static class EnumExtensions
    {
        public static string GetDescription(this Enum value)
        {
            // Single throws when no field matches, as with an undefined or combined flags value,
            // or when two members share the value.
            return value.GetType()
                .GetFields(BindingFlags.Static | BindingFlags.Public)
                .Single(x => x.GetValue(null).Equals(value))
                .GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }
    }
}

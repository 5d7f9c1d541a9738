/*
 * Turns enum values into display text from their Description attributes and builds sorted text and
 * value lists for every member of an enum type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Web.UI.WebControls;

namespace SYTAREX.Evdenia.Modelo.Util
{
    public static class UtilExtension
    {
        public static string ToDescriptionEnumarable(this Enum value)
        {
            var attributes = value.GetType().GetField(value.ToString())
                                         .GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
            // Falls back to the member name when no Description attribute is present.
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }

        public static IEnumerable<FormatDto> FormatEnum<T>() where T : struct, IConvertible
        {
            // The generic constraint cannot limit T to enums, so a struct such as int is rejected
            // here at run time.
            if (!typeof(T).IsEnum)
                throw new ArgumentException("El tipo debe ser una enumeracion");
            var dfs = new List<FormatDto>();

            foreach (var item in Enum.GetValues(typeof(T)))
            {
                var d = ToDescriptionEnumarable(item as Enum);
                dfs.Add(new FormatDto { Text = d, Value = item.ToString() });
            }

            return dfs.OrderBy(x => x.Text);
        }
    }
}

/*
 * Writes a named metadata value into presentation properties. Reflection sets a matching built-in
 * property of IDocumentProperties; any other name becomes a custom property.
 */
using System.Reflection;

using Aspose.Slides;

namespace TELTATRO.PptxKit
{
    public static class IDocumentPropertiesExtensions
    {
        public static void SetPropertyValue(this IDocumentProperties obj, string name, string value)
        {
            if (name == null)
            {
                return;
            }

            var propertyInfo = typeof(IDocumentProperties)?.GetProperty(name);

            if (propertyInfo != null && propertyInfo.Name == name)
            {
                propertyInfo.SetValue(obj, value);
            }
            else
            {
                obj?.SetCustomPropertyValue(name, value);
            }
        }
    }
}

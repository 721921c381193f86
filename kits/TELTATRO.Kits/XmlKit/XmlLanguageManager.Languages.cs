using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TELTATRO.XmlKit
{
    /// <summary>
    /// A language content can be written in: its code ("de-de") and its name ("German (Germany)").
    /// </summary>
    public class XmlLanguage
    {
        public string Code { get; set; }
        public string Language { get; set; }
    }

    public partial class XmlLanguageManager : IEnumerable<XmlLanguage>
    {
        /// <summary>
        /// The specific cultures the machine knows, by their English names.
        /// </summary>
        public IEnumerator<XmlLanguage> GetEnumerator()
        {
            return CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(culture => new XmlLanguage { Code = culture.Name.ToLowerInvariant(), Language = culture.EnglishName })
                .OrderBy(language => language.Language).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

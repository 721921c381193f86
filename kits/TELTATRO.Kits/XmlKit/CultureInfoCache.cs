/*
 * Caches CultureInfo objects by language name, so each name is resolved only once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace TELTATRO.XmlKit
{
    /// <summary>
    /// The cultures of language names ("pt-br"), made once per name.
    /// </summary>
    public class CultureInfoCache
    {
        private readonly Dictionary<string, CultureInfo> _cultures = new Dictionary<string, CultureInfo>(StringComparer.OrdinalIgnoreCase);

        public static CultureInfoCache Shared { get; } = new CultureInfoCache();

        public CultureInfo GetCultureInfo(string name)
        {
            // The lock lets threads share one instance; names match ignoring case, and a name that
            // GetCultureInfo rejects throws without being cached.
            lock (_cultures)
            {
                if (!_cultures.TryGetValue(name, out var culture))
                    _cultures[name] = culture = CultureInfo.GetCultureInfo(name);
                return culture;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using TELTATRO.CoreKit;

namespace TELTATRO.PublishingKit
{
    public abstract partial class LicensedFileTransporter
    {
        /// <summary>
        /// The language the output is in, in lower case ("en-us").
        /// </summary>
        public string TargetLocale => (string.IsNullOrEmpty(Publisher?.Language) ? "en-us" : Publisher.Language).ToLowerInvariant();

        /// <summary>
        /// The project's own language; the output's first language.
        /// </summary>
        public string ProjectLocale => TargetLocale;

        /// <summary>
        /// The output's languages: the project's, then those of its translations.
        /// </summary>
        public IEnumerable<string> TargetLocales
        {
            get
            {
                yield return TargetLocale;
                foreach (string language in Publisher.TargetLanguages.Select(l => l.ToLowerInvariant()).Distinct())
                {
                    if (language != TargetLocale)
                        yield return language;
                }
            }
        }

        public IEnumerable<string> NonProjectLocales => TargetLocales.Where(locale => locale != ProjectLocale);

        /// <summary>
        /// Whether the output holds several languages, each in a folder named after it.
        /// </summary>
        public bool Localized => NonProjectLocales.Any();

        /// <summary>
        /// The outcome of each file the transporter handles in PostProcessAndUploadFilesAsync: null
        /// when it went up, else why it did not.
        /// </summary>
        public Dictionary<IUrl, Exception> PostProcessingStatus { get; } = new Dictionary<IUrl, Exception>();

        /// <summary>
        /// Logs a warning of the publish with its error id.
        /// </summary>
        protected void LogWarning(string message, int errorId)
        {
            Publisher.ExecContext.LogWarning(new LogEntry
            {
                Target = Publisher.Target?.Name,
                Message = message,
                ErrorID = errorId,
                Subsystem = "Publisher"
            });
        }
    }
}

/*
 * Brings published ServiceNow knowledge articles in line with local topics: it deletes server
 * attachments a topic no longer has, and it creates and links keywords and tags on each topic's
 * article. Every step looks up the remote article through Mappings, which maps a topic URL to an
 * article id. Attachment cleanup also removes each deleted attachment from AttachmentMappings and
 * RelToRemote so that neither still refers to it. Progress is reported on ExecContext's second
 * progress counter.
 */
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.PublishingKit;
using TELTATRO.ServiceNowCommonKit;
using TELTATRO.XmlConditionsKit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TELTATRO.ServiceNowKit
{
    public partial class ServiceNowFileTransporter : SourceBasedTransporter
    {
        /// <summary>
        /// Bit values let actions combine, e.g. Delete | Update is 17; DoNothing is zero, meaning
        /// no flag is set.
        /// </summary>
        [Flags]
        private enum Actions
        {
            DoNothing = 0,
            Delete = 1 << 0,
            Create = 1 << 1,
            Checkout = 1 << 2,
            Recall = 1 << 3,
            Update = 1 << 4
        }

        /// <summary>
        /// For each mapped topic with a local attachment list, fetches the article's attachments
        /// and deletes every one whose file name has no case-insensitive match among the local
        /// files; progress advances once per topic.
        /// </summary>
        private async Task CleanAttachmentsAsync()
        {
            // Only topics present in both Mappings and TopicAttachments are kept, so both lookups
            // by topic below find an entry.
            List<IUrl> topicUrls = new List<IUrl>(
                Mappings.Keys.Where(item => IsTopic(item) && TopicAttachments.ContainsKey(item))
            );
            ExecContext.SetProgress2(0, topicUrls.Count());
            foreach (IUrl topic in topicUrls)
            {
                // AddRange runs only after the awaited fetch returns, so a failed attempt adds
                // nothing before RetryAsync tries again.
                List<AttachmentResponse> atts = new List<AttachmentResponse>();
                await RetryAsync(
                    async () =>
                    {
                        atts.AddRange(await Client.GetArticleAttachmentsAsync<KnowledgeBaseArticleResponse>(Mappings[topic]));
                    },
                    HandleError,
                    topic
                );

                foreach (AttachmentResponse att in atts)
                {
                    IEnumerable<Url> matches =
                        from x in TopicAttachments[topic]
                        where x.FileName.Equals(att.FileName, StringComparison.CurrentCultureIgnoreCase)
                        select x;
                    // An attachment whose name starts with the publisher's log file name is kept
                    // even when no local file matches it.
                    if (
                        !att.FileName.StartsWithIgnoreCase(Publisher.LogFileName)
                        && matches.Count() == 0
                    )
                    {
                        ExecContext.LogOutput(
                            String.Format(
                                S.Get(100, "Removing attachment '{0}' for topic {1}."),
                                att.FileName,
                                topic
                            )
                        );
                        await RetryAsync(() => Client.DeleteAttachmentAsync(att.SysId), HandleError, topic);

                        // Drops the deleted sys id from the topic's attachment mapping, if the
                        // topic has one.
                        if (
                            AttachmentMappings.ContainsKey(topic)
                            && AttachmentMappings[topic].Contains(att.SysId)
                        )
                        {
                            AttachmentMappings[topic].Remove(att.SysId);
                        }

                        // Finds every RelToRemote entry that points at this attachment's link; the
                        // matches are copied to a list so the removals below don't run while the
                        // query still enumerates RelToRemote.
                        List<KeyValuePair<IUrl, IUrl>> items = (
                            from x in RelToRemote
                            where x.Value.Equals(GetAttachmentLink(att.SysId))
                            select x
                        ).ToList();

                        foreach (KeyValuePair<IUrl, IUrl> item in items)
                        {
                            RelToRemote.Remove(item.Key);
                        }
                    }
                }
                ExecContext.IncProgress2();
            }
        }

        /// <summary>
        /// For each target-locale category already in ExistingCategories, advances progress once
        /// per non-project locale and checks whether the run was aborted.
        /// </summary>
        private async Task CleanCategoriesAsync()
        {
            List<int> allLangs = new List<int>(
                from item in LangToCategories[TargetLocale]
                select item.Count
            );
            // E.g. two categories with Count 3 and 4 and two non-project locales give a total of
            // 14.
            int total = allLangs.Sum() * NonProjectLocales.Count();
            ExecContext.SetProgress2(0, total);

            foreach (ICategoryNode cat in LangToCategories[TargetLocale])
            {
                if (ExistingCategories.ContainsKey(cat.KeyPath40))
                {
                    _ = ExistingCategories[cat.KeyPath40];
                    foreach (string lang in NonProjectLocales)
                    {
                        ExecContext.IncProgress2();
                        ExecContext.ThrowOnAborted();
                    }
                }
            }
        }

        /// <summary>
        /// Ensures each topic's keywords exist on the server and are linked to its article; the
        /// known keywords and links come only from the first value of each dictionary, with a
        /// server fetch as the keyword fallback and an empty list for links.
        /// </summary>
        private async Task HandleKeywordsAsync(
            Dictionary<IUrl, List<KnowledgeKeywordResponse>> keywords,
            Dictionary<IUrl, List<KnowledgeKeywordLinkResponse>> keywordLinks
        )
        {
            if (keywords == null || keywords.Count == 0)
            {
                ExecContext.LogOutput("No keywords are set for any topics.");
                return;
            }
            else
            {
                List<KnowledgeKeywordResponse> kws =
                    keywords.Values.FirstOrDefault()
                    ?? (await Client.GetKnowledgeKeywordsAsync());
                List<KnowledgeKeywordLinkResponse> links = keywordLinks.Values.FirstOrDefault() ?? new List<KnowledgeKeywordLinkResponse>();
                foreach (IUrl u in keywords.Keys)
                {
                    // Iterates a copy of the topic's keyword list.
                    foreach (KnowledgeKeywordResponse kw in keywords[u].ToList())
                    {
                        KnowledgeKeywordResponse keywordResponse;
                        string trimmed = kw.Keyword.Trim();

                        if (kws == null)
                        {
                            kws = new List<KnowledgeKeywordResponse>();
                        }
                        // Matches the trimmed text case-insensitively; on a miss the keyword is
                        // created on the server.
                        keywordResponse = kws.Where(item => item.Keyword.EqualsIgnoreCase(trimmed)).FirstOrDefault();

                        if (keywordResponse == null)
                        {
                            keywordResponse = await Client.InsertKnowledgeKeywordAsync(trimmed);
                        }

                        // The keyword is remembered so later topics reuse it instead of inserting
                        // it again.
                        kws.Add(keywordResponse);

                        // An article has one link record, whose Keywords field holds
                        // comma-separated keyword sys ids.
                        KnowledgeKeywordLinkResponse keywordLinkResponse = links.Where(item => item.Knowledge.Value == Mappings[u]).FirstOrDefault();
                        if (keywordLinkResponse == null)
                        {
                            keywordLinkResponse = await Client.InsertKnowledgeKeywordLinkAsync(keywordResponse.SysId, Mappings[u]);
                            links.Add(keywordLinkResponse);
                        }
                        else if (!keywordLinkResponse.Keywords.Contains(keywordResponse.SysId))
                        {
                            // Appends the sys id, e.g. "a1,b2" plus "c3" becomes "a1,b2,c3"; the
                            // old record is swapped for the server's reply so the next keyword
                            // appends to the current list.
                            KnowledgeKeywordLinkRequest kwr = new KnowledgeKeywordLinkRequest
                            {
                                SysId = keywordLinkResponse.SysId,
                                Keywords = $"{keywordLinkResponse.Keywords},{keywordResponse.SysId}"
                            };
                            KnowledgeKeywordLinkResponse updatedKeywordLinkResponse = await Client.UpdateKnowledgeKeywordLinkAsync(kwr);
                            links.Remove(keywordLinkResponse);
                            links.Add(updatedKeywordLinkResponse);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ensures each topic's tags exist and have a tag entry tying them to the article in the
        /// kb_knowledge table; known tags and entries come from the first value of each dictionary,
        /// or from empty lists.
        /// </summary>
        private async Task HandleTagsAsync(
            Dictionary<IUrl, List<TagResponse>> tags,
            Dictionary<IUrl, List<TagEntryResponse>> tagEntries
        )
        {
            if (tags == null || tags.Count == 0)
            {
                ExecContext.LogOutput("No tags are set for any topics.");
                return;
            }
            else
            {
                List<TagResponse> tgs = tags.Values.FirstOrDefault() ?? new List<TagResponse>();
                List<TagEntryResponse> tes = tagEntries.Values.FirstOrDefault() ?? new List<TagEntryResponse>();
                foreach (IUrl u in tags.Keys)
                {
                    foreach (TagResponse tag in tags[u].ToList())
                    {
                        TagResponse tagResponse;
                        string trimmed = tag.Name.Trim();

                        // A tag matches on a case-insensitive name, or, for names of 40 or more
                        // characters, when the name starts with the stored tag's name
                        // (case-sensitive), e.g. a 45-character name matches a stored tag holding
                        // its first 40 characters.
                        tagResponse = tgs.Where(item =>
                            item.Name.EqualsIgnoreCase(trimmed) || (
                                trimmed.Length >= 40 && trimmed.StartsWith(item.Name)
                            )
                        ).FirstOrDefault();

                        if (tagResponse == null)
                        {
                            tagResponse = await Client.InsertTagAsync(trimmed);
                        }

                        tgs.Add(tagResponse);

                        // An entry is reused only if it joins this article to this tag; otherwise
                        // one is inserted and remembered.
                        TagEntryResponse tagEntryResponse = tes.Where(item =>
                            item.TableKey == Mappings[u] && item.Label.Value == tagResponse.SysId
                        ).FirstOrDefault();

                        if (tagEntryResponse == null)
                        {
                            tagEntryResponse = await Client.InsertTagEntryAsync(tagResponse.SysId, "kb_knowledge", Mappings[u]);
                            tes.Add(tagEntryResponse);
                        }
                    }
                }
            }
        }
    }
}

/*
 * Carries out the versioning steps of publishing topics as ServiceNow knowledge articles through
 * Client. It reads the attachments of articles about to be updated, updates each article's fields,
 * text and attachments, reconciles keyword and tag associations, and writes and uploads a tracking
 * log. The steps share the partial class's collections: _publishActions decides which topics are
 * touched, _postPublishMapping and _prePublishRemoteData supply article sys ids, and
 * _localTopicsData holds local topic details. _managedKeywordIds and _managedTagIds record the
 * keywords and tags that publishing created. RetrieveAttachmentDetailsStepAsync fills
 * _prePublishAttachments, which SyncAttachmentsAsync reads, so it has to run before
 * UpdateArticlesStepAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.HtmlKit;
using TELTATRO.ServiceNowCommonKit;
using TELTATRO.PublishingKit;
using TELTATRO.XmlKit;

namespace TELTATRO.ServiceNowKit
{
    /// <summary>
    /// Publishes data to a ServiceNow instance using its REST API.
    /// </summary>
    /// <seealso cref="FileTransporter" />
    /// <seealso cref="IOutputTransporter" />
    public partial class ServiceNowFileTransporter : SourceBasedTransporter
    {
        /// <summary>
        /// Collects the existing remote attachments of topics that are updated but not newly
        /// created, so SyncAttachmentsAsync can compare them with local files. Created topics are
        /// left out because UpdateArticlesStepAsync uploads their attachments from scratch with
        /// CreateAttachmentsAsync. Every collected path needs an entry in _postPublishMapping, or
        /// the dictionary indexer throws. When no topic qualifies, the method returns without
        /// logging or calling the server.
        /// </summary>
        private async Task RetrieveAttachmentDetailsStepAsync(string stepDescription)
        {
            // Find out which topics will be updated
            var updateTopics = new List<string>();
            foreach (var kvp in _publishActions)
            {
                var path = kvp.Key;
                var action = kvp.Value;
                if (action.HasFlag(Actions.Update) && !action.HasFlag(Actions.Create))
                {
                    updateTopics.Add(path);
                }
            }

            if (updateTopics.Count == 0)
            {
                return;
            }

            ExecContext.LogOutput(stepDescription);

            var remoteArticleIds = new List<string>();
            foreach (var path in updateTopics)
            {
                var remoteTopic = _postPublishMapping[path];
                remoteArticleIds.Add(remoteTopic.SysId);
            }

            // One request fetches attachments for all gathered article sys ids. Attachments named
            // XmlLogFileName are dropped here, so the tracking log is not treated as a topic
            // attachment and is not removed by the sync.
            var remoteAttachments = (await RunRethrowAsync(Client.GetKnowledgeAttachmentsAsync(remoteArticleIds)))
                .Where(a => a.FileName != XmlLogFileName);

            foreach (var remoteAttachment in remoteAttachments)
            {
                // The table sys id, that is the owning article, is kept with each entry so
                // SyncAttachmentsAsync can select the attachments of a single article.
                _prePublishAttachments.Add((remoteAttachment.SysId, remoteAttachment.FileName, remoteAttachment.TableSysId));
            }
        }

        /// <summary>
        /// Uploads every attachment listed in the topic's local details, for topics flagged as
        /// created. A file rejected as an unsupported type comes back as null from
        /// UploadAttachmentAsync and is left out, so the returned list can be shorter than the
        /// local one. Each pair carries the file name reported by the server.
        /// </summary>
        private async Task<List<(string fileName, string sysId)>> CreateAttachmentsAsync(string path)
        {
            var indexFile = _localTopicsData[path];
            var fileNames = indexFile.Details.Attachments;
            var list = new List<(string fileName, string sysId)>();
            foreach (var fileName in fileNames)
            {
                var attachmentResult = await UploadAttachmentAsync(path, fileName);
                if (attachmentResult != null)
                {
                    list.Add((attachmentResult.FileName, attachmentResult.SysId));
                }
            }

            return list;
        }

        /// <summary>
        /// Uploads one attachment, identified by link, to the article mapped to path. An
        /// unsupported file type is logged as warning 10174 and yields null, so callers skip it. An
        /// HttpWebException is logged as error 10169 and rethrown as a plain Exception with only
        /// its message, which stops the step; other exceptions propagate unchanged.
        /// </summary>
        private async Task<AttachmentResponse> UploadAttachmentAsync(string path, string link)
        {
            var articleSysId = _postPublishMapping[path].SysId;
            ExecContext.LogOutput(string.Format(S.Get(101, "Adding attachment '{0}' for topic {1}."), link, path));
            // The local file is located under SourceFolder by way of the topic path and then the
            // link.
            IUrl attachmentPath = SourceFolder.AddFile(path).ToFolder().AddFile(link);
            try
            {
                return await Client.UploadKnowledgeAttachmentAsync(attachmentPath, link, articleSysId);
            }
            catch (ServiceNowInvalidFileTypeException exception)
            {
                ExecContext.LogWarning(new LogEntry
                {
                    Target = Publisher.Target.Name,
                    Message = $"{S.Get(102, "Article attachment type is unsupported")} : {exception.Message}",
                    ErrorID = 10174,
                    Subsystem = S.Get(54, "Publisher"),
                    File = link
                });
                return null;
            }
            catch (HttpWebException e)
            {
                LogError(e, link);
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Brings an updated article's attachments in line with the local list and returns the
        /// (fileName, sysId) pairs that exist afterwards. DiffInPlace is used as if it arranges
        /// both lists so their first matchCount entries correspond, with the entries after that
        /// counting as differences. Example: local [a.png, b.pdf] and remote [a.png, c.zip] give
        /// matchCount 1. The code keeps a.png with its existing sys id, deletes c.zip and uploads
        /// b.pdf.
        /// </summary>
        private async Task<List<(string fileName, string sysId)>> SyncAttachmentsAsync(string path)
        {
            var articleSysId = _postPublishMapping[path].SysId;

            // Copied so the diff works on its own list instead of the topic's details.
            var localAttachments = new List<string>(_localTopicsData[path].Details.Attachments);
            var remoteAttachments = new List<(string fileName, string sysId)>();
            // Only attachments whose owning record is this article are taken from what
            // RetrieveAttachmentDetailsStepAsync gathered.
            foreach (var remoteAttachment in _prePublishAttachments)
            {
                if (remoteAttachment.tableSysId == articleSysId)
                {
                    remoteAttachments.Add((remoteAttachment.fileName, remoteAttachment.sysId));
                }
            }

            var matchCount = DiffInPlace(localAttachments, remoteAttachments);

            // Start out with what remained the same
            var list = new List<(string fileName, string sysId)>();
            int i;
            for (i = 0; i < matchCount; i++)
            {
                list.Add((remoteAttachments[i]));
            }

            // Add new ones and remove old ones
            for (i = matchCount; i < remoteAttachments.Count; i++)
            {
                (string fileName, string sysId) info = remoteAttachments[i];
                var fileName = info.fileName;
                var sysId = info.sysId;
                ExecContext.LogOutput(string.Format(S.Get(100, "Removing attachment '{0}' for topic {1}."), fileName, path));
                // Stale attachments are deleted one request each, before any upload, and a failure
                // ends the step through RunRethrowAsync.
                await RunRethrowAsync(Client.DeleteAttachmentWithTokenRefreshAsync(sysId), path);
            }

            for (i = matchCount; i < localAttachments.Count; i++)
            {
                var attachmentResult = await UploadAttachmentAsync(path, localAttachments[i]);
                if (attachmentResult != null)
                {
                    // Unlike CreateAttachmentsAsync, the pair uses the local file name.
                    list.Add((localAttachments[i], attachmentResult.SysId));
                }
            }

            return list;
        }

        /// <summary>
        /// Updates every topic flagged for update, including newly created ones, whose attachments
        /// are uploaded rather than synchronised. Attachments are handled before the text is built
        /// because the patcher receives the resulting attachment list. Progress advances and abort
        /// is checked after each topic, so an abort leaves the earlier topics already updated.
        /// </summary>
        private async Task UpdateArticlesStepAsync(string stepDescription)
        {
            // Find out which topics will (or might) be updated
            var updateTopics = new List<string>();
            foreach (var kvp in _publishActions)
            {
                var path = kvp.Key;
                var action = kvp.Value;
                if (action.HasFlag(Actions.Update))
                {
                    updateTopics.Add(path);
                }
            }

            if (updateTopics.Count == 0)
            {
                return;
            }

            ExecContext.LogOutput(stepDescription);
            ExecContext.SetProgress2(0, updateTopics.Count);

            foreach (var path in updateTopics)
            {
                ExecContext.LogOutput(string.Format(S.Get(130, "Updating article for '{0}'."), path));

                List<(string fileName, string sysId)> attachmentInfo;
                if (_publishActions[path].HasFlag(Actions.Create))
                {
                    attachmentInfo = await CreateAttachmentsAsync(path);
                }
                else
                {
                    attachmentInfo = await SyncAttachmentsAsync(path);
                }

                var indexFile = _localTopicsData[path];
                var remoteInfo = _postPublishMapping[path];
                // Knowledge base, category and workflow state are sent for every topic. Title and
                // patched text are added only for new or changed content, so an unchanged topic
                // still gets its category and workflow state refreshed.
                var kbDetails = new KnowledgeBaseArticleRequest
                {
                    KnowledgeBase = DefaultKnowledgeBase,
                    KnowledgeBaseCategory = indexFile.SelectedCategoryId,
                    WorkflowStateLiteral = WorkflowStateLiteral
                };

                Task<SysIdPayload> recordUpdateTask;
                if (indexFile.NewFileOrChangedContent)
                {
                    kbDetails.ShortDescription = indexFile.Details.Title;
                    // The patcher is given the host, topic extensions, source folder,
                    // _postPublishMapping and the attachment pairs gathered above, and its Text
                    // becomes the article body.
                    var patcher = new UrlPatcher(Publisher.Host, TopicExtensions, SourceFolder, path, _postPublishMapping, attachmentInfo);
                    kbDetails.Text = patcher.Text;
                }

                recordUpdateTask = Client.UpdateKnowledgeRecordAsync<SysIdPayload>(remoteInfo.SysId, kbDetails);
                await RunRethrowAsync(recordUpdateTask, path);
                ExecContext.IncProgress2(1);
                ExecContext.ThrowOnAborted();
            }
        }

        /// <summary>
        /// Computes the list of keyword sys ids that each local topic should carry, for topics that
        /// have a remote article after or before publishing. Names come from DefaultKeywords plus,
        /// when enabled, the topic's keywords and concepts. Keywords missing on the server are
        /// created along the way.
        /// </summary>
        private async Task<Dictionary<string, List<string>>> GetExpectedKeywordAssociationsAsync()
        {
            // Load existing keywords into a dictionary
            var keywordSysIds = new Dictionary<string, string>();
            foreach (var obtained in await RunRethrowAsync(Client.GetAllKeywordsAsync<ProcessKeywordsPayload1>()))
            {
                // Keyed by lower-cased name, so server keywords that differ only in case collapse
                // to whichever is returned last.
                keywordSysIds[obtained.Keyword.ToLower()] = obtained.SysId;
            }

            var associations = new Dictionary<string, List<string>>();
            foreach (var kvp in _localTopicsData)
            {
                var path = kvp.Key;
                var file = kvp.Value;

                if (_postPublishMapping.ContainsKey(path) || _prePublishRemoteData.ContainsKey(path))
                {
                    // Compute the keywords that should be associated
                    var keywordNames = new List<string>();
                    if (DefaultKeywords != null) keywordNames.AddRange(DefaultKeywords);
                    if (KeywordsForKeywords && file.Keywords != null) keywordNames.AddRange(file.Keywords);
                    if (ConceptsForKeywords && file.Concepts != null) keywordNames.AddRange(file.Concepts);

                    // Find the associated IDs, creating the keywords as needed
                    var ids = new List<string>();
                    foreach (var keyword in keywordNames)
                    {
                        // Skip keywords with spaces--they are not allowed
                        if (keyword.Contains(" "))
                        {
                            continue;
                        }

                        // Respect sys_keyword.keyword maximum length
                        var truncated = keyword.Length > 40
                            ? keyword.Substring(0, 40)
                            : keyword;

                        // Example: a 45-character name keeps its first 40 characters, and 'Setup'
                        // and 'SETUP' both look up 'setup'. Two names that share their first 40
                        // characters therefore resolve to the same id.
                        var normalized = truncated.ToLower();
                        if (!keywordSysIds.TryGetValue(normalized, out var keywordSysId))
                        {
                            // A created keyword is recorded as managed, which makes it a candidate
                            // for PruneKeywordsStepAsync. It is also cached under its lower-cased
                            // name, so a later topic using the same name reuses it instead of
                            // inserting it again.
                            ExecContext.LogOutput($"Creating keyword '{truncated}'");
                            var result = await RunRethrowAsync(Client.InsertKeywordAsync<ProcessKeywordsPayload1>(truncated), path);
                            keywordSysId = result.SysId;

                            // Project-managed
                            _managedKeywordIds.Add(keywordSysId);
                            keywordSysIds[normalized] = keywordSysId;
                        }

                        ids.Add(keywordSysId);
                    }

                    // Duplicates can arise here, for example when a name appears both as a default
                    // and in the topic, or when two names truncate alike.
                    OrderAndRemoveDuplicatesInPlace(ids);
                    associations[path] = ids;
                }
            }

            return associations;
        }

        /// <summary>
        /// Reconciles each article's keyword association record with the expected keyword ids. The
        /// record holds a comma-separated list and is deleted when no keywords remain, inserted
        /// when none existed, and updated otherwise. Pruning of unused managed keywords runs last,
        /// and only when PruneKeywords is set.
        /// </summary>
        private async Task ProcessKeywordsStepAsync()
        {
            var expected = await GetExpectedKeywordAssociationsAsync();

            // Fetch all existing keyword associations
            var paths = new Dictionary<string, string>();
            var actual = new Dictionary<string, ProcessKeywordsPayload2>();
            var articleSysIds = new List<string>();
            // Each local topic with a remote article contributes its sys id, taken from the
            // post-publish mapping first. paths maps that sys id back to the topic path.
            foreach (var kvp in _localTopicsData)
            {
                var path = kvp.Key;
                string sysId = null;
                if (_postPublishMapping.TryGetValue(path, out var remote))
                {
                    sysId = remote.SysId;
                }
                else if (_prePublishRemoteData.TryGetValue(path, out var preRemote))
                {
                    sysId = preRemote.SysId;
                }

                if (sysId != null)
                {
                    articleSysIds.Add(sysId);
                    paths[sysId] = path;
                }
            }

            foreach (var obtained in await RunRethrowAsync(Client.GetKeywordAssociationsAsync<ProcessKeywordsPayload2>(articleSysIds)))
            {
                // Knowledge is the article sys id and must be one of those requested, or the paths
                // indexer throws. A later record for the same article overwrites an earlier one,
                // so one record per article is kept.
                actual[paths[obtained.Knowledge]] = obtained;
            }

            ExecContext.SetProgress2(0, paths.Count);
            foreach (var kvp in paths)
            {
                var assocSysId = kvp.Key;
                var path = kvp.Value;
                // A topic with no expected entry gets an empty list, which leads to deletion of
                // any existing record.
                if (!expected.TryGetValue(path, out var after))
                {
                    after = null;
                }

                if (after == null)
                {
                    after = new List<string>(0);
                }

                var before = new List<string>();
                if (actual.TryGetValue(path, out var process))
                {
                    // The stored list is split on commas and sorted so it can be compared position
                    // by position with the expected ids, which went through
                    // OrderAndRemoveDuplicatesInPlace. Example: stored 'k2,k1' becomes [k1,k2],
                    // matches expected [k1,k2], and the topic is skipped.
                    before.AddRange(process.Keywords.Split(','));
                }
                before.Sort();

                if (before.Count == after.Count)
                {
                    var i = 0;
                    for (; i < before.Count && before[i] == after[i]; i++) { }
                    if (i == before.Count)
                    {
                        ExecContext.IncProgress2(1);
                        continue; // Nothing to change for this topic
                    }
                }

                ExecContext.LogOutput(string.Format(S.Get(104, "Processing keywords in '{0}'."), path));

                // Reaching this point with an empty after means before was not empty, so process
                // was found and names the record to delete.
                if (after.Count == 0)
                {
                    // All keywords have been removed; just remove the association record
                    await RunRethrowAsync(Client.DeleteKeywordAssociationsAsync(process.SysId), path);
                }
                else
                {
                    // Update or create the record
                    var arg = string.Join(",", after);
                    if (before.Count == 0)
                    {
                        // The key of paths, the article sys id, identifies the article the new
                        // association record belongs to.
                        await RunRethrowAsync(Client.InsertKeywordAssociationsAsync<SysIdPayload>(assocSysId, arg), path);
                    }
                    else
                    {
                        var payload = new ProcessKeywordsPayload2
                            { Keywords = arg };
                        // The existing record's whole comma-separated list is replaced with the
                        // new one.
                        await RunRethrowAsync(Client.UpdateKeywordAssociationsAsync<ProcessKeywordsPayload2, SysIdPayload>(process.SysId, payload), path);
                    }
                }

                ExecContext.IncProgress2(1);
                ExecContext.ThrowOnAborted();
            }

            if (PruneKeywords)
            {
                await PruneKeywordsStepAsync(expected);
            }
        }

        /// <summary>
        /// Deletes managed keywords that no expected association references. Ids still in use are
        /// kept, and the others go to DeleteKeywordIfNotUsedAsync; any it reports as not deleted
        /// stay managed. The managed list is then replaced by the kept ids, so deleted keywords
        /// drop out of what UpdateLogFile writes.
        /// </summary>
        private async Task PruneKeywordsStepAsync(Dictionary<string, List<string>> activeAssociations)
        {
            ExecContext.LogOutput(S.Get(76, "Deleting stale keywords."));

            // Find all keywords currently in use
            var activeKeywordIds = new HashSet<string>();
            foreach (var entry in activeAssociations)
            {
                var ids = entry.Value;
                if (ids != null)
                {
                    activeKeywordIds.UnionWith(ids);
                }
            }

            var remainingKeywordIds = new List<string>();
            foreach (var sysId in _managedKeywordIds)
            {
                if (activeKeywordIds.Contains(sysId))
                {
                    remainingKeywordIds.Add(sysId);
                }
                else if (!await Client.DeleteKeywordIfNotUsedAsync(sysId))
                {
                    remainingKeywordIds.Add(sysId);
                }
            }

            _managedKeywordIds.Clear();
            _managedKeywordIds.AddRange(remainingKeywordIds);
        }

        /// <summary>
        /// Works like GetExpectedKeywordAssociationsAsync but for tags. Names come from DefaultTags
        /// and, when enabled, the topic's keywords and concepts. Tags are matched by lower-cased
        /// name, and missing ones are created and recorded in _managedTagIds. Unlike keywords,
        /// names containing spaces are not skipped.
        /// </summary>
        private async Task<Dictionary<string, List<string>>> GetExpectedTagAssociationsAsync()
        {
            // Load existing tags into a dictionary
            var tagSysIds = new Dictionary<string, string>();
            foreach (var obtained in await RunRethrowAsync(Client.GetAllTagsAsync<ProcessTagsPayload1>()))
            {
                tagSysIds[obtained.Name.ToLower()] = obtained.SysId;
            }

            var associations = new Dictionary<string, List<string>>();
            foreach (var kvp in _localTopicsData)
            {
                var path = kvp.Key;
                var file = kvp.Value;

                if (_postPublishMapping.ContainsKey(path) || _prePublishRemoteData.ContainsKey(path))
                {
                    // Compute the keywords that should be associated
                    var keywordNames = new List<string>();
                    if (DefaultTags != null) keywordNames.AddRange(DefaultTags);
                    if (KeywordsForTags && file.Keywords != null) keywordNames.AddRange(file.Keywords);
                    if (ConceptsForTags && file.Concepts != null) keywordNames.AddRange(file.Concepts);

                    // Find the associated IDs, creating the tags as needed
                    var ids = new List<string>();
                    foreach (var keyword in keywordNames)
                    {
                        // Respect sys_choice.label maximum length
                        var truncated = keyword.Length > 40
                            ? keyword.Substring(0, 40)
                            : keyword;

                        var normalized = truncated.ToLower();
                        if (!tagSysIds.TryGetValue(normalized, out var tagSysId))
                        {
                            ExecContext.LogOutput($"Creating tag '{truncated}'");
                            var result = await RunRethrowAsync(Client.InsertTagWithTokenRefreshAsync<ProcessTagsPayload1>(truncated), path);
                            tagSysId = result.SysId;

                            // Project-managed
                            _managedTagIds.Add(tagSysId);
                            tagSysIds[normalized] = tagSysId;
                        }

                        ids.Add(tagSysId);
                    }

                    OrderAndRemoveDuplicatesInPlace(ids);
                    associations[path] = ids;
                }
            }

            return associations;
        }

        /// <summary>
        /// Reconciles tag entries per article. Unlike keywords, each tag link is a separate entry
        /// with its own sys id, so the step inserts and deletes individual entries instead of
        /// rewriting one list. Pruning follows only when PruneTags is set.
        /// </summary>
        private async Task ProcessTagsStepAsync()
        {
            var expected = await GetExpectedTagAssociationsAsync();

            // Fetch all existing tag associations
            var paths = new Dictionary<string, string>();
            var actual = new Dictionary<string, List<(string Label, string SysId)>>();
            var articleSysIds = new List<string>();
            foreach (var kvp in _localTopicsData)
            {
                var path = kvp.Key;
                string sysId = null;
                if (_postPublishMapping.TryGetValue(path, out var remote))
                {
                    sysId = remote.SysId;
                }
                else if (_prePublishRemoteData.TryGetValue(path, out var preRemote))
                {
                    sysId = preRemote.SysId;
                }

                if (sysId != null)
                {
                    articleSysIds.Add(sysId);
                    paths[sysId] = path;
                }
            }

            foreach (var obtained in await RunRethrowAsync(Client.GetTagEntriesWithTokenRefreshAsync<ProcessTagsPayload2>(articleSysIds)))
            {
                // TableKey is the article sys id, and all entries for one article are gathered
                // into a single list under its path.
                var lookupKey = obtained.TableKey;
                var path = paths[lookupKey];
                if (!actual.TryGetValue(path, out var tags))
                {
                    actual[path] = tags = new List<(string Label, string SysId)>();
                }

                tags.Add((obtained.Label, obtained.SysId));
            }

            ExecContext.SetProgress2(0, paths.Count);
            foreach (var kvp in paths)
            {
                var articleSysId = kvp.Key;
                var path = kvp.Value;

                if (!expected.TryGetValue(path, out var after))
                {
                    after = null;
                }

                if (after == null)
                {
                    after = new List<string>(0);
                }

                if (!actual.TryGetValue(path, out var before))
                {
                    before = new List<(string Label, string SysId)>();
                }

                // DiffInPlace is used as for attachments: the first matchCount entries of after
                // and before count as matching, and the rest as differences. When matchCount
                // reaches both lengths nothing differs, and two empty lists give 0 >= 0 and are
                // skipped too. Example: after holds two ids and before two entries with one match,
                // so the unmatched id is inserted and the unmatched entry is deleted by its SysId.
                var matchCount = DiffInPlace(after, before);
                if (matchCount >= after.Count && matchCount >= before.Count)
                {
                    ExecContext.IncProgress2(1);
                    continue; // Nothing to change for this topic
                }

                ExecContext.LogOutput(string.Format(S.Get(105, "Processing tags in '{0}'."), path));

                int i;
                // Inserts run before deletes, and each new entry links the article sys id to tag
                // sys id after[i].
                for (i = matchCount; i < after.Count; i++)
                {
                    Task<SysIdPayload> createTask = Client.InsertTagEntryWithTokenRefreshAsync<SysIdPayload>(articleSysId, after[i]);
                    await RunRethrowAsync(createTask, path);
                }

                for (i = matchCount; i < before.Count; i++)
                {
                    Task<ServiceNowClient.Unit> deleteTask = Client.DeleteTagEntryWithTokenRefreshAsync(before[i].SysId);
                    await RunRethrowAsync(deleteTask, path);
                }

                ExecContext.IncProgress2(1);
                ExecContext.ThrowOnAborted();
            }

            if (PruneTags)
            {
                await PruneTagsStepAsync(expected);
            }
        }

        /// <summary>
        /// Deletes managed tags that no expected association references. Tags still in use are
        /// kept, and DeleteTagIfNotUsedAsync decides for the rest; those it does not delete remain
        /// in _managedTagIds for later runs and the log.
        /// </summary>
        private async Task PruneTagsStepAsync(Dictionary<string, List<string>> activeAssociations)
        {
            ExecContext.LogOutput(S.Get(79, "Deleting stale tags."));

            // Find all tags currently in use
            var activeTagIds = new HashSet<string>();
            foreach (var entry in activeAssociations)
            {
                var ids = entry.Value;
                if (ids != null)
                {
                    activeTagIds.UnionWith(ids);
                }
            }

            var remainingTagIds = new List<string>();
            foreach (var sysId in _managedTagIds)
            {
                if (activeTagIds.Contains(sysId))
                {
                    remainingTagIds.Add(sysId);
                }
                else if (!await Client.DeleteTagIfNotUsedAsync(sysId))
                {
                    remainingTagIds.Add(sysId);
                }
            }

            _managedTagIds.Clear();
            _managedTagIds.AddRange(remainingTagIds);
        }

        /// <inheritdoc/>
        public override bool ForceLogReupload() => true;

        /// <inheritdoc />
        public override void UpdateLogFile(XmlDocument doc)
        {
            // The document is changed only when versioning is in use.
            if (!UseVersioning())
            {
                return;
            }

            // Everything under the root element is removed first, so the document holds only this
            // run's state. An optional 'p' element lists managed keyword ids and, under 't',
            // managed tag ids, each comma-joined. Each topic in _postPublishMapping then gets an
            // 'f' element with its path, its article id and, when local data exists, its checksum.
            doc.DocumentElement.RemoveChildren();

            // Note managed keywords and tags
            if (_managedKeywordIds.Count > 0 || _managedTagIds.Count > 0)
            {
                var parametersElement = doc.DocumentElement.AddChild("p");
                if (_managedKeywordIds.Count > 0)
                {
                    parametersElement.SetAttribute(LogProjectManagedKeywordsAttribute, string.Join(",", _managedKeywordIds));
                }

                if (_managedTagIds.Count > 0)
                {
                    parametersElement.SetAttribute("t", string.Join(",", _managedTagIds));
                }
            }

            // Note which topics have been published successfully
            foreach (var kvp in _postPublishMapping)
            {
                var path = kvp.Key;
                var info = kvp.Value;

                var topicElement = doc.DocumentElement.AddChild("f");
                topicElement.SetAttribute("p", path);
                topicElement.SetAttribute(LogTopicArticleIdAttribute, info.ArticleId);
                if (_localTopicsData.TryGetValue(path, out var localInfo))
                {
                    topicElement.SetAttribute("c", localInfo.Checksum);
                }
            }
        }

        /// <summary>
        /// Replaces the tracking log on the server. Existing attachments named XmlLogFileName are
        /// deleted first. The knowledge record whose description equals XmlLogFileName is then
        /// reused, taking the first if several match, or a placeholder is inserted. Finally
        /// Publisher.ZipFile is attached to that record under XmlLogFileName.
        /// </summary>
        private async Task UploadLogFileWithVersioningAsync()
        {
            await RunRethrowAsync(Client.DeleteKnowledgeAttachmentsAsync(XmlLogFileName));

            // Check for existing versioning record
            Task<List<UploadLogFilePayload>> knowledgeRecordByDescriptionAsync = Client.GetKnowledgeRecordByDescriptionAsync<UploadLogFilePayload>(XmlLogFileName);
            List<UploadLogFilePayload> obtained = await RunRethrowAsync(knowledgeRecordByDescriptionAsync);
            string sysId;
            if (obtained != null && obtained.Count > 0)
            {
                sysId = obtained[0].SysId;
                // An existing record in another knowledge base is moved to DefaultKnowledgeBase.
                if (obtained[0].KnowledgeBase != DefaultKnowledgeBase) {
                    await RunRethrowAsync(Client.UpdateKnowledgeRecordAsync<SysIdPayload>(sysId, new KnowledgeBaseArticleRequest
                    {
                        KnowledgeBase = DefaultKnowledgeBase
                    }));
                }
            }
            else
            {
                KnowledgeBaseArticleRequest details = new KnowledgeBaseArticleRequest
                {
                    ShortDescription = XmlLogFileName,
                    KnowledgeBase = DefaultKnowledgeBase,
                    Text = "This knowledge article is used by TorbeTra Flare to keep track of published topics. Do not modify it.",
                    ValidToLiteral = Client.ValidToDate,
                };
                // The placeholder's valid-to date comes from Client.ValidToDate.
                SysIdPayload record = await RunRethrowAsync(Client.InsertPlaceholderAsync<SysIdPayload>(details));
                sysId = record.SysId;
            }

            // Attach and upload versioning record
            Task<AttachmentResponse> task = Client.UploadKnowledgeAttachmentAsync(Publisher.ZipFile, XmlLogFileName, sysId);
            await RunRethrowAsync(task);
        }

        /// <summary>
        /// Logs an error entry tagged with the publish target and the Publisher subsystem.
        /// </summary>
        private void LogError(string message, int errorId, string fileName)
        {
            ExecContext.LogException(new LogEntry
            {
                Target = Publisher.Target.Name,
                Message = message,
                ErrorID = errorId,
                Subsystem = S.Get(54, "Publisher"),
                File = fileName
            });
        }

        /// <summary>
        /// HTTP failures use error id 10169, the same id RunRethrowAsync logs.
        /// </summary>
        private void LogError(HttpWebException e, string file)
        {
            LogError(e.Message, 10169, file);
        }

        private void LogWarning(string message, int errorId, string fileName)
        {
            ExecContext.LogWarning(new LogEntry
            {
                Target = Publisher.Target.Name,
                Message = message,
                ErrorID = errorId,
                Subsystem = S.Get(54, "Publisher"),
                File = fileName
            });
        }

        /// <summary>
        /// Awaits a task the caller has already started. An HttpWebException is logged as error
        /// 10169, naming fileName when one is given, and is followed by a plain Exception that
        /// carries only the message. Other exceptions pass through unchanged, and a step that wraps
        /// a call here stops at its first HTTP failure.
        /// </summary>
        private async Task<T> RunRethrowAsync<T>(Task<T> task, string fileName = null)
        {
            try
            {
                return await task;
            }
            catch (HttpWebException e)
            {
                LogError(e.Message, 10169, fileName);
                throw new Exception(e.Message);
            }
        }
    }
}

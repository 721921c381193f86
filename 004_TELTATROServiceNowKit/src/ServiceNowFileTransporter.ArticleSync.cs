/*
 * Pushes the results of a publish run to a ServiceNow knowledge base. It deletes articles, uploads
 * attachments, links keywords and tags to articles, and removes keywords and tags that no longer
 * serve any exported topic. Each step reads shared maps: Mappings (relative topic URL to article
 * sys_id), TopicAttachments, Keywords, Tags and RelToRemote. Each step wraps its remote calls in
 * RetryAsync, which refreshes the token or repeats HTTP failures before passing the error to a
 * handler such as HandleError, which logs and rethrows. Register records the files each topic
 * links to, and PatchUrl and PatchTopics rewrite only the links that RelToRemote already holds,
 * which CreateArticleAttachmentsAsync fills for uploaded attachments.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

using TELTATRO.CoreKit;

using TELTATRO.ServiceNowCommonKit;

using TELTATRO.PublishingKit;

using Url = TELTATRO.CoreKit.Url;

#endregion

namespace TELTATRO.ServiceNowKit
{
	public partial class ServiceNowFileTransporter : SourceBasedTransporter
	{
		/// <summary>
		/// Deletes articles in ServiceNow.
		/// </summary>
		public async Task DeleteArticlesAsync()
		{
			// The progress total counts every entry in ToDelete, topics or not, so each loop pass
			// advances it by one.
			this.ExecContext.SetProgress2(0, this.ToDelete.Count);

			foreach (Url item in this.ToDelete)
			{
				Url relative = ToRelative(item) as Url;

				// Only topics have an article to delete; other URLs just advance progress.
				if (IsTopic(item))
				{
					this.ExecContext.LogOutput(string.Format(S.Get(131, "Deleting article {0}"), relative));

					string id = Mappings[relative];

					// The absolute item is passed as the file, so a logged error names the source
					// path.
					await RetryAsync(
						async () => await Client.DeleteKnowledgeArticleAsync(id),
						HandleError, item);
				}

				this.ExecContext.IncProgress2(1);
			}
		}

		public async Task CreateArticleAttachmentsAsync()
		{
			// Only topics that both have an article sys_id and have attachments recorded by
			// Register are visited.
			List<IUrl> topicsWithAttachments = Mappings.Keys.Where(item => IsTopic(item) && TopicAttachments.ContainsKey(item)).ToList();

			this.ExecContext.SetProgress2(0, topicsWithAttachments.Count());

			foreach (IUrl topic in topicsWithAttachments)
			{
				// The outer retry reads the article's current attachments once; its handler logs
				// without a file.
				await RetryAsync(
					async () =>
					{
						// Get all the attachments for this topic
						List<AttachmentResponse> attachments = await Client.GetArticleAttachmentsAsync<KnowledgeBaseArticleResponse>(Mappings[topic]);

						foreach (Url attachment in TopicAttachments[topic])
						{
							// An attachment is uploaded only when no existing one has the same
							// file name and extension, ignoring case. For example, local
							// "img/Logo.png" is skipped when "LOGO.PNG" is already attached.
							// Skipped files get no RelToRemote entry here.
							if (attachments.Where(existing => existing.FileName.EqualsIgnoreCase(attachment.GetFileNameAndExtension())).Count() == 0)
							{
								ExecContext.LogOutput(string.Format(S.Get(101, "Adding attachment '{0}' for topic {1}."), attachment, topic));

								IUrl absolute = ToAbsolute(attachment);

								// An unsupported file type becomes a warning and the loop goes on.
								// Any other error goes to HandleError, whose rethrown exception
								// ends the inner retry and reaches the outer one.
								await RetryAsync(
									async () =>
									{
										AttachmentResponse newAttachment = await Client.CreateAttachmentAsync<KnowledgeBaseArticleRequest>(Mappings[topic], absolute);

										if (!AttachmentMappings.ContainsKey(topic))
										{
											AttachmentMappings[topic] = new List<string>();
										}

										AttachmentMappings[topic].Add(newAttachment.SysId);

										// The remote link is keyed by the relative attachment URL,
										// which is the form PatchUrl looks up.
										RelToRemote[attachment] = new Url(GetAttachmentLink(newAttachment.SysId), UrlParseOptions.Default, UriKind.RelativeOrAbsolute);
									},
									(exception, ctx, file) =>
									{
										if (exception is ServiceNowInvalidFileTypeException)
										{
											ExecContext.LogWarning(new LogEntry
												{
													Target = Publisher.Target.Name,
													Message = $"{S.Get(102, "Article attachment type is unsupported")} : {exception.Message}",
													ErrorID = 10174,
													Subsystem = S.Get(103, "Publisher"),
													File = file.ToFileSystemPath()
												});
										}
										else
										{
											HandleError(exception, ctx, file);
										}
									}, absolute);
							}
						}

						this.ExecContext.IncProgress2(1);
					},
					(exception, ctx, file) => HandleError(exception, ExecContext), null);
			}
		}

		public async Task CreateKeywordsAsync()
		{
			// With no keywords recorded, the remote lists are never fetched.
			if (Keywords.Keys.Count == 0)
			{
				return;
			}

			await RetryAsync(
				async () =>
				{
					// The keyword and link lists are fetched once and then kept as local caches.
					// They are updated as records are created, so later topics see them.
					List<KnowledgeKeywordResponse> kws = await Client.GetKnowledgeKeywordsAsync();

					List<KnowledgeKeywordLinkResponse> links = await Client.GetKnowledgeKeywordLinksAsync();

					this.ExecContext.SetProgress2(0, this.Keywords.Keys.Count);

					foreach (IUrl u in Keywords.Keys)
					{
						ExecContext.LogOutput(string.Format(S.Get(104, "Processing keywords in '{0}'."), u));

						if (Mappings.ContainsKey(u))
						{
							string id = Mappings[u];

							foreach (string k in Keywords[u])
							{
								// Keywords that contain a space are never sent to ServiceNow.
								if (!k.Contains(" "))
								{
									await RetryAsync(
										async () =>
										{
											// Get the keyword
											KnowledgeKeywordResponse existingKeyword = kws.Where(item =>
																								item.Keyword.EqualsIgnoreCase(k))
																							.FirstOrDefault();
											KnowledgeKeywordRequest keyword = new KnowledgeKeywordRequest
											{
												Keyword = k
											};

											if (existingKeyword == null)
											{
												// Create the keyword resource and get the Sys ID
												KnowledgeKeywordResponse newKeyword = await Client.InsertKnowledgeKeywordAsync(keyword);
												// Caching the new record makes a later topic with
												// the same keyword reuse its sys_id instead of
												// inserting a duplicate.
												kws.Add(newKeyword);

												keyword.SysId = newKeyword.SysId;
											}
											else
											{
												keyword.SysId = existingKeyword.SysId;
											}

											// Takes the first keyword link for this article; an
											// article without one gets a new link record.
											KnowledgeKeywordLinkResponse link = links.Where(item => item.Knowledge.Value == id).FirstOrDefault();
											if (link == null)
											{
												links.Add(await Client.InsertKnowledgeKeywordLinkAsync(keyword.SysId, id));
												// A newly inserted link already holds just this
												// keyword, so no update follows.
												return;
											}
											// The new sys_id is appended to the comma list. For
											// example, "a1,b2" plus "c3" gives "a1,b2,c3".
											KnowledgeKeywordLinkRequest kwLink = new KnowledgeKeywordLinkRequest()
											{
												Keywords = link.Keywords + "," + keyword.SysId

											};
											kwLink.Knowledge = id;
											kwLink.SysId = link.SysId;

											// The update is skipped when the link's comma list
											// already holds this keyword's sys_id; the cached
											// record is swapped for the updated one.
											if (!link.Keywords.Contains(keyword.SysId))
											{
												links.Remove(link);
												links.Add(await Client.UpdateKnowledgeKeywordLinkAsync(kwLink));
											}
										}, HandleError, u);

									ExecContext.IncProgress2(1);
								}
							}
						}
					}
				}, HandleError);
		}

		public async Task PruneKeywordsAsync()
		{
			await RetryAsync(
				async () =>
				{
					// The lists are fetched fresh, so records created by CreateKeywordsAsync are
					// included.
					List<KnowledgeKeywordResponse> kws = await Client.GetKnowledgeKeywordsAsync();
					List<KnowledgeKeywordLinkResponse> links = await Client.GetKnowledgeKeywordLinksAsync();

					// The used set holds the default keywords and every topic's keywords,
					// including those with spaces, which never match a remote keyword anyway.
					List<string> allUsedKeywords = new List<string>();

					// Default keywords count as used and are never pruned. The comparison ignores
					// case, as the keywords were matched when they were created.
					allUsedKeywords.AddRange(DefaultKeywords);
					foreach (List<string> currentItem in Keywords.Values)
					{
						allUsedKeywords.AddRange(currentItem);
					}

					ExecContext.SetProgress(0, kws.Count);

					foreach (KnowledgeKeywordResponse existingKeyword in kws)
					{
						if (!allUsedKeywords.Contains(existingKeyword.Keyword, StringComparer.OrdinalIgnoreCase))
						{
							// The sys_id is matched as a substring of each link's comma list.
							IEnumerable<KnowledgeKeywordLinkResponse> keywordLinks = links.Where(e => e.Keywords.Contains(existingKeyword.SysId));

							IEnumerable<KnowledgeKeywordLinkResponse> keywordLinksAssociatedWithExportedTopics = keywordLinks.Where(f => Mappings.ContainsValue( f.Knowledge.Value ));

							// A keyword is removed only when it has at least one link and every
							// link belongs to an article in Mappings. With three links of which
							// two are mapped, the keyword stays, as it does with no links at all.
							if ((keywordLinks.Count() > 0) && (keywordLinks.Count() == keywordLinksAssociatedWithExportedTopics.Count()))
							{
								this.ExecContext.LogOutput(string.Format(S.Get(132, "Deleting unused keyword '{0}' and associated entries."), existingKeyword.Keyword));

								foreach (KnowledgeKeywordLinkResponse item in keywordLinks)
								{
									await RetryAsync(
										async () =>
									{
										KnowledgeKeywordLinkRequest r = new KnowledgeKeywordLinkRequest()
										{
											SysId = item.SysId,
											Keywords = item.Keywords
										};

										// Worked cases with X as the sys_id: "a1,X,b2" becomes
										// "a1,b2"; "X,b2" becomes "b2"; "a1,X" becomes "a1"; "X"
										// falls through to the fallback and becomes "", so the
										// link is deleted.
										string toReplaceMid = ("," + existingKeyword.SysId + ",");
										string toReplaceInit = (existingKeyword.SysId + ",");
										string toReplaceTerm = ("," + existingKeyword.SysId);
										string fallback = (existingKeyword.SysId ?? "");

										// 1. Try to remove it from a middle of list.
										if (r.Keywords.Contains(toReplaceMid))
										{
											r.Keywords = r.Keywords.Replace(toReplaceMid, ",");
										}
										// 2. Alternatively, try to remove it from the initial position.
										else if (r.Keywords.Contains(toReplaceInit))
										{
											r.Keywords = r.Keywords.Replace(toReplaceInit, string.Empty);
										}
										// 3. Alternatively, try to remove it from the terminal position.
										else if (r.Keywords.Contains(toReplaceTerm))
										{
											r.Keywords = r.Keywords.Replace(toReplaceTerm, string.Empty);
										}
										// 4. If all attempts failed, just replace a keyword itself with an empty string.
										else
										{
											r.Keywords = r.Keywords.Replace(fallback, string.Empty);
										}

										if (string.IsNullOrEmpty(r.Keywords))
										{
											// This is also a safety check. If with replacings we've got an empty Keywords field,
											// then we just need to delete a keyword link entirely.
											await Client.DeleteKeywordLinkAsync(r.SysId);
										}
										else
										{
											await Client.UpdateKnowledgeKeywordLinkAsync(r);
										}
									}, HandleError);
								}

								// The keyword is deleted after its links. A failed link update
								// throws through HandleError to the outer retry, so this step is
								// not reached.
								await RetryAsync(
									async () =>
									{
										await this.Client.DeleteKeywordAsync(existingKeyword.SysId);
									}, HandleError);
							}
						}

						this.ExecContext.IncProgress2(1);
					}
				}, HandleError);
		}

		public async Task CreateTagsAsync()
		{
			if (Tags.Keys.Count == 0)
			{
				return;
			}

			await RetryAsync(
				async () =>
				{
					List<TagResponse> tags = await Client.GetTagsAsync();

					List<TagEntryResponse> tes = await Client.GetTagEntriesAsync();

					this.ExecContext.SetProgress2(0, this.Tags.Keys.Count);

					foreach (IUrl u in Tags.Keys)
					{
						this.ExecContext.LogOutput(string.Format(S.Get(105, "Processing tags in '{0}'."), u));

						if (Mappings.ContainsKey(u))
						{
							string id = Mappings[u];

							foreach (string t in Tags[u])
							{
								// Tags are trimmed before matching and creation. Unlike keywords,
								// the match against existing tags is exact and case-sensitive.
								string trimmed = t.Trim();

								// The lookup runs before the retry, so a retried body reuses the
								// same match.
								TagResponse et = tags.Where(item => item.Name == trimmed).FirstOrDefault();

								await RetryAsync(
									async () =>
									{
										TagRequest tagRequest = new TagRequest()
										{
											Name = trimmed
										};

										if (et == null)
										{
											// Create the tag resource and get the Sys ID
											TagResponse tag = await Client.InsertTagAsync(tagRequest);
											tags.Add(tag);

											tagRequest.SysId = tag.SysId;
										}
										else
										{
											tagRequest.SysId = et.SysId;
										}

										// An entry counts as existing only for this tag on this
										// same article, which avoids duplicate tag entries.
										TagEntryResponse link = tes.Where(item => item.Label.Value == tagRequest.SysId && item.TableKey == id).FirstOrDefault();

										if (link == null)
										{
											// Write tag entry data.
											TagEntryRequest r = new TagEntryRequest()
											{
												Label = tagRequest.SysId,
												TableKey = id
											};

											await Client.InsertTagEntryAsync(r);
										}
									}, HandleError, u);

								ExecContext.IncProgress2(1);
							}
						}
					}
				}, HandleError);
		}

		public async Task PruneTagsAsync()
		{
			await RetryAsync(
				async () =>
				{
					List<TagResponse> tags = await Client.GetTagsAsync();
					List<TagEntryResponse> tes = await Client.GetTagEntriesAsync();

					List<string> allUsedTags = new List<string>();

					allUsedTags.AddRange(DefaultTags);
					foreach (List<string> currentItem in Tags.Values)
					{
						// Names are trimmed the same way as in CreateTagsAsync, so a created tag
						// matches its source name.
						allUsedTags.AddRange(currentItem.Select(t => t.Trim()));
					}

					ExecContext.SetProgress(0, tags.Count);

					foreach (TagResponse existingTag in tags)
					{
						if (!allUsedTags.Contains(existingTag.Name))
						{
							IEnumerable<TagEntryResponse> associations = tes.Where(item => item.Label.Value == existingTag.SysId);

							IEnumerable<TagEntryResponse> associationsWithMappedTopics = associations.Where(item => Mappings.ContainsValue(item.TableKey));

							// The same rule as for keywords: at least one entry, and every entry
							// on a mapped article.
							if ((associations.Count() > 0) && (associations.Count() == associationsWithMappedTopics.Count()))
							{
								this.ExecContext.LogOutput(string.Format(S.Get(133, "Deleting unused tag '{0}' and associated entries."), existingTag.Name));

								// All of the tag's entries are deleted before the tag itself.
								await RetryAsync(
									async () =>
									{
										// Unassociate all related topics from this tag. It is safe to delete it now.
										foreach (TagEntryResponse item in associations)
										{
											await Client.DeleteTagEntryAsync(item.SysId);
										}
									}, HandleError);

								await RetryAsync(
									async () =>
									{
										await this.Client.DeleteTagAsync(existingTag.SysId);
									}, HandleError);
							}
						}

						this.ExecContext.IncProgress2(1);
					}
				}, HandleError);
		}

		public Task SkipAsync() => Task.CompletedTask;

		private bool UseVersioning()
		{
			// True only when a client exists, the server offers versioning and the option is
			// selected.
			return this.Client != null && this.Client.VersioningAvailable && this.VersioningSelected;
		}

		public async Task RetryAsync(Func<Task> a, Action<Exception, ExecContext, IUrl> handle, IUrl file = null)
		{
			await RetryAsync(a, handle, ExecContext, file);
		}

		/// <summary>
		/// The action runs until it succeeds or a handler is called. The first possibly expired
		/// token triggers one refresh and a retry. An HttpRequestException retries without delay
		/// until five such failures, and the fifth goes to the handler. Any other exception goes
		/// straight to the handler. If the handler returns instead of throwing, RetryAsync ends
		/// normally.
		/// </summary>
		public async Task RetryAsync(Func<Task> a, Action<Exception, ExecContext, IUrl> handle, ExecContext ctx, IUrl file = null)
		{
			bool refreshed = false;

			int refreshTo = 5;

			while (true)
			{
				try
				{
					await a();

					return;
				}
				catch (Exception e)
				{
					if (ServiceNowClient.IsPossiblyExpiredToken(e) && !refreshed)
					{
						this.Client.Token = await Client.RefreshAsync();

						refreshed = true;
					}
					else if (e is HttpRequestException)
					{
						refreshTo -= 1;

						// While tries remain, this resets the flag to false, so a later expiry can
						// refresh the token again.
						refreshed = refreshTo <= 0;

						if (refreshTo <= 0)
						{
							handle(e, ctx, file);

							break;
						}
					}
					else
					{
						handle(e, ctx, file);

						break;
					}
				}
			}
		}

		/// <summary>
		/// Runs the action once, with no retry, and awaits an asynchronous handler on failure.
		/// </summary>
		public static async Task ExecuteAsync(Func<Task> a, Func<Exception, ExecContext, IUrl, Task> handle, ExecContext ctx, IUrl file = null)
		{
			try
			{
				await a();
			}
			catch (Exception e)
			{
				await handle(e, ctx, file);
			}
		}

		private static bool IsNotFound(Exception e)
		{
			// True only for an HttpWebException whose response carries status 404.
			return (e as HttpWebException)?.ResponseMessage?.StatusCode is HttpStatusCode c && c == HttpStatusCode.NotFound;
		}

		/// <summary>
		/// A handler that discards the error, so RetryAsync just stops.
		/// </summary>
		private void IgnoreError(Exception e, ExecContext ctx, IUrl file = null)
		{
		}

		/// <summary>
		/// Logs without throwing, so the caller carries on after a failed call.
		/// </summary>
		private void HandleWarning(Exception e, ExecContext ctx, IUrl file = null)
		{
			ctx.LogWarning(new LogEntry
			{
				Target = Publisher.Target.Name,
				Message = e.Message,
				ErrorID = 10170,
				Subsystem = S.Get(106, "Publisher"),
				File = file != null ? file.ToString() : null
			});
		}

		/// <summary>
		/// Logs the error and then throws. The new exception carries only the message, not the
		/// original type or stack trace.
		/// </summary>
		private void HandleError(Exception e, ExecContext ctx, IUrl file = null)
		{
			ctx.LogException(new LogEntry
			{
				Target = Publisher.Target.Name,
				Message = e.Message,
				ErrorID = 10169,
				Subsystem = S.Get(107, "Publisher"),
				File = file != null ? file.ToString() : null
			});

			throw new Exception(e.Message);
		}

		/// <summary>
		/// Always returns true. It records a link of the current topic as an attachment unless the
		/// link is a topic, has a listed extension (JavaScript and stylesheets included), is an
		/// anchor, is absolute or is empty.
		/// </summary>
		public bool Register(string relToCurrent)
		{
			Url u = new Url(relToCurrent, UrlParseOptions.Default, UriKind.RelativeOrAbsolute);

			string extensions = FileExtensions.Union(new string[] { FileExtensions.JavaScript, FileExtensions.StyleSheet });

			if (IsTopic(u) || u.HasExtensionIn(extensions) || u.IsAnchorName || !u.IsRelative || u.IsEmpty)
			{
				return true;
			}

			IUrl t = CurrentTopic;

			// The link is resolved against the current topic's folder and then made relative, so
			// the key matches those in TopicAttachments and RelToRemote.
			IUrl a = ToAbsolute(u, ToAbsolute(this.CurrentTopic.ToBaseUrl()));

			IUrl r = ToRelative(a);

			if (!TopicAttachments.ContainsKey(t))
			{
				TopicAttachments[t] = new UrlList();
			}

			// AddUnique keeps a file that is linked several times from one topic to a single
			// entry.
			TopicAttachments[t].AddUnique(r.ToUrl());

			return true;
		}

		/// <summary>
		/// Resolves the link against the current topic and looks it up by its plain normalized
		/// path. On a hit it returns the remote link with the original fragment appended as
		/// returned; otherwise it returns the input unchanged.
		/// </summary>
		public string PatchUrl(string relToCurrent)
		{
			IUrl absolute = ToAbsolute(new Url(relToCurrent, UrlParseOptions.Default, UriKind.RelativeOrAbsolute), ToAbsolute(this.CurrentTopic).ToBaseUrl());

			IUrl relative = ToRelative(absolute);

			IUrl naked = relative.ToNormalizedPlainPath();

			if (RelToRemote.ContainsKey(naked))
			{
				string rv = RelToRemote[naked].ToString();

				if (!string.IsNullOrEmpty(relative.Fragment))
				{
					rv += relative.Fragment;
				}

				return rv;
			}

			return relToCurrent;
		}

		public string PatchTopics(string topicsList)
		{
			// Entries are separated by "||", and each entry has the form "label|file#fragment".
			string[] topics = topicsList.Split(new string[] { "||" });

			string[] patched = new string[topics.Length];

			int i = 0;

			foreach (string topic in topics)
			{
				// cleanName is the text after the last "|" up to the first "#". For
				// "Intro|intro.htm#s1" it is "intro.htm".
				string cleanName = topic.Split(new string[] { "|" }).LastOrDefault()?.Split(new string[] { "#" })?.FirstOrDefault();

				// When the entry has no "#", fragment equals the whole entry; it is appended only
				// to an entry that has one.
				string fragment = topic.Split(new string[] { "#" }).LastOrDefault();

				// The match uses file name and extension only, ignoring case and folder, and the
				// first match wins.
				IUrl match = RelToRemote.Keys.Where(u => u.GetFileNameAndExtension().EqualsIgnoreCase(cleanName)).FirstOrDefault();

				if (match != null)
				{
					IUrl link = RelToRemote[match];

					// The label before the first "|" is kept, and the file is replaced by the
					// remote link's file name. "Intro|intro.htm#s1" becomes "Intro|" plus that
					// name plus "#s1".
					patched[i] = (!topic.Contains("#") ?
						topic.Split(new string[] { "|" }).FirstOrDefault() + "|" + link.GetFileNameAndExtension() :
						topic.Split(new string[] { "|" }).FirstOrDefault() + "|" + link.GetFileNameAndExtension() + "#" + fragment);
				}
				else
				{
					patched[i] = topic;
				}

				i += 1;
			}

			return string.Join("||", patched);
		}
	}
}

/*
 * Two exception types: one always carries a fixed message about receiving no locales, the other
 * takes its message from the caller.
 */
using System;

namespace TELTATRO.ZendeskKit {

	public class ZendeskNoLocalesException : Exception {
		private static readonly string UIMessage = "The Zendesk instance unexpectedly returned no locales, and at least one is required to use the API.";
		public ZendeskNoLocalesException() : base(UIMessage) {}
	}

	public class ZendeskTokenException : Exception {
		/// <summary>
		/// The caller's text becomes Message unchanged.
		/// </summary>
		public ZendeskTokenException(string message) : base(message) {}
	}
}

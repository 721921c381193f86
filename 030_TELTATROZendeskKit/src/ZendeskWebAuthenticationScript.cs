/*
 * Resolves the domain the user typed in the authentication dialog by requesting the authorization
 * URL on it, takes the host that answers, swaps it into the control's URIs and returns the updated
 * authorization URL.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace TELTATRO.ZendeskKit
{
	using AppKit;
	using WpfKit;

#pragma warning disable CS1591

	/// <inheritdoc />
	public class ZendeskWebAuthenticationScript : WebAuthenticationControlScriptObject
	{
		/// <inheritdoc/>
		public async override Task<string> UpdateDomain(string enteredDomain)
		{
			Control.EnteredDomain = enteredDomain;

			var from = Control.AuthorizationUri.Domain;

			// Check whether the domain exists as given; if not, author the probable URI from the user's input
			var host = from;
			using var httpClient = new HttpClient();
			var uri = $"https://{enteredDomain}/{Control.AuthorizationUri.Endpoint}{Control.AuthorizationUri.Parameters?.Query}";
			try
			{
				using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10));
				using var response = await httpClient.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead, cts.Token);
				// After redirects RequestMessage carries the final address, so a redirecting
				// domain resolves to its target host; a failure or the ten-second timeout keeps
				// the typed text.
				host = response.RequestMessage.RequestUri.Authority;
			}
			catch (Exception)
			{
				host = enteredDomain;
			}

			// The host is swapped only when it differs from the current domain.
			if (host != from)
			{
				Control.Substitute(from, host);
			}

			return Control.AuthorizationUri.Uri.AbsoluteUri;
		}
	}
#pragma warning restore CS1591
}

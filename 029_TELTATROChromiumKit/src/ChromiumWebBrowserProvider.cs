/*
 * Finds or creates a browser and mounts it in a Windows Forms control or a WPF Border, wrapping it
 * in a host element when its UI framework differs from the parent's. AcquireWebBrowser first asks
 * GetWebBrowser for a browser already hosted in the parent and only creates and attaches one when
 * none is found, so repeated calls on the same parent reuse its browser. A parent of any other
 * type gets a new, unattached browser on every call.
 */
using System;
using System.Windows.Forms.Integration;

using TELTATRO.AppKit;
using TELTATRO.AppKit.WebBrowser;
using TELTATRO.WpfKit;

namespace TELTATRO.ChromiumKit
{
	public class ChromiumWebBrowserProvider : IWebBrowserProvider
	{
		public IWebBrowser AcquireWebBrowser(Object parentControl)
		{
			// With no browser type given, the Chromium-based browser is used.
			return AcquireWebBrowser(
				parentControl,
				BrowserType.ChromiumBrowser);
		}

		public IWebBrowser AcquireWebBrowser(
			Object parentControl,
			BrowserType browserType)
		{
			IWebBrowser webBrowser = GetWebBrowser(parentControl);

			if (webBrowser == null)
			{
				webBrowser = CreateWebBrowser(browserType);

				// A WPF browser goes inside a WebBrowserElementHost that fills the Forms parent,
				// which is the wrapper GetWebBrowser looks inside on later calls.
				if (parentControl is System.Windows.Forms.Control parentControlForms)
				{
					if (webBrowser is System.Windows.UIElement webBrowserUiElement)
					{
						parentControlForms.Controls.Add(
							new WebBrowserElementHost
							{
								Dock = System.Windows.Forms.DockStyle.Fill,
								Child = webBrowserUiElement
							});
					}
					else if (webBrowser is System.Windows.Forms.Control webBrowserFormsControl)
					{
						parentControlForms.Controls.Add(webBrowserFormsControl);
					}
				}
				else if (parentControl is System.Windows.Controls.Border parentControlWpfBorder)
				{
					if (webBrowser is System.Windows.UIElement webBrowserUiElement)
					{
						// This replaces whatever the Border held before, which cannot be a browser
						// since GetWebBrowser found none.
						parentControlWpfBorder.Child = webBrowserUiElement;
					}
					else if (webBrowser is System.Windows.Forms.Control webBrowserFormsControl)
					{
						parentControlWpfBorder.Child =
							new WindowsFormsHost
							{
								Child = webBrowserFormsControl
							};
					}
				}
			}

			return webBrowser;
		}

		public IWebBrowser CreateWebBrowser(BrowserType browserType)
		{
			switch (browserType)
			{
				case BrowserType.WebBrowser:
					return
						new WebBrowserEx
						{
							Dock = System.Windows.Forms.DockStyle.Fill
						};
				case BrowserType.ChromiumBrowser:
				// Both types get the same Chromium instance, initialized before it is returned.
				case BrowserType.TorbeTraBrowser:
					return CreateChromiumBrowser();
				default:
					throw new ArgumentException(
						String.Format(
							"Unsupported browser type: {0}",
							browserType));
			}
		}

		public IWebBrowser GetWebBrowser(Object parentControl)
		{
			if (parentControl is System.Windows.Forms.Control parentControlForms)
			{
				// The first matching child in collection order wins; other host types are not
				// searched.
				foreach (System.Windows.Forms.Control childControlForms in parentControlForms.Controls)
				{
					if (childControlForms is IWebBrowser webBrowser)
					{
						return webBrowser;
					}
					else if (childControlForms is WebBrowserElementHost wpfWebBrowser)
					{
						if (wpfWebBrowser.Child is IWebBrowser wpfHostedWebBrowser)
						{
							return wpfHostedWebBrowser;
						}
					}
				}
			}
			else if (parentControl is System.Windows.Controls.Border parentControlWpfBorder)
			{
				if (parentControlWpfBorder.Child is IWebBrowser wpfWebBrowser)
				{
					return wpfWebBrowser;
				}
				else if (parentControlWpfBorder.Child is WindowsFormsHost childControlWpfHost)
				{
					// Yields null when the hosted Forms control is not a browser.
					return childControlWpfHost.Child as IWebBrowser;
				}
			}

			return null;
		}

		private IWebBrowser CreateChromiumBrowser()
		{
			TorbeTraChromium chromiumBrowser = new TorbeTraChromium();
			chromiumBrowser.Initialize();
			return chromiumBrowser;
		}
	}
}

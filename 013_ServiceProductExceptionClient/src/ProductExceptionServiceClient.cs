/*
 * Wraps a generated web-service proxy, which either constructor creates, and hands an XML log
 * document to its LogProductException call, returning the service's boolean reply. The Proxy
 * property reads and writes the proxy's own setting. Dispose releases the proxy once and
 * suppresses finalization.
 */
using System;
using System.Xml;
using System.Net;

using TELTATRO.CoreKit;

using Service.ProductException.Client.Properties;
using Service.ProductException.Client.ProductException;

namespace Service.ProductException.Client
{
	public class ProductExceptionServiceClient : Controller, IDisposable
	{
		private ProductExceptionService mService;
		private bool mIsDisposed;

		public string UrlSource
		{
			get { return mService.Url; }
		}

		public IWebProxy Proxy
		{
			get { return mService.Proxy; }
			set { mService.Proxy = value; }
		}

		public ProductExceptionServiceClient()
		{
			// The generated proxy takes its URL from the application's configured setting.
			mService = new ProductExceptionService();
		}

		public ProductExceptionServiceClient(string urlSource)
		{
			mService = new ProductExceptionService();
			mService.Url = urlSource;
		}

		public bool LogProductException(XmlDocument log)
		{
			return mService.LogProductException(log);
		}

		~ProductExceptionServiceClient()
		{
			Dispose(false);
		}

		protected void Dispose(bool disposing)
		{
			// The finalizer passes false, so it does nothing here because the proxy is a managed
			// object; mIsDisposed turns repeat Dispose calls into no-ops.
			if (mIsDisposed || !disposing)
				return;

			if (mService != null)
			{
				mService.Dispose();
				mService = null;
			}

			mIsDisposed = true;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}

using StructureMap;

using TELTATRO.AppKit.WebBrowser;

namespace TELTATRO.ChromiumKit
{
	public class DependencyInjectionRegistry : Registry
	{
		public DependencyInjectionRegistry()
		{
			// Makes TorbeTraChromium the default whenever IWebBrowser is resolved.
			For<IWebBrowser>().Use<TorbeTraChromium>();
		}
	}
}

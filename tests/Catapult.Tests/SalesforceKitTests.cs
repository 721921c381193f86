using System.Windows.Forms;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.SalesforceKit;
using TELTATRO.SalesforceKit.Controls;
using Xunit;

namespace Catapult.Tests
{
    /// <summary>
    /// The Salesforce kit (015) loads under Mono: its destination provider, options pane,
    /// transporter and Partner SOAP client (the contract and the endpoint settings shipped with
    /// the kit).
    /// </summary>
    [Collection("Console")]
    public class SalesforceKitTests
    {
        [Fact]
        public void ProviderCreatesItsOptionsControlAndTransporter()
        {
            var provider = new SalesforceDestinationProvider();
            using (var control = (Control)provider.CreateDestinationOptionsControl())
                Assert.IsType<SalesforceDestinationOptions>(control);
            Assert.Equal("salesforce", provider.DestinationType);

            var transporter = new SalesforceFileTransporter();
            Assert.Same(provider.PluginLicenseController, transporter.PluginLicenseController);
            Assert.True(transporter.PluginLicenseController.InTrial);

            using (var client = new SalesforceClient())
                Assert.NotNull(new SalesforcePartnerClient(client, "https://localhost:1/services/Soap/u/38.0/00D"));
        }
    }
}

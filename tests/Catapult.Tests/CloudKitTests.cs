/*
 * Tests the cloud kit's server list, stored server choice and permission set. Field initializers
 * capture the registry folder and the two build flags before the constructor points the registry
 * at a per-test folder and clears both flags, so every test starts as a public build with nothing
 * stored. Dispose puts the three values back and deletes the folder. The server tests go through
 * Run, so the command writes the same registry that the assertions read.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cli.Catapult;
using TELTATRO.CloudApiKit.Helpers;
using TELTATRO.CloudApiKit.Models.Permissions;
using TELTATRO.CoreKit;
using Xunit;

namespace Catapult.Tests
{
    /// <summary>
    /// The cloud kit (025): the server choice through the program's command, and the rules of the
    /// server list and the permission set. The registry lives in a temporary folder per test; the
    /// build kind (GlobalVariables) is set by each test and put back.
    /// </summary>
    [Collection("Console")]
    public class CloudKitTests : CommandTests, IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "cloud-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so these hold the values from before
        /// the test changes them.
        /// </summary>
        private readonly string _registryFolder = Registry.Folder;
        private readonly bool _debugMode = GlobalVariables.DebugMode, _isMadbuild = GlobalVariables.IsMadbuild;

        public CloudKitTests()
        {
            Registry.Folder = _dir;
            GlobalVariables.DebugMode = GlobalVariables.IsMadbuild = false;
        }

        public void Dispose()
        {
            Registry.Folder = _registryFolder;
            GlobalVariables.DebugMode = _debugMode;
            GlobalVariables.IsMadbuild = _isMadbuild;
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        [Fact]
        public void ShowsThePublicServersAndStoresTheChoice()
        {
            // With no argument the command lists the offered servers, the stored choice and the
            // one in effect. Nothing is stored yet, so Production is selected by default.
            var shown = Run("cloud-server");
            Assert.True(shown.ExitCode == 0, shown.Out + shown.Error);
            Assert.Contains("Production", shown.Out);
            Assert.DoesNotContain("Stage", shown.Out);
            Assert.Contains("Stored choice: (none)", shown.Out);
            Assert.Contains("Selected: Production", shown.Out);

            // Given in lower case but stored as Production, so the name is matched regardless of
            // case and stored in the listed spelling.
            var stored = Run("cloud-server", "production");
            Assert.True(stored.ExitCode == 0, stored.Out + stored.Error);
            Assert.Contains("Stored choice: Production", stored.Out);
            Assert.Equal("Production", Registry.Shared.GetAttributeString("Central/SelectedServer"));

            // A public build does not offer Stage, so it is refused with exit code 1 and the
            // earlier choice stays stored.
            var refused = Run("cloud-server", "Stage");
            Assert.Equal(1, refused.ExitCode);
            Assert.Contains("Stage", refused.Error);
            Assert.Equal("Production", Registry.Shared.GetAttributeString("Central/SelectedServer"));
        }

        [Fact]
        public void ThePublicBuildOffersProductionOnlyAndAnInternalBuildEveryServerWithTheCustomOnes()
        {
            // Mine gets a Login and a PortalSubdomainTemplate, Half only a Login, and Mine is
            // stored as the choice before either build reads the registry.
            using (var custom = new Registry(Registry.Shared, "Central/CustomServers/Mine"))
            {
                custom.Set("Login", "https://localhost:4205/");
                custom.Set("PortalSubdomainTemplate", "https://{0}.localhost:4200/");
            }
            new Registry(Registry.Shared, "Central/CustomServers/Half").Set("Login", "https://localhost:4300/");
            Registry.Shared.Set("Central/SelectedServer", "Mine");

            // A public build lists only Production and selects it even though Mine is stored.
            var publicBuild = new MadCloudServerAddresses();
            Assert.Equal(new[] { "Production" }, publicBuild.Servers.Select(s => s.Name));
            Assert.Equal("Production", publicBuild.SelectedServer.Name);

            GlobalVariables.IsMadbuild = true;
            // With IsMadbuild set there are 13 entries, Production first and Mine last with its
            // stored addresses, and the stored choice Mine takes effect.
            var internalBuild = new MadCloudServerAddresses();
            Assert.Equal(13, internalBuild.Servers.Count);
            Assert.Equal("Production", internalBuild.Servers[0].Name);
            var mine = internalBuild.Servers.Last();
            Assert.Equal(new[] { "Mine", "https://localhost:4205/", "https://{0}.localhost:4200/" }, new[] { mine.Name, mine.Login, mine.PortalSubdomainTemplate });
            Assert.Equal("Mine", internalBuild.SelectedServer.Name);
            Assert.Equal("https://acme.localhost:4200/", new TELTATRO.CloudApiKit.Models.MadCloudServerSubdomainModel(mine) { Subdomain = "acme" }.Portal);
        }

        [Fact]
        public void ThePermissionSetHoldsTheNamesOfKnownCategoriesOnly()
        {
            var categories = new ConcurrentDictionary<int, PermissionCategoryModel>();
            categories[1] = new PermissionCategoryModel { Id = 1, Name = "PushToRemote" };
            categories[2] = new PermissionCategoryModel { Id = 2, Name = "PullFromRemote" };
            var permissions = new List<PermissionModel>
            {
                new PermissionModel { Id = 10, PermissionCategoryId = 1 },
                new PermissionModel { Id = 11, PermissionCategoryId = 1 },
                new PermissionModel { Id = 12, PermissionCategoryId = 3 }
            };

            var set = new UserPermissions();
            set.InitializeSet(permissions, categories);
            // Lookups are case-sensitive. PullFromRemote is missing because no permission points
            // at category 2, so only categories that the permissions use are added.
            Assert.True(set.ContainsPermission("PushToRemote"));
            Assert.False(set.ContainsPermission("pushtoremote"));
            Assert.False(set.ContainsPermission("PullFromRemote"));

            // Without categories PushToRemote is gone, so each call replaces the earlier set
            // rather than adding to it.
            set.InitializeSet(permissions, null);
            Assert.False(set.ContainsPermission("PushToRemote"));
        }
    }
}

using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Web.ContentServices
{
    /// <summary>
    /// This program is the main entry for the MD Services API.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Main entry into the program. Merely calls CreateWebHostBuilder(args).Build().Run();
        /// </summary>
        /// <param name="args">Array of arguments passed to the program.</param>
        public static void Main(string[] args)
        {
            // Blocks until the host shuts down.
            CreateWebHostBuilder(args).Build().Run();
        }

        /// <summary>
        /// Creates the web host builder with our custom configuration.
        /// </summary>
        /// <param name="args">Array of arguments passed to the program.</param>
        /// <returns>An IWebHostBuilder.</returns>
        public static IHostBuilder CreateWebHostBuilder(string[] args)
        {
            return Host
                .CreateDefaultBuilder(args)
                .ConfigureLogging((hostingContext, logging) =>
                {
                    // Filters from the "Logging" section apply to the console and debug providers
                    // added after it.
                    logging.AddConfiguration(hostingContext.Configuration.GetSection("Logging"));
                    logging.AddConsole();
                    logging.AddDebug();
                }).ConfigureWebHostDefaults(webBuilder =>
                {
                    // Startup supplies ConfigureServices and Configure, which the host calls in
                    // that order.
                    webBuilder.UseStartup<Startup>();
                });
        }
    }
}

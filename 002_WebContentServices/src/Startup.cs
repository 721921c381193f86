using System;
using TELTATRO.CorePcl;
using TELTATRO.ElasticPcl;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Cors.Infrastructure;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace Web.ContentServices
{
    /// <summary>
    /// The start up class for the API.
    /// </summary>
    public class Startup
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="configuration">The global configuration.</param>
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        /// <summary>
        /// Gets our configuration object.
        /// </summary>
        public IConfiguration Configuration { get; }

        /// <summary>
        /// This serves as a kind of init, as it's the first custom thing called in a C# Program.
        /// </summary>
        /// <param name="services">Interface form MS deal with service management.</param>
        public void ConfigureServices(IServiceCollection services)
        {
            // Binds the options type for injection; Configure below still reads DataRootDir
            // straight from configuration.
            services.Configure<ContentServicesStartUpConfigSettings>(Configuration.GetSection("ContentServicesStartUpConfigSettings"));
            // The policy is registered by name, but UseCors is called without a policy name, so
            // this policy applies only where endpoints or controllers ask for it by name.
            services.AddCors(o => o.AddPolicy("AllowAnyOrigin", builder =>
            {
                builder.AllowAnyOrigin()
                       .AllowAnyMethod()
                       .AllowAnyHeader();
            }));

            services.AddApplicationInsightsTelemetry();
            services.AddControllersWithViews(options =>
            {
                // Keeps the Async suffix in action names, so routes and links must include it.
                options.SuppressAsyncSuffixInActionNames = false;
            });

            // Scoped for both the context and its options, so each request gets its own context.
            services.AddEntityFrameworkSqlite().AddDbContext<TargetsContext>(
                options =>
                    options.UseSqlite(GetConfigurationValue("ConnectionStrings:DefaultConnection"))
                ,
                ServiceLifetime.Scoped,
                ServiceLifetime.Scoped
            );

            // Register the Elasticsearch Client as the primary implementation of IElasticClientWrapperPcl.
            services.AddScoped<IElasticClientWrapperPcl, ElasticClientWrapperPcl>(service => new ElasticClientWrapperPcl(GetElasticsearchUrl()));

            // Register the legacy client against the legacy Elasticsearch URL.
            services.AddScoped<ILegacyElasticClientWrapperPcl, ElasticClientWrapperPcl>(service => new ElasticClientWrapperPcl(GetConfigurationValue("ConnectionStrings:LegacyElasticsearchUrl")));
        }

        /// <summary>
        /// Executes our configuration. Comes after ConfigureServices, from my digging.
        /// This also registers the MVC routes that control our layout and migrates the database.
        /// </summary>
        /// <param name="app">Required for various reasons.</param>
        /// <param name="env">Required for various reasons.</param>
        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }
            else
            {
                app.UseExceptionHandler("/common/error");
                app.UseHsts();
            }

            // Acquire the configured data root directory
            string dataRootDir = GetConfigurationValue("ContentServicesStartUpConfigSettings:DataRootDir");
            // Runs before the migration, in case the SQLite connection string points under this
            // directory.
            FileSystem.AcquireDirectory(dataRootDir);

            // A scope is created because the context is scoped and cannot be resolved from the
            // root provider.
            using (var scope = app.ApplicationServices.GetRequiredService<IServiceScopeFactory>().CreateScope())
            {
                // Applies pending migrations at startup; an error here stops the app before any
                // request is served.
                scope.ServiceProvider.GetService<Web.ContentServices.TargetsContext>().Database.Migrate();
            }

            app.UseStaticFiles();
            app.UseCookiePolicy();

            // UseCors must sit between UseRouting and UseEndpoints for endpoint CORS metadata to
            // take effect.
            app.UseRouting();

            app.UseCors();

            app.UseHttpsRedirection();

            app.UseEndpoints(endpoints =>
            {
                // With no id segment, "/" maps to the targets action on the admin controller.
                endpoints.MapControllerRoute(
                    name: "default",
                    pattern: "{controller=admin}/{action=targets}");
            });
        }

        private string GetElasticsearchUrl()
        {
            // A non-null ELASTICSEARCH_URL takes precedence even if empty, and is used without
            // expanding environment variables.
            if (Configuration["ELASTICSEARCH_URL"] != null)
                return Configuration["ELASTICSEARCH_URL"];
            return GetConfigurationValue("ConnectionStrings:ElasticsearchUrl");
        }

        private string GetConfigurationValue(string path)
        {
            var configValue = Configuration[path];
            if (!string.IsNullOrEmpty(configValue))
            {
                // Expands %NAME% references; null or empty values are returned unchanged.
                configValue = Environment.ExpandEnvironmentVariables(configValue);
            }
            return configValue;
        }
    }
}

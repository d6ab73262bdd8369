/*
 * Configures the web app. The constructor puts the connection string into static state, and
 * ConfigureServices registers MVC, session, an all-Unicode encoder and forwarded-header rules.
 * Configure then orders the middleware, and the runtime calls ConfigureServices first.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.HttpOverrides;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.WebEncoders;
using System.Net;
using Microsoft.Extensions.DependencyInjection.Extensions;
using System.Text.Encodings.Web;
using System.Text.Unicode;

namespace BcRead
{
    public class Startup
    {
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
            // Stored statically rather than in the container, so it is set once when the runtime
            // builds Startup; a missing "BcRead" entry yields null.
            DataContext.MyDbContext.ConnectionString = Configuration.GetConnectionString("BcRead");
        }

        public IConfiguration Configuration { get; }

        public void ConfigureServices(IServiceCollection services)
        {
            services.AddControllersWithViews();
            services.AddSession();
            services.Configure<WebEncoderOptions>(options =>
            {
                // Allowing all Unicode ranges keeps Razor's HTML encoder from turning non-Latin
                // text, such as Korean, into numeric character references.
                options.TextEncoderSettings = new TextEncoderSettings(UnicodeRanges.All);
            });
            services.Configure<ForwardedHeadersOptions>(options =>
            {
                options.ForwardedHeaders = ForwardedHeaders.XForwardedFor | ForwardedHeaders.XForwardedProto;
                // Forwarded headers are applied only from sources listed as known proxies or
                // networks; from any other source they are ignored.
                options.KnownProxies.Add(IPAddress.Parse("10.0.0.100"));
            });
        }

        // This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            // Forwarded headers come first, so everything after sees the client's scheme and address.
            app.UseForwardedHeaders();

            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }
            else
            {
                app.UseExceptionHandler("/Home/Error");
                // The default HSTS value is 30 days. You may want to change this for production scenarios, see https://aka.ms/aspnetcore-hsts.
                app.UseHsts();
            }

            // Session runs before the endpoints, so controller actions can read and write
            // HttpContext.Session.
            app.UseSession();
            app.UseHttpsRedirection();
            app.UseStaticFiles();

            app.UseRouting();

            app.UseAuthentication();
            app.UseAuthorization();

            app.UseEndpoints(endpoints =>
            {
                // With these defaults "/" runs HomeController.Index, and /Item/Add/5 runs action
                // Add on ItemController with id 5.
                endpoints.MapControllerRoute(
                    name: "default", 
                    pattern: "{controller=Home}/{action=Index}/{id?}");
            });
        }
    }
}

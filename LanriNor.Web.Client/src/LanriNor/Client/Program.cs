using System;
using System.Net.Http;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Fun.Blazor;
using LanriNor.Client.Share;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;

namespace LanriNor.Client
{
    /// <summary>
    /// The client's start: builds the WebAssembly host, hands its builder and services to the
    /// setup slots (HostSetup) that Startup reads, registers the services the components take,
    /// and runs it.
    /// </summary>
    public static class Program
    {
        public static Task Main(string[] args)
        {
            var builder = WebAssemblyHostBuilder.CreateDefault(args);
            AccountForms.HostSetup.HostBuilder = builder;
            AccountForms.HostSetup.Services = builder.Services;
            builder.RootComponents.Add<ClientRoot>("#app");
            var services = builder.Services;
            services.AddScoped(Startup.ClientHttpHelperFactory.Invoke);
            services.AddScoped(sp => new HttpClient { BaseAddress = new Uri(builder.HostEnvironment.BaseAddress) });
            AddClientServices(services);
            return builder.Build().RunAsync();
        }

        /// <summary>
        /// The services the client's components take, over the HttpClient and the HttpClient helper
        /// registered beside them.
        /// </summary>
        public static IServiceCollection AddClientServices(IServiceCollection services)
        {
            services.AddMudServices();
            services.AddBlazoredLocalStorage(ClientDI.LocalStorageSetup.Invoke);
            services.AddFunBlazorWasm();
            services.AddScoped<Notification>();
            services.AddScoped<AppHttpClientExtensions.AppHttpClient>();
            services.AddScoped<LanriNor.Client.Components.AccountApi>();
            services.AddScoped<LanriNor.Client.Components.SystemApi>();
            services.AddScoped<LanriNor.Client.Components.SiteApi>();
            services.AddScoped<LanriNor.Client.Components.MachineApi>();
            services.AddScoped<LanriNor.Client.Components.CNCApi>();
            services.AddScoped<LanriNor.Client.Components.ToolApi>();
            services.AddScoped<LanriNor.Client.Components.LogisticsApi>();
            services.AddScoped<LanriNor.Client.Components.ProcessApi>();
            services.AddScoped<LanriNor.Client.Components.WTDashboardApi>();
            services.AddScoped<LanriNor.Client.Components.IUserComponent, LanriNor.Client.Components.UserComponent>();
            services.AddScoped<LanriNor.Client.GeneralConfig.UserDataApi>();
            // the parts' pieces that other parts show, taken from DI where the code asks for them
            services.AddScoped<LanriNor.Client.Components.ILogisticsComponent, LanriNor.Client.Components.LogisticsComponent>();
            services.AddScoped<LanriNor.Client.Components.ICNCComponent, LanriNor.Client.Components.CNCComponent>();
            services.AddScoped<LanriNor.Client.Components.IToolComponent, LanriNor.Client.Components.ToolComponent>();
            services.AddScoped<LanriNor.Client.Components.IProcessComponent, LanriNor.Client.Components.ProcessComponent>();
            services.AddScoped<LanriNor.Client.Components.ISystemComponent, LanriNor.Client.Components.VelsaNexComponent>();
            services.AddScoped<LanriNor.Client.Components.ReportApi>();
            services.AddScoped<LanriNor.Client.Components.RCStateApi>();
            return services;
        }
    }
}

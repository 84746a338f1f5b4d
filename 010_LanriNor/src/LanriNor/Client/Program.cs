using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;

namespace LanriNor.Client
{
    /// <summary>
    /// The client's start: builds the WebAssembly host and runs it.
    /// </summary>
    public static class Program
    {
        public static Task Main(string[] args)
        {
            return WebAssemblyHostBuilder.CreateDefault(args).Build().RunAsync();
        }
    }
}

using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using LanriNor.Data;
using LanriNor.Data.Web;

namespace LanriNor.Server.Setup;

/// <summary>
/// PUT /api/system/SystemInit, which the starter sends after starting the server: with the
/// security key of the settings in the "SystemInit" header, it makes sure both databases exist.
/// Any other key is refused.
/// </summary>
public static class SystemInitEndpoint
{
   public const string HeaderName = "SystemInit";

   public static async Task<IResult> Invoke(HttpRequest request, IConfiguration config, WTDataContext db, WTWebDbContext webDb)
   {
      var key = config["AppSettings:SecurityKey"];
      if (string.IsNullOrEmpty(key) || !string.Equals(request.Headers[HeaderName].ToString(), key, StringComparison.Ordinal))
         return Results.StatusCode(StatusCodes.Status403Forbidden);
      await db.Database.EnsureCreatedAsync();
      await webDb.Database.EnsureCreatedAsync();
      return Results.Ok();
   }
}

/*
 * Fills a memory cache entry for one data path: it looks up the row named by target that is
 * flagged as a data path, stores the whole row with a ten-minute sliding expiry, and returns only
 * its path string.
 */
namespace StateMachines;
using LanriNor.Data;
using LanriNor.Server.Domain;
using Microsoft.Extensions.Caching.Memory;
using System;
using System.Linq;

internal static class CacheLoaders {

  internal sealed class DataPathsCacheLoader {
    public DataPathsService service;

    public string target;

    internal DataPathsCacheLoader(DataPathsService service, string target) {
      this.service = service;
      this.target = target;
    }

    internal string Invoke(ICacheEntry entry) {
      var dataPath = service.wtData.DataPaths.FirstOrDefault(x => x.Dpname == target && x.IsDataPath);
      entry.Value = dataPath;
      entry.SlidingExpiration = TimeSpan.FromMinutes(10);
      // When no row matches, the entry holds null and null is returned.
      return dataPath?.DataPath;
    }
  }
}

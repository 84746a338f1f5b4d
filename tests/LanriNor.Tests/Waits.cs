using System;
using System.Threading;
using System.Threading.Tasks;

namespace LanriNor.Tests;

/// Waiting for what a test checks. bunit's WaitForAssertion checks again on each render; Poll
/// reads again what no render follows (the server's stored state, a store's value).
public static class Waits
{
   /// Generous: the suite runs under load in CI, beside builds.
   public static readonly TimeSpan Long = TimeSpan.FromSeconds(30);

   /// Reads until holds(value) or the time is up; returns the last value read, which the caller asserts on.
   public static async Task<T> Poll<T>(Func<Task<T>> read, Func<T, bool> holds, TimeSpan? timeout = null)
   {
      var end = DateTime.UtcNow + (timeout ?? Long);
      var value = await read();
      while (!holds(value) && DateTime.UtcNow < end)
      {
         await Task.Delay(100);
         value = await read();
      }
      return value;
   }

   /// Reads until holds(value) or the time is up; returns the last value read, which the caller asserts on.
   public static T PollSync<T>(Func<T> read, Func<T, bool> holds, TimeSpan? timeout = null)
   {
      var end = DateTime.UtcNow + (timeout ?? Long);
      var value = read();
      while (!holds(value) && DateTime.UtcNow < end)
      {
         Thread.Sleep(100);
         value = read();
      }
      return value;
   }

   /// bunit's waits given no timeout wait as long as the others (bunit's own default is 1 s). The
   /// tests block pool threads in bunit's synchronous waits and clicks while their servers and
   /// renderers need pool threads to go on; with the pool's few first threads taken, those waited
   /// for the pool to grow (bunit's advice for "the renderer's dispatcher did not run the check").
   [System.Runtime.CompilerServices.ModuleInitializer]
   internal static void SetUp()
   {
      Bunit.BunitContext.DefaultWaitTimeout = Long;
      ThreadPool.GetMinThreads(out var workers, out var io);
      ThreadPool.SetMinThreads(Math.Max(workers, Environment.ProcessorCount * 8), io);
   }
}

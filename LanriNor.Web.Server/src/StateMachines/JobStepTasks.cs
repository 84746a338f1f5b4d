/*
 * Job step operations that each return a completed task holding an F# Ok result: stamping a job
 * with its user and time, and lowering duplo tool life. ProcessToolDuplos runs a taskResult While
 * loop built from two closures that share one enumerator. DuplosMoveNextFunc advances it and
 * DuplosStepFunc passes its Current to ReduceToolLife, so each step depends on a preceding
 * MoveNext that returned true. The other closures unwrap nullable ints, map lists into Ok results,
 * pair keys with counts and test counts against a grouped limit map.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fun.Result;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using static LanriNor.Server.ControllerExtensions;

namespace StateMachines
{
  internal static class JobStepTasks
  {
    /// <summary>
    /// Stores the user who finished the job together with the current time.
    /// </summary>
    internal static Task<FSharpResult<Unit, ResponseError<string>>> StampJobUser(Jobs job, string userName,
      Unit unitVar)
    {
      job.S60user = userName;
      // DateTime.Now records local time, not UTC.
      job.S60date = DateTime.Now;
      // F# unit is represented as null in .NET, so a null Unit is the unit value the Ok case
      // expects.
      return Task.FromResult(FSharpResult<Unit, ResponseError<string>>.NewOk(null as Unit));
    }

    /// <summary>
    /// Reduces the tool life of the duplo by the share of operating time; the tool life never drops below zero.
    /// </summary>
    internal static Task<FSharpResult<Unit, ResponseError<string>>> ReduceToolLife(JobDuplos jobDuplo)
    {
      // A zero Time yields a share of 0, so no duplo life is consumed and the division is skipped.
      // For example, OperatingTime 30 and Time 120 give 0.25.
      var operatingTime = jobDuplo.ToolListToolNavigation.Time == 0f
        ? 0f
        : jobDuplo.ToolListToolNavigation.OperatingTime / jobDuplo.ToolListToolNavigation.Time;
      // Continuing the example, a ToolLife of 1.0 becomes 0.75. A ToolLife of 0.1 would become
      // -0.15, which Math.Max clamps to 0.
      jobDuplo.Duplo.ToolLife =
        Math.Max(0f, jobDuplo.Duplo.ToolLife - operatingTime);
      return Task.FromResult(FSharpResult<Unit, ResponseError<string>>.NewOk(null as Unit));
    }

    /// <summary>
    /// Reduces the tool life of every duplo the enumerator yields.
    /// </summary>
    internal static Task<FSharpResult<Unit, ResponseError<string>>> ProcessToolDuplos(IEnumerator<JobDuplos> @enum)
      => TaskResultComputationExpression.taskResult.While<ResponseError<string>>(
        new DuplosMoveNextFunc(@enum),
        new DuplosStepFunc(@enum));

    /// <summary>
    /// Reading Value on a null int? throws InvalidOperationException, so every input must already
    /// hold a value.
    /// </summary>
    internal sealed class NullableToIntFunc : FSharpFunc<int?, int>
    {
      internal static readonly NullableToIntFunc Instance = new NullableToIntFunc();

      internal NullableToIntFunc()
      {
      }

      public override int Invoke(int? x)
        => x.Value;
    }

    internal sealed class NullableListMapper : FSharpFunc<List<int?>, IEnumerable<int>>
    {
      public FSharpFunc<int?, int> mapping;

      internal NullableListMapper(FSharpFunc<int?, int> mapping)
      {
        this.mapping = mapping;
      }

      /// <summary>
      /// SeqModule.Map is lazy, so the mapping, and any throw from a null item, happens only when
      /// the result is enumerated.
      /// </summary>
      public override IEnumerable<int> Invoke(List<int?> source)
        => SeqModule.Map(mapping, source);
    }

    internal sealed class MappingResultFunc : FSharpFunc<List<int?>, FSharpResult<IEnumerable<int>, ResponseError<string>>>
    {
      public FSharpFunc<List<int?>, IEnumerable<int>> func1;

      internal MappingResultFunc(FSharpFunc<List<int?>, IEnumerable<int>> func1)
      {
        this.func1 = func1;
      }

      /// <summary>
      /// Always produces Ok and never an Error case.
      /// </summary>
      public override FSharpResult<IEnumerable<int>, ResponseError<string>> Invoke(List<int?> x)
        => FSharpResult<IEnumerable<int>, ResponseError<string>>.NewOk(func1.Invoke(x));
    }

    internal sealed class CountPairFunc : FSharpFunc<Tuple<int, IEnumerable<int>>, Tuple<int, int>>
    {
      internal static readonly CountPairFunc Instance = new CountPairFunc();

      internal CountPairFunc()
      {
      }

      /// <summary>
      /// SeqModule.Length enumerates the whole sequence, which forces any lazy mapping behind it.
      /// For example, (7, [3,5,5]) gives (7,3).
      /// </summary>
      public override Tuple<int, int> Invoke(Tuple<int, IEnumerable<int>> tupledArg)
        => new Tuple<int, int>(tupledArg.Item1, SeqModule.Length(tupledArg.Item2));
    }

    internal sealed class IdentityIntFunc : FSharpFunc<int, int>
    {
      internal static readonly IdentityIntFunc Instance = new IdentityIntFunc();

      internal IdentityIntFunc()
      {
      }

      public override int Invoke(int x)
        => x;
    }

    internal sealed class CountPairFunc2 : FSharpFunc<Tuple<int, IEnumerable<int>>, Tuple<int, int>>
    {
      internal static readonly CountPairFunc2 Instance = new CountPairFunc2();

      internal CountPairFunc2()
      {
      }

      /// <summary>
      /// Behaves exactly like CountPairFunc.Invoke.
      /// </summary>
      public override Tuple<int, int> Invoke(Tuple<int, IEnumerable<int>> tupledArg)
        => new Tuple<int, int>(tupledArg.Item1, SeqModule.Length(tupledArg.Item2));
    }

    internal sealed class IdentityIntFunc2 : FSharpFunc<int, int>
    {
      internal static readonly IdentityIntFunc2 Instance = new IdentityIntFunc2();

      internal IdentityIntFunc2()
      {
      }

      public override int Invoke(int x)
        => x;
    }

    /// <summary>
    /// True if the tool is not in the grouped duplos or its count exceeds the grouped value.
    /// </summary>
    internal sealed class GroupLimitPredicate : OptimizedClosures.FSharpFunc<int, int, bool>
    {
      public FSharpMap<int, int> groupedToolDuplos;

      internal GroupLimitPredicate(FSharpMap<int, int> groupedToolDuplos)
      {
        this.groupedToolDuplos = groupedToolDuplos;
      }

      public override bool Invoke(int k, int v)
      {
        // TryFind returns None, which is null in .NET, when the key is absent.
        var limit = MapModule.TryFind(k, groupedToolDuplos);
        if (limit == null)
          return true;

        // Strictly greater, so a count equal to the limit fails. With map {4→2}, (4,3) is true,
        // (4,2) is false and (9,1) is true because 9 is absent.
        return v > limit.Value;
      }
    }

    internal sealed class DuplosMoveNextFunc : FSharpFunc<Unit, bool>
    {
      /// <summary>
      /// This is the same enumerator instance held by DuplosStepFunc, so advancing it here changes
      /// what that step reads.
      /// </summary>
      public IEnumerator<JobDuplos> @enum;

      internal DuplosMoveNextFunc(IEnumerator<JobDuplos> @enum)
      {
        this.@enum = @enum;
      }

      public override bool Invoke(Unit unitVar)
        => @enum.MoveNext();
    }

    internal sealed class DuplosStepFunc : FSharpFunc<Unit, Task<FSharpResult<Unit, ResponseError<string>>>>
    {
      public IEnumerator<JobDuplos> @enum;

      internal DuplosStepFunc(IEnumerator<JobDuplos> @enum)
      {
        this.@enum = @enum;
      }

      /// <summary>
      /// Current is only meaningful after MoveNext has returned true.
      /// </summary>
      public override Task<FSharpResult<Unit, ResponseError<string>>> Invoke(Unit unitVar)
        => ReduceToolLife(@enum.Current);
    }
  }
}

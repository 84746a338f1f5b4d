// Stands in for Fun.Result (not served here): the taskResult computation expression as the
// repository calls it (taskResult.While: repeat a Task<Result> step while a guard holds, stopping
// at the first Error). Written from the repository's call sites.
using System;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;

namespace Fun.Result
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class TaskResultComputationExpression
    {
        [Serializable]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public sealed class TaskResultBuilder
        {
            /// <summary>
            /// Runs body while guard returns true; the first Error ends the loop and is the result,
            /// otherwise the result is Ok ().
            /// </summary>
            public async Task<FSharpResult<Unit, TError>> While<TError>(FSharpFunc<Unit, bool> guard, FSharpFunc<Unit, Task<FSharpResult<Unit, TError>>> body)
            {
                while (guard.Invoke(null))
                {
                    FSharpResult<Unit, TError> result = await body.Invoke(null);
                    if (result.IsError) return result;
                }
                return FSharpResult<Unit, TError>.NewOk(null);
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        public static TaskResultBuilder taskResult { get; } = new TaskResultBuilder();
    }
}

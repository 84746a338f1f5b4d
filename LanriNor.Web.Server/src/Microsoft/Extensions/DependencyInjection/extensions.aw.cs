/*
 * Maps a Type to its FullName string through a single static Invoke method.
 */
namespace Microsoft.Extensions.DependencyInjection;

using Microsoft.FSharp.Core;
using System;

[AutoOpen]
[CompilationMapping(SourceConstructFlags.Module)]
public static class Extensions
{
    internal static class TypeFullNameProvider
    {
        internal static string Invoke(Type ty) => ty.FullName;
    }
}

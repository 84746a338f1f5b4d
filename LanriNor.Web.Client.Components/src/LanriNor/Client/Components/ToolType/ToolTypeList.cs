using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components.ToolType;

/// <summary>
/// The tool type tree (class groups 1 and 2, classes) the type selector shows (missing from the
/// first commit; its renderer is RenderFragments.ToolClassViews).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public class ToolTypeList
{
    public static NodeRenderFragment Create() => new NodeRenderFragment(RenderFragments.ToolClassViews.DIComponentFragment.Invoke);
}

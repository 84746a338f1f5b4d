/*
 * Exposes one shared element, attribute and text builder each through read-only static properties,
 * so every caller gets the same instance.
 */
namespace Microsoft.AspNetCore.Components.Authorization;
using Microsoft.FSharp.Core;
using DslCE;

/// <summary>
/// AutoOpen with the Module mapping lets F# code use these values unqualified once the enclosing
/// namespace is opened.
/// </summary>
[AutoOpen]
[CompilationMapping(SourceConstructFlags.Module)]
public static class DslCEInstances
{
    private static readonly ElementBuilder2 htmlElement = new ElementBuilder2();

    private static readonly AttributeBuilder htmlAttribute = new AttributeBuilder();

    private static readonly TextBuilder htmlText = new TextBuilder();

    /// <summary>
    /// The Value mapping makes F# see this getter as a plain module value, not a property.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static ElementBuilder2 HtmlElement
    {
        get { return htmlElement; }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    public static AttributeBuilder HtmlAttribute
    {
        get { return htmlAttribute; }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    public static TextBuilder HtmlText
    {
        get { return htmlText; }
    }
}

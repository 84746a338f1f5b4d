/*
 * Immutable F# record describing one kind of widget: a Guid identity, display text, an icon URL
 * and two Fun.Blazor render functions. View turns a WidgetViewProp holding the configuration
 * string into a NodeRenderFragment. ConfigView turns a WidgetConfigViewProp into the fragment for
 * editing that widget's settings. The record defines no equality or comparison of its own, so
 * instances compare by reference.
 */
namespace LanriNor.Client.Components
{
  using System;
  using Microsoft.FSharp.Core;
  using Fun.Blazor;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;

  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class WidgetDef
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Guid widgetId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string widgetTitle;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string widgetDescription;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string widgetIconUrl;

    /// <summary>
    /// Render function for the widget itself. It receives only the configuration string, wrapped in
    /// WidgetViewProp.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpFunc<WidgetViewProp, NodeRenderFragment> widgetView;

    /// <summary>
    /// Render function for the settings editor. It is given the title, the configuration and the
    /// two string callbacks in WidgetConfigViewProp.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpFunc<WidgetConfigViewProp, NodeRenderFragment> widgetConfigView;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Guid Id => widgetId;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Title => widgetTitle;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string Description => widgetDescription;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public string IconUrl => widgetIconUrl;

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public FSharpFunc<WidgetViewProp, NodeRenderFragment> View => widgetView;

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public FSharpFunc<WidgetConfigViewProp, NodeRenderFragment> ConfigView => widgetConfigView;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WidgetDef))]
    public WidgetDef(Guid id, string title, string description, string iconUrl, FSharpFunc<WidgetViewProp, NodeRenderFragment> view, FSharpFunc<WidgetConfigViewProp, NodeRenderFragment> configView)
    {
      // All six values are stored as given, with no null or format checks.
      widgetId = id;
      widgetTitle = title;
      widgetDescription = description;
      widgetIconUrl = iconUrl;
      widgetView = view;
      widgetConfigView = configView;
    }

    public override string ToString()
    {
      // Prints the fields by name; the two render functions are not called to produce the text.
      return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<WidgetDef, string>, Unit, string, string, WidgetDef>("%+A")).Invoke(this);
    }
  }
}

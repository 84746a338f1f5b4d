/*
 * F# record passed to a widget's configuration view. It carries the widget's current title and
 * configuration text, plus two callbacks that return a title and a configuration string on demand.
 * Title and Config are fixed at construction, while GetTitle and GetConfig can be replaced later
 * through their setters or the public fields. It defines no equality or comparison of its own, so
 * instances compare by reference.
 */
namespace LanriNor.Client.Components
{
  using System;
  using Microsoft.FSharp.Core;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;

  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class WidgetConfigViewProp
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string titleText;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string configText;

    /// <summary>
    /// Public and writable, so any code holding the instance can swap the callback. GetTitle reads
    /// and writes this same field, as GetConfig does with getConfigFunc.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, string> getTitleFunc;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, string> getConfigFunc;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Title => titleText;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Config => configText;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpFunc<Unit, string> GetTitle
    {
      get
      {
        return getTitleFunc;
      }

      set
      {
        getTitleFunc = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpFunc<Unit, string> GetConfig
    {
      get
      {
        return getConfigFunc;
      }

      set
      {
        getConfigFunc = value;
      }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WidgetConfigViewProp))]
    public WidgetConfigViewProp(string title, string config, FSharpFunc<Unit, string> getTitle, FSharpFunc<Unit, string> getConfig)
    {
      titleText = title;
      configText = config;
      getTitleFunc = getTitle;
      getConfigFunc = getConfig;
    }

    public override string ToString()
    {
      // Prints all four fields by name; the callbacks are not invoked to produce the text.
      return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<WidgetConfigViewProp, string>, Unit, string, string, WidgetConfigViewProp>("%+A")).Invoke(this);
    }
  }
}

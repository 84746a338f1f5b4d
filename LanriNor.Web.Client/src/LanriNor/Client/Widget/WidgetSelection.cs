using System;
using System.Collections.Generic;

namespace LanriNor.Client.Widget;

// The two anonymous records the widget dialogs hand to their callers (missing from the first
// commit; written from the places that build them in WidgetSelector.cs and WidgetConfig.cs).

/// <summary>The widget chosen in the selector, with its config and title.</summary>
[Serializable]
public sealed class WidgetSelection<TConfig, TTitle, TWidget> : IEquatable<WidgetSelection<TConfig, TTitle, TWidget>>
{
    public WidgetSelection(TConfig config, TTitle title, TWidget widget)
    {
        Config = config;
        Title = title;
        Widget = widget;
    }

    public TConfig Config { get; }

    public TTitle Title { get; }

    public TWidget Widget { get; }

    public bool Equals(WidgetSelection<TConfig, TTitle, TWidget> obj) =>
        obj != null && EqualityComparer<TConfig>.Default.Equals(Config, obj.Config)
        && EqualityComparer<TTitle>.Default.Equals(Title, obj.Title) && EqualityComparer<TWidget>.Default.Equals(Widget, obj.Widget);

    public override bool Equals(object obj) => Equals(obj as WidgetSelection<TConfig, TTitle, TWidget>);

    public override int GetHashCode() => HashCode.Combine(Config, Title, Widget);
}

/// <summary>A widget's edited config with its title.</summary>
[Serializable]
public sealed class ConfigValuePair<TConfig, TTitle> : IEquatable<ConfigValuePair<TConfig, TTitle>>
{
    public ConfigValuePair(TConfig config, TTitle title)
    {
        Config = config;
        Title = title;
    }

    public TConfig Config { get; }

    public TTitle Title { get; }

    public bool Equals(ConfigValuePair<TConfig, TTitle> obj) =>
        obj != null && EqualityComparer<TConfig>.Default.Equals(Config, obj.Config) && EqualityComparer<TTitle>.Default.Equals(Title, obj.Title);

    public override bool Equals(object obj) => Equals(obj as ConfigValuePair<TConfig, TTitle>);

    public override int GetHashCode() => HashCode.Combine(Config, Title);
}

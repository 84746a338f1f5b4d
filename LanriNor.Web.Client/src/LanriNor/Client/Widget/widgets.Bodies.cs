/*
 * Gives ten widget kinds a config view with nothing to configure. Each Invoke ignores its props
 * and returns the Invoke of its own pass-through field, so the view builder gets a fragment for
 * every widget kind.
 */
using Fun.Blazor;
using LanriNor.Client.Components;

namespace LanriNor.Client.Widget;

// The lost bodies of widgets.cs' empty config views: a widget without settings shows nothing in
// its config view (each view renders the pass-through beside it).
public static partial class Widgets
{
    internal sealed partial class EmptyConfigViewAlpha
    {
        /// <summary>
        /// props is not read; the returned delegate is bound to IndexPassthroughFirst, not shared
        /// with the other nine classes.
        /// </summary>
        public override NodeRenderFragment Invoke(WidgetConfigViewProp props) => IndexPassthroughFirst.Invoke;
    }

    internal sealed partial class EmptyConfigViewBeta
    {
        /// <summary>
        /// Same shape as Alpha, bound to IndexPassthroughSecond.
        /// </summary>
        public override NodeRenderFragment Invoke(WidgetConfigViewProp props) => IndexPassthroughSecond.Invoke;
    }

    internal sealed partial class EmptyConfigViewGamma
    {
        public override NodeRenderFragment Invoke(WidgetConfigViewProp props) => IndexPassthroughThird.Invoke;
    }

    internal sealed partial class EmptyConfigViewDelta
    {
        public override NodeRenderFragment Invoke(WidgetConfigViewProp props) => IndexPassthroughFourth.Invoke;
    }

    internal sealed partial class EmptyConfigViewEpsilon
    {
        public override NodeRenderFragment Invoke(WidgetConfigViewProp props) => IndexPassthroughFifth.Invoke;
    }

    internal sealed partial class EmptyConfigViewZeta
    {
        /// <summary>
        /// Same shape again; each class keeps its own pass-through field.
        /// </summary>
        public override NodeRenderFragment Invoke(WidgetConfigViewProp props) => IndexPassthroughSixth.Invoke;
    }

    internal sealed partial class EmptyConfigViewEta
    {
        public override NodeRenderFragment Invoke(WidgetConfigViewProp props) => IndexPassthroughSeventh.Invoke;
    }

    internal sealed partial class EmptyConfigViewTheta
    {
        public override NodeRenderFragment Invoke(WidgetConfigViewProp props) => IndexPassthroughEighth.Invoke;
    }

    internal sealed partial class EmptyConfigViewIota
    {
        public override NodeRenderFragment Invoke(WidgetConfigViewProp props) => IndexPassthroughNinth.Invoke;
    }

    internal sealed partial class EmptyConfigViewKappa
    {
        /// <summary>
        /// Last of the ten, bound to IndexPassthroughTenth.
        /// </summary>
        public override NodeRenderFragment Invoke(WidgetConfigViewProp props) => IndexPassthroughTenth.Invoke;
    }
}

/*
 * Builds the alert banners shown atop three setup dialogs, as three near-identical sets. In each
 * set, one mapper turns an optional job message into an error-style alert, or into an empty
 * fragment when there is none. A second mapper turns the transfer target into a translated
 * no-tool-cart alert while the toolCartId field is null. Every result is wrapped in
 * AValModule.constant, so an alert never changes on its own; a new one appears only when the
 * adaptive binding calls Invoke again with a new message or transfer target.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns
{
    // The lost bodies of the alerts atop the tool setup (AllocationFragments), machine setup
    // (RenderFragments) and offloader (AllocationColumns) dialogs, written like the planner's
    // (AllocationColumns2.Dialog.cs) from the alert pieces beside them: the job's warning as an
    // error alert, and an error alert while the job has no tool cart (bound to the transfer
    // target, so it is drawn again when that changes). The tool cart message key is not in the
    // first commit.
    internal static partial class AllocationFragments
    {
        internal sealed partial class EmptyKeyBinder
        {
            /// <summary>
            /// F# None arrives here as null, so a missing message yields EmptyRenderer. Otherwise
            /// the message's Value becomes the alert's child content, next to the severity
            /// attribute writer.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> message) =>
                AValModule.constant(message == null
                    ? new NodeRenderFragment(EmptyRenderer.Invoke)
                    : new NodeRenderFragment(new AlertRenderer(new AttrRenderFragment(SeverityRenderer.Invoke), new NodeRenderFragment(new MessageContentRenderer(message.Value).Invoke)).Invoke));
        }

        internal sealed partial class ToolCartTitleSelector
        {
            /// <summary>
            /// The branch rests on the toolCartId field. While it is null, the alert shows the
            /// translated Domain.MachiningLean.NoToolCart key, which takes no format arguments;
            /// otherwise PassThroughRenderer is used.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> transferTarget) =>
                AValModule.constant(toolCartId == null
                    ? new NodeRenderFragment(new AlertComponentRenderer(new AttrRenderFragment(SeverityComponentRenderer.Invoke), new NodeRenderFragment(new TextContentRenderer(i18n.tran("Domain.MachiningLean.NoToolCart", Array.Empty<object>())).Invoke)).Invoke)
                    : new NodeRenderFragment(PassThroughRenderer.Invoke));
        }
    }

    internal static partial class RenderFragments
    {
        internal sealed partial class JobWarningMessageMapper
        {
            /// <summary>
            /// Same rule as the tool setup mapper: None (null) gives EmptyFragmentRenderer, and
            /// Some puts the text in an alert styled by ErrorSeverityRenderer.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> message) =>
                AValModule.constant(message == null
                    ? new NodeRenderFragment(EmptyFragmentRenderer.Invoke)
                    : new NodeRenderFragment(new AlertChildContentRenderer(new AttrRenderFragment(ErrorSeverityRenderer.Invoke), new NodeRenderFragment(new MessageContentRenderer(message.Value).Invoke)).Invoke));
        }

        internal sealed partial class ToolCartBindingFunction
        {
            /// <summary>
            /// The constant value is rebuilt on each call, so the no-tool-cart alert follows
            /// toolCartId whenever the binding calls this again.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> transferTarget) =>
                AValModule.constant(toolCartId == null
                    ? new NodeRenderFragment(new AlertWithChildRenderer(new AttrRenderFragment(ErrorSeverityBadgeRenderer.Invoke), new NodeRenderFragment(new TextContentRenderer2(i18n.tran("Domain.MachiningLean.NoToolCart", Array.Empty<object>())).Invoke)).Invoke)
                    : new NodeRenderFragment(NullFragmentRenderer.Invoke));
        }
    }

    internal static partial class AllocationColumns
    {
        internal sealed partial class EmptyMessageMapper
        {
            /// <summary>
            /// None (null) draws NoOpNodeFragment; Some wraps the text in a MudAlertFragment with
            /// SeverityAttrFragment.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> message) =>
                AValModule.constant(message == null
                    ? new NodeRenderFragment(NoOpNodeFragment.Invoke)
                    : new NodeRenderFragment(new MudAlertFragment(new AttrRenderFragment(SeverityAttrFragment.Invoke), new NodeRenderFragment(new ContentFragment3(message.Value).Invoke)).Invoke));
        }

        internal sealed partial class ToolCartIdMapper
        {
            /// <summary>
            /// While toolCartId is null, the translated no-tool-cart alert shows; otherwise the
            /// same NoOpNodeFragment used for a missing message is drawn.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> transferTarget) =>
                AValModule.constant(toolCartId == null
                    ? new NodeRenderFragment(new MudAlertWithContent(new AttrRenderFragment(SeverityAttrFragmentAlt.Invoke), new NodeRenderFragment(new TextContentFragment(i18n.tran("Domain.MachiningLean.NoToolCart", Array.Empty<object>())).Invoke)).Invoke)
                    : new NodeRenderFragment(NoOpNodeFragment.Invoke));
        }
    }
}

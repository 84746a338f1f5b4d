/*
 * Builds the Blazor render fragments for one site's cost-center settings: an autocomplete editor
 * for a single cost-center slot, an IFH enable switch, a tooltip, and a styled paper. Most
 * attribute renderers wrap an earlier AttrRenderFragment, call it first, add their own attribute
 * at the sequence number it returned, and return the next number, so one rising index runs through
 * the whole chain. Component renderers open a MudBlazor component at index, run their attribute
 * chain from index + 1, then add child content or trailing attributes, close the component and
 * return the next free number. User changes produce a rebuilt SiteCostCenterConfig that goes to
 * UpdateSiteCostCenters with setSiteCostCenters, siteCostCenters and siteNr.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using MudBlazor;
using LanriNor.Client.Share;
using LanriNor.Share.Logistics;

namespace LanriNor.Client.Logistics.SmartBooker;
using CostCenter = LanriNor.Share.Logistics.CostCenter; // the folder namespace Logistics.CostCenter hides the record

public static partial class GeneralConfigView
{
    internal sealed partial class CostCenterEditorState
    {
        /// <summary>
        /// Captures everything one autocomplete slot needs. setter decides which cost-center field
        /// of the record a selection replaces, and currentValue is the selection shown now.
        /// </summary>
        public CostCenterEditorState(bool isDisabled, I18n i18n, FSharpList<CostCenter> allCostCenters, FSharpFunc<FSharpList<SiteCostCenterConfig>, Unit> setSiteCostCenters, FSharpList<Tuple<int, SiteCostCenterConfig>> siteCostCenters, int siteNr, SiteCostCenterConfig siteCostCenter, string label, int costCenterType, FSharpFunc<CostCenter, SiteCostCenterConfig> setter, FSharpOption<CostCenter> currentValue)
        {
            this.isDisabled = isDisabled;
            this.i18n = i18n;
            this.allCostCenters = allCostCenters;
            this.setSiteCostCenters = setSiteCostCenters;
            this.siteCostCenters = siteCostCenters;
            this.siteNr = siteNr;
            this.siteCostCenter = siteCostCenter;
            this.label = label;
            this.costCenterType = costCenterType;
            this.setter = setter;
            this.currentValue = currentValue;
        }

        /// <summary>
        /// Emits an Autocomplete&lt;CostCenter&gt; with its attributes. Each setter is built around
        /// the fragment made just before it, so a single call on the last one, toStringAttr, emits
        /// the whole chain starting at index + 1.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<Autocomplete<CostCenter>>(index);

            // The tuple differs for every label and site pair, so two slots of one site, or the
            // same slot on two sites, never share a key value.
            var key = new Tuple<string, int>(label, siteNr);
            var keyAttr = new AttrRenderFragment(new KeyAttributeSetter(key).Invoke);
            // The translation key is the fixed prefix plus label, so label must match the last
            // part of an existing key.
            string labelText = i18n.tran("Widgets.Logistics.GeneralConfig." + label, Array.Empty<object>());
            var labelAttr = new AttrRenderFragment(new LabelAttributeSetter(keyAttr, labelText).Invoke);
            var adornmentAttr = new AttrRenderFragment(new AdornmentAttributeSetter(labelAttr).Invoke);
            var adornmentIconAttr = new AttrRenderFragment(new AdornmentIconAttributeSetter(adornmentAttr).Invoke);
            var disabledAttr = new AttrRenderFragment(new DisabledAttributeSetter(isDisabled, adornmentIconAttr).Invoke);
            // An F# option None is represented as null, so hasError is true exactly when no cost
            // center is selected.
            bool hasError = (object)currentValue == null;
            var errorAttr = new AttrRenderFragment(new ErrorAttributeSetter(disabledAttr, hasError).Invoke);
            var valueAttr = new AttrRenderFragment(new ValueAttributeSetter(currentValue, errorAttr).Invoke);
            var valueChangedAttr = new AttrRenderFragment(new ValueChangedAttributeSetter(setSiteCostCenters, siteCostCenters, siteNr, setter, valueAttr).Invoke);
            // The search function receives the full list, the site's current record and
            // costCenterType, and answers a search string with a Task of matching cost centers.
            FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchFunc = new CostCenterSearchFunc(allCostCenters, siteCostCenter, costCenterType);
            var searchAttr = new AttrRenderFragment(new SearchFuncAttributeSetter(valueChangedAttr, searchFunc).Invoke);
            // A single shared selector turns each CostCenter into the text shown in the field and
            // its list.
            FSharpFunc<CostCenter, string> toStringFunc = CaptionStringSelector.Instance;
            var toStringAttr = new AttrRenderFragment(new ToStringFuncAttributeSetter(searchAttr, toStringFunc).Invoke);

            int next = toStringAttr.Invoke(comp, builder, index + 1);
            // Clearable goes at the number the chain returned, after every chained attribute.
            builder.AddAttribute(next, "Clearable", true);
            builder.CloseComponent();
            // Returns the first sequence number not used by this component, for the caller's next
            // frame.
            return next + 1;
        }
    }

    /// <summary>
    /// Copies the record with costCenterSpent, the second constructor argument, replaced by the
    /// chosen cost center's Nr. The other setters follow the same pattern, and the digit in each
    /// name is the position of the argument it replaces.
    /// </summary>
    internal sealed class CostCenterNrSetter2 : FSharpFunc<CostCenter, SiteCostCenterConfig>
    {
        /// <summary>
        /// The record as it stood when the setter was made. Every other field of the result comes
        /// from this snapshot.
        /// </summary>
        public SiteCostCenterConfig siteCostCenter;

        internal CostCenterNrSetter2(SiteCostCenterConfig siteCostCenter)
        {
            this.siteCostCenter = siteCostCenter;
        }

        /// <summary>
        /// Example: for a record of site 3 and a chosen cost center with Nr 4711, the result keeps
        /// site 3 and every field except costCenterSpent, which becomes 4711.
        /// </summary>
        public override SiteCostCenterConfig Invoke(CostCenter x) =>
            new SiteCostCenterConfig(siteCostCenter.siteNr, x.Nr, siteCostCenter.costCenterScrap, siteCostCenter.costCenterToolStore, siteCostCenter.costCenterRackStore, siteCostCenter.costCenterInspection, siteCostCenter.costCenterNotBookable, siteCostCenter.enableIfh, siteCostCenter.costCenterIfh);
    }

    internal sealed class CostCenterNrSetter3 : FSharpFunc<CostCenter, SiteCostCenterConfig>
    {
        public SiteCostCenterConfig siteCostCenter;

        internal CostCenterNrSetter3(SiteCostCenterConfig siteCostCenter)
        {
            this.siteCostCenter = siteCostCenter;
        }

        /// <summary>
        /// Replaces costCenterScrap, the third argument. The rest, including enableIfh and
        /// costCenterIfh, is copied unchanged.
        /// </summary>
        public override SiteCostCenterConfig Invoke(CostCenter x) =>
            new SiteCostCenterConfig(siteCostCenter.siteNr, siteCostCenter.costCenterSpent, x.Nr, siteCostCenter.costCenterToolStore, siteCostCenter.costCenterRackStore, siteCostCenter.costCenterInspection, siteCostCenter.costCenterNotBookable, siteCostCenter.enableIfh, siteCostCenter.costCenterIfh);
    }

    internal sealed class CostCenterNrSetter4 : FSharpFunc<CostCenter, SiteCostCenterConfig>
    {
        public SiteCostCenterConfig siteCostCenter;

        internal CostCenterNrSetter4(SiteCostCenterConfig siteCostCenter)
        {
            this.siteCostCenter = siteCostCenter;
        }

        /// <summary>
        /// Replaces costCenterToolStore, the fourth argument.
        /// </summary>
        public override SiteCostCenterConfig Invoke(CostCenter x) =>
            new SiteCostCenterConfig(siteCostCenter.siteNr, siteCostCenter.costCenterSpent, siteCostCenter.costCenterScrap, x.Nr, siteCostCenter.costCenterRackStore, siteCostCenter.costCenterInspection, siteCostCenter.costCenterNotBookable, siteCostCenter.enableIfh, siteCostCenter.costCenterIfh);
    }

    internal sealed class CostCenterNrSetter5 : FSharpFunc<CostCenter, SiteCostCenterConfig>
    {
        public SiteCostCenterConfig siteCostCenter;

        internal CostCenterNrSetter5(SiteCostCenterConfig siteCostCenter)
        {
            this.siteCostCenter = siteCostCenter;
        }

        /// <summary>
        /// Replaces costCenterRackStore, the fifth argument.
        /// </summary>
        public override SiteCostCenterConfig Invoke(CostCenter x) =>
            new SiteCostCenterConfig(siteCostCenter.siteNr, siteCostCenter.costCenterSpent, siteCostCenter.costCenterScrap, siteCostCenter.costCenterToolStore, x.Nr, siteCostCenter.costCenterInspection, siteCostCenter.costCenterNotBookable, siteCostCenter.enableIfh, siteCostCenter.costCenterIfh);
    }

    internal sealed class CostCenterNrSetter6 : FSharpFunc<CostCenter, SiteCostCenterConfig>
    {
        public SiteCostCenterConfig siteCostCenter;

        internal CostCenterNrSetter6(SiteCostCenterConfig siteCostCenter)
        {
            this.siteCostCenter = siteCostCenter;
        }

        /// <summary>
        /// Replaces costCenterInspection, the sixth argument.
        /// </summary>
        public override SiteCostCenterConfig Invoke(CostCenter x) =>
            new SiteCostCenterConfig(siteCostCenter.siteNr, siteCostCenter.costCenterSpent, siteCostCenter.costCenterScrap, siteCostCenter.costCenterToolStore, siteCostCenter.costCenterRackStore, x.Nr, siteCostCenter.costCenterNotBookable, siteCostCenter.enableIfh, siteCostCenter.costCenterIfh);
    }

    internal sealed class CostCenterNrSetter7 : FSharpFunc<CostCenter, SiteCostCenterConfig>
    {
        public SiteCostCenterConfig siteCostCenter;

        internal CostCenterNrSetter7(SiteCostCenterConfig siteCostCenter)
        {
            this.siteCostCenter = siteCostCenter;
        }

        /// <summary>
        /// Replaces costCenterNotBookable, the seventh argument. The IFH fields stay as they were.
        /// </summary>
        public override SiteCostCenterConfig Invoke(CostCenter x) =>
            new SiteCostCenterConfig(siteCostCenter.siteNr, siteCostCenter.costCenterSpent, siteCostCenter.costCenterScrap, siteCostCenter.costCenterToolStore, siteCostCenter.costCenterRackStore, siteCostCenter.costCenterInspection, x.Nr, siteCostCenter.enableIfh, siteCostCenter.costCenterIfh);
    }

    /// <summary>
    /// Adds a fixed inline style attribute at index and returns index + 1.
    /// </summary>
    internal static class PopupStyleRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Borrows a StringBuilder from the Fun.Blazor pool. The finally block returns it even
            // when AddAttribute throws.
            var sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
            try
            {
                // Together with the next line this yields the text "width: 200px; padding: 5px; ".
                sb.Append("width").Append(": ").Append(200).Append("px; ");
                sb.Append("padding").Append(": ").Append(5).Append("px; ");
                builder.AddAttribute(index, "style", sb.ToString());
            }
            finally
            {
                Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
            }
            return index + 1;
        }
    }

    /// <summary>
    /// Emits the translated IFH tip as a text frame at index.
    /// </summary>
    internal sealed class IfhTipRenderer
    {
        public I18n i18n;

        public IfhTipRenderer(I18n i18n)
        {
            this.i18n = i18n;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, i18n.tran("Widgets.Logistics.IFHTip", Array.Empty<object>()));
            return index + 1;
        }
    }

    /// <summary>
    /// Turns a NodeRenderFragment plus its component into a plain RenderFragment, so it can be
    /// passed as ChildContent.
    /// </summary>
    internal sealed class ComponentContentRenderer
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ComponentContentRenderer(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder builder)
        {
            // Child content gets its own frame sequence, so numbering starts again at 0 here.
            content.Invoke(comp, builder, 0);
        }
    }

    internal sealed class PaperRenderer
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public PaperRenderer(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        /// <summary>
        /// Emits a MudPaper with its attributes from index + 1. ChildContent follows at the number
        /// the attributes returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudPaper>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentContentRenderer(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Like ComponentContentRenderer, but the component arrives as an F# option.
    /// </summary>
    internal sealed class OptionalComponentRenderer
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public OptionalComponentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder builder)
        {
            // DefaultArg yields the wrapped component for Some and null for None.
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), builder, 0);
        }
    }

    internal sealed class ArrowTooltipRenderer
    {
        public NodeRenderFragment fragment;

        public ArrowTooltipRenderer(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        /// <summary>
        /// Adds Arrow at index and TooltipContent at index + 1, and returns index + 2.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Arrow", true);
            int next = index + 1;
            // The component is always wrapped as Some here, so OptionalComponentRenderer passes it
            // on as it is.
            var someComp = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(next, "TooltipContent", new RenderFragment(new OptionalComponentRenderer(fragment, someComp).Invoke));
            return next + 1;
        }
    }

    /// <summary>
    /// The first link of the switch's attribute chain. It wraps no earlier fragment and adds Label
    /// straight at index.
    /// </summary>
    internal sealed class SwitchLabelRenderer
    {
        public string label;

        public SwitchLabelRenderer(string label)
        {
            this.label = label;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Label", label);
            return index + 1;
        }
    }

    internal sealed class ColorRenderer
    {
        public AttrRenderFragment render;

        public ColorRenderer(AttrRenderFragment render)
        {
            this.render = render;
        }

        /// <summary>
        /// Runs the wrapped fragment first, then adds Color.Primary at the number it returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Color", Color.Primary);
            return next + 1;
        }
    }

    internal sealed class CheckedRenderer
    {
        public bool enableIFH;
        public AttrRenderFragment render;

        public CheckedRenderer(bool enableIFH, AttrRenderFragment render)
        {
            this.enableIFH = enableIFH;
            this.render = render;
        }

        /// <summary>
        /// Binds the switch state through the "Value" parameter after the wrapped attributes.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Value", enableIFH);
            return next + 1;
        }
    }

    /// <summary>
    /// Handles a toggle of the IFH switch for one site by rebuilding that site's record.
    /// </summary>
    internal sealed class SwitchChangeHandler
    {
        public FSharpFunc<FSharpList<SiteCostCenterConfig>, Unit> setSiteCostCenters;
        public FSharpList<Tuple<int, SiteCostCenterConfig>> siteCostCenters;
        public int siteNr;
        public SiteCostCenterConfig siteCostCenter;

        public SwitchChangeHandler(FSharpFunc<FSharpList<SiteCostCenterConfig>, Unit> setSiteCostCenters, FSharpList<Tuple<int, SiteCostCenterConfig>> siteCostCenters, int siteNr, SiteCostCenterConfig siteCostCenter)
        {
            this.setSiteCostCenters = setSiteCostCenters;
            this.siteCostCenters = siteCostCenters;
            this.siteNr = siteNr;
            this.siteCostCenter = siteCostCenter;
        }

        internal void Invoke(bool enabled)
        {
            // Every toggle, on or off, stores Some(enabled) in enableIfh and writes -1 into
            // costCenterIfh, so an earlier IFH cost-center value never survives a toggle. The
            // other cost-center fields are copied from the snapshot.
            UpdateSiteCostCenters(setSiteCostCenters, siteCostCenters, siteNr, new SiteCostCenterConfig(siteCostCenter.siteNr, siteCostCenter.costCenterSpent, siteCostCenter.costCenterScrap, siteCostCenter.costCenterToolStore, siteCostCenter.costCenterRackStore, siteCostCenter.costCenterInspection, siteCostCenter.costCenterNotBookable, FSharpOption<bool>.Some(enabled), -1));
        }
    }

    internal sealed class CheckedChangedRenderer
    {
        public FSharpFunc<FSharpList<SiteCostCenterConfig>, Unit> setSiteCostCenters;
        public FSharpList<Tuple<int, SiteCostCenterConfig>> siteCostCenters;
        public int siteNr;
        public SiteCostCenterConfig siteCostCenter;
        public AttrRenderFragment render;

        public CheckedChangedRenderer(FSharpFunc<FSharpList<SiteCostCenterConfig>, Unit> setSiteCostCenters, FSharpList<Tuple<int, SiteCostCenterConfig>> siteCostCenters, int siteNr, SiteCostCenterConfig siteCostCenter, AttrRenderFragment render)
        {
            this.setSiteCostCenters = setSiteCostCenters;
            this.siteCostCenters = siteCostCenters;
            this.siteNr = siteNr;
            this.siteCostCenter = siteCostCenter;
            this.render = render;
        }

        /// <summary>
        /// Adds ValueChanged after the wrapped attributes, with a fresh handler built from the
        /// captured site state.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            var handler = new SwitchChangeHandler(setSiteCostCenters, siteCostCenters, siteNr, siteCostCenter);
            // comp is passed to EventCallback.Factory as the receiver, so Blazor delivers the
            // change event through that component.
            builder.AddAttribute<bool>(next, "ValueChanged", EventCallback.Factory.Create<bool>(comp, new Action<bool>(handler.Invoke)));
            return next + 1;
        }
    }

    /// <summary>
    /// Renders the IFH enable switch of one site. enableIFH supplies its shown state, and
    /// isDisabled blocks input.
    /// </summary>
    internal sealed class IfhSwitchRenderer
    {
        public bool isDisabled;
        public I18n i18n;
        public FSharpFunc<FSharpList<SiteCostCenterConfig>, Unit> setSiteCostCenters;
        public FSharpList<Tuple<int, SiteCostCenterConfig>> siteCostCenters;
        public int siteNr;
        public SiteCostCenterConfig siteCostCenter;
        public bool enableIFH;

        public IfhSwitchRenderer(bool isDisabled, I18n i18n, FSharpFunc<FSharpList<SiteCostCenterConfig>, Unit> setSiteCostCenters, FSharpList<Tuple<int, SiteCostCenterConfig>> siteCostCenters, int siteNr, SiteCostCenterConfig siteCostCenter, bool enableIFH)
        {
            this.isDisabled = isDisabled;
            this.i18n = i18n;
            this.setSiteCostCenters = setSiteCostCenters;
            this.siteCostCenters = siteCostCenters;
            this.siteNr = siteNr;
            this.siteCostCenter = siteCostCenter;
            this.enableIFH = enableIFH;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Example with index 10: the switch opens at 10, then Label goes at 11, Color at 12,
            // Value at 13 and ValueChanged at 14. Disabled goes at 15, and 16 is returned.
            builder.OpenComponent<MudSwitch<bool>>(index);
            string labelText = i18n.tran("Widgets.Logistics.EnableIFH", Array.Empty<object>());
            var labelAttr = new AttrRenderFragment(new SwitchLabelRenderer(labelText).Invoke);
            var colorAttr = new AttrRenderFragment(new ColorRenderer(labelAttr).Invoke);
            var checkedAttr = new AttrRenderFragment(new CheckedRenderer(enableIFH, colorAttr).Invoke);
            // Each renderer wraps the one before it, so the outermost call runs Label first and
            // ValueChanged last.
            var checkedChangedAttr = new AttrRenderFragment(new CheckedChangedRenderer(setSiteCostCenters, siteCostCenters, siteNr, siteCostCenter, checkedAttr).Invoke);
            int next = checkedChangedAttr.Invoke(comp, builder, index + 1);
            // Disabled is added outside the chain, at the number the chain returned.
            builder.AddAttribute(next, "Disabled", isDisabled);
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Adapts the tooltip body into a RenderFragment with a fresh sequence starting at 0, the same
    /// way ComponentContentRenderer does for the paper.
    /// </summary>
    internal sealed class TooltipChildRenderer
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public TooltipChildRenderer(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder builder)
        {
            content.Invoke(comp, builder, 0);
        }
    }

    internal sealed class TooltipRenderer
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public TooltipRenderer(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        /// <summary>
        /// Emits a MudTooltip. Its attributes run from index + 1, and the wrapped content becomes
        /// ChildContent at the number they return.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTooltip>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new TooltipChildRenderer(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class CostCenterToSiteConfig : FSharpFunc<CostCenter, SiteCostCenterConfig>
    {
        /// <summary>
        /// The record that this function's result is built from.
        /// </summary>
        public SiteCostCenterConfig siteCostCenter;
    }
}

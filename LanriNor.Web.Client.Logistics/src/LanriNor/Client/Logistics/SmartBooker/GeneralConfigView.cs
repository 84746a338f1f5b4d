/*
 * Builds Fun.Blazor render fragments for a general configuration editor: cost center rows for each
 * site, a sound section with an upload button and six sound selectors, and a host fragment for the
 * whole view. Small FSharpFunc subclasses and renderer classes act as closures. The filters and
 * mappers pair site numbers with their cost center configurations. Each attribute renderer writes
 * one attribute at a given sequence index and returns the next free index, so fragments are
 * chained by passing each result into the next call. The sound selectors read and write the form's
 * Sounds field through getter and setter pairs, which sends edits back into the adaptive form.
 */
namespace LanriNor.Client.Logistics.SmartBooker;

using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using LanriNor.Share;
using LanriNor.Share.Logistics;

[AutoOpen]
public static partial class GeneralConfigView
{
    /// <summary>
    /// Rebuilds the whole configuration list rather than patching one entry. Each (siteNr, config)
    /// pair goes through SiteCostCenterReplacer, which is given the target site and the new value,
    /// and the mapped list goes to the setter. List.map keeps the input order, and the result holds
    /// only configs, without the paired site numbers.
    /// </summary>
    internal static void UpdateSiteCostCenters(
        FSharpFunc<FSharpList<SiteCostCenterConfig>, Unit> setSiteCostCenters,
        FSharpList<Tuple<int, SiteCostCenterConfig>> siteCostCenters,
        int siteNr,
        SiteCostCenterConfig newValue)
    {
        setSiteCostCenters.Invoke(
            ListModule.Map<Tuple<int, SiteCostCenterConfig>, SiteCostCenterConfig>(
                new SiteCostCenterReplacer(siteNr, newValue),
                siteCostCenters));
    }

    internal static NodeRenderFragment SiteCostCenterRow(
        bool isDisabled,
        I18n i18n,
        FSharpList<CostCenter> allCostCenters,
        FSharpFunc<FSharpList<SiteCostCenterConfig>, Unit> setSiteCostCenters,
        FSharpList<Tuple<int, SiteCostCenterConfig>> siteCostCenters,
        int siteNr,
        SiteCostCenterConfig siteCostCenter,
        string label,
        int costCenterType,
        int nr,
        FSharpFunc<CostCenter, SiteCostCenterConfig> setter)
    {
        // TryFind returns the first cost center that passes CostCenterNrFilter for nr. In C#, None
        // appears as null, so the editor state may receive a null option when nothing matches.
        FSharpOption<CostCenter> costCenter = SeqModule.TryFind<CostCenter>(new CostCenterNrFilter(nr), allCostCenters);

        // Every argument is captured in the state object, so the row renders later with the values
        // from this call.
        return new NodeRenderFragment(
            new CostCenterEditorState(isDisabled, i18n, allCostCenters, setSiteCostCenters, siteCostCenters, siteNr, siteCostCenter, label, costCenterType, setter, costCenter).Invoke);
    }

    internal static NodeRenderFragment SoundSelectRow(
        bool isDisabled,
        I18n i18n,
        FSharpList<Audio> audioes,
        string label,
        IAdaptiveValue<Tuple<string, FSharpFunc<string, Unit>>> binding)
    {
        // AVal.bind rebuilds the select field whenever the binding's (value, update) pair changes.
        // adapt.Run turns that adaptive fragment into one that re-renders on each change.
        return Fun.Blazor.DslAdaptive.adapt.Run(
            AValModule.bind<Tuple<string, FSharpFunc<string, Unit>>, NodeRenderFragment>(
                new SelectFieldBuilder(isDisabled, i18n, audioes, label),
                binding));
    }

    /// <summary>
    /// Projects the form's Sounds field into a (value, update) pair through SoundLensClosure, built
    /// from the given getter and setter. Because AVal.map is used, the pair is recomputed whenever
    /// the Sounds field changes.
    /// </summary>
    internal static IAdaptiveValue<Tuple<TValue, FSharpFunc<TInput, Unit>>> BindSoundSetting<TValue, TInput>(
        AdaptiveForm<GeneralConfig, string> configForm,
        FSharpFunc<Sounds, TValue> getter,
        FSharpFunc<Sounds, FSharpFunc<TInput, Sounds>> setter)
    {
        return AValModule.map<Tuple<Sounds, FSharpFunc<Sounds, Unit>>, Tuple<TValue, FSharpFunc<TInput, Unit>>>(
            new SoundLensClosure<TValue, TInput>(getter, setter),
            configForm.UseField<Sounds>(x => x.Sounds));
    }

    /// <summary>
    /// Writes straight into the supplied builder and returns the next free sequence index. The
    /// order is: the upload button, a vertical spacer, then six sound selectors.
    /// </summary>
    internal static int SoundSettingsSection(
        bool isDisabled,
        AdaptiveForm<GeneralConfig, string> configForm,
        IComponentHook hook,
        I18n i18n,
        FSharpList<Audio> audioes,
        IComponent comp,
        RenderTreeBuilder builder,
        Unit unit)
    {
        // The upload accepts audio MIME types and is handled by InputFileUploadHandler, which
        // holds the component hook. The button label is translated, and the fourth argument is
        // icon markup given as a string. isDisabled is passed through so the button follows the
        // section's disabled state.
        NodeRenderFragment uploadFile = InputFile.Upload(
            "audio/*",
            new InputFileUploadHandler(hook),
            FSharpOption<string>.Some(i18n.tran("Common.BtnUploadFile", Array.Empty<object>())),
            FSharpOption<string>.Some("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 2H8c-1.1 0-2 .9-2 2v12c0 1.1.9 2 2 2h12c1.1 0 2-.9 2-2V4c0-1.1-.9-2-2-2zm-2 5h-3v5.5c0 1.38-1.12 2.5-2.5 2.5S10 13.88 10 12.5s1.12-2.5 2.5-2.5c.57 0 1.08.19 1.5.51V5h4v2zM4 6H2v14c0 1.1.9 2 2 2h14v-2H4V6z\"/>"),
            null,
            FSharpOption<bool>.Some(true),
            FSharpOption<Variant>.Some(Variant.Outlined),
            null,
            FSharpOption<bool>.Some(isDisabled),
            null,
            null,
            null,
            null);
        // Numbering starts at 0. Each Invoke returns the index after its own frames, and that
        // index must feed the next call; otherwise two fragments would reuse the same sequence
        // numbers.
        int afterUpload = uploadFile.Invoke(comp, builder, 0);
        int afterSpace = LanriNor.Client.Share.BasicControls.spaceV4.Invoke(comp, builder, afterUpload);

        // Each row takes a translation key as its label and a getter/setter pair for one sound
        // slot. The string type arguments mean the selector reads and writes that slot as text.
        NodeRenderFragment entryAccepted = SoundSelectRow(isDisabled, i18n, audioes, "EventSoundEntryAccepted", BindSoundSetting<string, string>(configForm, PrimarySoundGetter.Instance, PrimarySoundSetter.Instance));
        int afterEntryAccepted = entryAccepted.Invoke(comp, builder, afterSpace);
        NodeRenderFragment entryDenied = SoundSelectRow(isDisabled, i18n, audioes, "EventSoundEntryDenied", BindSoundSetting<string, string>(configForm, SecondarySoundGetter.Instance, SecondarySoundSetter.Instance));
        int afterEntryDenied = entryDenied.Invoke(comp, builder, afterEntryAccepted);
        NodeRenderFragment error = SoundSelectRow(isDisabled, i18n, audioes, "EventSoundError", BindSoundSetting<string, string>(configForm, TertiarySoundGetter.Instance, TertiarySoundSetter.Instance));
        int afterError = error.Invoke(comp, builder, afterEntryDenied);
        NodeRenderFragment bookingDone = SoundSelectRow(isDisabled, i18n, audioes, "EventSoundBookingDone", BindSoundSetting<string, string>(configForm, QuaternarySoundGetter.SoundTextGetterInstance, SoundFourthUpdater.SoundFourthUpdaterInstance));
        int afterBookingDone = bookingDone.Invoke(comp, builder, afterError);
        NodeRenderFragment notBooked = SoundSelectRow(isDisabled, i18n, audioes, "EventSoundNotBooked", BindSoundSetting<string, string>(configForm, SoundFifthGetter.SoundFifthGetterInstance, SoundFifthUpdater.SoundFifthUpdaterInstance));
        int afterNotBooked = notBooked.Invoke(comp, builder, afterBookingDone);
        // The index returned by the last selector becomes the section's result, so a caller can
        // keep appending frames after it.
        return SoundSelectRow(isDisabled, i18n, audioes, "EventSoundBelowMiniumInventory", BindSoundSetting<string, string>(configForm, SoundSixthGetter.SoundSixthGetterInstance, SoundSixthUpdater.SoundSixthUpdaterInstance)).Invoke(comp, builder, afterNotBooked);
    }

    /// <summary>
    /// Public entry point. It captures the disabled flag and the form in ConfigHostComponent, whose
    /// Invoke becomes the fragment's body.
    /// </summary>
    public static NodeRenderFragment generalConfigView(bool isDisabled, AdaptiveForm<GeneralConfig, string> configForm)
    {
        return new NodeRenderFragment(new ConfigHostComponent(isDisabled, configForm).Invoke);
    }

    /// <summary>
    /// Matches a configuration whose siteNr equals the captured site's Nr. SiteCostCenterMapper
    /// uses it for lookups.
    /// </summary>
    internal sealed class SiteCostCenterFilter : FSharpFunc<SiteCostCenterConfig, bool>
    {
        public SiteBrief site;

        internal SiteCostCenterFilter(SiteBrief site)
        {
            this.site = site;
        }

        public override bool Invoke(SiteCostCenterConfig x)
        {
            return x.siteNr == site.Nr;
        }
    }

    internal sealed class SiteCostCenterMapper : FSharpFunc<SiteBrief, Tuple<int, SiteCostCenterConfig>>
    {
        public FSharpList<SiteCostCenterConfig> siteCostCenters;

        internal SiteCostCenterMapper(FSharpList<SiteCostCenterConfig> siteCostCenters)
        {
            this.siteCostCenters = siteCostCenters;
        }

        /// <summary>
        /// Pairs a site with its configuration. If several configurations share the site number,
        /// TryFind takes the first one. If none exists, a default is created with the site's Nr, -1
        /// in the other numeric slots and null in one slot. For example, site 7 with no entry
        /// yields (7, config(7, -1, …, null, -1)).
        /// </summary>
        public override Tuple<int, SiteCostCenterConfig> Invoke(SiteBrief site)
        {
            int nr = site.Nr;
            FSharpOption<SiteCostCenterConfig> found = ListModule.TryFind<SiteCostCenterConfig>(new SiteCostCenterFilter(site), siteCostCenters);
            // The null check works because an F# None option is represented as null in C#.
            SiteCostCenterConfig config = found != null
                ? found.Value
                : new SiteCostCenterConfig(site.Nr, -1, -1, -1, -1, -1, -1, null, -1);
            return new Tuple<int, SiteCostCenterConfig>(nr, config);
        }
    }

    internal sealed class SelectedSiteFilter : FSharpFunc<Tuple<int, SiteCostCenterConfig>, bool>
    {
        public FSharpOption<int> selectedSiteNr;

        internal SelectedSiteFilter(FSharpOption<int> selectedSiteNr)
        {
            this.selectedSiteNr = selectedSiteNr;
        }

        public override bool Invoke(Tuple<int, SiteCostCenterConfig> tupledArg)
        {
            int nr = tupledArg.Item1;
            // Uses F# structural equality on options. A pair with number 3 matches only when
            // selectedSiteNr is Some 3. When nothing is selected (None), no pair matches, because
            // Some(nr) never equals None.
            return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(FSharpOption<int>.Some(nr), selectedSiteNr);
        }
    }

    internal sealed class SiteListKeyRenderer
    {
        public Tuple<FSharpList<SiteBrief>, FSharpList<Tuple<int, SiteCostCenterConfig>>> SiteLists;

        public SiteListKeyRenderer(Tuple<FSharpList<SiteBrief>, FSharpList<Tuple<int, SiteCostCenterConfig>>> siteLists)
        {
            this.SiteLists = siteLists;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The key is the tuple of both lists. When that key differs between renders, Blazor
            // rebuilds the keyed element instead of diffing it. The index is returned unchanged
            // because SetKey uses no sequence number.
            builder.SetKey(SiteLists);
            return index;
        }
    }

    internal sealed class LabelAttributeRenderer
    {
        public AttrRenderFragment render;
        public string Label;

        public LabelAttributeRenderer(AttrRenderFragment render, string label)
        {
            this.render = render;
            this.Label = label;
        }

        /// <summary>
        /// Follows the chaining pattern shared by the Label, Value, ValueChanged and Error
        /// renderers. It runs the preceding attribute fragment first, adds its own attribute at the
        /// index that fragment returned, and then hands back that index plus one.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Label", (object)Label);
            return next + 1;
        }
    }

    internal sealed class SelectedSiteValueRenderer
    {
        public FSharpOption<int> selectedSiteNr;
        public AttrRenderFragment render;

        public SelectedSiteValueRenderer(FSharpOption<int> selectedSiteNr, AttrRenderFragment render)
        {
            this.selectedSiteNr = selectedSiteNr;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            // The value is passed as an option, so the target component must accept a
            // FSharpOption<int>; None means no site is selected.
            builder.AddAttribute(next, "Value", selectedSiteNr);
            return next + 1;
        }
    }

    internal sealed class SelectedSiteNrHandler
    {
        public FSharpFunc<FSharpOption<int>, Unit> setSelectedSiteNr;

        public SelectedSiteNrHandler(FSharpFunc<FSharpOption<int>, Unit> setSelectedSiteNr)
        {
            this.setSelectedSiteNr = setSelectedSiteNr;
        }

        internal void Invoke(FSharpOption<int> value)
        {
            setSelectedSiteNr.Invoke(value);
        }
    }

    internal sealed class SelectedSiteNrChangedRenderer
    {
        public FSharpFunc<FSharpOption<int>, Unit> setSelectedSiteNr;
        public AttrRenderFragment render;

        public SelectedSiteNrChangedRenderer(FSharpFunc<FSharpOption<int>, Unit> setSelectedSiteNr, AttrRenderFragment render)
        {
            this.setSelectedSiteNr = setSelectedSiteNr;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            // The callback is created with comp as its receiver, so Blazor re-renders that
            // component after the handler runs. The handler only forwards the chosen option to
            // setSelectedSiteNr.
            builder.AddAttribute<FSharpOption<int>>(
                next,
                "ValueChanged",
                EventCallback.Factory.Create<FSharpOption<int>>(comp, new Action<FSharpOption<int>>(new SelectedSiteNrHandler(setSelectedSiteNr).Invoke)));
            return next + 1;
        }
    }

    internal sealed class ErrorAttributeRenderer
    {
        public AttrRenderFragment render;
        public bool HasError;

        public ErrorAttributeRenderer(AttrRenderFragment render, bool hasError)
        {
            this.render = render;
            this.HasError = hasError;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Error", HasError);
            return next + 1;
        }
    }

    internal sealed class SiteNrMatchFilter : FSharpFunc<Tuple<int, SiteCostCenterConfig>, bool>
    {
        public SiteBrief site;

        internal SiteNrMatchFilter(SiteBrief site)
        {
            this.site = site;
        }

        /// <summary>
        /// Compares the site number stored in the pair, not the configuration's own siteNr as
        /// SiteCostCenterFilter does.
        /// </summary>
        public override bool Invoke(Tuple<int, SiteCostCenterConfig> tupledArg)
        {
            int nr = tupledArg.Item1;
            return nr == site.Nr;
        }
    }

    internal sealed class ValueAttributeRenderer
    {
        public FSharpOption<int> Value;

        public ValueAttributeRenderer(FSharpOption<int> value)
        {
            this.Value = value;
        }

        /// <summary>
        /// Leaf attribute renderers like this one chain nothing. They write directly at the given
        /// index and use exactly one sequence number.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", Value);
            return index + 1;
        }
    }

    internal sealed class ColorAttributeRenderer
    {
        public Color Color;

        public ColorAttributeRenderer(Color color)
        {
            this.Color = color;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Color", Color);
            return index + 1;
        }
    }

    internal sealed class TextContentRenderer
    {
        public string Text;

        public TextContentRenderer(string text)
        {
            this.Text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    internal sealed class ChildContentRenderer
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ChildContentRenderer(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        /// <summary>
        /// The child content is built as a separate render fragment, so its sequence numbering
        /// restarts at 0 and does not continue the parent's index.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed class MudTextRenderer
    {
        public AttrRenderFragment attributes;
        public NodeRenderFragment content;

        public MudTextRenderer(AttrRenderFragment attributes, NodeRenderFragment content)
        {
            this.attributes = attributes;
            this.content = content;
        }

        /// <summary>
        /// Opens the MudText at index and starts its attributes at index + 1. ChildContent goes at
        /// the index the attributes return, and the result is that index plus one. For example, at
        /// index 5 with two attributes, the attributes use 6 and 7, ChildContent uses 8, and 9 is
        /// returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudText>(index);
            int next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentRenderer(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }
}

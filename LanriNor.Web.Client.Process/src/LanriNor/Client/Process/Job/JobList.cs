/*
 * Builds a Blazor job list view as render fragments. The public jobsList fragment runs
 * JobListRenderer, which opens a DIComponent<IComponentHook> keyed "JobList" and gives it
 * JobListFactory as its render function. When the factory runs with the component hook, it reads
 * the i18n object from the share store and gets a ChangeableValue<JobFilter> that becomes the
 * shared filter state, then hands both to JobListRenderState. The search field and the location
 * selection change that filter by passing FSharpFunc mappers from JobFilter to JobFilter to
 * UpdateFilter. Attributes of the search field are written by a chain of small writer objects,
 * each calling the one it wraps before adding its own attribute, so the order of wrapping fixes
 * the order of sequence numbers.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share;
using LanriNor.Share.Process;

namespace LanriNor.Client.Process.Job;

[AutoOpen]
public static partial class JobList
{
    /// <summary>
    /// Created once, together with the class, and exposed internally as JobListBuilder.
    /// </summary>
    private static readonly ComponentWithChildBuilder<DIComponent<IComponentHook>> ComponentBuilder =
        new ComponentWithChildBuilder<DIComponent<IComponentHook>>();

    /// <summary>
    /// Built once, so every read of jobsList returns this same fragment instance, backed by
    /// JobListRenderer.Invoke.
    /// </summary>
    private static readonly NodeRenderFragment Content = new NodeRenderFragment(JobListRenderer.Invoke);

    public static NodeRenderFragment jobsList => Content;

    internal static ComponentWithChildBuilder<DIComponent<IComponentHook>> JobListBuilder => ComponentBuilder;

    /// <summary>
    /// Both null and "" map to null, which is how F# represents None. Any other string, even
    /// whitespace such as " ", becomes Some(" "), so an emptied search box is stored as no search
    /// rather than as an empty search.
    /// </summary>
    internal static FSharpOption<string> ToNonEmptyOption(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }

        return FSharpOption<string>.Some(text);
    }

    /// <summary>
    /// Wraps the optional text in a SetSearchTextFilter mapper and passes it to the shared
    /// UpdateFilter path, the same way location changes are handled.
    /// </summary>
    internal static void UpdateSearchFilter(IComponentHook hook, ChangeableValue<JobFilter> filter, FSharpOption<string> x)
    {
        UpdateFilter(hook, filter, new SetSearchTextFilter(x));
    }

    /// <summary>
    /// Thunk that reads filter.Value, applies map, and writes the result back. Because the read
    /// happens when the thunk is invoked, map always sees the value current at that moment, not the
    /// value at construction.
    /// </summary>
    [Serializable]
    internal sealed class FilterUpdater : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<JobFilter> filter;
        public FSharpFunc<JobFilter, JobFilter> map;

        internal FilterUpdater(ChangeableValue<JobFilter> filter, FSharpFunc<JobFilter, JobFilter> map)
        {
            this.filter = filter;
            this.map = map;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            filter.Value = map.Invoke(filter.Value);
            // F# represents Unit as null, so returning null is the unit result expected by
            // FSharpFunc.
            return null;
        }
    }

    /// <summary>
    /// Writes one empty div, absolutely positioned across the top 174px with the tertiary palette
    /// colour. It uses two sequence numbers: with index 10 the div takes 10, the style takes 11,
    /// and 12 is returned.
    /// </summary>
    internal static class OverlayRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            builder.AddAttribute(
                index + 1,
                "style",
                "background-color: var(--mud-palette-tertiary); position: absolute; top: 0px; left: 0px; right: 0px; height: 174px; ");
            builder.CloseElement();
            return index + 2;
        }
    }

    /// <summary>
    /// Callback handed to the add button. Invoking it calls Hooks.elp with the captured hook, None
    /// as the second argument and Some(true).
    /// </summary>
    [Serializable]
    internal sealed class HookRefreshAction : FSharpFunc<Unit, Unit>
    {
        public IComponentHook hook;

        internal HookRefreshAction(IComponentHook hook)
        {
            this.hook = hook;
        }

        public override Unit Invoke(Unit _arg1)
        {
            Hooks.elp(hook, null, FSharpOption<bool>.Some(true));
            return null;
        }
    }

    /// <summary>
    /// Maps an optional location id to a constant adaptive fragment holding the add-job dialog
    /// button. The right check through HasRights for SystemRight.ExecuteAddJob happens on each
    /// invoke, and its result is passed to DialogBtn.
    /// </summary>
    [Serializable]
    internal sealed class AddJobButtonFactory : FSharpFunc<FSharpOption<int>, IAdaptiveValue<NodeRenderFragment>>
    {
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n i18n;

        internal AddJobButtonFactory(IComponentHook hook, Fun.Blazor.I18n.I18n i18n)
        {
            this.hook = hook;
            this.i18n = i18n;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> locationId)
        {
            var canAdd = LanriNor.Client.Components.Stores.HasRights(
                LanriNor.Client.Share.Hooks.GetShareStore(hook),
                new[] { SystemRight.ExecuteAddJob });

            // DefaultArg turns None into 0, so the dialog always receives Some. For example, None
            // becomes Some(0) and Some(5) stays Some(5).
            var button = JobDetailDialog.DialogBtn(
                null,
                FSharpOption<int>.Some(Operators.DefaultArg(locationId, 0)),
                FSharpOption<string>.Some(i18n.tran("Common.BtnAdd", Array.Empty<object>())),
                FSharpOption<Variant>.Some(Variant.Filled),
                FSharpOption<Color>.Some(Color.Primary),
                FSharpOption<string>.Some("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm5 11h-4v4h-2v-4H7v-2h4V7h2v4h4v2z\"/>"),
                FSharpOption<Size>.Some(Size.Medium),
                null,
                FSharpOption<bool>.Some(canAdd),
                FSharpOption<FSharpFunc<Unit, Unit>>.Some(new HookRefreshAction(hook)),
                FSharpOption<bool>.Some(true));

            // A constant adaptive value never changes by itself, so a new button appears only when
            // this factory is invoked again.
            return AValModule.constant(button);
        }
    }

    /// <summary>
    /// Stateless projection of JobFilter.locationId, shared through the single Instance.
    /// </summary>
    [Serializable]
    internal sealed class LocationIdSelector : FSharpFunc<JobFilter, FSharpOption<int>>
    {
        internal LocationIdSelector()
        {
        }

        public override FSharpOption<int> Invoke(JobFilter x)
        {
            return x.locationId;
        }

        internal static readonly LocationIdSelector Instance = new LocationIdSelector();
    }

    /// <summary>
    /// Innermost link of the attribute chain. It wraps no other fragment, writes Label at the index
    /// it is given and returns index + 1.
    /// </summary>
    internal sealed class LabelAttributeWriter
    {
        public string x;

        public LabelAttributeWriter(string x)
        {
            this.x = x;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Label", (object)x);
            return index + 1;
        }
    }

    /// <summary>
    /// Runs the wrapped fragment first, then writes Value at the number it returned. Calling render
    /// first is what keeps the numbers increasing; writing first would give two attributes the same
    /// sequence number.
    /// </summary>
    internal sealed class ValueAttributeWriter
    {
        public AttrRenderFragment render;
        public string x;

        public ValueAttributeWriter(AttrRenderFragment render, string x)
        {
            this.render = render;
            this.x = x;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Value", (object)x);
            return next + 1;
        }
    }

    [Serializable]
    internal sealed partial class SetSearchTextFilter : FSharpFunc<JobFilter, JobFilter>
    {
        /// <summary>
        /// Search text carried by this mapper, in the form produced by ToNonEmptyOption on the
        /// input path.
        /// </summary>
        public FSharpOption<string> x;

        internal SetSearchTextFilter(FSharpOption<string> x)
        {
            this.x = x;
        }
    }

    /// <summary>
    /// Receives raw text from the text field, turns it into an option, and updates the shared
    /// filter.
    /// </summary>
    [Serializable]
    internal sealed class SearchTextChangedHandler : FSharpFunc<string, Unit>
    {
        public IComponentHook hook;
        public ChangeableValue<JobFilter> filter;

        internal SearchTextChangedHandler(IComponentHook hook, ChangeableValue<JobFilter> filter)
        {
            this.hook = hook;
            this.filter = filter;
        }

        public override Unit Invoke(string x)
        {
            UpdateSearchFilter(hook, filter, ToNonEmptyOption(x));
            return null;
        }
    }

    /// <summary>
    /// Adapts an FSharpFunc&lt;string, Unit&gt; to a plain Action&lt;string&gt; so that
    /// EventCallback.Factory can wrap it. The Unit result is dropped.
    /// </summary>
    internal sealed class StringCallbackInvoker
    {
        public FSharpFunc<string, Unit> fn;

        public StringCallbackInvoker(FSharpFunc<string, Unit> fn)
        {
            this.fn = fn;
        }

        internal void Invoke(string value)
        {
            fn.Invoke(value);
        }
    }

    internal sealed class ValueChangedAttributeWriter
    {
        public AttrRenderFragment render;
        public FSharpFunc<string, Unit> fn;

        public ValueChangedAttributeWriter(AttrRenderFragment render, FSharpFunc<string, Unit> fn)
        {
            this.render = render;
            this.fn = fn;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            // The callback is created with comp as its receiver, so Blazor dispatches the event
            // through that component.
            builder.AddAttribute<string>(
                next,
                "ValueChanged",
                EventCallback.Factory.Create<string>(comp, new Action<string>(new StringCallbackInvoker(fn).Invoke)));
            return next + 1;
        }
    }

    internal sealed class AutoFocusAttributeWriter
    {
        public AttrRenderFragment render;

        public AutoFocusAttributeWriter(AttrRenderFragment render)
        {
            this.render = render;
        }

        /// <summary>
        /// Adds AutoFocus = true after the wrapped attributes, following the same
        /// run-first-then-write pattern.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "AutoFocus", true);
            return next + 1;
        }
    }

    internal sealed class AdornmentAttributeWriter
    {
        public AttrRenderFragment render;

        public AdornmentAttributeWriter(AttrRenderFragment render)
        {
            this.render = render;
        }

        /// <summary>
        /// Adds Adornment.Start after the wrapped attributes.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Adornment", (object)Adornment.Start);
            return next + 1;
        }
    }

    internal sealed class AdornmentIconAttributeWriter
    {
        public AttrRenderFragment render;

        public AdornmentIconAttributeWriter(AttrRenderFragment render)
        {
            this.render = render;
        }

        /// <summary>
        /// Adds the adornment icon markup after the wrapped attributes.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "AdornmentIcon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>");
            return next + 1;
        }
    }

    internal sealed class MarginAttributeWriter
    {
        public AttrRenderFragment render;

        public MarginAttributeWriter(AttrRenderFragment render)
        {
            this.render = render;
        }

        /// <summary>
        /// Adds Margin.Dense after the wrapped attributes. In SearchFieldRenderer this is the
        /// outermost writer.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Margin", (object)Margin.Dense);
            return next + 1;
        }
    }

    /// <summary>
    /// Renders a MudTextField&lt;string&gt; bound to the search text it was created with. Edits
    /// flow back through SearchTextChangedHandler into the shared filter.
    /// </summary>
    internal sealed class SearchFieldRenderer
    {
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n i18n;
        public ChangeableValue<JobFilter> filter;
        public FSharpOption<string> str;

        public SearchFieldRenderer(IComponentHook hook, Fun.Blazor.I18n.I18n i18n, ChangeableValue<JobFilter> filter, FSharpOption<string> str)
        {
            this.hook = hook;
            this.i18n = i18n;
            this.filter = filter;
            this.str = str;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTextField<string>>(index);

            // The chain is built from the inside out: each writer wraps the previous one. Calling
            // margin therefore writes Label, Value, ValueChanged, AutoFocus, Adornment,
            // AdornmentIcon and Margin, in that order.
            var label = new AttrRenderFragment(new LabelAttributeWriter(i18n.tran("Common.BtnSearch", Array.Empty<object>())).Invoke);
            // None is shown as an empty field.
            var value = new AttrRenderFragment(new ValueAttributeWriter(label, Operators.DefaultArg(str, "")).Invoke);
            var valueChanged = new AttrRenderFragment(new ValueChangedAttributeWriter(value, new SearchTextChangedHandler(hook, filter)).Invoke);
            var autoFocus = new AttrRenderFragment(new AutoFocusAttributeWriter(valueChanged).Invoke);
            var adornment = new AttrRenderFragment(new AdornmentAttributeWriter(autoFocus).Invoke);
            var adornmentIcon = new AttrRenderFragment(new AdornmentIconAttributeWriter(adornment).Invoke);
            var margin = new AttrRenderFragment(new MarginAttributeWriter(adornmentIcon).Invoke);

            // Starts at index + 1 because OpenComponent used index. With index 0, the attributes
            // take 1 through 7, Variant takes 8, and 9 is returned.
            int next = margin.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Variant", (object)Variant.Outlined);
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Gives each search text its own constant fragment, so the rendered field reflects the value
    /// the factory was called with.
    /// </summary>
    [Serializable]
    internal sealed class SearchFieldFactory : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
    {
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n i18n;
        public ChangeableValue<JobFilter> filter;

        internal SearchFieldFactory(IComponentHook hook, Fun.Blazor.I18n.I18n i18n, ChangeableValue<JobFilter> filter)
        {
            this.hook = hook;
            this.i18n = i18n;
            this.filter = filter;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> str)
        {
            return AValModule.constant(new NodeRenderFragment(new SearchFieldRenderer(hook, i18n, filter, str).Invoke));
        }
    }

    /// <summary>
    /// Stateless projection of JobFilter.generalSearch, shared through Instance.
    /// </summary>
    [Serializable]
    internal sealed class SearchTextSelector : FSharpFunc<JobFilter, FSharpOption<string>>
    {
        internal SearchTextSelector()
        {
        }

        public override FSharpOption<string> Invoke(JobFilter x)
        {
            return x.generalSearch;
        }

        internal static readonly SearchTextSelector Instance = new SearchTextSelector();
    }

    /// <summary>
    /// Same projection as LocationIdSelector, also exposed as a shared Instance.
    /// </summary>
    [Serializable]
    internal sealed class LocationIdProjector : FSharpFunc<JobFilter, FSharpOption<int>>
    {
        internal LocationIdProjector()
        {
        }

        public override FSharpOption<int> Invoke(JobFilter x)
        {
            return x.locationId;
        }

        internal static readonly LocationIdProjector Instance = new LocationIdProjector();
    }

    /// <summary>
    /// Toggles the location in the filter and copies every other field unchanged. If the current
    /// filter has Some(3), choosing Some(3) clears it to None, while choosing Some(5) sets Some(5).
    /// Choosing None when the filter is already None leaves it None.
    /// </summary>
    [Serializable]
    internal sealed class LocationIdFilterUpdater : FSharpFunc<JobFilter, JobFilter>
    {
        public FSharpOption<int> locationId;

        internal LocationIdFilterUpdater(FSharpOption<int> locationId)
        {
            this.locationId = locationId;
        }

        public override JobFilter Invoke(JobFilter filter)
        {
            // The static Equals accepts null (None) on either side, and F# options compare the int
            // inside them, so two separate Some(3) values count as equal.
            var newLocationId = Equals(locationId, filter.locationId) ? null : locationId;
            // The JobFilter constructor takes its arguments in this order: rcState, jobStep,
            // locationId, generalSearch, nCFolderNrs.
            return new JobFilter(filter.rcState, filter.jobStep, newLocationId, filter.generalSearch, filter.nCFolderNrs);
        }
    }

    /// <summary>
    /// Converts a selection from the location picker into an optional id and sends it through the
    /// toggling mapper, so selecting the current location a second time clears the filter.
    /// </summary>
    [Serializable]
    internal sealed class LocationSelectionHandler : FSharpFunc<FSharpOption<MlocationDetail>, Unit>
    {
        public IComponentHook hook;
        public ChangeableValue<JobFilter> filter;

        internal LocationSelectionHandler(IComponentHook hook, ChangeableValue<JobFilter> filter)
        {
            this.hook = hook;
            this.filter = filter;
        }

        public override Unit Invoke(FSharpOption<MlocationDetail> x)
        {
            // A null option means nothing was selected, which becomes a None location id.
            var locationId = x == null ? null : FSharpOption<int>.Some(x.Value.LocationId);
            UpdateFilter(hook, filter, new LocationIdFilterUpdater(locationId));
            return null;
        }
    }

    /// <summary>
    /// True only when LocationTypeId is 1 or 3.
    /// </summary>
    [Serializable]
    internal sealed class IsSpecificLocationType : FSharpFunc<MlocationDetail, bool>
    {
        internal IsSpecificLocationType()
        {
        }

        public override bool Invoke(MlocationDetail x)
        {
            return x.LocationTypeId == 1 || x.LocationTypeId == 3;
        }

        internal static readonly IsSpecificLocationType Instance = new IsSpecificLocationType();
    }

    /// <summary>
    /// True only when LocationTypeId is 1.
    /// </summary>
    [Serializable]
    internal sealed class IsLocationTypeOne : FSharpFunc<MlocationDetail, bool>
    {
        internal IsLocationTypeOne()
        {
        }

        public override bool Invoke(MlocationDetail x)
        {
            return x.LocationTypeId == 1;
        }

        internal static readonly IsLocationTypeOne Instance = new IsLocationTypeOne();
    }

    internal sealed partial class JobListRenderState
    {
        /// <summary>
        /// Holds the hook, the i18n object and the filter cell captured by JobListFactory. They are
        /// used when its Invoke runs as a NodeRenderFragment.
        /// </summary>
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n i18n;
        public ChangeableValue<JobFilter> filter;

        public JobListRenderState(IComponentHook hook, Fun.Blazor.I18n.I18n i18n, ChangeableValue<JobFilter> filter)
        {
            this.hook = hook;
            this.i18n = i18n;
            this.filter = filter;
        }
    }

    /// <summary>
    /// Stateless render function given to the DIComponent. It does all its work synchronously and
    /// returns an already completed Task.
    /// </summary>
    [Serializable]
    internal sealed class JobListFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
        internal JobListFactory()
        {
        }

        public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
        {
            // The i18n value is read once, when the factory runs, and that object is what the
            // render state keeps.
            var i18n = global::LanriNor.Client.Share.ShareStore.GetI18n(global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
            // The cast to IStoreManager exposes CreateCVal. Using nameof makes the key
            // "process-job-JobFilter", and JobFilter.DefaultValue is passed as the starting
            // filter.
            var filter = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook))
                .CreateCVal<JobFilter>($"process-job-{nameof(JobFilter)}", JobFilter.DefaultValue);

            return Task.FromResult(new NodeRenderFragment(new JobListRenderState(hook, i18n, filter).Invoke));
        }

        internal static readonly JobListFactory Instance = new JobListFactory();
    }

    /// <summary>
    /// Uses index for the component, index + 1 and index + 2 for its attributes, and returns index
    /// + 3. SetKey takes no sequence number; it lets Blazor match this component by the key
    /// "JobList" when diffing.
    /// </summary>
    internal static class JobListRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<IComponentHook>>(index);
            builder.SetKey("JobList");
            // Passes the shared JobListFactory instance as RenderFn and the literal true as
            // IsStatic.
            builder.AddAttribute(index + 1, "RenderFn", (object)JobListFactory.Instance);
            builder.AddAttribute(index + 2, "IsStatic", (object)true);
            builder.CloseComponent();
            return index + 3;
        }
    }
}

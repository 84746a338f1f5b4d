/*
 * Builds a dialog that lists drafts in a MudBlazor table and lets the user pick one or remove one.
 * The public drafts function writes a keyed DIComponent whose render function receives the
 * component hook and share store, reads the translator once, and renders a MudDialog with a close
 * button in its title. The dialog body binds first to the hook's drafts-and-loading-flag pair and
 * then to the selected-draft store, so it rebuilds when either changes. The currently selected
 * draft is left out of the table, and a linear loader appears while loading. The nested classes
 * hold their inputs in fields; the writers among them take a starting sequence number and return
 * the next free one, so they can be chained.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.DslCE;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Client.Logistics.SmartBooker;

[AutoOpen]
public static partial class Drafts
{
    /// <summary>
    /// Removes a draft in one of two ways, depending on its case. A ToolRequest is handed to
    /// Hooks.DeleteDraft by its Id, and the local list is left alone. Any other draft is dropped
    /// from the current my-drafts list, and the shortened list is written back through
    /// Hooks.UpdateMyDrafts.
    /// </summary>
    internal static void ReloadDraftList(IComponentHook hook, Draft draft)
    {
        if (draft is Draft.ToolRequest toolRequest)
        {
            SequenceConfig<SimpleDraft> request = toolRequest.item;
            Hooks.DeleteDraft(hook, request.Id);
            return;
        }

        // Every case other than ToolRequest is cast to MyDraft, so a draft of any further case
        // would throw InvalidCastException here.
        var item = ((Draft.MyDraft)draft).item;
        // GetValue with AdaptiveToken.Top reads a one-off snapshot and registers no dependency, so
        // this handler does not subscribe to later changes of the list.
        var state = Hooks.MyDrafts(hook, null).GetValue(AdaptiveToken.Top);

        // Reloading and Loaded both carry the list as it stands. Every other state is treated as
        // an empty list, so a removal made in such a state writes back an empty list.
        FSharpList<SimpleDraft> current;
        if (state is LoadingState<FSharpList<SimpleDraft>>.Reloading reloading)
        {
            current = reloading.Item;
        }
        else if (state is LoadingState<FSharpList<SimpleDraft>>.Loaded loaded)
        {
            current = loaded.Item;
        }
        else
        {
            current = FSharpList<SimpleDraft>.Empty;
        }

        // Keeps each draft that is not structurally equal to item, so duplicates equal to it all
        // go. Example: current [a; b; c] with item b gives [a; c]; an item that is absent leaves
        // the contents unchanged.
        var filteredDrafts = ListModule.Filter(new DraftNotEqualPredicate(item), current);
        Hooks.UpdateMyDrafts(hook, filteredDrafts, null);
    }

    /// <summary>
    /// The key x is looked up in i18n each time the header's content renders, not when this
    /// fragment is created.
    /// </summary>
    internal static NodeRenderFragment TranslatedHeaderFragment(I18n i18n, string x)
    {
        return new NodeRenderFragment(new TranslatedHeaderCell(i18n, x).Invoke);
    }

    /// <summary>
    /// Entry point. The returned fragment places the keyed DI component that hosts the dialog;
    /// onClose is passed down to the close button and to row selection.
    /// </summary>
    public static NodeRenderFragment drafts(FSharpFunc<Unit, Unit> onClose)
    {
        return new NodeRenderFragment(new DIComponentWriter(onClose).Invoke);
    }

    /// <summary>
    /// Sets a key on whichever component is currently open. SetKey uses no sequence number, so
    /// Invoke returns the index it was given and the next attribute reuses it.
    /// </summary>
    internal sealed class KeyedFragmentWriter
    {
        public string Key;

        public KeyedFragmentWriter(string key)
        {
            Key = key;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            return index;
        }
    }

    /// <summary>
    /// F# predicate used by ReloadDraftList. It returns true for every draft that differs from
    /// Target under F# generic structural equality.
    /// </summary>
    internal sealed class DraftNotEqualPredicate : FSharpFunc<SimpleDraft, bool>
    {
        public SimpleDraft Target;

        internal DraftNotEqualPredicate(SimpleDraft target)
        {
            Target = target;
        }

        public override bool Invoke(SimpleDraft other)
        {
            return !Target.Equals(other, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    internal sealed class TranslatedTextWriter
    {
        public I18n Translator;
        public string TextKey;

        public TranslatedTextWriter(I18n translator, string textKey)
        {
            Translator = translator;
            TextKey = textKey;
        }

        /// <summary>
        /// Runs when the header cell renders its ChildContent. The text goes in at sequence 0
        /// because a child-content fragment is rendered in its own sequence space.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            var text = Translator.tran(TextKey, Array.Empty<object>());
            tb.AddContent(0, text);
        }
    }

    internal sealed class TranslatedHeaderCell
    {
        public I18n Translator;
        public string TextKey;

        public TranslatedHeaderCell(I18n translator, string textKey)
        {
            Translator = translator;
            TextKey = textKey;
        }

        /// <summary>
        /// Uses two sequence numbers per header. Example: index 4 opens MudTh at 4, sets
        /// ChildContent at 5 and returns 6 for the next header.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTh>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new TranslatedTextWriter(Translator, TextKey).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    internal sealed class CloseHandler
    {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseHandler(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        /// <summary>
        /// The mouse arguments are ignored; onClose gets null, which is how F# unit appears at
        /// runtime.
        /// </summary>
        internal void Invoke(MouseEventArgs args)
        {
            onClose.Invoke(null);
        }
    }

    internal sealed class CloseIconButton
    {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseIconButton(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        /// <summary>
        /// Uses four sequence numbers: the button at index, then style, Icon and OnClick at index+1
        /// to index+3; it returns index+4, since CloseComponent takes none.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIconButton>(index);
            int next = index + 1;
            // The style comes from a pooled StringBuilder. ToString runs before the finally block
            // returns the builder, so the attribute keeps its own string after the builder is
            // reused. The result pins the button to the top-right corner (absolute, top 0px, right
            // 0px) over the palette background colour.
            var sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
            try
            {
                builder.AddAttribute(next, "style", sb.Append("position").Append(": ").Append("absolute").Append("; ")
                                                      .Append("top").Append(": ").Append(0).Append("px; ")
                                                      .Append("right").Append(": ").Append(0).Append("px; ")
                                                      .Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ")
                                                      .ToString());
            }
            finally
            {
                Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
            }
            next++;
            builder.AddAttribute(next, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
            next++;
            // Creating the callback with comp as receiver makes Blazor dispatch the click through
            // that component, so it can re-render after onClose runs.
            builder.AddAttribute(next, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseHandler(onClose).Invoke)));
            next++;
            builder.CloseComponent();
            return next;
        }
    }

    /// <summary>
    /// Adapts a node fragment into a plain RenderFragment for a component parameter. DefaultArg
    /// turns None into a null component, and the fragment starts at 0 because the receiving
    /// component renders it into its own tree.
    /// </summary>
    internal sealed class DialogContentWrapper
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public DialogContentWrapper(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class TitleContentWriter
    {
        public NodeRenderFragment fragment;

        public TitleContentWriter(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        /// <summary>
        /// Adds a single attribute, TitleContent, and returns index+1. It captures this writer's
        /// comp as Some, so callbacks inside the title target the component that renders the
        /// dialog.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "TitleContent",
                new RenderFragment(new DialogContentWrapper(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
            return index + 1;
        }
    }

    internal sealed class AttributeForwarder
    {
        public AttrRenderFragment render2;

        public AttributeForwarder(AttrRenderFragment render2)
        {
            this.render2 = render2;
        }

        /// <summary>
        /// Passes straight through to the wrapped attribute fragment and returns its next index
        /// unchanged.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, index);
        }
    }

    internal sealed class NotSelectedDraftPredicate : FSharpFunc<Draft, bool>
    {
        public FSharpOption<Draft> selectedDraft;

        internal NotSelectedDraftPredicate(FSharpOption<Draft> selectedDraft)
        {
            this.selectedDraft = selectedDraft;
        }

        /// <summary>
        /// Wraps x in Some and compares it with the selection by structural equality. Example: with
        /// selection Some b, drafts a, b and c give true, false, true; with None every draft gives
        /// true and stays.
        /// </summary>
        public override bool Invoke(Draft x)
        {
            return !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(FSharpOption<Draft>.Some(x), selectedDraft);
        }
    }

    internal sealed class DraftDataGrid
    {
        public IEnumerable<Draft> Drafts;

        public DraftDataGrid(IEnumerable<Draft> drafts)
        {
            Drafts = drafts;
        }

        /// <summary>
        /// Supplies the table's first six parameters: style at index, then Height, FixedHeader,
        /// Breakpoint, HorizontalScrollbar and Items at index+1 to index+5, and returns index+6.
        /// Items is the filtered sequence, so the table shows only drafts that passed
        /// NotSelectedDraftPredicate.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The style makes the table fill its container, scroll vertically and hide horizontal
            // overflow. The pooled builder is returned only after ToString has copied its
            // contents.
            var sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
            try
            {
                builder.AddAttribute(index, "style", sb.Append("flex").Append(": ").Append("1")
                                                       .Append("; ").Append("height").Append(": ").Append("100%")
                                                       .Append("; ").Append("width").Append(": ").Append("100%")
                                                       .Append("; ").Append("position").Append(": ").Append("relative")
                                                       .Append("; ").Append("overflow-x").Append(": ").Append("hidden")
                                                       .Append("; ").Append("overflow-y").Append(": ").Append("auto")
                                                       .Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; ").ToString());
            }
            finally
            {
                Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
            }
            int next = index + 1;
            builder.AddAttribute(next, "Height", "100%");
            next++;
            builder.AddAttribute(next, "FixedHeader", true);
            next++;
            builder.AddAttribute(next, "Breakpoint", (object)Breakpoint.None);
            next++;
            builder.AddAttribute(next, "HorizontalScrollbar", true);
            next++;
            builder.AddAttribute(next, "Items", (object)Drafts);
            return next + 1;
        }
    }

    /// <summary>
    /// A decorator over another attribute fragment: the inner fragment writes first and returns its
    /// next index, then Hover=true goes at that index and that index plus one is returned.
    /// Elevation, Dense and Striped below have the same shape, so the nesting order in
    /// DraftListContent decides their sequence numbers.
    /// </summary>
    internal sealed class HoverRowAttributes
    {
        public AttrRenderFragment render;

        public HoverRowAttributes(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Hover", true);
            return next + 1;
        }
    }

    internal sealed class ElevationAttributes
    {
        public AttrRenderFragment render;

        public ElevationAttributes(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            // Elevation is boxed as the int 0, which gives the table no shadow.
            builder.AddAttribute(next, "Elevation", (object)0);
            return next + 1;
        }
    }

    internal sealed class DenseAttributes
    {
        public AttrRenderFragment render;

        public DenseAttributes(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Dense", true);
            return next + 1;
        }
    }

    internal sealed class StripedAttributes
    {
        public AttrRenderFragment render;

        public StripedAttributes(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Striped", true);
            return next + 1;
        }
    }

    internal sealed class SelectionChangedHandler
    {
        public FSharpFunc<Unit, Unit> onClose;
        public IComponentHook hook;

        public SelectionChangedHandler(FSharpFunc<Unit, Unit> onClose, IComponentHook hook)
        {
            this.onClose = onClose;
            this.hook = hook;
        }

        /// <summary>
        /// onClose runs before ApplyDraft; if onClose throws, the draft is never applied.
        /// </summary>
        internal void Invoke(Draft draft)
        {
            onClose.Invoke(null);
            Hooks_Steps.ApplyDraft(hook, draft);
        }
    }

    internal sealed class SelectionTableAttributes
    {
        public FSharpFunc<Unit, Unit> onClose;
        public IComponentHook hook;
        public AttrRenderFragment render;

        public SelectionTableAttributes(FSharpFunc<Unit, Unit> onClose, IComponentHook hook, AttrRenderFragment render)
        {
            this.onClose = onClose;
            this.hook = hook;
            this.render = render;
        }

        /// <summary>
        /// The outermost decorator writes SelectedItemChanged after every inner attribute. Each
        /// selected row reaches SelectionChangedHandler as a Draft, with comp as the event
        /// receiver.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "SelectedItemChanged",
                EventCallback.Factory.Create<Draft>(comp, new Action<Draft>(new SelectionChangedHandler(onClose, hook).Invoke)));
            return next + 1;
        }
    }

    internal sealed class CreatedAtCellText
    {
        public Draft Draft;

        public CreatedAtCellText(Draft draft)
        {
            Draft = draft;
        }

        /// <summary>
        /// HH gives a two-digit, 24-hour clock; the pattern is fixed and does not depend on any
        /// setting shown here.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            var text = Draft.SimpleDraft.dec.ToString("yyyy-MM-dd HH:mm:ss");
            tb.AddContent(0, text);
        }
    }

    internal sealed class CreatedAtCell
    {
        public Draft Draft;

        public CreatedAtCell(Draft draft)
        {
            Draft = draft;
        }

        /// <summary>
        /// Writes a MudTd at index with the text as ChildContent at index+1 and returns index+2.
        /// The four field cells below follow the same two-number pattern.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTd>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new CreatedAtCellText(Draft).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    internal sealed class CreatedAtCellFactory : FSharpFunc<Draft, NodeRenderFragment>
    {
        internal CreatedAtCellFactory()
        {
        }

        public override NodeRenderFragment Invoke(Draft r)
        {
            return new NodeRenderFragment(new CreatedAtCell(r).Invoke);
        }

        /// <summary>
        /// The factory holds no state, so one shared Instance serves every row; each call builds a
        /// fresh cell fragment for the draft it is given.
        /// </summary>
        internal static readonly CreatedAtCellFactory Instance = new CreatedAtCellFactory();
    }

    internal sealed class FirstFieldTextWriter
    {
        public Draft Draft;

        public FirstFieldTextWriter(Draft draft)
        {
            Draft = draft;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // The user field fills the column headed by the User key.
            tb.AddContent(0, Draft.SimpleDraft.user);
        }
    }

    internal sealed class FirstFieldCell
    {
        public Draft Draft;

        public FirstFieldCell(Draft draft)
        {
            Draft = draft;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTd>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new FirstFieldTextWriter(Draft).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    internal sealed class FirstFieldCellFactory : FSharpFunc<Draft, NodeRenderFragment>
    {
        internal FirstFieldCellFactory()
        {
        }

        public override NodeRenderFragment Invoke(Draft r)
        {
            return new NodeRenderFragment(new FirstFieldCell(r).Invoke);
        }

        internal static readonly FirstFieldCellFactory Instance = new FirstFieldCellFactory();
    }

    internal sealed class SecondFieldTextWriter
    {
        public Draft Draft;

        public SecondFieldTextWriter(Draft draft)
        {
            Draft = draft;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // fromAddress fills the column headed by the From key.
            tb.AddContent(0, Draft.SimpleDraft.fromAddress);
        }
    }

    internal sealed class SecondFieldCell
    {
        public Draft Draft;

        public SecondFieldCell(Draft draft)
        {
            Draft = draft;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTd>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new SecondFieldTextWriter(Draft).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    internal sealed class SecondFieldCellFactory : FSharpFunc<Draft, NodeRenderFragment>
    {
        internal SecondFieldCellFactory()
        {
        }

        public override NodeRenderFragment Invoke(Draft r)
        {
            return new NodeRenderFragment(new SecondFieldCell(r).Invoke);
        }

        internal static readonly SecondFieldCellFactory Instance = new SecondFieldCellFactory();
    }

    internal sealed class ThirdFieldTextWriter
    {
        public Draft Draft;

        public ThirdFieldTextWriter(Draft draft)
        {
            Draft = draft;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // toAddress fills the column headed by the To key.
            tb.AddContent(0, Draft.SimpleDraft.toAddress);
        }
    }

    internal sealed class ThirdFieldCell
    {
        public Draft Draft;

        public ThirdFieldCell(Draft draft)
        {
            Draft = draft;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTd>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new ThirdFieldTextWriter(Draft).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    internal sealed class ThirdFieldCellFactory : FSharpFunc<Draft, NodeRenderFragment>
    {
        internal ThirdFieldCellFactory()
        {
        }

        public override NodeRenderFragment Invoke(Draft r)
        {
            return new NodeRenderFragment(new ThirdFieldCell(r).Invoke);
        }

        internal static readonly ThirdFieldCellFactory Instance = new ThirdFieldCellFactory();
    }

    internal sealed class FourthFieldTextWriter
    {
        public Draft Draft;

        public FourthFieldTextWriter(Draft draft)
        {
            Draft = draft;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // subject fills the column headed by the Reason key, because headers and cells are
            // matched only by position.
            tb.AddContent(0, Draft.SimpleDraft.subject);
        }
    }

    internal sealed class FourthFieldCell
    {
        public Draft Draft;

        public FourthFieldCell(Draft draft)
        {
            Draft = draft;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTd>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new FourthFieldTextWriter(Draft).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    internal sealed class FourthFieldCellFactory : FSharpFunc<Draft, NodeRenderFragment>
    {
        internal FourthFieldCellFactory()
        {
        }

        public override NodeRenderFragment Invoke(Draft r)
        {
            return new NodeRenderFragment(new FourthFieldCell(r).Invoke);
        }

        internal static readonly FourthFieldCellFactory Instance = new FourthFieldCellFactory();
    }

    internal static class EmptyHeaderCell
    {
        /// <summary>
        /// A header with no content that uses one sequence number. It sits over the action column
        /// so that six headers line up with six cells.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTh>(index);
            builder.CloseComponent();
            return index + 1;
        }
    }

    internal sealed class DraftSelectionHandler
    {
        public IComponentHook hook;
        public Draft Draft;

        public DraftSelectionHandler(IComponentHook hook, Draft draft)
        {
            this.hook = hook;
            Draft = draft;
        }

        /// <summary>
        /// The row button's click runs ReloadDraftList for this row's draft. A ToolRequest is
        /// deleted through Hooks.DeleteDraft, and a MyDraft is filtered out of the local list.
        /// </summary>
        internal void Invoke(MouseEventArgs args)
        {
            ReloadDraftList(hook, Draft);
        }
    }

    internal sealed class RemoveDraftButtonWriter
    {
        public IComponentHook hook;
        public Draft Draft;
        public IComponent comp;

        public RemoveDraftButtonWriter(IComponentHook hook, Draft draft, IComponent comp)
        {
            this.hook = hook;
            Draft = draft;
            this.comp = comp;
        }

        /// <summary>
        /// Renders inside the MudTd's own child content, so sequence numbers restart: button at 0,
        /// Icon at 1, OnClick at 2.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            tb.OpenComponent<MudIconButton>(0);
            tb.AddAttribute(1, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zM19 4h-3.5l-1-1h-5l-1 1H5v2h14V4z\"/>");
            tb.AddAttribute(2, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new DraftSelectionHandler(hook, Draft).Invoke)));
            tb.CloseComponent();
        }
    }

    internal sealed class DraftActionCell
    {
        public IComponentHook hook;
        public Draft Draft;

        public DraftActionCell(IComponentHook hook, Draft draft)
        {
            this.hook = hook;
            Draft = draft;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTd>(index);
            builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new RemoveDraftButtonWriter(hook, Draft, comp).Invoke));
            builder.CloseComponent();
            return index + 2;
        }
    }

    /// <summary>
    /// Unlike the field factories, this one captures the hook, so DraftListContent creates a new
    /// instance on each render.
    /// </summary>
    internal sealed class DraftActionCellFactory : FSharpFunc<Draft, NodeRenderFragment>
    {
        public IComponentHook hook;

        internal DraftActionCellFactory(IComponentHook hook)
        {
            this.hook = hook;
        }

        public override NodeRenderFragment Invoke(Draft r)
        {
            return new NodeRenderFragment(new DraftActionCell(hook, r).Invoke);
        }
    }

    internal sealed partial class DraftListContent
    {
        public FSharpFunc<Unit, Unit> onClose;
        public IComponentHook hook;
        public I18n Translator;
        /// <summary>
        /// The drafts left after the selected one is removed; they go to DraftDataGrid as Items.
        /// </summary>
        public FSharpList<Draft> filteredDrafts;

        public DraftListContent(FSharpFunc<Unit, Unit> onClose, IComponentHook hook, I18n translator, FSharpList<Draft> filteredDrafts, DraftsBuilder<Draft> builder)
        {
            this.onClose = onClose;
            this.hook = hook;
            Translator = translator;
            this.filteredDrafts = filteredDrafts;
            tableBuilder = builder;
        }

        public DraftsBuilder<Draft> tableBuilder;

        /// <summary>
        /// The drafts as a table (created, employee, from, to, reason, remove); choosing a row
        /// closes the dialog and takes the draft up.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTable<Draft>>(index);
            var attributes = new AttrRenderFragment(new SelectionTableAttributes(onClose, hook,
                new AttrRenderFragment(new StripedAttributes(new AttrRenderFragment(new DenseAttributes(new AttrRenderFragment(new ElevationAttributes(
                    new AttrRenderFragment(new HoverRowAttributes(new AttrRenderFragment(new DraftDataGrid(filteredDrafts).Invoke)).Invoke)).Invoke)).Invoke)).Invoke)).Invoke);
            // Attributes must come before any child content, so the whole decorator chain runs
            // first. Example with index 0: DraftDataGrid uses 1 to 6, Hover 7, Elevation 8, Dense
            // 9, Striped 10, SelectedItemChanged 11. That makes next 12, so HeaderContent takes
            // 12, RowTemplate 13, and Invoke returns 14.
            int next = attributes.Invoke(comp, builder, index + 1);
            // Headers and cell factories are matched by position, and both arrays hold six
            // entries. A new column has to be added to both at the same place.
            var headers = new[]
            {
                TranslatedHeaderFragment(Translator, "Widgets.Logistics.Draft.CreatedAt"),
                TranslatedHeaderFragment(Translator, "Widgets.Logistics.Draft.User"),
                TranslatedHeaderFragment(Translator, "Widgets.Logistics.Draft.From"),
                TranslatedHeaderFragment(Translator, "Widgets.Logistics.Draft.To"),
                TranslatedHeaderFragment(Translator, "Widgets.Logistics.Draft.Reason"),
                new NodeRenderFragment(EmptyHeaderCell.Invoke),
            };
            var cells = new FSharpFunc<Draft, NodeRenderFragment>[]
            {
                CreatedAtCellFactory.Instance, FirstFieldCellFactory.Instance, SecondFieldCellFactory.Instance,
                ThirdFieldCellFactory.Instance, FourthFieldCellFactory.Instance, new DraftActionCellFactory(hook),
            };
            // HeaderContent is rendered by the table itself, so numbering starts at 0 and each
            // header returns the next free number for the following one.
            builder.AddAttribute(next, "HeaderContent", (RenderFragment)(tb =>
            {
                int i = 0;
                foreach (NodeRenderFragment header in headers)
                    i = header.Invoke(comp, tb, i);
            }));
            // RowTemplate runs once per draft in Items. Each cell factory builds that row's
            // fragment afresh, and numbering restarts at 0 for every row.
            builder.AddAttribute(next + 1, "RowTemplate", (RenderFragment<Draft>)(draft => tb =>
            {
                int i = 0;
                foreach (FSharpFunc<Draft, NodeRenderFragment> cell in cells)
                    i = cell.Invoke(draft).Invoke(comp, tb, i);
            }));
            builder.CloseComponent();
            return next + 2;
        }
    }

    internal sealed class LoadingIndicatorWriter
    {
        public bool isLoading;

        public LoadingIndicatorWriter(bool isLoading)
        {
            this.isLoading = isLoading;
        }

        /// <summary>
        /// OpenRegion gives the optional loader its own sequence space, so the loader at 0 cannot
        /// clash with its siblings. sequence+1 is returned whether or not the loader is drawn,
        /// which keeps later numbers stable as loading toggles.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            if (isLoading)
            {
                Loader.linearLoader.Invoke(comp, builder, 0);
            }
            builder.CloseRegion();
            return sequence + 1;
        }
    }

    internal sealed partial class NodeListWriter
    {
        public IEnumerable<NodeRenderFragment> nodes;

        public NodeListWriter(IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }

        /// <summary>
        /// Hands the node list and the start index to LoadingFragments.Sequence and returns
        /// whatever index it reports.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
    }

    internal sealed class DraftListBuilder : FSharpFunc<FSharpOption<Draft>, IAdaptiveValue<NodeRenderFragment>>
    {
        public FSharpFunc<Unit, Unit> onClose;
        public IComponentHook hook;
        public I18n Translator;
        public bool isLoading;
        public FSharpList<Draft> drafts;

        internal DraftListBuilder(FSharpFunc<Unit, Unit> onClose, IComponentHook hook, I18n translator, bool isLoading, FSharpList<Draft> drafts)
        {
            this.onClose = onClose;
            this.hook = hook;
            Translator = translator;
            this.isLoading = isLoading;
            this.drafts = drafts;
        }

        /// <summary>
        /// Runs each time the selection or the drafts-and-loading pair changes. Example: drafts [a;
        /// b; c], selection Some b and loading true give a table of a and c followed by the linear
        /// loader; with None, all three rows show. The result is wrapped with AValModule.constant
        /// because every input is fixed by now; changes arrive through the outer binds calling this
        /// again.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<Draft> selectedDraft)
        {
            var filteredDrafts = ListModule.Filter(new NotSelectedDraftPredicate(selectedDraft), drafts);
            var nodes = new NodeRenderFragment[2];
            var tableBuilder = new DraftsBuilder<Draft>();
            nodes[0] = new NodeRenderFragment(new DraftListContent(onClose, hook, Translator, filteredDrafts, tableBuilder).Invoke);
            nodes[1] = new NodeRenderFragment(new LoadingIndicatorWriter(isLoading).Invoke);
            return AValModule.constant(new NodeRenderFragment(new NodeListWriter(nodes).Invoke));
        }
    }

    internal sealed class DraftListBindingFunc : FSharpFunc<Tuple<FSharpList<Draft>, bool>, IAdaptiveValue<NodeRenderFragment>>
    {
        public FSharpFunc<Unit, Unit> onClose;
        public IComponentHook hook;
        public I18n Translator;

        internal DraftListBindingFunc(FSharpFunc<Unit, Unit> onClose, IComponentHook hook, I18n translator)
        {
            this.onClose = onClose;
            this.hook = hook;
            Translator = translator;
        }

        /// <summary>
        /// Item1 is the drafts list and Item2 the loading flag. Binding to SelectedDraftStore adds
        /// a second dependency, so the inner builder reruns when the selection changes even if the
        /// drafts and flag stay the same.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<Draft>, bool> state)
        {
            bool isLoading = state.Item2;
            var drafts = state.Item1;
            return AValModule.bind<FSharpOption<Draft>, NodeRenderFragment>(
                new DraftListBuilder(onClose, hook, Translator, isLoading, drafts),
                Stores.SelectedDraftStore(hook));
        }
    }

    internal sealed class DialogBodyWrapper
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public DialogBodyWrapper(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// Writes the adaptive dialog body starting at 0, because MudDialog renders DialogContent
        /// in its own tree; a None comp becomes null.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class DraftDialogWriter
    {
        public FSharpFunc<Unit, Unit> onClose;
        public IComponentHook hook;
        public I18n Translator;

        public DraftDialogWriter(FSharpFunc<Unit, Unit> onClose, IComponentHook hook, I18n translator)
        {
            this.onClose = onClose;
            this.hook = hook;
            Translator = translator;
        }

        /// <summary>
        /// Opens MudDialog at index and writes TitleContent at index+1 through the wrapper and
        /// forwarder. It then writes DialogContent at index+2 and returns index+3.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudDialog>(index);
            var closeButton = new NodeRenderFragment(new CloseIconButton(onClose).Invoke);
            var wrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(
                new AttrRenderFragment(new TitleContentWriter(closeButton).Invoke));
            var titleAttributes = new AttrRenderFragment(new AttributeForwarder(wrapper.Item).Invoke);
            // adapt.Run turns the bound adaptive value into a node fragment. The outer bind
            // follows Hooks.DraftsWithLoadingFlag, and the inner bind inside DraftListBindingFunc
            // follows the selection.
            var content = Fun.Blazor.DslAdaptive.adapt.Run(
                AValModule.bind<Tuple<FSharpList<Draft>, bool>, NodeRenderFragment>(
                    new DraftListBindingFunc(onClose, hook, Translator),
                    Hooks.DraftsWithLoadingFlag(hook)));
            int next = titleAttributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "DialogContent",
                new RenderFragment(new DialogBodyWrapper(content, FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class DraftDialogFactory : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>
    {
        public FSharpFunc<Unit, Unit> onClose;

        internal DraftDialogFactory(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        /// <summary>
        /// Called with the DI component's hook and share store. The translator is read once through
        /// GetI18n(...).Value and captured by the writer; nothing here is asynchronous, so the task
        /// is returned already complete.
        /// </summary>
        public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> x)
        {
            var hook = x.Item1;
            var store = x.Item2;
            var i18n = ShareStore.GetI18n(store).Value;
            return Task.FromResult(new NodeRenderFragment(new DraftDialogWriter(onClose, hook, i18n).Invoke));
        }
    }

    internal sealed class DIComponentWriter
    {
        public FSharpFunc<Unit, Unit> onClose;

        public DIComponentWriter(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        /// <summary>
        /// Sequence use: the component at index, the key taking none, RenderFn at index+1 and
        /// IsStatic at index+2, returning index+3. Each time this writer runs, RenderFn receives a
        /// new DraftDialogFactory that carries the same onClose.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
            // A fixed key lets Blazor keep the same DI component across parent re-renders, so the
            // state inside it survives them.
            string key = "DIComponent-Drafts";
            var keyed = new AttrRenderFragment(new KeyedFragmentWriter(key).Invoke);
            int next = keyed.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "RenderFn", (object)new DraftDialogFactory(onClose));
            next++;
            builder.AddAttribute(next, "IsStatic", (object)false);
            next++;
            builder.CloseComponent();
            return next;
        }
    }
}

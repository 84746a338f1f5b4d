/*
 * Builds the jobs dialog for the tool columns view: a MudDialog whose title shows a translated
 * caption with a close button, and whose content is a job grid started from preset filters.
 * JobsDialogHost is the entry point: it renders a keyed DIComponent whose render function,
 * JobsDialogHookHandler, reads the translator from the shared store and hands it to
 * JobsDialogFragment. The other classes carry captured arguments into render callbacks. Each
 * Invoke writes frames at the sequence number it is given and returns the next free one, so
 * callers chain them. The onClose, filter and number arguments pass unchanged from the host down
 * to the title and grid.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Process.Job;
using static LanriNor.Client.Share.Table;

namespace ToolDuploColumns;

internal static class JobDialogFragments
{
    /// <summary>
    /// Pins the close button to the top right corner of its parent, with the palette background so
    /// it stays readable over the title.
    /// </summary>
    private const string CloseButtonStyle =
        "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ";

    /// <summary>
    /// Makes the grid's wrapper a full-height vertical flex column that clips overflow.
    /// </summary>
    private const string ContainerStyle =
        "height: 100%; display: flex; flex-direction: column; align-items: stretch; overflow: hidden; ";

    internal sealed class KeyedFragment
    {
        public string Key;

        public KeyedFragment(string key)
        {
            Key = key;
        }

        /// <summary>
        /// SetKey takes no sequence number, so the index comes back unchanged and the next
        /// attribute reuses it.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            return index;
        }
    }

    internal sealed class CloseIconClickHandler
    {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseIconClickHandler(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        /// <summary>
        /// F# unit is null at run time, so null is the unit argument; the mouse event data is not
        /// used.
        /// </summary>
        internal void Invoke(MouseEventArgs args)
        {
            onClose.Invoke(null);
        }
    }

    internal sealed class CloseButtonFragment
    {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseButtonFragment(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        /// <summary>
        /// Writes the component and its three attributes at index to index+3 and returns index+4.
        /// For example, from 0 it uses 0 to 3 and returns 4.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIconButton>(index);
            builder.AddAttribute(index + 1, "style", CloseButtonStyle);
            builder.AddAttribute(index + 2, "Icon", Icons.Material.Filled.Close);
            builder.AddAttribute(index + 3, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseIconClickHandler(onClose).Invoke)));
            builder.CloseComponent();
            return index + 4;
        }
    }

    internal sealed class FragmentInvoker
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public FragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// Runs as a child RenderFragment with its own frame numbering, so it starts at 0; a None
        /// owner reaches the fragment as a null component.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(comp != null ? comp.Value : null, tb, 0);
        }
    }

    internal sealed class TitleContentFragment
    {
        public NodeRenderFragment fragment;

        public TitleContentFragment(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        /// <summary>
        /// The owner is captured at attribute-build time so the click callbacks inside the title
        /// target the dialog's host component. Only one attribute frame is used, so index+1 comes
        /// back.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(index, "TitleContent", new RenderFragment(new FragmentInvoker(fragment, owner).Invoke));
            return index + 1;
        }
    }

    internal sealed class AttrFragmentForwarder
    {
        public AttrRenderFragment render;

        public AttrFragmentForwarder(AttrRenderFragment render)
        {
            this.render = render;
        }

        /// <summary>
        /// Passes all three arguments through unchanged and returns whatever the wrapped fragment
        /// returns.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render.Invoke(comp, builder, index);
        }
    }

    internal sealed class ContentFragment
    {
        public object Content;

        public ContentFragment(object content)
        {
            Content = content;
        }

        /// <summary>
        /// One frame holds the content, so index+1 comes back.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    internal sealed class CloseClickHandler
    {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseClickHandler(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        internal void Invoke(MouseEventArgs args)
        {
            // Passes null as F# unit to the close callback.
            onClose.Invoke(null);
        }
    }

    internal sealed class DialogTitleFragment
    {
        public FSharpFunc<Unit, Unit> onClose;
        public NodeRenderFragment title;

        public DialogTitleFragment(FSharpFunc<Unit, Unit> onClose, NodeRenderFragment title)
        {
            this.onClose = onClose;
            this.title = title;
        }

        /// <summary>
        /// Wraps the title block in a region so its inner numbering can restart at 0 without
        /// clashing with the caller's sequence numbers.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "dialog-title");
            // The title is written from 2 after the div's two frames; with a ContentFragment it
            // uses 2 and returns 3.
            int next = title.Invoke(comp, builder, 2);
            builder.CloseElement();

            // Placed after the div rather than inside it, so the button sits beside the title
            // block. It uses next to next+3.
            builder.OpenComponent<MudIconButton>(next);
            builder.AddAttribute(next + 1, "style", CloseButtonStyle);
            builder.AddAttribute(next + 2, "Icon", Icons.Material.Filled.Close);
            builder.AddAttribute(next + 3, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseClickHandler(onClose).Invoke)));
            builder.CloseComponent();

            builder.CloseRegion();
            // The whole region takes one sequence number in the outer numbering, so sequence+1
            // comes back whatever the title used.
            return sequence + 1;
        }
    }

    internal sealed class DialogContentInvoker
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public DialogContentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Starts at 0 for the same reason as FragmentInvoker: the title content is rendered as
            // a separate fragment.
            fragment.Invoke(comp != null ? comp.Value : null, tb, 0);
        }
    }

    internal sealed class DialogTitleContentFragment
    {
        public NodeRenderFragment fragment;

        public DialogTitleContentFragment(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var owner = FSharpOption<IComponent>.Some(comp);
            // This is the titled variant of TitleContentFragment; the two differ only in which
            // invoker class carries the fragment.
            builder.AddAttribute(index, "TitleContent", new RenderFragment(new DialogContentInvoker(fragment, owner).Invoke));
            return index + 1;
        }
    }

    internal sealed class DialogAttrForwarder
    {
        public AttrRenderFragment render;

        public DialogAttrForwarder(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Passes all three arguments through unchanged and returns whatever the wrapped
            // fragment returns.
            return render.Invoke(comp, builder, index);
        }
    }

    internal sealed class JobFilterStateUpdater : FSharpFunc<DataGridState<JobFilter>, DataGridState<JobFilter>>
    {
        public FSharpOption<FSharpFunc<JobFilter, JobFilter>> setFilter;
        public FSharpOption<int> ncFolderNr;
        public FSharpOption<int> toolListNr;

        internal JobFilterStateUpdater(FSharpOption<FSharpFunc<JobFilter, JobFilter>> setFilter, FSharpOption<int> ncFolderNr, FSharpOption<int> toolListNr)
        {
            this.setFilter = setFilter;
            this.ncFolderNr = ncFolderNr;
            this.toolListNr = toolListNr;
        }

        /// <summary>
        /// The incoming state is not read. Each call rebuilds from DataGridState.DefaultValue, so
        /// for the same captured values the result is always the same.
        /// </summary>
        public override DataGridState<JobFilter> Invoke(DataGridState<JobFilter> state)
        {
            var defaults = DataGridState<JobFilter>.DefaultValue;

            var addedFilters = new List<DataGridFilterState>();
            // An FSharpOption that is None is represented as null, so a null check is the None
            // test. When both numbers are None, the filters stay exactly the default definitions.
            // The fields are the columns' paths: F#'s primed members read as the OrDefault ones.
            if (ncFolderNr != null)
                addedFilters.Add(new DataGridFilterState("NcfolderNrNavigationOrDefault.Nr", "=", ncFolderNr.Value));
            if (toolListNr != null)
                addedFilters.Add(new DataGridFilterState("ToolListNrNavigationOrDefault.Nr", "=", toolListNr.Value));

            // The preset filters go after the default ones, which keeps the defaults' order. For
            // example, ncFolderNr = Some 5 and toolListNr = None add a single folder filter equal
            // to 5 at the end.
            FSharpList<DataGridFilterState> filters = ListModule.Append(defaults.FilterDefinitions, ListModule.OfSeq(addedFilters));

            FSharpOption<JobFilter> extraFilter;
            // When setFilter is given, it transforms the default extra filter, or
            // JobFilter.DefaultValue if the defaults have none. The result is always Some in that
            // case. Otherwise the default extra filter, possibly None, is kept as is.
            if (setFilter != null)
            {
                JobFilter current = defaults.ExtraFilter != null ? defaults.ExtraFilter.Value : JobFilter.DefaultValue;
                extraFilter = FSharpOption<JobFilter>.Some(setFilter.Value.Invoke(current));
            }
            else
            {
                extraFilter = defaults.ExtraFilter;
            }

            // Only the filter list and the extra filter differ from the defaults. Paging, sorting,
            // sizes and the filterable and sortable flags are copied from the defaults.
            return new DataGridState<JobFilter>(
                defaults.Page,
                defaults.PageSize,
                defaults.SortDefinitions,
                filters,
                defaults.SizeStates,
                extraFilter,
                defaults.Filterable,
                defaults.Sortable);
        }
    }

    internal sealed class JobTableContainer
    {
        public FSharpOption<FSharpFunc<JobFilter, JobFilter>> setFilter;
        public FSharpOption<int> ncFolderNr;
        public FSharpOption<int> toolListNr;
        public FSharpOption<bool> hideNCFolderBtn;

        public JobTableContainer(FSharpOption<FSharpFunc<JobFilter, JobFilter>> setFilter, FSharpOption<int> ncFolderNr, FSharpOption<int> toolListNr, FSharpOption<bool> hideNCFolderBtn)
        {
            this.setFilter = setFilter;
            this.ncFolderNr = ncFolderNr;
            this.toolListNr = toolListNr;
            this.hideNCFolderBtn = hideNCFolderBtn;
        }

        /// <summary>
        /// Puts the grid inside the flex wrapper at index and index+1. The grid starts at index+2,
        /// and its returned number is passed on after the div closes.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "style", ContainerStyle);

            // The updater is handed to JobTable as an option, so the table receives its initial
            // state through this function rather than as a value.
            var updater = FSharpOption<FSharpFunc<DataGridState<JobFilter>, DataGridState<JobFilter>>>.Some(
                new JobFilterStateUpdater(setFilter, ncFolderNr, toolListNr));
            int next = JobTable.Create(hideNCFolderBtn, FSharpOption<bool>.Some(false), updater).Invoke(comp, builder, index + 2);

            builder.CloseElement();
            return next;
        }
    }

    internal sealed class JobDialogContentInvoker
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public JobDialogContentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Starts at 0 because DialogContent is rendered as its own fragment.
            fragment.Invoke(comp != null ? comp.Value : null, tb, 0);
        }
    }

    internal sealed class JobsDialogFragment
    {
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpOption<FSharpFunc<JobFilter, JobFilter>> setFilter;
        public FSharpOption<int> ncFolderNr;
        public FSharpOption<int> toolListNr;
        public FSharpOption<bool> hideNCFolderBtn;
        public Fun.Blazor.I18n.I18n I18n;

        public JobsDialogFragment(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<JobFilter, JobFilter>> setFilter, FSharpOption<int> ncFolderNr, FSharpOption<int> toolListNr, FSharpOption<bool> hideNCFolderBtn, Fun.Blazor.I18n.I18n i18n)
        {
            this.onClose = onClose;
            this.setFilter = setFilter;
            this.ncFolderNr = ncFolderNr;
            this.toolListNr = toolListNr;
            this.hideNCFolderBtn = hideNCFolderBtn;
            I18n = i18n;
        }

        /// <summary>
        /// Writes MudDialog at index, TitleContent at index+1 and DialogContent at index+2, and
        /// returns index+3.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudDialog>(index);

            // The caption is looked up on every render, so the title follows the current
            // translation.
            string title = I18n.tran("PCS.frmJobs.frmJobs", Array.Empty<object>());

            AttrRenderFragment titleContent;
            // With an empty or null caption, the title holds only the close button, with no
            // dialog-title div around it.
            if (string.IsNullOrEmpty(title))
            {
                var closeButton = new NodeRenderFragment(new CloseButtonFragment(onClose).Invoke);
                var inner = new AttrRenderFragment(new TitleContentFragment(closeButton).Invoke);
                titleContent = new AttrRenderFragment(new AttrFragmentForwarder(inner).Invoke);
            }
            else
            {
                // With a caption, the text sits in a dialog-title div and the close button follows
                // it in the same region.
                var text = new NodeRenderFragment(new ContentFragment(title).Invoke);
                var dialogTitle = new NodeRenderFragment(new DialogTitleFragment(onClose, text).Invoke);
                var inner = new AttrRenderFragment(new DialogTitleContentFragment(dialogTitle).Invoke);
                titleContent = new AttrRenderFragment(new DialogAttrForwarder(inner).Invoke);
            }

            // The grid fragment is wrapped as a constant adaptive value, so this view holds no
            // changing input; any updates come from inside the job table.
            NodeRenderFragment content = new Fun.Blazor.DslAdaptive.AdaptiviewBuilder(null, FSharpOption<bool>.Some(true), null)
                .Run(AValModule.constant(new NodeRenderFragment(new JobTableContainer(setFilter, ncFolderNr, toolListNr, hideNCFolderBtn).Invoke)));

            // The title attribute goes first and returns the number for the content attribute.
            int next = titleContent.Invoke(comp, builder, index + 1);
            var owner = FSharpOption<IComponent>.Some(comp);
            // The owner is taken from the component being rendered, so the grid's callbacks are
            // tied to it.
            builder.AddAttribute(next, "DialogContent", new RenderFragment(new JobDialogContentInvoker(content, owner).Invoke));

            builder.CloseComponent();
            // Both title variants return index+2 as next, so this is index+3.
            return next + 1;
        }
    }

    internal sealed class JobsDialogHookHandler : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpOption<FSharpFunc<JobFilter, JobFilter>> setFilter;
        public FSharpOption<int> ncFolderNr;
        public FSharpOption<int> toolListNr;
        public FSharpOption<bool> hideNCFolderBtn;

        internal JobsDialogHookHandler(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<JobFilter, JobFilter>> setFilter, FSharpOption<int> ncFolderNr, FSharpOption<int> toolListNr, FSharpOption<bool> hideNCFolderBtn)
        {
            this.onClose = onClose;
            this.setFilter = setFilter;
            this.ncFolderNr = ncFolderNr;
            this.toolListNr = toolListNr;
            this.hideNCFolderBtn = hideNCFolderBtn;
        }

        /// <summary>
        /// Runs inside the DIComponent with its hook. The translator is read from the shared store
        /// on each call, and the result is already complete, so the Task is already finished.
        /// </summary>
        public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
        {
            Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
            return Task.FromResult(new NodeRenderFragment(
                new JobsDialogFragment(onClose, setFilter, ncFolderNr, toolListNr, hideNCFolderBtn, i18n).Invoke));
        }
    }

    internal sealed class JobsDialogHost
    {
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpOption<FSharpFunc<JobFilter, JobFilter>> setFilter;
        public FSharpOption<int> ncFolderNr;
        public FSharpOption<int> toolListNr;
        public FSharpOption<bool> hideNCFolderBtn;

        public JobsDialogHost(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<JobFilter, JobFilter>> setFilter, FSharpOption<int> ncFolderNr, FSharpOption<int> toolListNr, FSharpOption<bool> hideNCFolderBtn)
        {
            this.onClose = onClose;
            this.setFilter = setFilter;
            this.ncFolderNr = ncFolderNr;
            this.toolListNr = toolListNr;
            this.hideNCFolderBtn = hideNCFolderBtn;
        }

        /// <summary>
        /// Worked numbers for index 10: the DIComponent opens at 10 with the key "DIComponent-10".
        /// SetKey leaves next at 11. RenderFn goes at 11 and IsStatic at 12, and 13 comes back.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<IComponentHook>>(index);

            // The key is built from the sequence number, so it stays the same across renders of
            // this host. Blazor then keeps the same DIComponent, and hook state inside it, such as
            // the I18n lookup and the job table state, survives a re-render.
            string key = "DIComponent-" + index.ToString();
            var keyed = new AttrRenderFragment(new KeyedFragment(key).Invoke);
            int next = keyed.Invoke(comp, builder, index + 1);

            // A new handler is created on each render with the current arguments, so changed
            // filters or callbacks reach the next call of the hook's render function.
            builder.AddAttribute(next, "RenderFn", new JobsDialogHookHandler(onClose, setFilter, ncFolderNr, toolListNr, hideNCFolderBtn));
            builder.AddAttribute(next + 1, "IsStatic", false);

            builder.CloseComponent();
            return next + 2;
        }
    }
}

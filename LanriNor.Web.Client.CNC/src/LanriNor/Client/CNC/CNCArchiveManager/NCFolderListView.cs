/*
 * Renders a list of NC folders inside a dependency-injected hook component, with a padded filter
 * panel, a loading bar, clickable folder items, per-folder status labels and pagination state.
 * Each render piece is a small closure class whose Invoke takes the owning component, the
 * RenderTreeBuilder and a sequence number, and returns the next free sequence number. Attribute
 * wrappers nest: each calls its inner fragment first and then appends one attribute at the index
 * it got back. Adaptive values from hooks (folder list, selected folder, filter form fields) are
 * bound and mapped so that fragments and pagination bundles are rebuilt whenever any of them
 * changes. Clicking an item navigates to that folder, and changing the page stores it in the
 * filter form and then starts a new search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fun.Result;
using Fun.Blazor;
using MudBlazor;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share.CNC;

namespace LanriNor.Client.CNC.CNCArchiveManager;

[AutoOpen]
public static partial class NCFolderListView
{
    /// <summary>
    /// Created once and shared by every render that uses the public folder-list fragment, so the
    /// delegate is not reallocated per render.
    /// </summary>
    private static readonly NodeRenderFragment ListViewFragment =
        new NodeRenderFragment(NCFolderListComponentRenderer.Invoke);

    /// <summary>
    /// Builder instance for a DIComponent over IComponentHook, kept static and exposed internally
    /// through NCFolderListBuilder.
    /// </summary>
    private static readonly ComponentWithChildBuilder<DIComponent<IComponentHook>> ListViewBuilder =
        new ComponentWithChildBuilder<DIComponent<IComponentHook>>();

    /// <summary>
    /// Returns the same cached fragment on every access.
    /// </summary>
    public static NodeRenderFragment ncFolderList => ListViewFragment;

    internal static ComponentWithChildBuilder<DIComponent<IComponentHook>> NCFolderListBuilder => ListViewBuilder;

    /// <summary>
    /// Builds the fragment for one folder entry by stacking attribute wrappers around a key, then
    /// pairing the resulting attributes with the folder's content fragment.
    /// </summary>
    internal static NodeRenderFragment RenderFolderItem(IComponentHook hook, LoadingState<NCFolderDetail> selectedNCFolder, NCFolderBrief ncFolder)
    {
        // An entry counts as selected only while the selected-folder state holds data (Loaded or
        // Reloading) whose NrValue equals this folder's Nr. For example, a Loaded detail with
        // NrValue 7 marks only the folder with Nr 7; any other loading state marks no folder as
        // selected.
        bool selected = selectedNCFolder switch
        {
            LoadingState<NCFolderDetail>.Loaded loaded => loaded.Item.NrValue == ncFolder.Nr,
            LoadingState<NCFolderDetail>.Reloading reloading => reloading.Item.NrValue == ncFolder.Nr,
            _ => false
        };

        // The wrappers run from the innermost outwards. Starting at index 5: the key uses no
        // sequence number (5), style goes at 5, onclick at 6, class at 7, Elevation at 8, Outlined
        // at 9, and the chain returns 10.
        var keyed = new AttrRenderFragment(new KeyedRenderer(ncFolder.Nr).Invoke);
        var margin = new AttrRenderFragment(new PointerMarginRenderer(keyed).Invoke);
        var clickable = new AttrRenderFragment(new ClickableRenderer(hook, ncFolder, margin).Invoke);
        // A selected entry gets class "selected", Elevation 4 and Outlined false. Any other entry
        // gets an empty class, Elevation 0 and Outlined true.
        var withClass = new AttrRenderFragment(new CssClassRenderer(clickable, selected ? "selected" : "").Invoke);
        var withElevation = new AttrRenderFragment(new ElevationRenderer(withClass, selected ? 4 : 0).Invoke);
        var attrs = new AttrRenderFragment(new OutlinedRenderer(withElevation, !selected).Invoke);
        // The entry's child content is built from the hook and the folder.
        var content = new NodeRenderFragment(new HookFolderCapture(hook, ncFolder).Invoke);
        return new NodeRenderFragment(new AttrNodeFragmentsF(attrs, content).Invoke);
    }

    internal static class PaddedFilterPanel
    {
        /// <summary>
        /// Wraps the folder filter fragment in a div with padding and a tertiary-palette
        /// background. The div takes sequence index, its style index + 1, and the filter starts at
        /// index + 2.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
            builder.AddAttribute(index + 1, "style", "padding: 5px; background-color: var(--mud-palette-tertiary); ");
            int next = NCFolderFilterView.ncFolderFilter.Invoke(comp, builder, index + 2);
            builder.CloseElement();
            // Returns the filter's own next index, so the caller continues after everything the
            // filter emitted; closing the div consumes no sequence number.
            return next;
        }
    }

    /// <summary>
    /// Sets the render-tree key for the element being built.
    /// </summary>
    internal sealed class KeyedRenderer
    {
        public int key;

        public KeyedRenderer(int key)
        {
            this.key = key;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // SetKey consumes no sequence number, so the index is returned unchanged. Keying by
            // folder Nr lets Blazor match entries by folder rather than by position when the list
            // changes.
            builder.SetKey(key);
            return index;
        }
    }

    /// <summary>
    /// Adds the fixed margin and pointer-cursor style after the wrapped attributes.
    /// </summary>
    internal sealed class PointerMarginRenderer
    {
        public AttrRenderFragment render;

        public PointerMarginRenderer(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The inner fragment runs first, and this attribute takes the index it returns; every
            // wrapper below follows the same pattern and returns that index plus one.
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "style", "margin: 5px; cursor: pointer; ");
            return next + 1;
        }
    }

    /// <summary>
    /// Click handler bound to one folder.
    /// </summary>
    internal sealed class FolderSelectHandler
    {
        public IComponentHook hook;
        public NCFolderBrief ncFolder;

        public FolderSelectHandler(IComponentHook hook, NCFolderBrief ncFolder)
        {
            this.hook = hook;
            this.ncFolder = ncFolder;
        }

        internal void Invoke(MouseEventArgs args)
        {
            // Each click navigates to the folder's Nr through the hook; the mouse event data is
            // ignored.
            Hooks.NavigateToFolder(hook, ncFolder.Nr);
        }
    }

    /// <summary>
    /// Adds an onclick attribute that runs FolderSelectHandler for the captured folder.
    /// </summary>
    internal sealed class ClickableRenderer
    {
        public IComponentHook hook;
        public NCFolderBrief ncFolder;
        public AttrRenderFragment render;

        public ClickableRenderer(IComponentHook hook, NCFolderBrief ncFolder, AttrRenderFragment render)
        {
            this.hook = hook;
            this.ncFolder = ncFolder;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            // The current component is passed as the callback receiver, so Blazor's event handling
            // for that component runs after the click, including its usual re-render.
            builder.AddAttribute<MouseEventArgs>(next, "onclick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new FolderSelectHandler(hook, ncFolder).Invoke)));
            return next + 1;
        }
    }

    /// <summary>
    /// Appends a class attribute with the given value; an empty string is still emitted as an
    /// attribute.
    /// </summary>
    internal sealed class CssClassRenderer
    {
        public AttrRenderFragment render;
        public string cssClass;

        public CssClassRenderer(AttrRenderFragment render, string cssClass)
        {
            this.render = render;
            this.cssClass = cssClass;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "class", cssClass);
            return next + 1;
        }
    }

    /// <summary>
    /// Appends the Elevation parameter as a boxed int.
    /// </summary>
    internal sealed class ElevationRenderer
    {
        public AttrRenderFragment render;
        public int elevation;

        public ElevationRenderer(AttrRenderFragment render, int elevation)
        {
            this.render = render;
            this.elevation = elevation;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Elevation", (object)elevation);
            return next + 1;
        }
    }

    /// <summary>
    /// Appends the Outlined parameter.
    /// </summary>
    internal sealed class OutlinedRenderer
    {
        public AttrRenderFragment render;
        public bool outlined;

        public OutlinedRenderer(AttrRenderFragment render, bool outlined)
        {
            this.render = render;
            this.outlined = outlined;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Outlined", outlined);
            return next + 1;
        }
    }

    /// <summary>
    /// Adapts a node fragment to a plain render-tree callback that always starts at sequence 0.
    /// </summary>
    internal sealed class ComponentFragmentHost
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public ComponentFragmentHost(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // An F# None option is represented as null, so a missing component is passed on as
            // null instead of unwrapping it.
            fragment.Invoke(comp != null ? comp.Value : null, tb, 0);
        }
    }

    /// <summary>
    /// Only holds a node fragment.
    /// </summary>
    internal sealed class FragmentHolder
    {
        public NodeRenderFragment fragment;

        public FragmentHolder(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }
    }

    /// <summary>
    /// Emits three attributes for a status label: uppercase text style at index, Size.Small at
    /// index + 1 and the given Color at index + 2, then returns index + 3.
    /// </summary>
    internal sealed class UppercaseColorRenderer
    {
        public Color color;

        public UppercaseColorRenderer(Color color)
        {
            this.color = color;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "style", "text-transform: uppercase; ");
            builder.AddAttribute(index + 1, "Size", (object)Size.Small);
            builder.AddAttribute(index + 2, "Color", (object)color);
            return index + 3;
        }
    }

    /// <summary>
    /// Emits the stored text as content at one sequence number.
    /// </summary>
    internal sealed class TextRenderer
    {
        public string text;

        public TextRenderer(string text)
        {
            this.text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, text);
            return index + 1;
        }
    }

    /// <summary>
    /// Runs the stored fragment against the stored component from sequence 0.
    /// </summary>
    internal sealed class ComponentFragmentInvoker
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ComponentFragmentInvoker(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed partial class AttrNodeFragments
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public AttrNodeFragments(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }
    }

    /// <summary>
    /// Turns an optional folder status into a constant adaptive label fragment with a colour and a
    /// description.
    /// </summary>
    internal sealed class NcStatusRenderFactory : FSharpFunc<FSharpOption<NcfolderStati>, IAdaptiveValue<NodeRenderFragment>>
    {
        internal static readonly NcStatusRenderFactory Instance = new NcStatusRenderFactory();

        internal NcStatusRenderFactory()
        {
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<NcfolderStati> status)
        {
            // Warning is the default, used both when the status is None and when its Nr is not 1,
            // 2 or 3. Nr 1 or 2 gives Success and Nr 3 gives Default; for example, Nr 5 stays
            // Warning.
            Color color = Color.Warning;
            if (status != null)
            {
                switch (status.Value.Nr)
                {
                    case 1:
                    case 2:
                        color = Color.Success;
                        break;
                    case 3:
                        color = Color.Default;
                        break;
                }
            }

            var attrs = new AttrRenderFragment(new UppercaseColorRenderer(color).Invoke);
            // While no status value is available, the label shows "..." instead of a description.
            string text = status != null ? status.Value.Descript : "...";
            var content = new NodeRenderFragment(new TextRenderer(text).Invoke);
            // The fragment is wrapped as a constant because the adaptive dependency is the status
            // input; a new status produces a new constant through bind.
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new AttrNodeFragments(attrs, content).Invoke));
        }
    }

    /// <summary>
    /// Renders the status label for one folder inside its own region.
    /// </summary>
    internal sealed class StatusRegion
    {
        public IComponentHook hook;
        public NCFolderBrief ncFolder;

        public StatusRegion(IComponentHook hook, NCFolderBrief ncFolder)
        {
            this.hook = hook;
            this.ncFolder = ncFolder;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
        {
            // The region keeps one sequence slot in the parent, and numbering inside it restarts
            // at 0, so the conditional content cannot shift the parent's sequence numbers.
            builder.OpenRegion(sequence);
            FSharpOption<int> status = ncFolder.NcfolderStatusNr;
            // Folders without a status number get an empty region.
            if (status != null)
            {
                // Binds the hook's adaptive status lookup for this status number to the label
                // factory, then renders the result at sequence 0 inside the region.
                DslAdaptive.adapt.Run(
                    AValModule.bind<FSharpOption<NcfolderStati>, NodeRenderFragment>(
                        NcStatusRenderFactory.Instance,
                        Hooks_AppBasic.NcFolderHook(hook, status.Value)))
                    .Invoke(comp, builder, 0);
            }
            builder.CloseRegion();
            // Consumes exactly one parent sequence number whether or not a label was rendered.
            return sequence + 1;
        }
    }

    /// <summary>
    /// Emits Typo.subtitle2 at index and Inline false at index + 1, then returns index + 2.
    /// </summary>
    internal static class InlineTypoRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Typo", (object)Typo.subtitle2);
            builder.AddAttribute(index + 1, "Inline", false);
            return index + 2;
        }
    }

    /// <summary>
    /// Behaves the same as TextRenderer.
    /// </summary>
    internal sealed class TextRendererB
    {
        public string text;

        public TextRendererB(string text)
        {
            this.text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, text);
            return index + 1;
        }
    }

    /// <summary>
    /// Behaves the same as ComponentFragmentInvoker.
    /// </summary>
    internal sealed class ComponentFragmentInvokerB
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ComponentFragmentInvokerB(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Pairs an attribute fragment with a child content fragment.
    /// </summary>
    internal sealed class AttrNodeFragmentsB
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public AttrNodeFragmentsB(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }
    }

    /// <summary>
    /// Emits Typo.caption at index and Inline false at index + 1, then returns index + 2.
    /// </summary>
    internal static class InlineTypoTwelveRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Typo", (object)Typo.caption);
            builder.AddAttribute(index + 1, "Inline", false);
            return index + 2;
        }
    }

    /// <summary>
    /// Behaves the same as TextRenderer.
    /// </summary>
    internal sealed class TextRendererC
    {
        public string text;

        public TextRendererC(string text)
        {
            this.text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, text);
            return index + 1;
        }
    }

    /// <summary>
    /// Behaves the same as ComponentFragmentInvoker.
    /// </summary>
    internal sealed class ComponentFragmentInvokerC
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ComponentFragmentInvokerC(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Pairs an attribute fragment with a child content fragment.
    /// </summary>
    internal sealed class AttrNodeFragmentsC
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public AttrNodeFragmentsC(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }
    }

    /// <summary>
    /// Behaves the same as InlineTypoTwelveRenderer.
    /// </summary>
    internal static class InlineTypoTwelveRendererB
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Typo", (object)Typo.caption);
            builder.AddAttribute(index + 1, "Inline", false);
            return index + 2;
        }
    }

    /// <summary>
    /// Behaves the same as TextRenderer.
    /// </summary>
    internal sealed class TextRendererD
    {
        public string text;

        public TextRendererD(string text)
        {
            this.text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, text);
            return index + 1;
        }
    }

    /// <summary>
    /// Behaves the same as ComponentFragmentInvoker.
    /// </summary>
    internal sealed class ComponentFragmentInvokerD
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ComponentFragmentInvokerD(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Pairs an attribute fragment with a child content fragment.
    /// </summary>
    internal sealed class AttrNodeFragmentsD
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public AttrNodeFragmentsD(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }
    }

    /// <summary>
    /// Behaves the same as InlineTypoTwelveRenderer.
    /// </summary>
    internal static class InlineTypoTwelveRendererC
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Typo", (object)Typo.caption);
            builder.AddAttribute(index + 1, "Inline", false);
            return index + 2;
        }
    }

    /// <summary>
    /// Behaves the same as TextRenderer.
    /// </summary>
    internal sealed class TextRendererE
    {
        public string text;

        public TextRendererE(string text)
        {
            this.text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, text);
            return index + 1;
        }
    }

    /// <summary>
    /// Behaves the same as ComponentFragmentInvoker.
    /// </summary>
    internal sealed class ComponentFragmentInvokerE
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ComponentFragmentInvokerE(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Pairs an attribute fragment with a child content fragment.
    /// </summary>
    internal sealed class AttrNodeFragmentsE
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public AttrNodeFragmentsE(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }
    }

    /// <summary>
    /// Only holds a sequence of node fragments.
    /// </summary>
    internal sealed class FragmentSequence
    {
        public IEnumerable<NodeRenderFragment> fragments;

        public FragmentSequence(IEnumerable<NodeRenderFragment> fragments)
        {
            this.fragments = fragments;
        }
    }

    /// <summary>
    /// Behaves the same as ComponentFragmentHost: a None component is passed as null and rendering
    /// starts at sequence 0.
    /// </summary>
    internal sealed class OptionalComponentFragment
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public OptionalComponentFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(comp != null ? comp.Value : null, tb, 0);
        }
    }

    internal sealed partial class HookFolderCapture
    {
        public IComponentHook hook;
        public NCFolderBrief ncFolder;

        public HookFolderCapture(IComponentHook hook, NCFolderBrief ncFolder)
        {
            this.hook = hook;
            this.ncFolder = ncFolder;
        }
    }

    /// <summary>
    /// Behaves the same as ComponentFragmentInvoker.
    /// </summary>
    internal sealed class ComponentFragmentInvokerF
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ComponentFragmentInvokerF(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed partial class AttrNodeFragmentsF
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public AttrNodeFragmentsF(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }
    }

    /// <summary>
    /// Shows the linear loader while the folder list is loading or reloading.
    /// </summary>
    internal sealed class LinearLoadingRegion
    {
        public LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>> ncFolders;

        public LinearLoadingRegion(LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>> ncFolders)
        {
            this.ncFolders = ncFolders;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            // Reloading also shows the bar, so it appears above the existing items during a
            // refresh.
            if (ncFolders.IsLoading || ncFolders.IsReloading)
            {
                Loader.linearLoader.Invoke(comp, builder, 0);
            }
            builder.CloseRegion();
            return sequence + 1;
        }
    }

    /// <summary>
    /// Renders the folder entries when the list state carries data.
    /// </summary>
    internal sealed class SelectedFolderRegion
    {
        public IComponentHook hook;
        public LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>> ncFolders;
        public LoadingState<NCFolderDetail> selectedNCFolder;

        public SelectedFolderRegion(IComponentHook hook, LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>> ncFolders, LoadingState<NCFolderDetail> selectedNCFolder)
        {
            this.hook = hook;
            this.ncFolders = ncFolders;
            this.selectedNCFolder = selectedNCFolder;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            // Loaded and Reloading both yield the current result, so entries stay visible during a
            // reload. Every other state maps to None (null) and leaves the region empty.
            FSharpOption<AppHttpClientExtensions.ODataResult<NCFolderBrief>> result = ncFolders switch
            {
                LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>>.Loaded loaded =>
                    FSharpOption<AppHttpClientExtensions.ODataResult<NCFolderBrief>>.Some(loaded.Item),
                LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>>.Reloading reloading =>
                    FSharpOption<AppHttpClientExtensions.ODataResult<NCFolderBrief>>.Some(reloading.Item),
                _ => null
            };
            if (result != null)
            {
                // The selected-folder state is passed through so each entry can decide whether it
                // is highlighted.
                RenderFolderItems(hook, selectedNCFolder, comp, builder, result, null);
            }
            builder.CloseRegion();
            return sequence + 1;
        }
    }

    /// <summary>
    /// Runs two node fragments in order and threads the sequence number from the first into the
    /// second.
    /// </summary>
    internal sealed class ChainedRenderer
    {
        public NodeRenderFragment render1;
        public NodeRenderFragment render2;

        public ChainedRenderer(NodeRenderFragment render1, NodeRenderFragment render2)
        {
            this.render1 = render1;
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // For example, if render1 starts at 3 and returns 4, render2 starts at 4, and its
            // result is returned.
            return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Curried form of ChainedRenderer: holds the first fragment and waits for the second.
    /// </summary>
    internal sealed class ChainRenderFunc : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
    {
        public NodeRenderFragment render1;

        internal ChainRenderFunc(NodeRenderFragment render1)
        {
            this.render1 = render1;
        }

        /// <summary>
        /// Returns a fresh chained fragment each time it is applied.
        /// </summary>
        public override NodeRenderFragment Invoke(NodeRenderFragment render2)
        {
            return new NodeRenderFragment(new ChainedRenderer(render1, render2).Invoke);
        }
    }

    /// <summary>
    /// Given a first fragment, maps the adaptive second fragment so that the result renders the
    /// first and then the second.
    /// </summary>
    internal sealed class RenderFragmentMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
    {
        public IAdaptiveValue<NodeRenderFragment> val2;

        internal RenderFragmentMapper(IAdaptiveValue<NodeRenderFragment> val2)
        {
            this.val2 = val2;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
        {
            // Only changes to val2 re-run this map; a change to render1 arrives through the outer
            // bind in SelectedFolderBinder.
            return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new ChainRenderFunc(render1), val2);
        }
    }

    /// <summary>
    /// Given the selected-folder state, builds the adaptive fragment for the loader bar followed by
    /// the folder entries.
    /// </summary>
    internal sealed class SelectedFolderBinder : FSharpFunc<LoadingState<NCFolderDetail>, IAdaptiveValue<NodeRenderFragment>>
    {
        public IComponentHook hook;
        public LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>> ncFolders;

        internal SelectedFolderBinder(IComponentHook hook, LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>> ncFolders)
        {
            this.hook = hook;
            this.ncFolders = ncFolders;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<NCFolderDetail> selectedNCFolder)
        {
            // Both parts are constants built from the values captured for this call; they change
            // only when this binder runs again with new inputs.
            IAdaptiveValue<NodeRenderFragment> loader =
                AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new LinearLoadingRegion(ncFolders).Invoke));
            IAdaptiveValue<NodeRenderFragment> items =
                AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SelectedFolderRegion(hook, ncFolders, selectedNCFolder).Invoke));
            // The loader region comes first and the entries region second, so they take
            // consecutive parent sequence numbers (for example 0 and 1).
            return AValModule.bind<NodeRenderFragment, NodeRenderFragment>(new RenderFragmentMapper(items), loader);
        }
    }

    /// <summary>
    /// Given the folder list state, binds the hook's selected-folder state so the fragment is
    /// rebuilt when either one changes.
    /// </summary>
    internal sealed class FolderBinder : FSharpFunc<LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public IComponentHook hook;

        internal FolderBinder(IComponentHook hook)
        {
            this.hook = hook;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>> ncFolders)
        {
            // CreateSelectedFolderDetail is called each time the folder list state changes,
            // because this binder runs inside that outer binding.
            return AValModule.bind<LoadingState<NCFolderDetail>, NodeRenderFragment>(
                new SelectedFolderBinder(hook, ncFolders),
                Hooks.CreateSelectedFolderDetail(hook));
        }
    }

    /// <summary>
    /// Page-change callback given to the pagination bundle.
    /// </summary>
    internal sealed class PageSetter : FSharpFunc<int, Unit>
    {
        public IComponentHook hook;
        public FSharpFunc<int, Unit> setPage;

        internal PageSetter(IComponentHook hook, FSharpFunc<int, Unit> setPage)
        {
            this.hook = hook;
            this.setPage = setPage;
        }

        public override Unit Invoke(int p)
        {
            // The new page is stored in the form field before the search starts, so SearchPage can
            // pick up the updated page.
            setPage.Invoke(p);
            // The search result is discarded, so the callback returns without waiting for it to
            // finish; the three nulls are passed unchanged.
            _ = Hooks.SearchPage(hook, null, null, null);
            // F# unit is represented as null.
            return null;
        }
    }

    /// <summary>
    /// Builds a PaginationBundle from the total count, the page size and the Page field's current
    /// value and setter.
    /// </summary>
    internal sealed class PaginationBundleFactory : FSharpFunc<Tuple<int, FSharpFunc<int, Unit>>, PaginationBundle>
    {
        public IComponentHook hook;
        public int total;
        public int pageSize;

        internal PaginationBundleFactory(IComponentHook hook, int total, int pageSize)
        {
            this.hook = hook;
            this.total = total;
            this.pageSize = pageSize;
        }

        public override PaginationBundle Invoke(Tuple<int, FSharpFunc<int, Unit>> pageField)
        {
            FSharpFunc<int, Unit> setPage = pageField.Item2;
            // The raw setter is wrapped in PageSetter, so any page change through the bundle also
            // triggers a search.
            return new PaginationBundle(total, pageSize, pageField.Item1, new PageSetter(hook, setPage));
        }
    }

    /// <summary>
    /// Maps the Page field to a bundle for fixed total and page-size values.
    /// </summary>
    internal sealed class PaginationBinderA : FSharpFunc<int, IAdaptiveValue<PaginationBundle>>
    {
        public IComponentHook hook;
        public AdaptiveForm<NCFolderFilter, string> filter;
        public int total;

        internal PaginationBinderA(IComponentHook hook, AdaptiveForm<NCFolderFilter, string> filter, int total)
        {
            this.hook = hook;
            this.filter = filter;
            this.total = total;
        }

        public override IAdaptiveValue<PaginationBundle> Invoke(int pageSize)
        {
            // UseField yields the value together with its setter, so the bundle is rebuilt on each
            // page change.
            return AValModule.map<Tuple<int, FSharpFunc<int, Unit>>, PaginationBundle>(
                new PaginationBundleFactory(hook, total, pageSize),
                filter.UseField<int>(x => x.Page));
        }
    }

    /// <summary>
    /// For a fixed total, binds the PageSize field value so a new page size rebuilds the inner page
    /// mapping.
    /// </summary>
    internal sealed class TotalPaginationBinder : FSharpFunc<int, IAdaptiveValue<PaginationBundle>>
    {
        public IComponentHook hook;
        public AdaptiveForm<NCFolderFilter, string> filter;

        internal TotalPaginationBinder(IComponentHook hook, AdaptiveForm<NCFolderFilter, string> filter)
        {
            this.hook = hook;
            this.filter = filter;
        }

        public override IAdaptiveValue<PaginationBundle> Invoke(int total)
        {
            return AValModule.bind<int, PaginationBundle>(
                new PaginationBinderA(hook, filter, total),
                filter.UseFieldValue<int>(x => x.PageSize));
        }
    }

    /// <summary>
    /// Reads the total item count from the folder list state.
    /// </summary>
    internal sealed class NCFolderCountSelector : FSharpFunc<LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>>, int>
    {
        internal static readonly NCFolderCountSelector Instance = new NCFolderCountSelector();

        internal NCFolderCountSelector()
        {
        }

        public override int Invoke(LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>> x)
        {
            // Only Loaded and Reloading states carry a result; the result's Count is itself
            // optional.
            FSharpOption<int> count = x switch
            {
                LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>>.Loaded loaded => loaded.Item.Count,
                LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>>.Reloading reloading => reloading.Item.Count,
                _ => null
            };
            // With no data, or with data but no Count, the total is 0.
            return count != null ? count.Value : 0;
        }
    }

    /// <summary>
    /// Builds the pagination bundle from the filter form and the folder list count.
    /// </summary>
    internal sealed class FilterPaginationBinder : FSharpFunc<AdaptiveForm<NCFolderFilter, string>, IAdaptiveValue<PaginationBundle>>
    {
        public IComponentHook hook;

        internal FilterPaginationBinder(IComponentHook hook)
        {
            this.hook = hook;
        }

        public override IAdaptiveValue<PaginationBundle> Invoke(AdaptiveForm<NCFolderFilter, string> filter)
        {
            var binder = new TotalPaginationBinder(hook, filter);
            // The adaptive chain is count from the folder list, then page size, then page, then
            // bundle; a change at any level rebuilds everything below it.
            ChangeableValue<LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>>> ncFolders = Hooks.CreateFolderList(hook);
            return AValModule.bind<int, PaginationBundle>(
                binder,
                AValModule.map<LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>>, int>(NCFolderCountSelector.Instance, ncFolders));
        }
    }

    internal sealed partial class HookRenderFragmentHolder
    {
        public IComponentHook hook;

        public HookRenderFragmentHolder(IComponentHook hook)
        {
            this.hook = hook;
        }
    }

    /// <summary>
    /// Supplies the DIComponent render function, wrapping the hook's fragment in a completed task.
    /// </summary>
    internal sealed class HookRenderTaskFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
        internal static readonly HookRenderTaskFactory Instance = new HookRenderTaskFactory();

        internal HookRenderTaskFactory()
        {
        }

        public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
        {
            // No asynchronous work is done here; the fragment is returned as an already finished
            // task.
            return Task.FromResult(new NodeRenderFragment(new HookRenderFragmentHolder(hook).Invoke));
        }
    }

    /// <summary>
    /// Emits the DIComponent that hosts the folder list, passing the render function and IsStatic.
    /// </summary>
    internal static class NCFolderListComponentRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<IComponentHook>>(index);
            // A constant key lets Blazor keep the same component instance across parent re-renders
            // instead of matching it by position.
            builder.SetKey("ncFolderList");
            builder.AddAttribute(index + 1, "RenderFn", (object)HookRenderTaskFactory.Instance);
            builder.AddAttribute(index + 2, "IsStatic", (object)true);
            builder.CloseComponent();
            // Takes three sequence numbers (component, RenderFn and IsStatic) and returns the next
            // one; SetKey uses none.
            return index + 3;
        }
    }
}

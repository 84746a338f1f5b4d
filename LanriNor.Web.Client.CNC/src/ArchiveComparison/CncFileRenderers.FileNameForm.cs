/*
 * Renders an editable file-name input for one NC file row as a MudBlazor MudInput<string>, wrapped
 * in adaptive values so the input re-renders when the row's file-name state, its loading flag or
 * its resolved editable value changes. FormStateBinder takes the file-name value and its setter
 * and creates a per-invocation loading flag. EditableStateBinder combines that flag with the value
 * from ResolveFileEditable. FormNodesBuilder then emits the input plus an optional loader.
 * FileNameInputFragment stacks small attribute fragments, each of which runs its inner fragment
 * first and then appends one attribute at the next free sequence number.
 */
namespace ArchiveComparison;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.CNC;
using CNCArchiveManager = LanriNor.Client.CNC.CNCArchiveManager;
using LanriNor.Client.Components;
using LanriNor.Share.CNC;

internal static partial class CncFileRenderers
{
    /// <summary>
    /// Appends a fixed SVG path string as the input's AdornmentIcon after the wrapped fragment's
    /// attributes.
    /// </summary>
    internal sealed class AdornmentIconFragment
    {
        public AttrRenderFragment render;

        public AdornmentIconFragment(AttrRenderFragment render)
        {
            this.render = render;
        }

        /// <summary>
        /// Takes the sequence number returned by the inner fragment for its own attribute and
        /// returns one past it. For example, if the inner fragment returns 7, AdornmentIcon is
        /// written at 7 and 8 is returned. The other wrapper classes below follow the same pattern.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "AdornmentIcon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17 3H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V7l-4-4zm-5 16c-1.66 0-3-1.34-3-3s1.34-3 3-3 3 1.34 3 3-1.34 3-3 3zm3-10H5V5h10v4z\"/>");
            return next + 1;
        }
    }

    /// <summary>
    /// Appends AdornmentColor set to Color.Primary, following the same one-sequence-number pattern
    /// as AdornmentIconFragment.
    /// </summary>
    internal sealed class AdornmentColorFragment
    {
        public AttrRenderFragment render;

        public AdornmentColorFragment(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "AdornmentColor", (object)Color.Primary);
            return next + 1;
        }
    }

    /// <summary>
    /// Appends the Adornment position chosen by the caller, so the icon and color attributes only
    /// show when this position is not Adornment.None.
    /// </summary>
    internal sealed class AdornmentFragment
    {
        public AttrRenderFragment render;
        /// <summary>
        /// The position written as the Adornment attribute; FileNameInputFragment passes End when
        /// there are changes and None otherwise.
        /// </summary>
        public Adornment Adornment;

        public AdornmentFragment(AttrRenderFragment render, Adornment adornment)
        {
            this.render = render;
            this.Adornment = adornment;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Adornment", (object)Adornment);
            return next + 1;
        }
    }

    /// <summary>
    /// Appends IconSize set to Size.Small after the wrapped fragment's attributes.
    /// </summary>
    internal sealed class IconSizeFragment
    {
        public AttrRenderFragment render;

        public IconSizeFragment(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "IconSize", (object)Size.Small);
            return next + 1;
        }
    }

    /// <summary>
    /// Appends the Disabled attribute as the outermost wrapper in the input's attribute chain.
    /// </summary>
    internal sealed class DisabledFragment
    {
        public AttrRenderFragment render;
        /// <summary>
        /// Already combined by the caller; FileNameInputFragment passes isLoading || isDisabled
        /// here.
        /// </summary>
        public bool IsDisabled;

        public DisabledFragment(AttrRenderFragment render, bool isDisabled)
        {
            this.render = render;
            this.IsDisabled = isDisabled;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Disabled", IsDisabled);
            return next + 1;
        }
    }

    internal sealed partial class AdornmentClickHandler
    {
        /// <summary>
        /// Captures the row, folder, form, API and loading setter, so its Invoke can run as the
        /// input's OnAdornmentClick callback with the state that existed when the input was built.
        /// </summary>
        public CNCArchiveManager.NCFolderDetail ncFolder;
        public IComponentHook hook;
        public CNCApi cncApi;
        public CNCArchiveManager.NCObjectFile row;
        public AdaptiveForm<NCFileUpdateDto, string> fileForm;
        public FSharpFunc<bool, Unit> setIsLoading;

        public AdornmentClickHandler(CNCArchiveManager.NCFolderDetail ncFolder, IComponentHook hook, CNCApi cncApi, CNCArchiveManager.NCObjectFile row, AdaptiveForm<NCFileUpdateDto, string> fileForm, FSharpFunc<bool, Unit> setIsLoading)
        {
            this.ncFolder = ncFolder;
            this.hook = hook;
            this.cncApi = cncApi;
            this.row = row;
            this.fileForm = fileForm;
            this.setIsLoading = setIsLoading;
        }
    }

    /// <summary>
    /// Builds one MudInput&lt;string&gt; component for the row from the captured state. hasChanges
    /// controls the adornment, and isLoading and isDisabled together control Disabled.
    /// </summary>
    internal sealed class FileNameInputFragment
    {
        public CNCArchiveManager.NCFolderDetail ncFolder;
        public IComponentHook hook;
        public CNCApi cncApi;
        public CNCArchiveManager.NCObjectFile row;
        public AdaptiveForm<NCFileUpdateDto, string> fileForm;
        public bool hasChanges;
        public FSharpFunc<FSharpOption<string>, Unit> setF;
        public FSharpOption<string> FileName;
        public FSharpFunc<bool, Unit> setIsLoading;
        public bool isLoading;
        public bool isDisabled;

        public FileNameInputFragment(CNCArchiveManager.NCFolderDetail ncFolder, IComponentHook hook, CNCApi cncApi, CNCArchiveManager.NCObjectFile row, AdaptiveForm<NCFileUpdateDto, string> fileForm, bool hasChanges, FSharpFunc<FSharpOption<string>, Unit> setF, FSharpOption<string> fileName, FSharpFunc<bool, Unit> setIsLoading, bool isLoading, bool isDisabled)
        {
            this.ncFolder = ncFolder;
            this.hook = hook;
            this.cncApi = cncApi;
            this.row = row;
            this.fileForm = fileForm;
            this.hasChanges = hasChanges;
            this.setF = setF;
            this.FileName = fileName;
            this.setIsLoading = setIsLoading;
            this.isLoading = isLoading;
            this.isDisabled = isDisabled;
        }

        /// <summary>
        /// Opens the component at index and hands index + 1 to the attribute chain, so attribute
        /// sequence numbers always follow the component's own.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudInput<string>>(index);

            // A None file name is shown as an empty string rather than leaving the value unset.
            string text = Operators.DefaultArg(FileName, "");
            var value = new AttrRenderFragment(new FontSizedValueFragment(text).Invoke);
            var onChange = new AttrRenderFragment(new OnChangeFragment(setF, value).Invoke);
            var immediate = new AttrRenderFragment(new ImmediateFragment(onChange).Invoke);
            var margin = new AttrRenderFragment(new MarginFragment(immediate).Invoke);
            var icon = new AttrRenderFragment(new AdornmentIconFragment(margin).Invoke);
            var color = new AttrRenderFragment(new AdornmentColorFragment(icon).Invoke);
            // Each fragment wraps the one built on the line before it, so attributes are written
            // innermost first: value, change handling, immediate, margin, icon, color, adornment,
            // icon size, then disabled.
            var adornment = new AttrRenderFragment(new AdornmentFragment(color, hasChanges ? Adornment.End : Adornment.None).Invoke);
            var iconSize = new AttrRenderFragment(new IconSizeFragment(adornment).Invoke);
            // The input is disabled while a load is running or when the resolved value is true.
            // For example, with isLoading false and isDisabled true, Disabled is true.
            var disabled = new AttrRenderFragment(new DisabledFragment(iconSize, isLoading || isDisabled).Invoke);

            int next = disabled.Invoke(comp, builder, index + 1);
            // Uses the sequence number left by the disabled chain. The callback is created with
            // comp as receiver, so it is tied to the rendering component.
            builder.AddAttribute(next, "OnAdornmentClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(new AdornmentClickHandler(ncFolder, hook, cncApi, row, fileForm, setIsLoading).Invoke)));
            builder.CloseComponent();
            // Returns one past the OnAdornmentClick sequence number; CloseComponent consumes none,
            // so a caller can continue numbering from here.
            return next + 1;
        }
    }

    internal sealed partial class NodesFragment
    {
        /// <summary>
        /// The node fragments shown together: the file-name input, and the linear loader while
        /// loading.
        /// </summary>
        public IEnumerable<NodeRenderFragment> nodes;

        public NodesFragment(IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }
    }

    /// <summary>
    /// Maps the value from ResolveFileEditable, received as isDisabled, to the rendered nodes; all
    /// other inputs are fixed when this builder is created.
    /// </summary>
    internal sealed class FormNodesBuilder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        public CNCArchiveManager.NCFolderDetail ncFolder;
        public IComponentHook hook;
        public CNCApi cncApi;
        public CNCArchiveManager.NCObjectFile row;
        public AdaptiveForm<NCFileUpdateDto, string> fileForm;
        public bool hasChanges;
        public FSharpFunc<FSharpOption<string>, Unit> setF;
        public FSharpOption<string> FileName;
        public FSharpFunc<bool, Unit> setIsLoading;
        public bool isLoading;

        internal FormNodesBuilder(CNCArchiveManager.NCFolderDetail ncFolder, IComponentHook hook, CNCApi cncApi, CNCArchiveManager.NCObjectFile row, AdaptiveForm<NCFileUpdateDto, string> fileForm, bool hasChanges, FSharpFunc<FSharpOption<string>, Unit> setF, FSharpOption<string> fileName, FSharpFunc<bool, Unit> setIsLoading, bool isLoading)
        {
            this.ncFolder = ncFolder;
            this.hook = hook;
            this.cncApi = cncApi;
            this.row = row;
            this.fileForm = fileForm;
            this.hasChanges = hasChanges;
            this.setF = setF;
            this.FileName = fileName;
            this.setIsLoading = setIsLoading;
            this.isLoading = isLoading;
        }

        /// <summary>
        /// Rebuilds the node list on every call. The result is wrapped in a constant adaptive
        /// value, so changes reach the UI only through the outer bind operations calling this
        /// again.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isDisabled)
        {
            var nodes = new List<NodeRenderFragment>
            {
                new NodeRenderFragment(new FileNameInputFragment(ncFolder, hook, cncApi, row, fileForm, hasChanges, setF, FileName, setIsLoading, isLoading, isDisabled).Invoke)
            };
            // The loader is appended after the input, so it renders below it only while isLoading
            // is true.
            if (isLoading)
            {
                nodes.Add(LanriNor.Client.Share.Loader.linearLoader);
            }
            return AValModule.constant(new NodeRenderFragment(new NodesFragment(nodes).Invoke));
        }
    }

    /// <summary>
    /// Receives the current loading flag with its setter and binds the form builder to the per-row
    /// value from ResolveFileEditable, keyed by row.Nr.
    /// </summary>
    internal sealed class EditableStateBinder : FSharpFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public CNCArchiveManager.NCFolderDetail ncFolder;
        public IComponentHook hook;
        public CNCApi cncApi;
        public ChangeableHashMap<int, bool> rcNCFileEditables;
        public CNCArchiveManager.NCObjectFile row;
        public AdaptiveForm<NCFileUpdateDto, string> fileForm;
        public bool hasChanges;
        public FSharpFunc<FSharpOption<string>, Unit> setF;
        public FSharpOption<string> FileName;

        internal EditableStateBinder(CNCArchiveManager.NCFolderDetail ncFolder, IComponentHook hook, CNCApi cncApi, ChangeableHashMap<int, bool> rcNCFileEditables, CNCArchiveManager.NCObjectFile row, AdaptiveForm<NCFileUpdateDto, string> fileForm, bool hasChanges, FSharpFunc<FSharpOption<string>, Unit> setF, FSharpOption<string> fileName)
        {
            this.ncFolder = ncFolder;
            this.hook = hook;
            this.cncApi = cncApi;
            this.rcNCFileEditables = rcNCFileEditables;
            this.row = row;
            this.fileForm = fileForm;
            this.hasChanges = hasChanges;
            this.setF = setF;
            this.FileName = fileName;
        }

        /// <summary>
        /// The setter is forwarded unchanged, so the click handler built further down can switch
        /// the same loading flag that triggered this call.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Unit>> loadingState)
        {
            FSharpFunc<bool, Unit> setIsLoading = loadingState.Item2;
            bool isLoading = loadingState.Item1;
            // A change in either the loading flag or the editable value reruns FormNodesBuilder
            // with fresh state; a loading change also creates a new EditableStateBinder chain
            // through this call.
            return AValModule.bind<bool, NodeRenderFragment>(
                new FormNodesBuilder(ncFolder, hook, cncApi, row, fileForm, hasChanges, setF, FileName, setIsLoading, isLoading),
                ResolveFileEditable(ncFolder, rcNCFileEditables, row.Nr));
        }
    }

    internal sealed partial class ChangeValueAction : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// The changeable value written when the action runs inside a transaction.
        /// </summary>
        public ChangeableValue<bool> @this;
        public bool Value;

        /// <summary>
        /// Assigns Value to the changeable value. It is meant to run inside transact so that
        /// dependent adaptive values are marked out of date.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            @this.Value = Value;
            // Returns null because F# represents Unit as null in .NET.
            return null;
        }
    }

    internal sealed partial class TransactSetter : FSharpFunc<bool, Unit>
    {
        public ChangeableValue<bool> @this;

        /// <summary>
        /// Wraps each assignment in its own transaction, so a single call to the setter updates the
        /// loading flag and notifies dependents.
        /// </summary>
        public override Unit Invoke(bool x)
        {
            return TransactionModule.transact<Unit>(new ChangeValueAction(@this, x));
        }
    }

    /// <summary>
    /// Pairs each loading-flag value with the same setter, so downstream binders get both the
    /// current state and the means to change it.
    /// </summary>
    internal sealed class PairWithSetter2 : FSharpFunc<bool, Tuple<bool, FSharpFunc<bool, Unit>>>
    {
        public FSharpFunc<bool, Unit> setValue;

        internal PairWithSetter2(FSharpFunc<bool, Unit> setValue)
        {
            this.setValue = setValue;
        }

        /// <summary>
        /// The setter stays the same across all values; only the boolean varies between
        /// invocations.
        /// </summary>
        public override Tuple<bool, FSharpFunc<bool, Unit>> Invoke(bool x)
        {
            return new Tuple<bool, FSharpFunc<bool, Unit>>(x, setValue);
        }
    }

    /// <summary>
    /// Entry point for one row's file-name form. It receives the file-name option and its setter,
    /// and returns the adaptive node tree for the input.
    /// </summary>
    internal sealed class FormStateBinder : FSharpFunc<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public CNCArchiveManager.NCFolderDetail ncFolder;
        public IComponentHook hook;
        public CNCApi cncApi;
        public ChangeableHashMap<int, bool> rcNCFileEditables;
        public CNCArchiveManager.NCObjectFile row;
        public AdaptiveForm<NCFileUpdateDto, string> fileForm;
        public bool hasChanges;

        internal FormStateBinder(CNCArchiveManager.NCFolderDetail ncFolder, IComponentHook hook, CNCApi cncApi, ChangeableHashMap<int, bool> rcNCFileEditables, CNCArchiveManager.NCObjectFile row, AdaptiveForm<NCFileUpdateDto, string> fileForm, bool hasChanges)
        {
            this.ncFolder = ncFolder;
            this.hook = hook;
            this.cncApi = cncApi;
            this.rcNCFileEditables = rcNCFileEditables;
            this.row = row;
            this.fileForm = fileForm;
            this.hasChanges = hasChanges;
        }

        /// <summary>
        /// Every call creates a new loading flag that starts at false. When the file-name state
        /// changes and this binder runs again, any earlier loading state is replaced rather than
        /// carried over.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>> fileNameState)
        {
            FSharpFunc<FSharpOption<string>, Unit> setF = fileNameState.Item2;
            FSharpOption<string> fileName = fileNameState.Item1;
            var binder = new EditableStateBinder(ncFolder, hook, cncApi, rcNCFileEditables, row, fileForm, hasChanges, setF, fileName);
            var isLoading = new ChangeableValue<bool>(false);
            // The setter writes to the isLoading value created on the previous line, and that same
            // value drives the map below, so setting it re-renders this row's input.
            FSharpFunc<bool, Unit> setIsLoading = new TransactSetter(isLoading);
            // The loading flag is mapped into (value, setter) pairs and then bound into
            // EditableStateBinder. That is why the editable lookup and node building rerun
            // whenever loading changes.
            return AValModule.bind<Tuple<bool, FSharpFunc<bool, Unit>>, NodeRenderFragment>(
                binder,
                AValModule.map<bool, Tuple<bool, FSharpFunc<bool, Unit>>>(new PairWithSetter2(setIsLoading), isLoading));
        }
    }

    internal sealed partial class FileFormRenderer2 : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// State captured for rendering one row's form: folder, hook, API client, the per-file
        /// editable map keyed by file number, the row itself and its update form.
        /// </summary>
        public CNCArchiveManager.NCFolderDetail ncFolder;
        public IComponentHook hook;
        public CNCApi cncApi;
        public ChangeableHashMap<int, bool> rcNCFileEditables;
        public CNCArchiveManager.NCObjectFile row;
        public AdaptiveForm<NCFileUpdateDto, string> fileForm;
    }
}

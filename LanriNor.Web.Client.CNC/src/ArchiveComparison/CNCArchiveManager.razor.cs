/*
 * Builds pieces of a Fun.Blazor render pipeline for CNC archive rows out of F# function objects,
 * each class keeping the values it needs in public fields and exposing one Invoke. Small
 * combinators chain NodeRenderFragment values so that one writes its frames and passes the next
 * sequence index to the other, and they lift that chaining over adaptive values. The per-row edit
 * form is built as nested adaptive binds. FormRenderer takes the has-changes flag, EditFormBuilder
 * takes the form's Name field, LoadingStateBinder takes a local loading flag, and NcFileFormBinder
 * takes the row's editable flag from the shared ChangeableHashMap. A change at one level rebuilds
 * that level and every level inside it, while the levels outside it are left alone.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using LanriNor.Client.Components;
using LanriNor.Share.CNC;
using NCFolderDetail = LanriNor.Client.CNC.CNCArchiveManager.NCFolderDetail;
using NCObjectFile = LanriNor.Client.CNC.CNCArchiveManager.NCObjectFile;
using NCFolderObjectFile = LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile;

namespace ArchiveComparison;

internal static partial class CncFileRenderers
{
    /// <summary>
    /// Runs two node fragments one after the other against the same builder, so they act as a
    /// single fragment.
    /// </summary>
    internal sealed class RenderSequence
    {
        public NodeRenderFragment render1;
        public NodeRenderFragment render2;

        public RenderSequence(NodeRenderFragment render1, NodeRenderFragment render2)
        {
            this.render1 = render1;
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // render1 writes first and returns the next free sequence number, and render2 starts
            // from there. For example, if render1 starts at 5 and adds two frames, it returns 7,
            // so render2 begins at 7, and the caller gets whatever index render2 returns.
            return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Curried second half of "render1 then render2". The instance holds render1, and each Invoke
    /// with a render2 yields a fragment that renders both in that order. AdaptiveRenderMapper uses
    /// it as a map function.
    /// </summary>
    internal sealed class RenderCombiner : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
    {
        public NodeRenderFragment render1;

        internal RenderCombiner(NodeRenderFragment render1)
        {
            this.render1 = render1;
        }

        public override NodeRenderFragment Invoke(NodeRenderFragment render2)
        {
            // Each call wraps a new RenderSequence and turns its Invoke method group into the
            // fragment delegate, so the pair is fixed when this runs.
            return new NodeRenderFragment(new RenderSequence(render1, render2).Invoke);
        }
    }

    /// <summary>
    /// Turns a fixed leading fragment into an adaptive one. The result always renders render1
    /// followed by whatever fragment Value currently holds.
    /// </summary>
    internal sealed class AdaptiveRenderMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
    {
        public IAdaptiveValue<NodeRenderFragment> Value;

        internal AdaptiveRenderMapper(IAdaptiveValue<NodeRenderFragment> value)
        {
            this.Value = value;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
        {
            // map recomputes only when Value changes. render1 was captured when this mapper was
            // invoked, so a new leading fragment needs a new Invoke call.
            return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new RenderCombiner(render1), Value);
        }
    }

    internal sealed partial class NcFileFormBinder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// Receives the row's editable flag as its bool argument from the bind in
        /// LoadingStateBinder. Every field here is copied in from the outer bind levels.
        /// </summary>
        public NCFolderDetail ncFolder;
        public IComponentHook hook;
        public CNCApi cncApi;
        public NCObjectFile row;
        public NCFileUpdateDto fileFormDefault;
        public AdaptiveForm<NCFileUpdateDto, string> fileForm;
        /// <summary>
        /// hasChanges, setF, FilterText, setIsLoading and isLoading are snapshots taken from the
        /// outer binds. They never change inside an instance, because the outer level builds a new
        /// binder whenever one of them changes.
        /// </summary>
        public bool hasChanges;
        public FSharpFunc<FSharpOption<string>, Unit> setF;
        public FSharpOption<string> FilterText;
        public FSharpFunc<bool, Unit> setIsLoading;
        public bool isLoading;

        internal NcFileFormBinder(NCFolderDetail ncFolder, IComponentHook hook, CNCApi cncApi, NCObjectFile row, NCFileUpdateDto fileFormDefault, AdaptiveForm<NCFileUpdateDto, string> fileForm, bool hasChanges, FSharpFunc<FSharpOption<string>, Unit> setF, FSharpOption<string> filterText, FSharpFunc<bool, Unit> setIsLoading, bool isLoading)
        {
            this.ncFolder = ncFolder;
            this.hook = hook;
            this.cncApi = cncApi;
            this.row = row;
            this.fileFormDefault = fileFormDefault;
            this.fileForm = fileForm;
            this.hasChanges = hasChanges;
            this.setF = setF;
            this.FilterText = filterText;
            this.setIsLoading = setIsLoading;
            this.isLoading = isLoading;
        }
    }

    /// <summary>
    /// Third bind level. It receives the current loading flag together with its setter, and it
    /// chains to the per-row editable flag.
    /// </summary>
    internal sealed class LoadingStateBinder : FSharpFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public NCFolderDetail ncFolder;
        public IComponentHook hook;
        public CNCApi cncApi;
        public ChangeableHashMap<int, bool> rcNCFileEditables;
        public NCObjectFile row;
        public NCFileUpdateDto fileFormDefault;
        public AdaptiveForm<NCFileUpdateDto, string> fileForm;
        public bool hasChanges;
        public FSharpFunc<FSharpOption<string>, Unit> setF;
        public FSharpOption<string> FilterText;

        internal LoadingStateBinder(NCFolderDetail ncFolder, IComponentHook hook, CNCApi cncApi, ChangeableHashMap<int, bool> rcNCFileEditables, NCObjectFile row, NCFileUpdateDto fileFormDefault, AdaptiveForm<NCFileUpdateDto, string> fileForm, bool hasChanges, FSharpFunc<FSharpOption<string>, Unit> setF, FSharpOption<string> filterText)
        {
            this.ncFolder = ncFolder;
            this.hook = hook;
            this.cncApi = cncApi;
            this.rcNCFileEditables = rcNCFileEditables;
            this.row = row;
            this.fileFormDefault = fileFormDefault;
            this.fileForm = fileForm;
            this.hasChanges = hasChanges;
            this.setF = setF;
            this.FilterText = filterText;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Unit>> loadingState)
        {
            // The tuple comes from PairWithSetter: Item1 is the loading value at this moment, and
            // Item2 writes a new value through a transaction.
            var setIsLoading = loadingState.Item2;
            var isLoading = loadingState.Item1;
            // The editable flag is resolved per row from rcNCFileEditables using row.Nr; the form
            // only re-renders when that flag, or an outer adaptive value, changes.
            return AValModule.bind<bool, NodeRenderFragment>(
                new NcFileFormBinder(ncFolder, hook, cncApi, row, fileFormDefault, fileForm, hasChanges, setF, FilterText, setIsLoading, isLoading),
                ResolveFileEditable(ncFolder, rcNCFileEditables, row.Nr));
        }
    }

    /// <summary>
    /// Body run inside a transaction. It writes one fixed value into the captured changeable cell.
    /// </summary>
    internal sealed class SetValueAction : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<bool> cell;
        public bool Value;

        public override Unit Invoke(Unit unitVar)
        {
            cell.Value = Value;
            // F# unit is represented as null in C#, so null is the unit result.
            return null;
        }
    }

    /// <summary>
    /// Setter handed down to the form as setIsLoading. It wraps each write in
    /// TransactionModule.transact, so dependents of the cell are marked out of date and
    /// re-evaluated when the write is committed.
    /// </summary>
    internal sealed class TransactedSetter : FSharpFunc<bool, Unit>
    {
        public ChangeableValue<bool> cell;

        public override Unit Invoke(bool value)
        {
            return TransactionModule.transact<Unit>(new SetValueAction { cell = cell, Value = value });
        }
    }

    /// <summary>
    /// Pairs every new value of the loading cell with the same setter. This gives downstream code a
    /// (value, set) pair in the way a state hook would.
    /// </summary>
    internal sealed class PairWithSetter : FSharpFunc<bool, Tuple<bool, FSharpFunc<bool, Unit>>>
    {
        public FSharpFunc<bool, Unit> setValue;

        internal PairWithSetter(FSharpFunc<bool, Unit> setValue)
        {
            this.setValue = setValue;
        }

        public override Tuple<bool, FSharpFunc<bool, Unit>> Invoke(bool value)
        {
            return new Tuple<bool, FSharpFunc<bool, Unit>>(value, setValue);
        }
    }

    /// <summary>
    /// Second bind level. It receives the Name field of the form as a (value, setter) pair and sets
    /// up the loading state for the levels below.
    /// </summary>
    internal sealed class EditFormBuilder : FSharpFunc<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public NCFolderDetail ncFolder;
        public IComponentHook hook;
        public CNCApi cncApi;
        public ChangeableHashMap<int, bool> rcNCFileEditables;
        public NCObjectFile row;
        public NCFileUpdateDto fileFormDefault;
        public AdaptiveForm<NCFileUpdateDto, string> fileForm;
        public bool hasChanges;

        internal EditFormBuilder(NCFolderDetail ncFolder, IComponentHook hook, CNCApi cncApi, ChangeableHashMap<int, bool> rcNCFileEditables, NCObjectFile row, NCFileUpdateDto fileFormDefault, AdaptiveForm<NCFileUpdateDto, string> fileForm, bool hasChanges)
        {
            this.ncFolder = ncFolder;
            this.hook = hook;
            this.cncApi = cncApi;
            this.rcNCFileEditables = rcNCFileEditables;
            this.row = row;
            this.fileFormDefault = fileFormDefault;
            this.fileForm = fileForm;
            this.hasChanges = hasChanges;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>> fieldState)
        {
            var setF = fieldState.Item2;
            var f = fieldState.Item1;
            var binder = new LoadingStateBinder(ncFolder, hook, cncApi, rcNCFileEditables, row, fileFormDefault, fileForm, hasChanges, setF, f);
            // A new cell is created on each Invoke. Because this runs again whenever the Name
            // field changes, the loading flag starts at false again after each such change.
            var isLoading = new ChangeableValue<bool>(false);
            FSharpFunc<bool, Unit> setIsLoading = new TransactedSetter { cell = isLoading };
            // Binding over the mapped cell means that calling setIsLoading re-runs
            // LoadingStateBinder with the new flag. The Name field and hasChanges captured here
            // stay the same.
            return AValModule.bind<Tuple<bool, FSharpFunc<bool, Unit>>, NodeRenderFragment>(
                binder,
                AValModule.map<bool, Tuple<bool, FSharpFunc<bool, Unit>>>(new PairWithSetter(setIsLoading), isLoading));
        }
    }

    /// <summary>
    /// Outermost of the bind steps shown. Given the has-changes flag, it binds the form's Name
    /// field and passes both down to EditFormBuilder.
    /// </summary>
    internal sealed class FormRenderer : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        public NCFolderDetail ncFolder;
        public IComponentHook hook;
        public CNCApi cncApi;
        public ChangeableHashMap<int, bool> rcNCFileEditables;
        public NCObjectFile row;
        public NCFileUpdateDto fileFormDefault;
        public AdaptiveForm<NCFileUpdateDto, string> fileForm;

        internal FormRenderer(NCFolderDetail ncFolder, IComponentHook hook, CNCApi cncApi, ChangeableHashMap<int, bool> rcNCFileEditables, NCObjectFile row, NCFileUpdateDto fileFormDefault, AdaptiveForm<NCFileUpdateDto, string> fileForm)
        {
            this.ncFolder = ncFolder;
            this.hook = hook;
            this.cncApi = cncApi;
            this.rcNCFileEditables = rcNCFileEditables;
            this.row = row;
            this.fileFormDefault = fileFormDefault;
            this.fileForm = fileForm;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool hasChanges)
        {
            // UseField selects the Name member of the form model. Its (value, setter) pair is the
            // input of EditFormBuilder, so typing in that field rebuilds the levels below.
            return AValModule.bind<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, NodeRenderFragment>(
                new EditFormBuilder(ncFolder, hook, cncApi, rcNCFileEditables, row, fileFormDefault, fileForm, hasChanges),
                fileForm.UseField<FSharpOption<string>>(n => n.Name));
        }
    }

    /// <summary>
    /// Plain holder for the per-row context, covering the folder, the row, the services, the shared
    /// editable map and the optional hideJobBtn flag. It has no behaviour of its own.
    /// </summary>
    internal sealed class NcFileViewState
    {
        public NCFolderDetail ncFolder;
        public FSharpOption<bool> hideJobBtn;
        public IComponentHook hook;
        public CNCApi cncApi;
        public ISystemComponent coreComp;
        public IProcessComponent processComp;
        public ChangeableHashMap<int, bool> rcNCFileEditables;
        public NCObjectFile row;

        public NcFileViewState(NCFolderDetail ncFolder, FSharpOption<bool> hideJobBtn, IComponentHook hook, CNCApi cncApi, ISystemComponent coreComp, IProcessComponent processComp, ChangeableHashMap<int, bool> rcNCFileEditables, NCObjectFile row)
        {
            this.ncFolder = ncFolder;
            this.hideJobBtn = hideJobBtn;
            this.hook = hook;
            this.cncApi = cncApi;
            this.coreComp = coreComp;
            this.processComp = processComp;
            this.rcNCFileEditables = rcNCFileEditables;
            this.row = row;
        }
    }

    internal static class NowrapStyleRenderer
    {
        /// <summary>
        /// Writes a single "white-space: nowrap; " style attribute at the given sequence index.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
            try
            {
                builder.AddAttribute(index, "style", sb.Append("white-space").Append(": ").Append("nowrap").Append("; ").ToString());
            }
            finally
            {
                // The pooled builder goes back to the pool in finally, so it is returned even if
                // AddAttribute throws. The string has already been produced by ToString before
                // that happens.
                Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
            }
            // One attribute frame uses exactly one sequence number, so the next fragment continues
            // at index + 1.
            return index + 1;
        }
    }

    /// <summary>
    /// Wraps a preview-cell fragment in an object whose Invoke has the (component, builder, index)
    /// shape. That lets the fragment be passed wherever a method group of that shape is expected.
    /// </summary>
    internal sealed class PreviewCellWrapper
    {
        public NodeRenderFragment previewCell;

        public PreviewCellWrapper(NodeRenderFragment previewCell)
        {
            this.previewCell = previewCell;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return previewCell.Invoke(comp, builder, index);
        }
    }

    internal sealed class ComponentRenderAction
    {
        public NodeRenderFragment fragment;
        public IComponent comp;

        public ComponentRenderAction(NodeRenderFragment fragment, IComponent comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// Has the shape of Blazor's RenderFragment (void over a RenderTreeBuilder). It renders the
        /// captured fragment with the captured component into a separate builder.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            // A child builder starts numbering at 0, and nothing follows in it, so the returned
            // next index is discarded.
            _ = fragment.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Holds an attribute fragment and a node fragment side by side so they can be passed around as
    /// one value.
    /// </summary>
    internal sealed class RenderFragmentPair
    {
        public AttrRenderFragment attributes;
        public NodeRenderFragment node;

        public RenderFragmentPair(AttrRenderFragment attributes, NodeRenderFragment node)
        {
            this.attributes = attributes;
            this.node = node;
        }
    }

    internal sealed partial class NodeRowRenderer : FSharpFunc<NCFolderObjectFile, NodeRenderFragment>
    {
        /// <summary>
        /// Function from one folder object file to its row fragment. The fields hold the
        /// folder-wide context shared by every row, including the editable-flag map keyed by row
        /// number.
        /// </summary>
        public NCFolderDetail ncFolder;
        public FSharpOption<bool> hideJobBtn;
        public IComponentHook hook;
        public CNCApi cncApi;
        public ISystemComponent coreComp;
        public IProcessComponent processComp;
        public ChangeableHashMap<int, bool> rcNCFileEditables;

        internal NodeRowRenderer(NCFolderDetail ncFolder, FSharpOption<bool> hideJobBtn, IComponentHook hook, CNCApi cncApi, ISystemComponent coreComp, IProcessComponent processComp, ChangeableHashMap<int, bool> rcNCFileEditables)
        {
            this.ncFolder = ncFolder;
            this.hideJobBtn = hideJobBtn;
            this.hook = hook;
            this.cncApi = cncApi;
            this.coreComp = coreComp;
            this.processComp = processComp;
            this.rcNCFileEditables = rcNCFileEditables;
        }
    }

    internal static class VersionLabelRenderer
    {
        /// <summary>
        /// RenderFragment-shaped helper that writes the literal text "V" as the only frame at
        /// sequence 0.
        /// </summary>
        internal static void Invoke(RenderTreeBuilder tb)
        {
            tb.AddContent(0, "V");
        }
    }
}

/*
 * Builds pieces of a Blazor UI for a list of CNC folder files: an adaptive flag derived from
 * per-file and per-folder settings, and a set of small render fragments for a MudBlazor table and
 * its rows. Most render fragments have the signature (component, builder, sequence index) and
 * return the next free sequence index. Wrapping fragments first run the fragment they hold, then
 * write one attribute at the index it returned. Stacked this way, they lay down a table's
 * parameters in order without reusing a sequence number. The row classes capture the current
 * selection, setter, folder, hook and API at render time. Click callbacks and delete actions later
 * work from those captured values.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.CNC;

namespace ArchiveComparison
{
    internal static partial class CncFileRenderers
    {
        /// <summary>
        /// Yields an adaptive bool that is true when the folder flag is false or the file's entry
        /// is present and false. Otherwise it is false. Example with folder flag true: no entry for
        /// nr gives None, which defaults to true, passes the gate as true and is negated to false.
        /// An entry of false gives true. With the folder flag false, every case gives true.
        /// </summary>
        internal static FSharp.Data.Adaptive.IAdaptiveValue<bool> ResolveFileEditable(LanriNor.Client.CNC.CNCArchiveManager.NCFolderDetail ncFolder, FSharp.Data.Adaptive.ChangeableHashMap<int, bool> rcNCFileEditables, int nr)
        {
            // The three functions run innermost first: option default, then folder gate, then
            // negation. RCNCFolderEditable is read once here and stored in the gate. Later changes
            // to the folder value do not update this adaptive value; only changes to the map entry
            // for nr do.
            return AValModule.map<FSharpOption<bool>, bool>((FSharpFunc<FSharpOption<bool>, bool>)(new CncFileRenderers.NegatedOptionFunc((FSharpFunc<FSharpOption<bool>, bool>)(new CncFileRenderers.OptionOrDefaultTrue((FSharpFunc<bool, bool>)(new CncFileRenderers.EditableGate(ncFolder.RCNCFolderEditable)))))), AMapModule.tryFind<int, bool>(nr, (IAdaptiveHashMap<int, bool>)rcNCFileEditables));
        }
        /// <summary>
        /// Logical AND of a fixed folder flag with the incoming value. When Enabled is false it
        /// returns false whatever it receives.
        /// </summary>
        [Serializable]
        internal sealed class EditableGate : FSharpFunc<bool, bool>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool Enabled;
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal EditableGate(bool enabled)
            {
                this.Enabled = enabled;
            }
            /// <summary>
            /// Returns e2 unchanged when Enabled is set. Otherwise it returns false, so a disabled
            /// folder masks every file value.
            /// </summary>
            public override bool Invoke(bool e2)
            {
                if (Enabled)
                {
                    return e2;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Turns an optional bool into a plain bool, with a missing value read as true, and passes
        /// it on to func2.
        /// </summary>
        [Serializable]
        internal sealed class OptionOrDefaultTrue : FSharpFunc<FSharpOption<bool>, bool>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<bool, bool> func2;
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal OptionOrDefaultTrue(FSharpFunc<bool, bool> func2)
            {
                this.func2 = func2;
            }
            /// <summary>
            /// F# represents None as null, so the reference check below is the None case. It maps
            /// to true, which means a file with no entry is treated like one whose entry is true.
            /// </summary>
            public override bool Invoke(FSharpOption<bool> x)
            {
                FSharpFunc<bool, bool> a = func2;
                bool b;
                if (object.ReferenceEquals(x, null))
                {
                    b = true;
                }
                else
                {
                    b = x.Value;
                }
                return a.Invoke(b);
            }
        }
        /// <summary>
        /// Wraps an option-to-bool function and inverts its answer. Applied last, it turns
        /// "editable" into its opposite.
        /// </summary>
        [Serializable]
        internal sealed class NegatedOptionFunc : FSharpFunc<FSharpOption<bool>, bool>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpOption<bool>, bool> func1;
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal NegatedOptionFunc(FSharpFunc<FSharpOption<bool>, bool> func1)
            {
                this.func1 = func1;
            }
            /// <summary>
            /// No extra handling of None is needed here, because func1 already resolves it to a
            /// bool.
            /// </summary>
            public override bool Invoke(FSharpOption<bool> x)
            {
                return !this.func1.Invoke(x);
            }
        }
        /// <summary>
        /// Parameterless F# action that hands the stored hook and the folder's NrValue to Hooks.aty
        /// when invoked. Both are fixed when the action is built.
        /// </summary>
        [Serializable]
        internal sealed class ApplyFolderAction : FSharpFunc<Unit, Unit>
        {
            public LanriNor.Client.CNC.CNCArchiveManager.NCFolderDetail ncFolder;
            public IComponentHook hook;
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ApplyFolderAction(LanriNor.Client.CNC.CNCArchiveManager.NCFolderDetail ncFolder, IComponentHook hook)
            {
                this.ncFolder = ncFolder;
                this.hook = hook;
            }
            /// <summary>
            /// The unit argument carries no data. Returning null is the F# representation of unit.
            /// </summary>
            public override Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                LanriNor.Client.CNC.CNCArchiveManager.Hooks.aty(this.hook, this.ncFolder.NrValue);
                return null;
            }
        }
        /// <summary>
        /// Base fragment of a table-parameter chain. It does not wrap another fragment, so it
        /// writes its attribute directly at the index it is given.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ItemsAttributeWriter
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IEnumerable<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile> Items;
            public ItemsAttributeWriter(IEnumerable<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile> items)
            {
                this.Items = items;
            }
            /// <summary>
            /// Uses exactly one sequence number. Example: at index 5 it writes Items at 5 and
            /// returns 6, which the next wrapper in the chain uses. Blazor matches the string
            /// "Items" against the receiving component's parameter names when the component
            /// renders.
            /// </summary>
            internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Items", this.Items);
                return index + 1;
            }
        }
        /// <summary>
        /// Wraps a fragment and adds a Hover parameter set to true after it. The same pattern is
        /// repeated by the wrappers that follow with different fixed values.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class HoverAttributeWriter
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            public HoverAttributeWriter(AttrRenderFragment render)
            {
                this.render = render;
            }
            /// <summary>
            /// The inner fragment runs first so that its attributes keep the lower sequence
            /// numbers. Example: if the inner fragment starts at 5 and returns 6, Hover is written
            /// at 6 and 7 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Hover", true);
                return a + 1;
            }
        }
        /// <summary>
        /// Adds an Elevation parameter with the constant 0 after the wrapped fragment's attributes.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ElevationAttributeWriter
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            public ElevationAttributeWriter(AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);
                // The literal 0 is passed as an int. Its type has to be accepted by the
                // component's Elevation parameter when Blazor assigns it.
                builder.AddAttribute(a, "Elevation", 0);
                return a + 1;
            }
        }
        /// <summary>
        /// Adds MultiSelection = false, written after everything the wrapped fragment emits.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MultiSelectionAttributeWriter
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            public MultiSelectionAttributeWriter(AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "MultiSelection", false);
                return a + 1;
            }
        }
        /// <summary>
        /// Adds Dense = true after the wrapped fragment's attributes, consuming one sequence
        /// number.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DenseAttributeWriter
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            public DenseAttributeWriter(AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Dense", true);
                return a + 1;
            }
        }
        /// <summary>
        /// Adds Striped = true after the wrapped fragment's attributes, consuming one sequence
        /// number.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class StripedAttributeWriter
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            public StripedAttributeWriter(AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Striped", true);
                return a + 1;
            }
        }
        /// <summary>
        /// Adds HorizontalScrollbar = true after the wrapped fragment's attributes, consuming one
        /// sequence number.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class HorizontalScrollbarAttributeWriter
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            public HorizontalScrollbarAttributeWriter(AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "HorizontalScrollbar", true);
                return a + 1;
            }
        }
        /// <summary>
        /// Adds a Breakpoint parameter fixed to MudBlazor's Breakpoint.None after the wrapped
        /// fragment.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class BreakpointAttributeWriter
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            public BreakpointAttributeWriter(AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Breakpoint", MudBlazor.Breakpoint.None);
                return a + 1;
            }
        }
        /// <summary>
        /// Unlike the fixed-value wrappers above, this one writes a flag captured at construction.
        /// A changed loading state therefore needs a new instance, built on a later render.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class LoadingAttributeWriter
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsLoading;
            public LoadingAttributeWriter(AttrRenderFragment render, bool isLoading)
            {
                this.render = render;
                this.IsLoading = isLoading;
            }
            internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);
                // IsLoading is copied into the attribute on every invocation of this instance. The
                // value stays whatever was passed to the constructor.
                builder.AddAttribute(a, "Loading", this.IsLoading);
                return a + 1;
            }
        }
        /// <summary>
        /// Predicate over folder files that is true for every file that differs from Reference.
        /// Equality is structural, through F#'s generic equality, not by reference.
        /// </summary>
        [Serializable]
        internal sealed class NotEqualToFileFilter : FSharpFunc<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile, bool>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile Reference;
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal NotEqualToFileFilter(LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile reference)
            {
                this.Reference = reference;
            }
            public override bool Invoke(LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile y)
            {
                // GenericEqualityComparer compares the records field by field, so two distinct
                // instances with equal contents count as equal and are both rejected.
                return !this.Reference.Equals(y, LanguagePrimitives.GenericEqualityComparer);
            }
        }
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class SelectedFilesState
        {
            /// <summary>
            /// The setter and the list snapshot are captured together. The row-click handler built
            /// from them acts on the selection as it was when the table was rendered.
            /// </summary>
            public FSharpFunc<FSharpList<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile>, Unit> setSelectedFiles;
            public FSharpList<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile> selectedFiles;
            public SelectedFilesState(FSharpFunc<FSharpList<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile>, Unit> setSelectedFiles, FSharpList<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile> selectedFiles)
            {
                this.setSelectedFiles = setSelectedFiles;
                this.selectedFiles = selectedFiles;
            }
        }
        /// <summary>
        /// Adds the table's OnRowClick callback after the wrapped fragment's attributes. The
        /// callback is rebuilt from the current selection each time this fragment runs.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class RowClickAttributeWriter
        {
            public FSharpFunc<FSharpList<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile>, Unit> setSelectedFiles;
            public FSharpList<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile> selectedFiles;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            public RowClickAttributeWriter(FSharpFunc<FSharpList<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile>, Unit> setSelectedFiles, FSharpList<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile> selectedFiles, AttrRenderFragment render)
            {
                this.setSelectedFiles = setSelectedFiles;
                this.selectedFiles = selectedFiles;
                this.render = render;
            }
            /// <summary>
            /// Returns one index past the inner fragment's result, the same pattern as the other
            /// wrappers.
            /// </summary>
            internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);
                // A new SelectedFilesState is built on every render, so each render's callback
                // carries that render's selectedFiles. Passing comp as the receiver makes Blazor
                // dispatch the click through that component, which then re-renders if it handles
                // events in the standard way.
                builder.AddAttribute<MudBlazor.TableRowClickEventArgs<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile>>(a, "OnRowClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MudBlazor.TableRowClickEventArgs<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile>>((object)comp, new Action<MudBlazor.TableRowClickEventArgs<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile>>(new CncFileRenderers.SelectedFilesState(this.setSelectedFiles, this.selectedFiles).Invoke)));
                return a + 1;
            }
        }
        /// <summary>
        /// Adapts the per-row class function that the table calls with a row item and its row
        /// number. It supplies the captured selection as the extra first argument to apw.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class RowClassSelector
        {
            public FSharpList<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile> selectedFiles;
            public RowClassSelector(FSharpList<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile> selectedFiles)
            {
                this.selectedFiles = selectedFiles;
            }
            /// <summary>
            /// Both delegate arguments are forwarded to apw unchanged, together with the selection
            /// list captured at construction.
            /// </summary>
            internal string Invoke(LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile delegateArg0, int delegateArg1)
            {
                return CncFileRenderers.apw(this.selectedFiles, delegateArg0, delegateArg1);
            }
        }
        /// <summary>
        /// Base fragment that writes RowClassFunc directly at the index it receives, without
        /// running another fragment first.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class RowClassFuncAttributeWriter
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Func<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile, int, string> value;
            public RowClassFuncAttributeWriter(Func<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile, int, string> value)
            {
                this.value = value;
            }
            /// <summary>
            /// The component argument is ignored. Only the builder and the index matter here, and
            /// exactly one sequence number is consumed.
            /// </summary>
            internal int Invoke(IComponent _arg1, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "RowClassFunc", this.value);
                return index + 1;
            }
        }
        /// <summary>
        /// Composes two fragments into one that emits first's attributes and then second's, with
        /// index numbering continuing across them.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ChainedRenderFragment
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;
            public ChainedRenderFragment(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }
            /// <summary>
            /// render runs first and its returned index becomes render2's starting index. Example:
            /// render at 3 writes two attributes and returns 5, so render2 starts at 5.
            /// </summary>
            internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
            }
        }
        /// <summary>
        /// Renders a single MudTh with no parameters or content, for example an empty header cell
        /// above a column with no title.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class TableHeaderRenderer
        {
            /// <summary>
            /// OpenComponent takes the only sequence number. CloseComponent uses none, so the next
            /// free index is index + 1.
            /// </summary>
            internal static int Invoke(IComponent _arg17, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudTh>(index);
                builder.CloseComponent();
                return index + 1;
            }
        }
        [Serializable]
        internal sealed partial class ConfirmDeleteAction : FSharpFunc<Microsoft.FSharp.Core.Unit, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Holds the folder, hook, API client and row that the delete action needs when it runs
            /// after confirmation.
            /// </summary>
            public LanriNor.Client.CNC.CNCArchiveManager.NCFolderDetail ncFolder;
            public IComponentHook hook;
            public CNCApi cncApi;
            public LanriNor.Client.CNC.CNCArchiveManager.NCObjectFile row;
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ConfirmDeleteAction(LanriNor.Client.CNC.CNCArchiveManager.NCFolderDetail ncFolder, IComponentHook hook, CNCApi cncApi, LanriNor.Client.CNC.CNCArchiveManager.NCObjectFile row)
            {
                this.ncFolder = ncFolder;
                this.hook = hook;
                this.cncApi = cncApi;
                this.row = row;
            }
        }
        /// <summary>
        /// Click handler for a row's delete button. It carries the same four values so that it can
        /// build the confirm-delete action lazily, on the click itself.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ConfirmDeleteClickHandler
        {
            public LanriNor.Client.CNC.CNCArchiveManager.NCFolderDetail ncFolder;
            public IComponentHook hook;
            public CNCApi cncApi;
            public LanriNor.Client.CNC.CNCArchiveManager.NCObjectFile row;
            public ConfirmDeleteClickHandler(LanriNor.Client.CNC.CNCArchiveManager.NCFolderDetail ncFolder, IComponentHook hook, CNCApi cncApi, LanriNor.Client.CNC.CNCArchiveManager.NCObjectFile row)
            {
                this.ncFolder = ncFolder;
                this.hook = hook;
                this.cncApi = cncApi;
                this.row = row;
            }
            /// <summary>
            /// The mouse event data is not used. Each click creates a fresh ConfirmDeleteAction and
            /// passes it as a deferred task to DeleteDlg, together with the string
            /// Common.ConfirmDelete.
            /// </summary>
            internal void Invoke(MouseEventArgs delegateArg0)
            {
                CncFileRenderers.DeleteDlg(this.hook, "Common.ConfirmDelete", (FSharpFunc<Microsoft.FSharp.Core.Unit, System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>>)new CncFileRenderers.ConfirmDeleteAction(this.ncFolder, this.hook, this.cncApi, this.row));
            }
        }
        /// <summary>
        /// Renders one row's MudIconButton whose click goes through DeleteDlg with a
        /// ConfirmDeleteAction for that row.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class RowDeleteButtonRenderer
        {
            public LanriNor.Client.CNC.CNCArchiveManager.NCFolderDetail ncFolder;
            public IComponentHook hook;
            public CNCApi cncApi;
            public LanriNor.Client.CNC.CNCArchiveManager.NCObjectFile row;
            /// <summary>
            /// Captured at construction and written as the button's Disabled parameter, so it
            /// reflects the state at the moment this renderer was created.
            /// </summary>
            public bool isDisabled;
            public RowDeleteButtonRenderer(LanriNor.Client.CNC.CNCArchiveManager.NCFolderDetail ncFolder, IComponentHook hook, CNCApi cncApi, LanriNor.Client.CNC.CNCArchiveManager.NCObjectFile row, bool isDisabled)
            {
                this.ncFolder = ncFolder;
                this.hook = hook;
                this.cncApi = cncApi;
                this.row = row;
                this.isDisabled = isDisabled;
            }
            /// <summary>
            /// Uses five consecutive sequence numbers: the component and then four attributes.
            /// Example: at index 10 the component opens at 10, Icon goes at 11, Size at 12,
            /// Disabled at 13 and OnClick at 14, and 15 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudIconButton>(index);
                int a;
                int b = index + 1;
                // The icon is given as inline SVG path markup in a string, not as a reference to a
                // named icon.
                builder.AddAttribute(b, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zM19 4h-3.5l-1-1h-5l-1 1H5v2h14V4z\"/>");
                int c, e;
                int f = b + 1;
                builder.AddAttribute(f, "Size", (object)MudBlazor.Size.Small);
                e = f + 1;
                builder.AddAttribute(e, "Disabled", this.isDisabled);
                c = e + 1;
                // Each render binds a new handler instance holding this row's folder, hook, API
                // client and row. The callback is tied to comp so that Blazor dispatches the click
                // through that component.
                builder.AddAttribute<MouseEventArgs>(c, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>((object)comp, new Action<MouseEventArgs>(new CncFileRenderers.ConfirmDeleteClickHandler(this.ncFolder, this.hook, this.cncApi, this.row).Invoke)));
                a = c + 1;
                // Closing the component takes no sequence number, so a is already the next free
                // index that callers continue from.
                builder.CloseComponent();
                return a;
            }
        }
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class DownloadLinkFragment
        {
            /// <summary>
            /// URL stored for a download link fragment. It is fixed at construction and has no
            /// other state.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string LinkUrl;
            public DownloadLinkFragment(string linkUrl)
            {
                this.LinkUrl = linkUrl;
            }
        }
    }
}

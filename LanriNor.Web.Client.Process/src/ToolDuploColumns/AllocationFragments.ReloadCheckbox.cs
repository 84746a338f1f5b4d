/*
 * Function objects and render helpers for a Blazor view of tool allocations, which are held in an
 * adaptive cell of LoadingState values. ReloadAllocations moves that cell into a loading or
 * reloading state, and UpdateAllocations rewrites it through a mapper. The mapper types line up,
 * so AssignDuplo can be wrapped by MapAllocations and then by MapLoadingState to set a duplo on
 * matching allocations in whatever state is current. InitializeTaskFactory holds the ids, services
 * and cells that a Task-producing step needs. The remaining classes write Blazor render-tree
 * content: an inline flex style, a checkbox's value, change callback and color, plain text, and a
 * node fragment that starts at sequence 0.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;

namespace ToolDuploColumns
{
    internal static partial class AllocationFragments
    {
        /// <summary>
        /// Unit-to-unit function that marks the allocation cell as being fetched again, keeping any
        /// list it already has so the view can still show it.
        /// </summary>
        [Serializable]
        internal sealed class ReloadAllocations : global::Microsoft.FSharp.Core.FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// The cell this function writes to; it is read once per call and then overwritten.
            /// </summary>
            public ChangeableValue<LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

            [DebuggerNonUserCode]
            internal ReloadAllocations(ChangeableValue<LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations)
            {
                this.allocations = allocations;
            }

            /// <summary>
            /// Reads the current state and writes a new one. For example, Loaded [a; b] becomes
            /// Reloading [a; b], Reloading [a] becomes a fresh Reloading [a], and Loading or the
            /// not-started case becomes Loading. It returns null, which stands for Unit.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                ChangeableValue<LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> arg = allocations;
                LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>> current = allocations.Value;
                switch (current.Tag)
                {
                    // Tags 0 and 1 hold no list, so there is nothing to keep; these cases fall
                    // through to set plain Loading below.
                    case 0:
                    case 1:
                        break;
                    default:
                        {
                            FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation> item;
                            // Any tag other than 0, 1 or 3 is cast as Loaded. This holds only
                            // while tag 2 is the last case.
                            if (current.Tag == 3)
                            {
                                item = ((LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>.Reloading)current).Item;
                            }
                            else
                            {
                                item = ((LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>.Loaded)current).Item;
                            }
                            // The existing list is carried into Reloading unchanged, so the items
                            // stay visible while new data is awaited.
                            LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>> newValue = LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>.NewReloading(item);
                            arg.Value = newValue;
                            return null;
                        }
                }
                LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>> newValue2 = LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>.Loading;
                arg.Value = newValue2;
                return null;
            }
        }

        /// <summary>
        /// Per-item mapper. Items equal to the captured alloc come back with their last field set
        /// to the captured duplo, and all other items are returned as they are.
        /// </summary>
        [Serializable]
        internal sealed class AssignDuplo : global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Process.MachiningToolLean.Allocation, global::LanriNor.Client.Process.MachiningToolLean.Allocation>
        {
            public global::LanriNor.Client.Process.MachiningToolLean.Allocation alloc;

            public global::LanriNor.Client.Process.MachiningToolLean.ToolDuplo duplo;

            [DebuggerNonUserCode]
            internal AssignDuplo(global::LanriNor.Client.Process.MachiningToolLean.Allocation alloc, global::LanriNor.Client.Process.MachiningToolLean.ToolDuplo duplo)
            {
                this.alloc = alloc;
                this.duplo = duplo;
            }

            public override global::LanriNor.Client.Process.MachiningToolLean.Allocation Invoke(global::LanriNor.Client.Process.MachiningToolLean.Allocation item)
            {
                // Equality is structural through the F# generic comparer, so every list item equal
                // to alloc is updated, not just one instance.
                if (!alloc.Equals(item, LanguagePrimitives.GenericEqualityComparer))
                {
                    return item;
                }
                // The first five fields are copied from the item, and the last is replaced with
                // Some duplo, overwriting any duplo it held before.
                return new global::LanriNor.Client.Process.MachiningToolLean.Allocation(item.offload, item.place, item.currentToolDuplo, item.offloadLocationId, item.neededTool, FSharpOption<global::LanriNor.Client.Process.MachiningToolLean.ToolDuplo>.Some(duplo));
            }
        }

        /// <summary>
        /// Lifts an Allocation mapper to whole lists, so it can sit between AssignDuplo and
        /// MapLoadingState.
        /// </summary>
        [Serializable]
        internal sealed class MapAllocations : global::Microsoft.FSharp.Core.FSharpFunc<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>, FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Process.MachiningToolLean.Allocation, global::LanriNor.Client.Process.MachiningToolLean.Allocation> mapping;

            [DebuggerNonUserCode]
            internal MapAllocations(global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Process.MachiningToolLean.Allocation, global::LanriNor.Client.Process.MachiningToolLean.Allocation> mapping)
            {
                this.mapping = mapping;
            }

            public override FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation> Invoke(FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation> list)
            {
                // Produces a new list in the same order, one mapped item per input item; an empty
                // list gives an empty list.
                return ListModule.Map(mapping, list);
            }
        }

        /// <summary>
        /// Applies a list mapper inside a LoadingState and keeps the case it found, so a Loaded
        /// list stays Loaded and a Reloading list stays Reloading.
        /// </summary>
        [Serializable]
        internal sealed class MapLoadingState : global::Microsoft.FSharp.Core.FSharpFunc<LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>, LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>, FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>> Mapper;

            [DebuggerNonUserCode]
            internal MapLoadingState(global::Microsoft.FSharp.Core.FSharpFunc<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>, FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>> mapper)
            {
                this.Mapper = mapper;
            }

            public override LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>> Invoke(LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>> state)
            {
                // Mapper runs only for tags 2 and 3. Loading and the not-started case have no list
                // and come back as the same case.
                switch (state.Tag)
                {
                    // Every tag other than 1, 2 or 3 maps to NotStartYet.
                    default:
                        return LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>.NotStartYet;
                    case 1:
                        return LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>.Loading;
                    case 2:
                        {
                            LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>> arg = state;
                            FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation> allocations = ((LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>.Loaded)arg).Item;
                            return LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>.NewLoaded(Mapper.Invoke(allocations));
                        }
                    case 3:
                        {
                            LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>> arg2 = state;
                            FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation> allocations2 = ((LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>.Reloading)arg2).Item;
                            return LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>.NewReloading(Mapper.Invoke(allocations2));
                        }
                }
            }
        }

        /// <summary>
        /// Unit-to-unit function that replaces the cell's state with Mapper applied to it, for
        /// example a MapLoadingState built around MapAllocations and AssignDuplo.
        /// </summary>
        [Serializable]
        internal sealed class UpdateAllocations : global::Microsoft.FSharp.Core.FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>, LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> Mapper;

            [DebuggerNonUserCode]
            internal UpdateAllocations(ChangeableValue<LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, global::Microsoft.FSharp.Core.FSharpFunc<LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>, LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> mapper)
            {
                this.allocations = allocations;
                this.Mapper = mapper;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // Read-modify-write: Mapper sees the value held at the moment of the call, and its
                // result replaces it whole.
                allocations.Value = Mapper.Invoke(allocations.Value);
                return null;
            }
        }

        [Serializable]
        internal sealed partial class InitializeTaskFactory : global::Microsoft.FSharp.Core.FSharpFunc<Unit, Task>
        {
            /// <summary>
            /// This class captures nine values at construction, and they stay fixed for the life of
            /// the object. mlocationId and jobId are plain ints.
            /// </summary>
            public int mlocationId;

            public int jobId;

            public IComponentHook hook;

            public ProcessApi processApi;

            public IDialogService dialog;

            /// <summary>
            /// Same cell type that ReloadAllocations and UpdateAllocations operate on.
            /// </summary>
            public ChangeableValue<LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

            public ChangeableValue<FSharpOption<global::LanriNor.Client.Process.MachiningToolLean.Job>> job;

            /// <summary>
            /// toolCartId is only readable here, while job and transferTargetLoc are changeable
            /// cells that can be written.
            /// </summary>
            public IAdaptiveValue<FSharpOption<int>> toolCartId;

            public ChangeableValue<FSharpOption<int>> transferTargetLoc;

            [DebuggerNonUserCode]
            internal InitializeTaskFactory(int mlocationId, int jobId, IComponentHook hook, ProcessApi processApi, IDialogService dialog, ChangeableValue<LoadingState<FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, ChangeableValue<FSharpOption<global::LanriNor.Client.Process.MachiningToolLean.Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, ChangeableValue<FSharpOption<int>> transferTargetLoc)
            {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.allocations = allocations;
                this.job = job;
                this.toolCartId = toolCartId;
                this.transferTargetLoc = transferTargetLoc;
            }
        }

        /// <summary>
        /// Builds the inline CSS for a centered, left-aligned flex row whose gap comes from the
        /// captured value.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FlexStyleBuilder
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string value;

            public FlexStyleBuilder(string value)
            {
                this.value = value;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                // With value "8px" this appends "display: flex; align-items: center;
                // justify-content: flex-start; gap: 8px; " and returns the same builder, so more
                // calls can be chained. A null value appends nothing after "gap: ".
                return sb.Append("display").Append(": ").Append("flex").Append("; ").Append("align-items").Append(": ").Append("center").Append("; ").Append("justify-content").Append(": ").Append("flex-start").Append("; ").Append("gap").Append(": ").Append(value).Append("; ");
            }
        }

        /// <summary>
        /// Adapts an F# bool-to-unit function to an Action&lt;bool&gt;, so it can be passed to
        /// EventCallback.Factory.Create.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class CheckedChangedHandler
        {
            public global::Microsoft.FSharp.Core.FSharpFunc<bool, Unit> setV;

            public CheckedChangedHandler(global::Microsoft.FSharp.Core.FSharpFunc<bool, Unit> setV)
            {
                this.setV = setV;
            }

            internal void Invoke(bool delegateArg0)
            {
                setV.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Writes the Value, ValueChanged and Color attributes of a checkbox component into a
        /// render tree, starting at a given sequence number.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CheckboxRenderer
        {
            public bool IsChecked;

            public global::Microsoft.FSharp.Core.FSharpFunc<bool, Unit> setV;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public global::MudBlazor.Color Color;

            public CheckboxRenderer(bool isChecked, global::Microsoft.FSharp.Core.FSharpFunc<bool, Unit> setV, global::MudBlazor.Color color)
            {
                this.IsChecked = isChecked;
                this.setV = setV;
                this.Color = color;
            }

            /// <summary>
            /// Uses three consecutive sequence numbers and returns the next free one. With index 5,
            /// Value goes at 5, ValueChanged at 6 and Color at 7, and it returns 8 for the next
            /// writer.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (object)IsChecked);
                // The callback is created with comp as its receiver, so Blazor delivers the change
                // event through that component. Each call wraps setV in a new handler.
                builder.AddAttribute(index + 1, "ValueChanged", EventCallback.Factory.Create(comp, new Action<bool>(new CheckedChangedHandler(setV).Invoke)));
                int num = index + 2;
                builder.AddAttribute(num, "Color", Color);
                return num + 1;
            }
        }

        /// <summary>
        /// Writes one text frame into a render tree.
        /// </summary>
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TextRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Text;

            public TextRenderer(string text)
            {
                this.Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Text uses one sequence number, so the next free number is index + 1.
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Binds a node fragment to a component so it fits the single-argument shape that a Blazor
        /// RenderFragment expects.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ComponentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment node;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public ComponentRenderer(global::Fun.Blazor.NodeRenderFragment node, IComponent comp)
            {
                this.node = node;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // The fragment always starts at sequence 0 because it writes into a builder of its
                // own, and the next-index result it returns is discarded.
                node.Invoke(comp, tb, 0);
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed partial class RenderFragmentPair
        {
            /// <summary>
            /// These two fields hold an attribute fragment and a node fragment, kept together as
            /// one pair for later rendering.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment _arg1_0;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment _arg1_1;

            public RenderFragmentPair(global::Fun.Blazor.AttrRenderFragment _arg1_0, global::Fun.Blazor.NodeRenderFragment _arg1_1)
            {
                this._arg1_0 = _arg1_0;
                this._arg1_1 = _arg1_1;
            }
        }
    }
}

/*
 * Supplies the building blocks for a MudBlazor table of CNC archive files in Fun.Blazor's fragment
 * model. Attribute and node fragments write into a RenderTreeBuilder at a given sequence number
 * and return the next free one. Row renderers take an NCFolderObjectFile and follow
 * NcobjectsFilesNrNavigation to its NCObjectFile. They capture that file in a small state object
 * whose Invoke then renders the cell. Attribute decorators call the AttrRenderFragment they wrap
 * first and add their own attribute at the index it returns. Results from the RC state dialog go
 * through EditableFlagHandler into a ChangeableHashMap keyed by file number, which every row of
 * one EditDialogRenderer shares.
 */
namespace ArchiveComparison
{
    using Fun.Blazor;
    using Fun.Result;
    using FSharp.Data.Adaptive;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.FSharp.Core;
    using MudBlazor;
    using System;
    using System.ComponentModel;
    using IComponent = Microsoft.AspNetCore.Components.IComponent;
    using System.Diagnostics;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Runtime;
    using LanriNor.Client.CNC;
    using CNCArchiveManager = LanriNor.Client.CNC.CNCArchiveManager;
    using LanriNor.Client.Components;
    using LanriNor.Share;

    internal static partial class CncFileRenderers
    {
        [Serializable]
        internal static class StaticTextFragment
        {
            /// <summary>
            /// Writes a fixed literal as text content and uses one sequence number, so a caller
            /// passing index 4 gets 5 back for the next frame.
            /// </summary>
            internal static int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, "001");
                return index + 1;
            }
        }

        /// <summary>
        /// Holds a text value so a string can be turned into a node fragment whose Invoke writes it
        /// as content.
        /// </summary>
        [Serializable]
        internal sealed class TextFragment
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Text;

            public TextFragment(string text)
            {
                this.Text = text;
            }

            /// <summary>
            /// Adds Text as one content frame at the given sequence number and returns the next
            /// one. A Text of 7 at index 2 renders 7 and returns 3.
            /// </summary>
            internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Writes an empty text frame, so a cell that must exist in the tree shows nothing but
        /// still takes one sequence number.
        /// </summary>
        [Serializable]
        internal static class BlankTextFragment
        {
            internal static int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, "");
                return index + 1;
            }
        }

        /// <summary>
        /// Pairs a file row with the component that renders it, so a later fragment can use both
        /// without further lookups.
        /// </summary>
        [Serializable]
        internal sealed class RowComponentState
        {

            public CNCArchiveManager.NCObjectFile row;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public RowComponentState(CNCArchiveManager.NCObjectFile row, IComponent comp)
            {
                this.row = row;
                this.comp = comp;
            }
        }

        [Serializable]
        internal sealed partial class RowContext
        {

            public CNCArchiveManager.NCObjectFile row;

            public RowContext(CNCArchiveManager.NCObjectFile row)
            {
                this.row = row;
            }
        }

        /// <summary>
        /// Row-to-fragment function for folder entries. It holds no state, so one shared Instance
        /// serves every row.
        /// </summary>
        [Serializable]
        internal sealed class FolderRowRenderer : FSharpFunc<CNCArchiveManager.NCFolderObjectFile, NodeRenderFragment>
        {

            /// <summary>
            /// Created once by the static constructor and reused, so no allocation is needed per
            /// table.
            /// </summary>
            internal static readonly FolderRowRenderer Instance;

            [DebuggerNonUserCode]
            internal FolderRowRenderer()
            {
            }

            static FolderRowRenderer()
            {
                Instance = new FolderRowRenderer();
            }

            /// <summary>
            /// Goes from the folder entry to its NCObjectFile and wraps that file in a RowContext.
            /// The RowContext's Invoke becomes the node fragment for the row.
            /// </summary>
            public override NodeRenderFragment Invoke(CNCArchiveManager.NCFolderObjectFile row)
            {
                CNCArchiveManager.NCObjectFile objectFile = row.NcobjectsFilesNrNavigation;
                return new NodeRenderFragment(new RowContext(objectFile).Invoke);
            }
        }

        /// <summary>
        /// Child content fragment that writes a single fixed marker letter.
        /// </summary>
        [Serializable]
        internal static class StatusMarkerFragment
        {
            /// <summary>
            /// Sequence 0 is used because a child RenderFragment starts its own sequence numbering,
            /// separate from the enclosing component's.
            /// </summary>
            internal static void Invoke(RenderTreeBuilder tb)
            {
                tb.AddContent(0, "S");
            }
        }

        /// <summary>
        /// Closure the adaptive transaction runs. It carries the map, the row and the dialog's
        /// reported state into the write.
        /// </summary>
        [Serializable]
        internal sealed class EditableFlagSetter : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
        {

            public ChangeableHashMap<int, bool> rcNCFileEditables;

            public CNCArchiveManager.NCObjectFile row;

            public short State;

            [DebuggerNonUserCode]
            internal EditableFlagSetter(ChangeableHashMap<int, bool> rcNCFileEditables, CNCArchiveManager.NCObjectFile row, short state)
            {
                this.rcNCFileEditables = rcNCFileEditables;
                this.row = row;
                this.State = state;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unit)
            {
                // Any state other than 1, including 0 and negative values, stores false, so only
                // an exact 1 marks the file editable. The map is keyed by row.Nr, so a second
                // dialog result for the same file overwrites the first rather than adding an
                // entry.
                rcNCFileEditables[row.Nr] = (State == (short)1);
                return null;
            }
        }

        /// <summary>
        /// Callback given to the RC state dialog. Each short state it reports becomes one
        /// transactional update of the shared editable map.
        /// </summary>
        [Serializable]
        internal sealed class EditableFlagHandler : FSharpFunc<short, Microsoft.FSharp.Core.Unit>
        {

            public ChangeableHashMap<int, bool> rcNCFileEditables;

            public CNCArchiveManager.NCObjectFile row;

            [DebuggerNonUserCode]
            internal EditableFlagHandler(ChangeableHashMap<int, bool> rcNCFileEditables, CNCArchiveManager.NCObjectFile row)
            {
                this.rcNCFileEditables = rcNCFileEditables;
                this.row = row;
            }

            /// <summary>
            /// FSharp.Data.Adaptive only allows changes to a ChangeableHashMap inside transact.
            /// Running the setter through it also lets dependent adaptive values see the new flag
            /// once the transaction ends.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(short x)
            {
                return TransactionModule.transact(new EditableFlagSetter(rcNCFileEditables, row, x));
            }
        }

        /// <summary>
        /// Child content for a row's edit cell. It carries the core component that builds the
        /// dialog, the shared editable map, the row and the rendering component.
        /// </summary>
        [Serializable]
        internal sealed class EditDialogFragment
        {

            public ISystemComponent coreComp;

            public ChangeableHashMap<int, bool> rcNCFileEditables;

            public CNCArchiveManager.NCObjectFile row;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public EditDialogFragment(ISystemComponent coreComp, ChangeableHashMap<int, bool> rcNCFileEditables, CNCArchiveManager.NCObjectFile row, IComponent comp)
            {
                this.coreComp = coreComp;
                this.rcNCFileEditables = rcNCFileEditables;
                this.row = row;
                this.comp = comp;
            }

            /// <summary>
            /// Runs as a RenderFragment, so the dialog's node fragment is invoked with the captured
            /// comp. Its sequence numbers start fresh inside this child content.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                // The dialog is rendered only when row.NcobjectTypeNrNavigation.EnableRctool is true; otherwise this fragment
                // adds nothing to the tree, leaving the cell empty.
                if (row.NcobjectTypeNrNavigation.EnableRctool)
                {
                    // The dialog targets the file by row.Nr, the same key the handler later
                    // writes into rcNCFileEditables, so the reported state lands on the row that
                    // opened it. It renders at sequence 0 because it is the only content of this
                    // child fragment.
                    coreComp.RCStateEditorDialog(RCStateTarget.NewNCFile(row.Nr), Microsoft.FSharp.Core.FSharpOption<Size>.Some(Size.Small), null, Microsoft.FSharp.Core.FSharpOption<bool>.Some(true), Microsoft.FSharp.Core.FSharpOption<FSharpFunc<short, Microsoft.FSharp.Core.Unit>>.Some(new EditableFlagHandler(rcNCFileEditables, row))).Invoke(comp, tb, 0);
                }
            }
        }

        [Serializable]
        internal sealed partial class EditDialogState
        {

            public ISystemComponent coreComp;

            public ChangeableHashMap<int, bool> rcNCFileEditables;

            public CNCArchiveManager.NCObjectFile row;

            public EditDialogState(ISystemComponent coreComp, ChangeableHashMap<int, bool> rcNCFileEditables, CNCArchiveManager.NCObjectFile row)
            {
                this.coreComp = coreComp;
                this.rcNCFileEditables = rcNCFileEditables;
                this.row = row;
            }
        }

        /// <summary>
        /// Builds the edit-dialog cell for each folder row. Every row it handles gets the same
        /// coreComp and rcNCFileEditables, so all dialogs write into one map.
        /// </summary>
        [Serializable]
        internal sealed class EditDialogRenderer : FSharpFunc<CNCArchiveManager.NCFolderObjectFile, NodeRenderFragment>
        {

            public ISystemComponent coreComp;

            public ChangeableHashMap<int, bool> rcNCFileEditables;

            [DebuggerNonUserCode]
            internal EditDialogRenderer(ISystemComponent coreComp, ChangeableHashMap<int, bool> rcNCFileEditables)
            {
                this.coreComp = coreComp;
                this.rcNCFileEditables = rcNCFileEditables;
            }

            /// <summary>
            /// Resolves the row's NCObjectFile the same way FolderRowRenderer does and captures it
            /// with the shared references in a new EditDialogState. That state's Invoke renders the
            /// cell.
            /// </summary>
            public override NodeRenderFragment Invoke(CNCArchiveManager.NCFolderObjectFile row)
            {
                CNCArchiveManager.NCObjectFile objectFile = row.NcobjectsFilesNrNavigation;
                return new NodeRenderFragment(new EditDialogState(coreComp, rcNCFileEditables, objectFile).Invoke);
            }
        }

        /// <summary>
        /// Child content for a column heading. The text comes from the i18n service rather than a
        /// literal.
        /// </summary>
        [Serializable]
        internal sealed class UserIdModifiedFragment
        {

            public Fun.Blazor.I18n.I18n i18n;

            public UserIdModifiedFragment(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }

            /// <summary>
            /// The key is translated each time the fragment renders, so a language change shows
            /// after the next re-render. No format arguments are passed, hence the empty array.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                string tran_result = i18n.tran("NC.NCFileSelect.UserIDModified", Array.Empty<object>());
                tb.AddContent(0, tran_result);
            }
        }

        /// <summary>
        /// Keeps the i18n service so per-row or per-header fragments can reach it after
        /// construction.
        /// </summary>
        [Serializable]
        internal sealed class I18nState
        {

            public Fun.Blazor.I18n.I18n i18n;

            public I18nState(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }
        }

        /// <summary>
        /// Attribute fragment that stops text in a cell from wrapping by setting an inline style.
        /// </summary>
        [Serializable]
        internal static class NoWrapSpanFragment
        {
            internal static int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                // Uses a pooled StringBuilder, so building the style string does not allocate a
                // new builder on each render.
                var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // The appends yield the string "white-space: nowrap; ", and the attribute uses
                    // the given sequence number.
                    builder.AddAttribute(index, "style", stringBuilder.Append("white-space").Append(": ").Append("nowrap").Append("; ").ToString());
                }
                finally
                {
                    // Returning the builder in finally puts it back in the pool even if
                    // AddAttribute throws.
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }

                return index + 1;
            }
        }

        /// <summary>
        /// Node fragment showing the comment of a folder entry's object file.
        /// </summary>
        [Serializable]
        internal sealed class FolderTextFragment
        {

            public CNCArchiveManager.NCFolderObjectFile row;

            public FolderTextFragment(CNCArchiveManager.NCFolderObjectFile row)
            {
                this.row = row;
            }

            internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
            {
                // FSharpOption None is represented as null, so this null check is how an absent
                // comment is detected.
                Microsoft.FSharp.Core.FSharpOption<string> value = row.NcobjectsFilesNrNavigation.Comment;
                // A missing comment renders as an empty string, so the cell stays present and the
                // sequence count stays the same.
                string text = value != null ? value.Value : "";
                b.AddContent(i, text);
                return i + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment, which needs a component and a start index, into child
        /// content that takes only a builder.
        /// </summary>
        [Serializable]
        internal sealed class NodeFragmentHolder
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment nodeFragment;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public NodeFragmentHolder(NodeRenderFragment nodeFragment, IComponent comp)
            {
                this.nodeFragment = nodeFragment;
                this.comp = comp;
            }

            /// <summary>
            /// Starts at sequence 0 because this child content has its own numbering. The returned
            /// next index is not needed here.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                nodeFragment.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Keeps an attribute fragment and a node fragment together so both can be passed on as one
        /// object.
        /// </summary>
        [Serializable]
        internal sealed class AttrNodeFragmentPair
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrFragment;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment nodeFragment;

            public AttrNodeFragmentPair(AttrRenderFragment attrFragment, NodeRenderFragment nodeFragment)
            {
                this.attrFragment = attrFragment;
                this.nodeFragment = nodeFragment;
            }
        }

        [Serializable]
        internal sealed partial class FolderRowFactory : FSharpFunc<CNCArchiveManager.NCFolderObjectFile, NodeRenderFragment>
        {

            /// <summary>
            /// Single shared instance created by the static constructor. The class has no fields,
            /// so sharing it across rows keeps no per-row state.
            /// </summary>
            internal static readonly FolderRowFactory Instance;

            [DebuggerNonUserCode]
            internal FolderRowFactory()
            {
            }

            static FolderRowFactory()
            {
                Instance = new FolderRowFactory();
            }
        }

        /// <summary>
        /// Node fragment for a header cell with no content.
        /// </summary>
        [Serializable]
        internal static class TableHeaderFragment
        {
            internal static int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                // Opening and closing MudTh with no attributes or children gives an empty header
                // cell. Only one sequence number is used because the component frame carries no
                // child frames.
                builder.OpenComponent<MudTh>(index);
                builder.CloseComponent();
                return index + 1;
            }
        }

        /// <summary>
        /// Same inline no-wrap style as NoWrapSpanFragment, built the same way with a pooled
        /// StringBuilder.
        /// </summary>
        [Serializable]
        internal static class NoWrapStyleFragment
        {
            internal static int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", stringBuilder.Append("white-space").Append(": ").Append("nowrap").Append("; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }

                return index + 1;
            }
        }

        /// <summary>
        /// Node fragment showing when a folder entry's object file was last modified.
        /// </summary>
        [Serializable]
        internal sealed class FolderDateFragment
        {

            public CNCArchiveManager.NCFolderObjectFile row;

            public FolderDateFragment(CNCArchiveManager.NCFolderObjectFile row)
            {
                this.row = row;
            }

            internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
            {
                // DateModified is optional. A null option means no date is recorded.
                Microsoft.FSharp.Core.FSharpOption<DateTime> modified = row.NcobjectsFilesNrNavigation.DateModified;
                // The custom format gives a four-digit year and zero-padded 24-hour time, so
                // 9:05:03 in the morning shows as 09:05:03. The ':' in a custom .NET format string
                // is the culture's time separator. A missing date renders as an empty string.
                string text = modified != null ? modified.Value.ToString("yyyy-MM-dd HH:mm:ss") : "";
                b.AddContent(i, text);
                return i + 1;
            }
        }

        /// <summary>
        /// Same adapter as NodeFragmentHolder: it captures the component and a NodeRenderFragment
        /// and renders it as child content from sequence 0.
        /// </summary>
        [Serializable]
        internal sealed class ComponentNodeFragment
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment nodeFragment;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public ComponentNodeFragment(NodeRenderFragment nodeFragment, IComponent comp)
            {
                this.nodeFragment = nodeFragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                nodeFragment.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Second holder for an attribute fragment paired with a node fragment, with the same shape
        /// as AttrNodeFragmentPair.
        /// </summary>
        [Serializable]
        internal sealed class AttrNodePairHolder2
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrFragment;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment nodeFragment;

            public AttrNodePairHolder2(AttrRenderFragment attrFragment, NodeRenderFragment nodeFragment)
            {
                this.attrFragment = attrFragment;
                this.nodeFragment = nodeFragment;
            }
        }

        [Serializable]
        internal sealed partial class FolderRowPlaceholder : FSharpFunc<CNCArchiveManager.NCFolderObjectFile, NodeRenderFragment>
        {

            /// <summary>
            /// Stateless shared instance built once in the static constructor, like the other
            /// row-function singletons here.
            /// </summary>
            internal static readonly FolderRowPlaceholder Instance;

            [DebuggerNonUserCode]
            internal FolderRowPlaceholder()
            {
            }

            static FolderRowPlaceholder()
            {
                Instance = new FolderRowPlaceholder();
            }
        }

        /// <summary>
        /// Child content that adds an empty text frame at sequence 0.
        /// </summary>
        [Serializable]
        internal static class BlankFragment
        {
            internal static void Invoke(RenderTreeBuilder tb)
            {
                tb.AddContent(0, "");
            }
        }

        /// <summary>
        /// Attribute fragment for an input that sets its displayed Value and a small font together.
        /// </summary>
        [Serializable]
        internal sealed class FontSizedValueFragment
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Text;

            public FontSizedValueFragment(string text)
            {
                this.Text = text;
            }

            /// <summary>
            /// Uses two sequence numbers. With index 6, the style goes at 6, Value at 7, and 8 is
            /// returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // Appending the int 12 before "px; " builds the string "font-size: 12px; ".
                    builder.AddAttribute(index, "style", stringBuilder.Append("font-size").Append(": ").Append(12).Append("px; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }

                int num = index + 1;
                builder.AddAttribute(num, "Value", Text);
                return num + 1;
            }
        }

        /// <summary>
        /// Converts the plain string a MudBlazor ValueChanged event provides into the option type
        /// the F# setter expects.
        /// </summary>
        [Serializable]
        internal sealed class StringSetterCallback
        {

            public FSharpFunc<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.Unit> setF;

            public StringSetterCallback(FSharpFunc<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.Unit> setF)
            {
                this.setF = setF;
            }

            internal void Invoke(string delegateArg0)
            {
                // Every incoming value is wrapped in Some, including an empty string, so the
                // setter never receives None from this path.
                setF.Invoke(Microsoft.FSharp.Core.FSharpOption<string>.Some(delegateArg0));
            }
        }

        /// <summary>
        /// Decorator that adds a ValueChanged handler after the attributes of the fragment it
        /// wraps.
        /// </summary>
        [Serializable]
        internal sealed class OnChangeFragment
        {

            public FSharpFunc<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.Unit> setF;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public OnChangeFragment(FSharpFunc<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.Unit> setF, AttrRenderFragment render)
            {
                this.setF = setF;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The inner fragment runs first and reports the next free index, so ValueChanged
                // lands after all of its attributes.
                int num = render.Invoke(comp, builder, index);
                // Creating the EventCallback with comp as receiver makes Blazor dispatch the event
                // through that component, so it re-renders after the setter runs.
                builder.AddAttribute(num, "ValueChanged", EventCallback.Factory.Create(comp, new Action<string>(new StringSetterCallback(setF).Invoke)));
                return num + 1;
            }
        }

        /// <summary>
        /// Decorator that adds Immediate=true after the wrapped attributes, so the input reports
        /// changes as the user types.
        /// </summary>
        [Serializable]
        internal sealed class ImmediateFragment
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public ImmediateFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = render.Invoke(comp, builder, index);
                // Placed at the index returned by the wrapped fragment, keeping sequence numbers
                // increasing in composition order.
                builder.AddAttribute(num, "Immediate", true);
                return num + 1;
            }
        }

        /// <summary>
        /// Decorator that appends MudBlazor's dense margin after whatever attributes the wrapped
        /// fragment wrote.
        /// </summary>
        [Serializable]
        internal sealed class MarginFragment
        {

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public MarginFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = render.Invoke(comp, builder, index);
                // Like the other decorators, this uses exactly one extra sequence number, so a
                // chain of them stays contiguous.
                builder.AddAttribute(num, "Margin", Margin.Dense);
                return num + 1;
            }
        }
    }
}

/*
 * Builds the render fragments for a preset picker: a button that toggles an open flag, a text
 * field that filters file names without regard to case, clickable list entries that close the
 * picker and pass the chosen name on, and MudBlazor paper, popover and overlay wrappers. Each
 * fragment writes frames into a RenderTreeBuilder starting at the sequence number it is given and
 * returns the next free number, so fragments chain by passing one result on to the next. The open
 * flag and the filter text live in ChangeableValue cells that are written inside
 * TransactionModule.transact. Adaptive values built from those cells with map and bind select the
 * panel content. The outer fragments host DIComponent instances whose RenderFn reads the I18n from
 * the shared store and builds either the preset panel or a list button for tools or tool lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;

namespace RenderFragments {
    internal static partial class RenderFragments3 {
        /// <summary>
        /// Attribute fragment that only sets the Blazor key of the component currently open. SetKey
        /// takes no sequence number, so Invoke returns the index it was given, and the next
        /// attribute can reuse that same number.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class KeyedFragment {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Key;
            public KeyedFragment(string key)
            {
                this.Key = key;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }
        /// <summary>
        /// Attribute fragment with no captured state, so it is static. It adds an inline style and
        /// an Elevation of 15 to a component the caller has already opened, using two sequence
        /// numbers. From index 5, the style goes at 5, Elevation at 6, and 7 is returned.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class FlexColumnPanel
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int i;
                // The StringBuilder comes from a shared pool. ToString runs inside the try and the
                // builder is returned in the finally, so the pool gets it back even if
                // AddAttribute throws.
                StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // Produces the single string "height: 100%; display: flex; flex-direction:
                    // column; align-items: stretch; overflow: hidden; max-height: 300px; ". The
                    // integer 300 is appended as its decimal text before the px unit.
                    builder.AddAttribute(index, "style", sb
                        .Append("height").Append(": ").Append("100%").Append("; ")
                        .Append("display").Append(": ").Append("flex").Append("; ")
                        .Append("flex-direction").Append(": ").Append("column").Append("; ")
                        .Append("align-items").Append(": ").Append("stretch").Append("; ")
                        .Append("overflow").Append(": ").Append("hidden").Append("; ")
                        .Append("max-height").Append(": ").Append(300).Append("px; ")
                        .ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                // The style used index itself, because this fragment adds attributes only and
                // opens nothing, so Elevation takes the next number.
                i = index + 1;
                builder.AddAttribute(i, "Elevation", 15);
                return i + 1;
            }
        }
        /// <summary>
        /// Predicate used by PresetListBuilder to narrow the file names. It is true when the name
        /// contains Needle anywhere, compared ordinally and ignoring case: needle "al" keeps
        /// "Alpha" and "CATALOG" but drops "beta". PresetListBuilder builds it only for non-empty
        /// text.
        /// </summary>
        [System.Serializable]
        internal sealed class ContainsFilter : FSharpFunc<string, bool> {
            public string Needle;
            [System.Diagnostics.DebuggerNonUserCode]
            internal ContainsFilter(string needle)
            {
                this.Needle = needle;
            }
            public override bool Invoke(string x)
            {
                // Contains is called as an instance method on each name, so every name in the list
                // must be non-null.
                return x.Contains(Needle, StringComparison.OrdinalIgnoreCase);
            }
        }
        /// <summary>
        /// Adds the already translated text as the Label parameter of the open component, using one
        /// sequence number. It is the innermost link of the chain built in PresettingFilterField.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class LabelFragment {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Label;
            public LabelFragment(string label)
            {
                this.Label = label;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Label", Label);
                return index + 1;
            }
        }
        /// <summary>
        /// Wraps another attribute fragment. The wrapped fragment runs first, and Adornment.Start
        /// goes at the index it returns, so the total count is the wrapped count plus one.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class AdornmentFragment {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            public AdornmentFragment(AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The inner fragment must run before this attribute so the two sets of attributes
                // get consecutive, non-overlapping numbers.
                int i = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(i, "Adornment", Adornment.Start);
                return i + 1;
            }
        }
        /// <summary>
        /// Same wrapping pattern as AdornmentFragment. It appends an AdornmentIcon attribute, whose
        /// value is inline SVG path markup, after everything the wrapped fragment wrote.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class AdornmentIconFragment {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            public AdornmentIconFragment(AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Running the wrapped fragment first makes the icon the last of the chained
                // attributes.
                int i = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(i, "AdornmentIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M10 18h4v-2h-4v2zM3 6v2h18V6H3zm3 7h12v-2H6v2z\"/>");
                return i + 1;
            }
        }
        /// <summary>
        /// Adapts the F# setter to a plain Action&lt;string&gt; so it can be passed to
        /// EventCallback.Factory.Create. Each text the field reports is forwarded unchanged to
        /// setFilter.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FilterChangeHandler {
            public FSharpFunc<string, Unit> setFilter;
            public FilterChangeHandler(FSharpFunc<string, Unit> setFilter)
            {
                this.setFilter = setFilter;
            }
            internal void Invoke(string value)
            {
                this.setFilter.Invoke(value);
            }
        }
        /// <summary>
        /// Node fragment for the filter row. It renders a padded div holding a
        /// MudTextField&lt;string&gt; with a translated label and a start adornment icon. The field
        /// is bound two-way to the filter text through Value and ValueChanged.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class PresettingFilterField {
            public Fun.Blazor.I18n.I18n i18n;
            public FSharpFunc<string, Unit> setFilter;
            public string filter;
            public PresettingFilterField(Fun.Blazor.I18n.I18n i18n, FSharpFunc<string, Unit> setFilter, string filter)
            {
                this.i18n = i18n;
                this.setFilter = setFilter;
                this.filter = filter;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Attributes of the div must come before any child frame, so the style is written
                // right after OpenElement and before the text field is opened.
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
                int result;
                int i = index + 1;
                StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // Yields "padding: 0px 10px; ", which means no vertical padding and ten pixels
                    // of horizontal padding.
                    builder.AddAttribute(i, "style", sb.Append("padding: ").Append(0).Append("px ").Append(10).Append("px; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                int i2 = i + 1;
                builder.OpenComponent<MudTextField<string>>(i2);
                int i3 = i2 + 1;
                // The translation key is looked up through the I18n instance each time this
                // fragment renders, with no format arguments.
                string label = this.i18n.tran("Domain.Presetting.FilterPresetting", Array.Empty<object>());
                // The three attribute fragments nest so that invoking the outermost one writes
                // Label, then Adornment, then AdornmentIcon on consecutive numbers. Starting from
                // i3, the chain returns i3 + 3.
                AttrRenderFragment labelAttr = new AttrRenderFragment(new LabelFragment(label).Invoke);
                AttrRenderFragment adornmentAttr = new AttrRenderFragment(new AdornmentFragment(labelAttr).Invoke);
                AttrRenderFragment iconAttr = new AttrRenderFragment(new AdornmentIconFragment(adornmentAttr).Invoke);
                int i4 = iconAttr.Invoke(comp, builder, i3);
                // Value shows this.filter, the text captured when this fragment was built. Edits
                // come back through ValueChanged rather than by changing this field.
                builder.AddAttribute(i4, "Value", this.filter);
                // The callback is created with comp as its receiver, so Blazor routes the event
                // through comp. Trace for index 0: div 0, style 1, text field 2, Label 3,
                // Adornment 4, AdornmentIcon 5, Value 6, ValueChanged 7, and 8 is returned.
                builder.AddAttribute<string>(i4 + 1, "Value" + "Changed", EventCallback.Factory.Create<string>(comp, new System.Action<string>(new FilterChangeHandler(this.setFilter).Invoke)));
                int i5 = i4 + 2;
                // CloseComponent and CloseElement take no sequence number, so the index computed
                // before them is what the caller continues from.
                builder.CloseComponent();
                result = i5;

                builder.CloseElement();
                return result;
            }
        }
        /// <summary>
        /// Transaction body that sets the open flag to false. It returns null because F# represents
        /// unit as null.
        /// </summary>
        [System.Serializable]
        internal sealed class CloseAction : FSharpFunc<Unit, Unit> {
            public ChangeableValue<bool> isOpen;
            [System.Diagnostics.DebuggerNonUserCode]
            internal CloseAction(ChangeableValue<bool> isOpen)
            {
                this.isOpen = isOpen;
            }
            public override Unit Invoke(Unit unit)
            {
                // The write happens inside the transaction started by ItemClickHandler, so
                // adaptive values built from isOpen are marked out of date when that transaction
                // ends.
                this.isOpen.Value = false;
                return null;
            }
        }
        /// <summary>
        /// Click handler for one list entry. It closes the picker in its own transaction first and
        /// only then passes the entry's file name to onClick.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ItemClickHandler {
            public FSharpFunc<string, Unit> onClick;
            public ChangeableValue<bool> isOpen;
            public string file;
            public ItemClickHandler(FSharpFunc<string, Unit> onClick, ChangeableValue<bool> isOpen, string file)
            {
                this.onClick = onClick;
                this.isOpen = isOpen;
                this.file = file;
            }
            internal void Invoke(MouseEventArgs args)
            {
                // The transaction completes before onClick runs, so onClick already sees the flag
                // as false, and the picker stays closed even if onClick throws.
                TransactionModule.transact<Unit>(new CloseAction(this.isOpen));
                this.onClick.Invoke(this.file);
            }
        }
        /// <summary>
        /// Node fragment for one file entry: a MudListItem&lt;string&gt; that shows the name as its
        /// Text, does not shrink in a flex column, and runs ItemClickHandler for that name on
        /// click. It uses four sequence numbers: from index 10, the component is at 10, style at
        /// 11, OnClick at 12, Text at 13, and 14 is returned.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ListItemFragment
        {
            public FSharpFunc<string, Unit> onClick;
            public ChangeableValue<bool> isOpen;
            public string file;
            public ListItemFragment(FSharpFunc<string, Unit> onClick, ChangeableValue<bool> isOpen, string file)
            {
                this.onClick = onClick;
                this.isOpen = isOpen;
                this.file = file;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudListItem<string>>(index);
                int result;
                int i = index + 1;
                StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // Yields "flex-shrink: 0; ", so the item keeps its size instead of being
                    // squeezed when its flex container runs out of room.
                    builder.AddAttribute(i, "style", sb.Append("flex-shrink").Append(": ").Append(0).Append("; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                int i2 = i + 1;
                // A new handler is captured for each entry, so each click reports its own file
                // name.
                builder.AddAttribute<MouseEventArgs>(i2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new System.Action<MouseEventArgs>(new ItemClickHandler(this.onClick, this.isOpen, this.file).Invoke)));
                int i3 = i2 + 1;
                builder.AddAttribute(i3, "Text", this.file);
                result = i3 + 1;

                builder.CloseComponent();
                return result;
            }
        }
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class FragmentList {
            /// <summary>
            /// Holds a sequence of node fragments meant to render as one group.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IEnumerable<NodeRenderFragment> renders;
            public FragmentList(IEnumerable<NodeRenderFragment> renders)
            {
                this.renders = renders;
            }
        }
        /// <summary>
        /// Adapts a node fragment to the shape of Blazor's RenderFragment delegate. The optional
        /// component is unwrapped with DefaultArg, so when comp is None the fragment receives null
        /// as its component.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FragmentRenderer {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            public FragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                // A RenderFragment builds its own subtree with its own sequence space, so
                // numbering restarts at 0 and the final index is not needed.
                int num = this.fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class FileListHolder {
            /// <summary>
            /// Holds the file names already filtered by PresetListBuilder, together with the click
            /// callback and the open flag each entry needs in order to close the picker and report
            /// its name.
            /// </summary>
            public FSharpFunc<string, Unit> onClick;
            public ChangeableValue<bool> isOpen;
            public IEnumerable<string> files;
            public FileListHolder(FSharpFunc<string, Unit> onClick, ChangeableValue<bool> isOpen, IEnumerable<string> files)
            {
                this.onClick = onClick;
                this.isOpen = isOpen;
                this.files = files;
            }
        }
        /// <summary>
        /// Renders render1 and then render2 into the same builder, passing the index returned by
        /// the first as the start of the second. If render1 uses 3 numbers starting at 4, render2
        /// starts at 7.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class SequenceFragment {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment render1;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment render2;
            public SequenceFragment(NodeRenderFragment render1, NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return this.render2.Invoke(comp, builder, this.render1.Invoke(comp, builder, index));
            }
        }
        /// <summary>
        /// Curried form of SequenceFragment. Holding render1, it turns each render2 into a fragment
        /// that draws render1 first, which is the shape AValModule.map needs in ComposeMapper.
        /// </summary>
        [System.Serializable]
        internal sealed class SequenceComposer : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment render1;
            [System.Diagnostics.DebuggerNonUserCode]
            internal SequenceComposer(NodeRenderFragment render1)
            {
                this.render1 = render1;
            }
            public override NodeRenderFragment Invoke(NodeRenderFragment render2)
            {
                return new NodeRenderFragment(new SequenceFragment(this.render1, render2).Invoke);
            }
        }
        /// <summary>
        /// Function for AValModule.bind. Given the outer adaptive fragment's current value as
        /// render1, it maps Source so the result is render1 followed by Source's current fragment.
        /// The result changes when either input changes.
        /// </summary>
        [System.Serializable]
        internal sealed class ComposeMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IAdaptiveValue<NodeRenderFragment> Source;
            [System.Diagnostics.DebuggerNonUserCode]
            internal ComposeMapper(IAdaptiveValue<NodeRenderFragment> source)
            {
                this.Source = source;
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
            {
                return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new SequenceComposer(render1), this.Source);
            }
        }
        /// <summary>
        /// Turns the current filter text and its setter into the picker's adaptive content: the
        /// filter field, followed by the file list narrowed to names that contain the text.
        /// </summary>
        [System.Serializable]
        internal sealed class PresetListBuilder : FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpFunc<string, Unit> onClick;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<bool> isOpen;
            public FSharpList<string> files;
            [System.Diagnostics.DebuggerNonUserCode]
            internal PresetListBuilder(FSharpFunc<string, Unit> onClick, Fun.Blazor.I18n.I18n i18n, ChangeableValue<bool> isOpen, FSharpList<string> files)
            {
                this.onClick = onClick;
                this.i18n = i18n;
                this.isOpen = isOpen;
                this.files = files;
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<string, FSharpFunc<string, Unit>> state)
            {
                FSharpFunc<string, Unit> setFilter = state.Item2;
                string text = state.Item1;
                FSharpChoice<Unit, string> c;
                // Null and empty text both count as no filter (the first choice). Any other text,
                // including whitespace alone, becomes the needle (the second choice).
                if (string.IsNullOrEmpty(text))
                {
                    c = FSharpChoice<Unit, string>.NewChoice1Of2(null);
                }
                else
                {

                    c = FSharpChoice<Unit, string>.NewChoice2Of2(text);
                }
                
                FSharpChoice<Unit, string> e = c;
                IEnumerable<string> enumerable;
                string needle;
                // Example: with files Alpha, beta and Catalog, the text "al" keeps Alpha and
                // Catalog, and empty text keeps all three. Seq.filter is lazy, so the test runs
                // whenever the filtered sequence is enumerated, not here.
                if (e is FSharpChoice<Unit, string>.Choice2Of2) {
                    needle = ((FSharpChoice<Unit, string>.Choice2Of2) c).Item;
                    enumerable = SeqModule.Filter<string>(new ContainsFilter(needle), (IEnumerable<string>)this.files);
                } else {
                    enumerable = this.files;
                }
                IEnumerable<string> files = enumerable;
                // The field receives the raw text, not the needle, so null text is passed to it as
                // null.
                IAdaptiveValue<NodeRenderFragment> val = AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new PresettingFilterField(this.i18n, setFilter, text).Invoke));
                // Both parts are constants, so this result holds only for this state. A different
                // filter text needs a new Invoke, which builds new fragments.
                IAdaptiveValue<NodeRenderFragment> val2 = AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new FileListHolder(this.onClick, this.isOpen, files).Invoke));
                // bind passes the filter field in as render1 and ComposeMapper maps the list onto
                // it, so the field always renders before the list.
                return AValModule.bind<NodeRenderFragment, NodeRenderFragment>(new ComposeMapper(val2), val);
            }
        }
        /// <summary>
        /// Transaction body that writes the captured text into the filter cell. FilterSetter
        /// creates and runs one for each call.
        /// </summary>
        [System.Serializable]
        internal sealed class FilterTransaction : FSharpFunc<Unit, Unit> {
            public ChangeableValue<string> filter;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Value;
            [System.Diagnostics.DebuggerNonUserCode]
            internal FilterTransaction(ChangeableValue<string> filter, string value)
            {
                this.filter = filter;
                this.Value = value;
            }
            public override Unit Invoke(Unit unit)
            {
                // This write runs inside the transaction opened by FilterSetter, which lets
                // dependents of the filter cell be marked out of date when it ends.
                this.filter.Value = this.Value;
                return null;
            }
        }
        /// <summary>
        /// Setter for the filter cell. Each call wraps one write of the new text in its own
        /// transaction.
        /// </summary>
        [System.Serializable]
        internal sealed class FilterSetter : FSharpFunc<string, Unit> {
            public ChangeableValue<string> filter;

            [System.Diagnostics.DebuggerNonUserCode]
            internal FilterSetter(ChangeableValue<string> filter)
            {
                this.filter = filter;
            }

            public override Unit Invoke(string x)
            {
                return TransactionModule.transact<Unit>(new FilterTransaction(filter, x));
            }
        }
        /// <summary>
        /// Mapping function that pairs each new value with the same captured setter, so a consumer
        /// gets the current string and a way to change it as one tuple.
        /// </summary>
        [System.Serializable]
        internal sealed class PairWithSetter : FSharpFunc<string, Tuple<string, FSharpFunc<string, Unit>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> setValue;
            [System.Diagnostics.DebuggerNonUserCode]
            internal PairWithSetter(FSharpFunc<string, Unit> setValue)
            {
                this.setValue = setValue;
            }
            public override Tuple<string, FSharpFunc<string, Unit>> Invoke(string x)
            {
                // The setter is the same instance for every value. Only the first item of the
                // tuple varies.
                return new Tuple<string, FSharpFunc<string, Unit>>(x, this.setValue);
            }
        }
        /// <summary>
        /// RenderFragment body for PaperFragment's ChildContent. It draws the captured content with
        /// the outer comp, in a fresh sequence space that starts at 0.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ChildRenderer
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment content;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IComponent comp;
            public ChildRenderer(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                int num = content.Invoke(comp, tb, 0);
            }
        }
        /// <summary>
        /// Node fragment that opens a MudPaper, lets attrs add parameters from index + 1, and then
        /// sets ChildContent at the index attrs returns. With the component at 2 and attrs writing
        /// two attributes from 3, ChildContent lands on 5 and 6 is returned.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class PaperFragment {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrs;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment content;
            public PaperFragment(AttrRenderFragment attrs, NodeRenderFragment content)
            {
                this.attrs = attrs;
                this.content = content;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudPaper>(index);
                var num3 = attrs.Invoke(comp, builder, index + 1);
                // ChildContent must come after every attribute from attrs, which is why it uses
                // the index attrs returns.
                builder.AddAttribute(num3, "ChildContent", new RenderFragment(new ChildRenderer(content, comp).Invoke));
                builder.CloseComponent();
                return num3 + 1;
            }
        }

        /// <summary>
        /// Transaction body that flips the open flag, so each run turns false into true and true
        /// into false.
        /// </summary>
        [System.Serializable]
        internal sealed class ToggleAction : FSharpFunc<Unit, Unit> {
            public ChangeableValue<bool> isOpen;
            [System.Diagnostics.DebuggerNonUserCode]
            internal ToggleAction(ChangeableValue<bool> isOpen)
            {
                this.isOpen = isOpen;
            }
            public override Unit Invoke(Unit unit)
            {
                // The new value is read from the current value of the cell at the moment the
                // transaction runs, not from a value captured earlier.
                this.isOpen.Value = (!this.isOpen.Value);
                return null;
            }
        }
        /// <summary>
        /// Click handler for the picker button. It ignores the mouse arguments and toggles the open
        /// flag in a new transaction on each click.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ToggleClickHandler
        {
            public ChangeableValue<bool> isOpen;
            public ToggleClickHandler(ChangeableValue<bool> isOpen)
            {
                this.isOpen = isOpen;
            }
            internal void Invoke(MouseEventArgs args)
            {
                TransactionModule.transact<Unit>(new ToggleAction(this.isOpen));
            }
        }
        /// <summary>
        /// Attribute fragment for the picker's MudButton. It sets a no-shrink style, the chosen
        /// Size, Variant and Color, a start icon given as inline SVG path markup, and an OnClick
        /// that toggles isOpen. It writes six attributes, so from index 3 it returns 9.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class IconButtonFragment
        {
            public ChangeableValue<bool> isOpen;
            public Size Size;
            public Variant Variant;
            public Color Color;
            public IconButtonFragment(ChangeableValue<bool> isOpen, Size size, Variant variant, Color color)
            {
                this.isOpen = isOpen;
                this.Size = size;
                this.Variant = variant;
                this.Color = color;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int i;
                int i2;
                int i3;
                int i4;
                int i5;
                StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // The style uses index itself, not index + 1, because this fragment only adds
                    // attributes to a component its caller has opened.
                    builder.AddAttribute(index, "style", sb.Append("flex-shrink").Append(": ").Append(0).Append("; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                i5 = index + 1;
                builder.AddAttribute(i5, "Size", this.Size);
                i4 = i5 + 1;
                builder.AddAttribute(i4, "Variant", this.Variant);
                i3 = i4 + 1;
                builder.AddAttribute(i3, "Color", this.Color);
                i2 = i3 + 1;
                builder.AddAttribute(i2, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M2.01 21L23 12 2.01 3 2 10l15 2-15 2z\"/>");
                i = i2 + 1;
                // The click toggles rather than sets, so a second click on the button closes the
                // panel again.
                builder.AddAttribute<MouseEventArgs>(i, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new System.Action<MouseEventArgs>(new ToggleClickHandler(this.isOpen).Invoke)));
                return i + 1;
            }
        }
        /// <summary>
        /// Node fragment that writes the text as one content frame on one sequence number. Blazor
        /// renders this as text, so any markup in it is not interpreted.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TextContentFragment
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Text;
            public TextContentFragment(string text)
            {
                this.Text = text;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }
        /// <summary>
        /// RenderFragment body for ButtonFragment's ChildContent. It draws the captured content
        /// with the outer comp, starting from sequence 0.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ButtonBodyRenderer
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment content;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IComponent comp;
            public ButtonBodyRenderer(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                int num = content.Invoke(comp, tb, 0);
            }
        }
        /// <summary>
        /// Node fragment for a MudButton, laid out like PaperFragment: the component at index,
        /// attrs from index + 1, ChildContent at the index attrs returns, and a result one past
        /// that.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ButtonFragment
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrs;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment content;
            public ButtonFragment(AttrRenderFragment attrs, NodeRenderFragment content)
            {
                this.attrs = attrs;
                this.content = content;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudButton>(index);
                int i = this.attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(i, "ChildContent", new RenderFragment(new ButtonBodyRenderer(this.content, comp).Invoke));
                builder.CloseComponent();
                return i + 1;
            }
        }
        /// <summary>
        /// Empty fragment that writes nothing and returns its index unchanged, so it can sit
        /// anywhere in a chain without shifting the numbers after it.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class IdentityFragment {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
            {
                return i;
            }
        }
        /// <summary>
        /// Attribute fragment that passes the bool captured at construction as Open, using one
        /// sequence number. A changed flag needs a new instance.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class OpenFragment {
            public bool isOpen;
            public OpenFragment(bool isOpen)
            {
                this.isOpen = isOpen;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Open", this.isOpen);
                return index + 1;
            }
        }
        /// <summary>
        /// RenderFragment body for PopoverFragment's ChildContent. It draws the content from
        /// sequence 0 with the outer comp.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class PopoverBodyRenderer
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment content;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IComponent comp;
            public PopoverBodyRenderer(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                int num = content.Invoke(comp, tb, 0);
            }
        }
        /// <summary>
        /// Node fragment for a MudPopover with parameters from attrs and the content as
        /// ChildContent, numbered like PaperFragment and ButtonFragment.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class PopoverFragment
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrs;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment content;
            public PopoverFragment(AttrRenderFragment attrs, NodeRenderFragment content)
            {
                this.attrs = attrs;
                this.content = content;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudPopover>(index);
                int i = this.attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(i, "ChildContent", new RenderFragment(new PopoverBodyRenderer(this.content, comp).Invoke));
                builder.CloseComponent();
                return i + 1;
            }
        }
        /// <summary>
        /// Click handler for the overlay. It ignores the mouse arguments and always passes false to
        /// setIsOpen, so a click here can only close the picker.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class OverlayCloseHandler {
            public FSharpFunc<bool, Unit> setIsOpen;
            public OverlayCloseHandler(FSharpFunc<bool, Unit> setIsOpen)
            {
                this.setIsOpen = setIsOpen;
            }
            internal void Invoke(MouseEventArgs args)
            {
                this.setIsOpen.Invoke(false);
            }
        }
        /// <summary>
        /// Node fragment for a MudOverlay that is visible while the captured isOpen is true, closes
        /// through setIsOpen on click, and sets LockScroll. From index 0: the overlay is at 0,
        /// Visible at 1, OnClick at 2, LockScroll at 3, and 4 is returned.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class OverlayFragment
        {
            public FSharpFunc<bool, Unit> setIsOpen;
            public bool isOpen;
            public OverlayFragment(FSharpFunc<bool, Unit> setIsOpen, bool isOpen)
            {
                this.setIsOpen = setIsOpen;
                this.isOpen = isOpen;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudOverlay>(index);
                int result;
                int i2;
                int i3;
                int i4;
                i4 = index + 1;
                // Visible takes the bool captured at construction, so a change of the open state
                // needs a newly built fragment.
                builder.AddAttribute(i4, "Visible", this.isOpen);
                i3 = i4 + 1;
                builder.AddAttribute<MouseEventArgs>(i3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new System.Action<MouseEventArgs>(new OverlayCloseHandler(this.setIsOpen).Invoke)));
                i2 = i3 + 1;
                builder.AddAttribute(i2, "LockScroll", true);
                result = i2 + 1;
                
                builder.CloseComponent();
                return result;
            }
        }
        /// <summary>
        /// Same sequencing as SequenceFragment: render1 first, then render2 continuing from the
        /// index render1 returns.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ComposedFragment
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment render1;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment render2;
            public ComposedFragment(NodeRenderFragment render1, NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return this.render2.Invoke(comp, builder, this.render1.Invoke(comp, builder, index));
            }
        }
        /// <summary>
        /// Curried builder of ComposedFragment, in the shape AValModule.map expects in
        /// ComposeMapper2.
        /// </summary>
        [System.Serializable]
        internal sealed class ComposeFunc : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment render1;
            [System.Diagnostics.DebuggerNonUserCode]
            internal ComposeFunc(NodeRenderFragment render1)
            {
                this.render1 = render1;
            }
            public override NodeRenderFragment Invoke(NodeRenderFragment render2)
            {
                return new NodeRenderFragment(new ComposedFragment(this.render1, render2).Invoke);
            }
        }
        /// <summary>
        /// Bind function in the same pattern as ComposeMapper. It places the outer fragment before
        /// Source's current fragment, and the combined adaptive value follows changes in both.
        /// </summary>
        [System.Serializable]
        internal sealed class ComposeMapper2 : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IAdaptiveValue<NodeRenderFragment> Source;
            [System.Diagnostics.DebuggerNonUserCode]
            internal ComposeMapper2(IAdaptiveValue<NodeRenderFragment> source)
            {
                this.Source = source;
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
            {
                return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new ComposeFunc(render1), this.Source);
            }
        }
        [System.Serializable]
        internal sealed partial class PresetPanelState : FSharpFunc<LoadingState<FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// State captured for turning a loading state of the file-name list into adaptive
            /// content: the click callback, I18n, the open and filter cells, a setter for the open
            /// flag, and isOpen0, a plain bool kept alongside the open cell.
            /// </summary>
            public FSharpFunc<string, Unit> onClick;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<bool> isOpen;
            public ChangeableValue<string> filter;
            public FSharpFunc<bool, Unit> setIsOpen;
            public bool isOpen0;
            [System.Diagnostics.DebuggerNonUserCode]
            internal PresetPanelState(FSharpFunc<string, Unit> onClick, Fun.Blazor.I18n.I18n i18n, ChangeableValue<bool> isOpen, ChangeableValue<string> filter, FSharpFunc<bool, Unit> setIsOpen, bool isOpen0)
            {
                this.onClick = onClick;
                this.i18n = i18n;
                this.isOpen = isOpen;
                this.filter = filter;
                this.setIsOpen = setIsOpen;
                this.isOpen0 = isOpen0;
            }
        }
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class NoOpFragment {
            /// <summary>
            /// Same as IdentityFragment: writes no frames and passes the index through unchanged.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
            {
                return i;
            }
        }
        [System.Serializable]
        internal sealed partial class PresetPanelBuilder : FSharpFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>> {
            /// <summary>
            /// Bind function used by PresetPanelRender. It receives the current open flag paired
            /// with its setter and yields the adaptive panel content. The other fields carry the
            /// preset kind, click callback, hook, I18n, and the open and filter cells.
            /// </summary>
            public PresettingFor Kind;
            public FSharpFunc<string, Unit> onClick;
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<bool> isOpen;
            public ChangeableValue<string> filter;
            [System.Diagnostics.DebuggerNonUserCode]
            internal PresetPanelBuilder(PresettingFor kind, FSharpFunc<string, Unit> onClick, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, ChangeableValue<bool> isOpen, ChangeableValue<string> filter)
            {
                this.Kind = kind;
                this.onClick = onClick;
                this.hook = hook;
                this.i18n = i18n;
                this.isOpen = isOpen;
                this.filter = filter;
            }
        }
        /// <summary>
        /// Transaction body that stores the captured bool into the open cell.
        /// </summary>
        [System.Serializable]
        internal sealed class SetValueAction : FSharpFunc<Unit, Unit> {
            public ChangeableValue<bool> isOpen;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool NewValue;
            [System.Diagnostics.DebuggerNonUserCode]
            internal SetValueAction(ChangeableValue<bool> isOpen, bool newValue)
            {
                this.isOpen = isOpen;
                this.NewValue = newValue;
            }
            public override Unit Invoke(Unit unit)
            {
                this.isOpen.Value = this.NewValue;
                return null;
            }
        }
        /// <summary>
        /// Sets the open flag to exactly the bool passed in, where true opens and false closes,
        /// with each call in its own transaction. PresetPanelRender pairs it with the flag's value.
        /// </summary>
        [System.Serializable]
        internal sealed class ToggleSetter : FSharpFunc<bool, Unit> {
            public ChangeableValue<bool> isOpen;
            [System.Diagnostics.DebuggerNonUserCode]
            internal ToggleSetter(ChangeableValue<bool> isOpen)
            {
                this.isOpen = isOpen;
            }
            public override Unit Invoke(bool x)
            {
                return TransactionModule.transact<Unit>(new SetValueAction(this.isOpen, x));
            }
        }
        /// <summary>
        /// Mapping function for AValModule.map over the open cell. It pairs each current bool with
        /// the same setter.
        /// </summary>
        [System.Serializable]
        internal sealed class TupleMapper : FSharpFunc<bool, Tuple<bool, FSharpFunc<bool, Unit>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<bool, Unit> setValue;
            [System.Diagnostics.DebuggerNonUserCode]
            internal TupleMapper(FSharpFunc<bool, Unit> setValue)
            {
                this.setValue = setValue;
            }
            public override Tuple<bool, FSharpFunc<bool, Unit>> Invoke(bool x)
            {
                return new Tuple<bool, FSharpFunc<bool, Unit>>(x, this.setValue);
            }
        }
        /// <summary>
        /// Node fragment for the whole picker: a d-flex div holding the translated send button,
        /// followed by the adaptive panel that depends on the open flag.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class PresetPanelRender
        {
            public PresettingFor Kind;
            public FSharpFunc<string, Unit> onClick;
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<bool> isOpen;
            public ChangeableValue<string> filter;
            public Size Size;
            public Variant Variant;
            public Color Color;
            public PresetPanelRender(PresettingFor kind, FSharpFunc<string, Unit> onClick, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, ChangeableValue<bool> isOpen, ChangeableValue<string> filter, Size size, Variant variant, Color color)
            {
                this.Kind = kind;
                this.onClick = onClick;
                this.hook = hook;
                this.i18n = i18n;
                this.isOpen = isOpen;
                this.filter = filter;
                this.Size = size;
                this.Variant = variant;
                this.Color = color;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
                int i = index + 1;

                AttrRenderFragment buttonAttrs = new AttrRenderFragment(new IconButtonFragment(this.isOpen, this.Size, this.Variant, this.Color).Invoke);
                string label = this.i18n.tran("Domain.Presetting.SendPresetting", Array.Empty<object>());
                NodeRenderFragment buttonContent = new NodeRenderFragment(new TextContentFragment(label).Invoke);
                NodeRenderFragment fragment = new NodeRenderFragment(new ButtonFragment(buttonAttrs, buttonContent).Invoke);


                // The class attribute must follow OpenElement before any child frame, which is why
                // it is written before the button fragment runs.
                builder.AddAttribute(i, "class", "d-flex");
                int i2 = i + 1;
                // Numbering from index: div at index, class at index + 1, MudButton at index + 2,
                // its six IconButtonFragment attributes from index + 3, and ChildContent at index
                // + 9, so i3 is index + 10.
                int i3 = fragment.Invoke(comp, builder, i2);
                DslAdaptive.AdaptiviewBuilder adaptiviewBuilder = DslAdaptive.adapt;
                PresetPanelBuilder panelBuilder = new PresetPanelBuilder(Kind, this.onClick, this.hook, this.i18n, this.isOpen, this.filter);
                FSharpFunc<bool, Unit> setIsOpen = new ToggleSetter(this.isOpen);
                // isOpen is mapped to the pair (flag, ToggleSetter) and then bound through
                // PresetPanelBuilder, so the panel fragment is rebuilt from the new value whenever
                // the flag changes.
                IAdaptiveValue<NodeRenderFragment> fragment2 = AValModule.bind<Tuple<bool, FSharpFunc<bool, Unit>>, NodeRenderFragment>(panelBuilder, AValModule.map<bool, Tuple<bool, FSharpFunc<bool, Unit>>>(new TupleMapper(setIsOpen), this.isOpen));
                // adapt.Run turns the adaptive fragment into a node fragment written from i3. The
                // index it returns becomes this fragment's result once the div is closed.
                int i4 = adaptiviewBuilder.Run(fragment2).Invoke(comp, builder, i3);
                builder.CloseElement();
                return i4;
            }
        }
        /// <summary>
        /// RenderFn for DiComponentFragment. Given the hook, it reads the I18n from the shared
        /// store, creates fresh open and filter cells, fills in defaults for missing options, and
        /// returns the panel fragment as an already completed task.
        /// </summary>
        [System.Serializable]
        internal sealed class AsyncPresetRenderer : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            public PresettingFor Kind;
            public FSharpFunc<string, Unit> onClick;
            public FSharpOption<Size> size;
            public FSharpOption<Variant> variant;
            public FSharpOption<Color> color;
            [System.Diagnostics.DebuggerNonUserCode]
            internal AsyncPresetRenderer(PresettingFor kind, FSharpFunc<string, Unit> onClick, FSharpOption<Size> size, FSharpOption<Variant> variant, FSharpOption<Color> color)
            {
                this.Kind = kind;
                this.onClick = onClick;
                this.size = size;
                this.variant = variant;
                this.color = color;
            }
            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                // The I18n value is read once here and captured, so the panel uses this instance
                // for all its translations.
                Fun.Blazor.I18n.I18n value = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                // Both cells are new on every call, so each invocation starts closed with an empty
                // filter. Their state lasts only as long as the returned fragment is kept.
                ChangeableValue<bool> isOpen = new ChangeableValue<bool>(false);
                ChangeableValue<string> filter = new ChangeableValue<string>("");
                // None falls back to Size.Medium, Variant.Text and Color.Default. Some values are
                // used as given.
                Size defaultArg = Microsoft.FSharp.Core.Operators.DefaultArg<Size>(this.size, Size.Medium);
                Variant defaultArg2 = Microsoft.FSharp.Core.Operators.DefaultArg<Variant>(this.variant, Variant.Text);
                Color defaultArg3 = Microsoft.FSharp.Core.Operators.DefaultArg<Color>(this.color, Color.Default);
                // Task.FromResult wraps a value that is already computed, so no asynchronous work
                // takes place.
                return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new PresetPanelRender(this.Kind, this.onClick, hook, value, isOpen, filter, defaultArg, defaultArg2, defaultArg3).Invoke));
            }
        }
        /// <summary>
        /// Node fragment that hosts a DIComponent&lt;IComponentHook&gt; with AsyncPresetRenderer as
        /// its RenderFn and IsStatic set to false. From index 0: component at 0, key with no
        /// number, RenderFn at 1, IsStatic at 2, and 3 is returned.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DiComponentFragment
        {
            public PresettingFor Kind;
            public FSharpFunc<string, Unit> onClick;
            public FSharpOption<Size> size;
            public FSharpOption<Variant> variant;
            public FSharpOption<Color> color;
            public DiComponentFragment(PresettingFor kind, FSharpFunc<string, Unit> onClick, FSharpOption<Size> size, FSharpOption<Variant> variant, FSharpOption<Color> color)
            {
                this.Kind = kind;
                this.onClick = onClick;
                this.size = size;
                this.variant = variant;
                this.color = color;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                int result;
                int i = index + 1;
                string text = "DIComponent-";
                // The key is "DIComponent-" plus a new Guid, so it differs on every render. Blazor
                // keeps a keyed component across renders only when its key matches the previous
                // one.
                AttrRenderFragment keyAttr = new AttrRenderFragment(new KeyedFragment(text + Guid.NewGuid()).Invoke);
                // SetKey applies to the component currently open, which here is the DIComponent.
                // The returned index is i unchanged.
                int i2 = keyAttr.Invoke(comp, builder, i);
                // A new renderer is passed on each render, carrying the options captured by this
                // fragment.
                builder.AddAttribute(i2, "RenderFn", new AsyncPresetRenderer(this.Kind, this.onClick, this.size, this.variant, this.color));
                int i3 = i2 + 1;
                builder.AddAttribute(i3, "IsStatic", false);
                result = i3 + 1;
                builder.CloseComponent();
                return result;
            }
        }
        /// <summary>
        /// Same as KeyedFragment: sets the key of the open component and returns the index
        /// unchanged.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class KeyOnlyFragment {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Key;
            public KeyOnlyFragment(string key)
            {
                this.Key = key;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }
        /// <summary>
        /// Options callback that sets VisibleStateDuration to 10000 and leaves every other snackbar
        /// option as it was.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class SnackbarDurationConfig
        {
            internal static void Invoke(SnackbarOptions options)
            {
                options.VisibleStateDuration = 10000;
            }
        }

        [System.Serializable]
        internal sealed partial class ToolListCallback : FSharpFunc<string, Unit> {
            /// <summary>
            /// String callback passed to Presetting.ListBtn by ListBtnBuilder. It carries the
            /// number list, the ToolApi, the snackbar service and the I18n captured when it was
            /// built.
            /// </summary>
            public FSharpList<int> Numbers;
            public ToolApi toolApi;
            public ISnackbar snack;
            public Fun.Blazor.I18n.I18n i18n;
            [System.Diagnostics.DebuggerNonUserCode]
            internal ToolListCallback(FSharpList<int> numbers, ToolApi toolApi, ISnackbar snack, Fun.Blazor.I18n.I18n i18n)
            {
                this.Numbers = numbers;
                this.toolApi = toolApi;
                this.snack = snack;
                this.i18n = i18n;
            }
        }
        /// <summary>
        /// RenderFn for DiComponentBuilder. It unpacks the injected ToolApi, ISnackbar and hook,
        /// reads I18n from the shared store, and wraps Presetting.ListBtn for PresettingFor.Tool in
        /// a completed task.
        /// </summary>
        [System.Serializable]
        internal sealed class ListBtnBuilder : FSharpFunc<Tuple<ToolApi, ISnackbar, IComponentHook>, Task<NodeRenderFragment>>
        {
            public FSharpList<int> Numbers;
            public FSharpOption<Size> size;
            public FSharpOption<Variant> variant;
            public FSharpOption<Color> color;
            [System.Diagnostics.DebuggerNonUserCode]
            internal ListBtnBuilder(FSharpList<int> numbers, FSharpOption<Size> size, FSharpOption<Variant> variant, FSharpOption<Color> color)
            {
                this.Numbers = numbers;
                this.size = size;
                this.variant = variant;
                this.color = color;
            }
            public override Task<NodeRenderFragment> Invoke(Tuple<ToolApi, ISnackbar, IComponentHook> x)
            {
                ToolApi item = x.Item1;
                ISnackbar item2 = x.Item2;
                IComponentHook hook = x.Item3;
                Fun.Blazor.I18n.I18n value = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                // size, variant and color are passed on as options, with no defaults applied here.
                return Task.FromResult<NodeRenderFragment>(Presetting.ListBtn(PresettingFor.Tool, new ToolListCallback(Numbers, item, item2, value), this.size, this.variant, this.color));
            }
        }
        /// <summary>
        /// Same hosting as DiComponentFragment, but the DIComponent is typed over the (ToolApi,
        /// ISnackbar, hook) tuple so ListBtnBuilder receives those values.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DiComponentBuilder
        {
            public FSharpList<int> Numbers;
            public FSharpOption<Size> size;
            public FSharpOption<Variant> variant;
            public FSharpOption<Color> color;
            public DiComponentBuilder(FSharpList<int> numbers, FSharpOption<Size> size, FSharpOption<Variant> variant, FSharpOption<Color> color)
            {
                this.Numbers = numbers;
                this.size = size;
                this.variant = variant;
                this.color = color;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<ToolApi, ISnackbar, IComponentHook>>>(index);
                int result;
                int i = index + 1;
                string text = "DIComponent-";
                // A fresh Guid again gives a key that differs on every render. The key fragment
                // uses no sequence number.
                AttrRenderFragment val = new AttrRenderFragment(new KeyOnlyFragment(text + System.Guid.NewGuid()).Invoke);
                int i2 = val.Invoke(comp, builder, i);
                builder.AddAttribute(i2, "RenderFn", new ListBtnBuilder(this.Numbers, this.size, this.variant, this.color));
                int i3 = i2 + 1;
                builder.AddAttribute(i3, "IsStatic", false);
                result = i3 + 1;
                builder.CloseComponent();
                return result;
            }
        }
        /// <summary>
        /// Same as KeyedFragment: sets the key of the open component and returns the index
        /// unchanged.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class KeySetFragment
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Key;
            public KeySetFragment(string key)
            {
                this.Key = key;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }
        /// <summary>
        /// Same setting as SnackbarDurationConfig: VisibleStateDuration becomes 10000 and nothing
        /// else changes.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class SnackbarConfig
        {
            internal static void Invoke(SnackbarOptions options)
            {
                options.VisibleStateDuration = 10000;
            }
        }
        [System.Serializable]
        internal sealed partial class ToolListCallback2 : FSharpFunc<string, Unit>
        {
            /// <summary>
            /// Counterpart of ToolListCallback, used by ToolListBtnBuilder for the tool-list kind
            /// and carrying the same four values.
            /// </summary>
            public FSharpList<int> Numbers;
            public ToolApi toolApi;
            public ISnackbar snack;
            public Fun.Blazor.I18n.I18n i18n;
            [System.Diagnostics.DebuggerNonUserCode]
            internal ToolListCallback2(FSharpList<int> numbers, ToolApi toolApi, ISnackbar snack, Fun.Blazor.I18n.I18n i18n)
            {
                this.Numbers = numbers;
                this.toolApi = toolApi;
                this.snack = snack;
                this.i18n = i18n;
            }
        }
        /// <summary>
        /// Like ListBtnBuilder, but passes PresettingFor.ToolList and a ToolListCallback2 to
        /// Presetting.ListBtn.
        /// </summary>
        [System.Serializable]
        internal sealed class ToolListBtnBuilder : FSharpFunc<Tuple<ToolApi, ISnackbar, IComponentHook>, Task<NodeRenderFragment>>
        {
            public FSharpList<int> Numbers;
            public FSharpOption<Size> size;
            public FSharpOption<Variant> variant;
            public FSharpOption<Color> color;
            [System.Diagnostics.DebuggerNonUserCode]
            internal ToolListBtnBuilder(FSharpList<int> numbers, FSharpOption<Size> size, FSharpOption<Variant> variant, FSharpOption<Color> color)
            {
                this.Numbers = numbers;
                this.size = size;
                this.variant = variant;
                this.color = color;
            }
            public override Task<NodeRenderFragment> Invoke(Tuple<ToolApi, ISnackbar, IComponentHook> x)
            {
                ToolApi item = x.Item1;
                ISnackbar item2 = x.Item2;
                IComponentHook hook = x.Item3;
                Fun.Blazor.I18n.I18n value = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                return Task.FromResult<NodeRenderFragment>(Presetting.ListBtn(PresettingFor.ToolList, new ToolListCallback2(Numbers, item, item2, value), this.size, this.variant, this.color));
            }
        }
        /// <summary>
        /// Hosts a DIComponent over the same service tuple, with ToolListBtnBuilder as its
        /// RenderFn. Numbering matches DiComponentBuilder: component at index, RenderFn at index +
        /// 1, IsStatic at index + 2, and a result of index + 3.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [CompilerGenerated]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DiComponentToolList
        {
            public FSharpList<int> Numbers;
            public FSharpOption<Size> size;
            public FSharpOption<Variant> variant;
            public FSharpOption<Color> color;
            public DiComponentToolList(FSharpList<int> numbers, FSharpOption<Size> size, FSharpOption<Variant> variant, FSharpOption<Color> color)
            {
                this.Numbers = numbers;
                this.size = size;
                this.variant = variant;
                this.color = color;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<ToolApi, ISnackbar, IComponentHook>>>(index);
                int result;
                int i = index + 1;
                string text = "DIComponent-";
                // The method group converts directly to the delegate type, which matches wrapping
                // it in new AttrRenderFragment(...) elsewhere in this file.
                AttrRenderFragment render = new KeySetFragment(text + System.Guid.NewGuid()).Invoke;
                
                int i2 = render.Invoke(comp, builder, i);
                // Passed after the key so the key still attaches to the DIComponent just opened.
                builder.AddAttribute(i2, "RenderFn", new ToolListBtnBuilder(this.Numbers, this.size, this.variant, this.color));
                int i3 = i2 + 1;
                builder.AddAttribute(i3, "IsStatic", false);
                result = i3 + 1;
                builder.CloseComponent();
                return result;
            }
        }
    }
}

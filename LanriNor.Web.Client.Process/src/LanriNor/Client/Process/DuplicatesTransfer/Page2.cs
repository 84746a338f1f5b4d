/*
 * Builds the second step of the duplicate-transfer widget, shown once a target is chosen. page2
 * emits a keyed DIComponent whose render function fetches the translator and a reference cell for
 * the scan field, then renders a raised panel with the target's title, a busy bar, the scan field
 * and the transfer log. The scan field sits two DIComponents deep, under a new service scope
 * cascaded to its children, and is rebuilt through an adaptive bind whenever the shared transfer
 * flag flips. The many small types here each take a sequence number, write their frames, and
 * return the next free number for the piece that follows.
 */
using System.Collections.Generic;
using System;
using System.Diagnostics;
using System.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Fun.Blazor;
using Fun.Blazor.DslComponents;
using static Fun.Blazor.Utils.Internal;
using LanriNor.Client.Components;
using LanriNor.Client.Process.DuplicatesTransfer;
using FSharp.Data.Adaptive;
using Fun.Css.Internal;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Share;
using Fun.Blazor.I18n;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Control;
using System.Threading.Tasks;
using MudBlazor.DslCE;
using System.Globalization;

namespace LanriNor.Client.Process.DuplicatesTransfer
{
    [global::Microsoft.FSharp.Core.AutoOpenAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static partial class Page2
    {
        /// <summary>
        /// The log fragment that DuploPageArgs renders last in the panel. The getter forwards to
        /// the member shown on every read, and nothing is cached here, so each render reads it
        /// afresh.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        internal static Fun.Blazor.NodeRenderFragment logs
        {
            get
            { return global::g.o.Client.Process.DuplicatesTransfer.Page2.Content; }
        }

        /// <summary>
        /// A component builder for a DIComponent whose hook comes paired with the process API. Like
        /// logs, the getter reads through to the member shown on every access.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        internal static global::Fun.Blazor.ComponentWithChildBuilder<global::Fun.Blazor.DIComponent<global::System.Tuple<global::Fun.Blazor.IComponentHook, global::LanriNor.Client.Components.ProcessApi>>> DiComponentBuilder
        {
            get
            { return global::g.o.Client.Process.DuplicatesTransfer.Page2.ProcessComponentBuilder; }
        }

        /// <summary>
        /// Entry point of the page. It captures the locations and the chosen target and returns a
        /// fragment that emits a freshly keyed page-level DIComponent through DiComponentRendererC
        /// each time it renders. The target passed here is what every later piece uses as the
        /// destination of a transfer.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 1 })]
        public static NodeRenderFragment page2(FSharpList<global::LanriNor.Share.Process.MlocationDetail> locations, global::LanriNor.Client.Process.DuplicatesTransfer.SelectedTarget location)
        {
            var diBuilder = new ComponentWithChildBuilder<DIComponent<IComponentHook>>();

            return new NodeRenderFragment(new DiComponentRendererC(locations, location).Invoke);
        }

        /// <summary>
        /// An immutable record of a copy's current location and current place, each held as an
        /// option. Equality, ordering and hashing are all structural over those two fields, and the
        /// location is always compared before the place. Two records built from equal options are
        /// equal, compare as 0 and hash the same.
        /// </summary>
        [global::System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class ToolDuploBrief : global::System.IEquatable<ToolDuploBrief>, global::System.Collections.IStructuralEquatable, global::System.IComparable<ToolDuploBrief>, global::System.IComparable, global::System.Collections.IStructuralComparable
        {
            /// <summary>
            /// Holds the current-location navigation as an option; null stands for None.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal FSharpOption<LocationDetail2<string>> curLocNavigation;

            /// <summary>
            /// Holds the current-place navigation, typed day&lt;int, int, int,
            /// FSharpOption&lt;string&gt;&gt;, as an option; null stands for None.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal FSharpOption<day<int, int, int, FSharpOption<string>>> curPlaceNavigation;

            /// <summary>
            /// Read-only. The record has no setters, so its fields are set only through the
            /// constructor.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public FSharpOption<LocationDetail2<string>> CurLocNavigation
            {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                get { return this.curLocNavigation; }
            }

            /// <summary>
            /// Read-only, like the location. Its mapping index of 1 places it second in the
            /// record's field order, after the location at 0.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            public FSharpOption<day<int, int, int, FSharpOption<string>>> CurPlaceNavigation
            {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
                get { return this.curPlaceNavigation; }
            }

            /// <summary>
            /// DynamicDependency tells the trimmer to keep this type's public and non-public fields
            /// and properties whenever the constructor is kept. Reflection-based formatting, such
            /// as the %+A used by ToString, still finds them after trimming.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Client.Process.DuplicatesTransfer.Page2.ToolDuploBrief))]
            public ToolDuploBrief(FSharpOption<LocationDetail2<string>> curLocNavigation, FSharpOption<day<int, int, int, FSharpOption<string>>> curPlaceNavigation)
            {
                this.curLocNavigation = curLocNavigation;
                this.curPlaceNavigation = curPlaceNavigation;
            }

            /// <summary>
            /// %+A prints the record together with its field names, so the string shows both
            /// navigations and any nested values they hold.
            /// </summary>
            public override string ToString()
            {
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<ToolDuploBrief, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<ToolDuploBrief, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Client.Process.DuplicatesTransfer.Page2.ToolDuploBrief>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by location and then by place using F#'s generic comparer. Two None values
            /// compare equal, and None sorts before Some, so a copy with no current location comes
            /// first.
            /// </summary>
            public int CompareTo(ToolDuploBrief obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // Ordering compares CurLocNavigation first. CurPlaceNavigation breaks ties
                        // only when the locations compare equal.
                        int num0 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<LocationDetail2<string>>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.curLocNavigation, obj.curLocNavigation);
                        // Both branches return num0 itself, so callers see the location
                        // comparison's own value and not a normalised -1 or 1. Only its sign
                        // should be relied on.
                        if (num0 < 0)
                        {
                            return num0;
                        }
                        else if (num0 > 0)
                        { return num0; }
                        // This line is reached only when the locations are equal. A copy at the
                        // same location but with no current place sorts before one that has a
                        // place.
                        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<day<int, int, int, FSharpOption<string>>>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.curPlaceNavigation, obj.curPlaceNavigation);
                    }
                    else
                    {
                        // A non-null record sorts after null. Two nulls compare equal.
                        return 1;
                    }
                }
                else if (obj != null)
                { return -1; }
                else
                { return 0; }
            }

            public int CompareTo(object obj)
            {
                // A non-ToolDuploBrief argument throws InvalidCastException. A null argument falls
                // through to the null ordering.
                return CompareTo((ToolDuploBrief)obj);
            }

            /// <summary>
            /// The comparer variant keeps the same location-then-place order, but compares each
            /// field with the comparer the caller passes. That is how comparison of an enclosing F#
            /// structure reaches these fields.
            /// </summary>
            public int CompareTo(object obj, global::System.Collections.IComparer comp)
            {
                // The cast runs before any null check. An argument of another type throws
                // InvalidCastException here, while null becomes a null record and takes the null
                // branches below.
                var tupledArg0 = (ToolDuploBrief)obj;
                if (this != null)
                {
                    if ((ToolDuploBrief)obj != null)
                    {
                        var num0 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<LocationDetail2<string>>>(comp, curLocNavigation, tupledArg0.curLocNavigation);
                        if (num0 < 0)
                        {
                            return num0;
                        }
                        else if (num0 > 0)
                        { return num0; }
                        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<day<int, int, int, FSharpOption<string>>>>(comp, curPlaceNavigation, tupledArg0.curPlaceNavigation);
                    }
                    else
                    {
                        return 1;
                    }
                }
                else if ((ToolDuploBrief)obj != null)
                { return -1; }
                else
                { return 0; }
            }

            /// <summary>
            /// Hashing with the caller's comparer keeps nested hashing consistent with the comparer
            /// that an enclosing structure uses.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    var num = 0;
                    // The hash folds the fields in the order place, then location, starting from
                    // 0. Each step computes -1640531527 + fieldHash + (num << 6) + (num >> 2). For
                    // example, the first step gives -1640531527 + placeHash. Fields that compare
                    // equal must hash the same so the hash stays consistent with Equals.
                    num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<day<int, int, int, FSharpOption<string>>>>(comp, curPlaceNavigation) + (((num << 6) + (num >> 2))));
                    num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<LocationDetail2<string>>>(comp, curLocNavigation) + (((num << 6) + (num >> 2))));
                    // Each step shifts the running value before adding the next field, so swapping
                    // the contents of the two fields generally gives a different hash.
                    return num;
                }
                else
                { return 0; }
            }
            /// <summary>
            /// The default hash passes F#'s generic equality comparer, which matches the structural
            /// equality the Equals overloads use.
            /// </summary>
            public override int GetHashCode()
            {
                return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Compares field by field with the caller's comparer. The location is checked first,
            /// and a mismatch returns false without looking at the place.
            /// </summary>
            public bool Equals(ToolDuploBrief obj, global::System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<LocationDetail2<string>>>(comp, curLocNavigation, obj.curLocNavigation))
                        {
                            // Two records are equal only when both options are equal. None equals
                            // only None.
                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<day<int, int, int, FSharpOption<string>>>>(comp, curPlaceNavigation, obj.curPlaceNavigation);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // A non-null record never equals null.
                        return false;
                    }
                }
                else
                { return obj == null; }
            }

            public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
            {
                // Any other type, or null, is never equal.
                var objTemp = obj as ToolDuploBrief;
                if (objTemp != null)
                {
                    return Equals(objTemp, comp);
                }
                else
                { return false; }
            }

            /// <summary>
            /// The IEquatable overload uses F#'s equivalence-relation equality on the fields
            /// instead of a passed comparer. Otherwise it follows the same location-then-place
            /// order as the comparer overload above.
            /// </summary>
            public bool Equals(ToolDuploBrief obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<LocationDetail2<string>>>(curLocNavigation, obj.curLocNavigation))
                        {
                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<day<int, int, int, FSharpOption<string>>>>(curPlaceNavigation, obj.curPlaceNavigation);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                { return obj == null; }
            }

            /// <summary>
            /// Anything that is not a ToolDuploBrief, including null, is unequal. Otherwise the
            /// typed overload decides.
            /// </summary>
            public override bool Equals(object obj)
            {
                var objTemp = obj as ToolDuploBrief;
                if (objTemp != null)
                {
                    return Equals(objTemp);
                }
                else
                { return false; }
            }
        }

        /// <summary>
        /// Sets the Blazor key of the component currently open, using a string fixed at
        /// construction. A different key on the next render makes the diff treat the component as
        /// new.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class KeySetter
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public string Key;
            public KeySetter(string key)
            {
                this.Key = key;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // SetKey does not use a sequence number, so the index is returned unchanged.
                builder.SetKey(this.Key); return index;
            }
        }

        /// <summary>
        /// Writes the log panel's base style. It starts the CombineKeyValue chain, so its
        /// declarations come first and every wrapper appends after them.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class GapStyle
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public string value;
            public GapStyle(string value)
            {
                this.value = value;
            }
            /// <summary>
            /// The max-height, width and overflow values are fixed, and only the gap varies with
            /// the value the holder was built with.
            /// </summary>
            internal StringBuilder Invoke(StringBuilder sb)
            {
                // The log panel is capped at 200px high and scrolls vertically. The gap between
                // entries comes from the value passed in.
                return sb.Append("max-height").Append(": ").Append(200).Append("px; ").Append("width").Append(": ").Append("100%").Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; ").Append("gap").Append(": ").Append(
   this.value).Append("; ");
            }
        }

        /// <summary>
        /// Runs the wrapped chain first and then appends display flex. It is the middle link of the
        /// log list's style chain.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FlexStyle
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public CombineKeyValue comb;
            public FlexStyle(CombineKeyValue comb)
            {
                this.comb = comb;
            }
            internal StringBuilder Invoke(StringBuilder sb)
            {
                return this.comb.Invoke(sb).Append("display").Append(": ").Append("flex").Append("; ");
            }
        }

        /// <summary>
        /// Appends the column direction after its inner chain. As the outermost link of the log
        /// list's style, it writes last.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ColumnFlexStyle
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public CombineKeyValue comb;
            public ColumnFlexStyle(CombineKeyValue comb)
            {
                this.comb = comb;
            }
            internal StringBuilder Invoke(StringBuilder sb)
            {
                return this.comb.Invoke(sb).Append("flex-direction").Append(": ").Append("column").Append("; ");
            }
        }

        /// <summary>
        /// Appends align-items center after its inner chain, in the same wrapper pattern as the
        /// other style links.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class CenterAlignStyle
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public CombineKeyValue comb;
            public CenterAlignStyle(CombineKeyValue comb)
            {
                this.comb = comb;
            }
            internal StringBuilder Invoke(StringBuilder sb)
            {
                return this.comb.Invoke(sb).Append("align-items").Append(": ").Append("center").Append("; ");
            }
        }

        /// <summary>
        /// Appends an opacity of 0.75 after its inner chain.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class OpacityStyle
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public CombineKeyValue comb;
            public OpacityStyle(CombineKeyValue comb)
            {
                this.comb = comb;
            }
            internal StringBuilder Invoke(StringBuilder sb)
            {
                var sb_2 = this.comb.Invoke(sb);
                return sb_2.Append("opacity").Append(": ").Append(0.75).Append("; ");
            }
        }

        /// <summary>
        /// Writes the success colour onto a MudText. Success entries that name a place use it.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class ColorAttribute
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", MudBlazor.Color.Success);
                // Every AddAttribute and AddContent uses one sequence number and returns the next
                // one. Later frames depend on this running count.
                return index + 1;
            }
        }

        /// <summary>
        /// Writes the text of a success entry, which is the copy text, an arrow and the place text,
        /// as the MudText's child content. It uses one sequence number.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TextContent
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public string Text;
            public TextContent(string text)
            {
                this.Text = text;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to Blazor's RenderFragment. The child renders into the given
        /// builder starting at 0, because each RenderFragment has its own sequence space, and the
        /// final index is discarded.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ChildFragmentRenderer
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public NodeRenderFragment child;
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public IComponent comp;
            public ChildFragmentRenderer(NodeRenderFragment child, IComponent comp)
            {
                this.child = child;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                var num = this.child.Invoke(this.comp, tb, 0);
            }
        }

        /// <summary>
        /// A MudText with attributes and child content. With ColorAttribute at index 5, MudText
        /// takes 5, Color 6 and ChildContent 7, and the method returns 8.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MudTextWithChild
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrs;
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public NodeRenderFragment child;
            public MudTextWithChild(AttrRenderFragment attrs, NodeRenderFragment child)
            {
                this.attrs = attrs;
                this.child = child;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudText>(index);
                var index_1 = this.attrs.Invoke(comp, builder, index + 1);
                // The child is not rendered here. It is wrapped as a RenderFragment and passed as
                // ChildContent, for MudText to render inside itself.
                builder.AddAttribute(index_1, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new ChildFragmentRenderer(this.child, comp).Invoke));
                builder.CloseComponent();
                return index_1 + 1;
            }
        }
        /// <summary>
        /// The same success colour as ColorAttribute. It is used for entries that moved a copy to a
        /// whole location rather than to a place.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class ColorAttributeWriter
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", MudBlazor.Color.Success);
                return index + 1;
            }
        }

        /// <summary>
        /// Text of a location-level success entry: the copy text, an arrow and the location's name,
        /// written with one sequence number.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TextContentB
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public string Text;
            public TextContentB(string text)
            {
                this.Text = text;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.Text);
                return index + 1;
            }
        }

        /// <summary>
        /// The same adapter as ChildFragmentRenderer, used by MudTextWithChildB for the child
        /// content of location-level entries.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ChildFragmentRendererB
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public NodeRenderFragment child;
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public IComponent comp;
            public ChildFragmentRendererB(NodeRenderFragment child, IComponent comp)
            {
                this.child = child;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                var num = this.child.Invoke(this.comp, tb, 0);
            }
        }

        /// <summary>
        /// The MudText for location-level successes. Its numbering is the same as
        /// MudTextWithChild's: component, attributes, then ChildContent.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MudTextWithChildB
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrs;
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public NodeRenderFragment child;
            public MudTextWithChildB(AttrRenderFragment attrs, NodeRenderFragment child)
            {
                this.attrs = attrs;
                this.child = child;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudText>(index);
                var index_1 = this.attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(index_1, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new ChildFragmentRendererB(this.child, comp).Invoke));
                builder.CloseComponent();
                return index_1 + 1;
            }
        }
        /// <summary>
        /// The error colour for failed entries, so failures render red while both kinds of success
        /// render green.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class ColorVariantAttribute
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", MudBlazor.Color.Error);
                return index + 1;
            }
        }

        /// <summary>
        /// Text of a failed entry: the code alone when no copy matched, or the code with the error
        /// or exception message.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TextContentC
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public string Text;
            public TextContentC(string text)
            {
                this.Text = text;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapter for the failed entries' MudText child content, numbering from 0 inside its own
        /// fragment.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ChildFragmentRendererC
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public NodeRenderFragment child;
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public IComponent comp;
            public ChildFragmentRendererC(NodeRenderFragment child, IComponent comp)
            {
                this.child = child;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                var num = this.child.Invoke(this.comp, tb, 0);
            }
        }

        /// <summary>
        /// The MudText for failed entries, with the same numbering as the other two entry wrappers.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MudTextWithChildC
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrs;
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public NodeRenderFragment child;
            public MudTextWithChildC(AttrRenderFragment attrs, NodeRenderFragment child)
            {
                this.attrs = attrs;
                this.child = child;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudText>(index);
                var index_1 = this.attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(index_1, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new ChildFragmentRendererC(this.child, comp).Invoke));
                builder.CloseComponent();
                return index_1 + 1;
            }
        }
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class LogsHolder
        {
            /// <summary>
            /// The log list captured when this holder was made. A changed list gets a new holder
            /// rather than updating this one.
            /// </summary>
            public FSharpList<TransferLog> logs;
            public LogsHolder(FSharpList<TransferLog> logs)
            {
                this.logs = logs;
            }
        }

        /// <summary>
        /// Maps a log list to a fixed fragment that renders it. ProcessFragmentFunc binds the
        /// transfer-log value through this function.
        /// </summary>
        [global::System.Serializable]
        internal sealed class LogsToFragmentFunc : FSharpFunc<FSharpList<TransferLog>, IAdaptiveValue<NodeRenderFragment>>
        {
            [DebuggerNonUserCode]
            internal LogsToFragmentFunc()
            {
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<TransferLog> logs)
            {
                // The value is constant because bind already supplies a new fragment for each log
                // list.
                return global::FSharp.Data.Adaptive.AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new LogsHolder(logs).Invoke));
            }
            /// <summary>
            /// The function keeps no state, so one shared instance serves every bind.
            /// </summary>
            internal static readonly LogsToFragmentFunc Instance = new LogsToFragmentFunc();
        }
        /// <summary>
        /// Render function of the log panel's DIComponent. It receives the hook paired with the
        /// process API and returns the log list as an adaptive fragment.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ProcessFragmentFunc : FSharpFunc<System.Tuple<IComponentHook, global::LanriNor.Client.Components.ProcessApi>, Task<NodeRenderFragment>>
        {
            [DebuggerNonUserCode]
            internal ProcessFragmentFunc()
            {
            }
            public override Task<NodeRenderFragment> Invoke(System.Tuple<IComponentHook, global::LanriNor.Client.Components.ProcessApi> x)
            {
                // Only the hook is read from the pair. It is what locates the transfer-log value.
                var res = x.Item1;
                // bind rebuilds the log fragment each time the transfer-log value changes. adapt
                // re-renders only this subtree.
                return Task.FromResult<NodeRenderFragment>(global::Fun.Blazor.DslAdaptive.adapt.Run(global::FSharp.Data.Adaptive.AValModule.bind<FSharpList<TransferLog>, NodeRenderFragment>(LogsToFragmentFunc.Instance, Hooks.CreateTransferLogsValue(res))));
            }
            internal static readonly ProcessFragmentFunc Instance = new ProcessFragmentFunc();
        }

        /// <summary>
        /// Emits the log panel's DIComponent. With index 0 the component takes 0, the key uses no
        /// number, RenderFn takes 1 and IsStatic 2, and the method returns 3.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class DiComponentRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<System.Tuple<IComponentHook, global::LanriNor.Client.Components.ProcessApi>>>(index);
                var index_1 = 1 + index;
                // A new key per render means the log panel's DIComponent and its adaptive
                // subscription are rebuilt whenever the parent re-renders.
                var compId = $"DIComponent-{Guid.NewGuid()}";
                int index_2;
                {
                    AttrRenderFragment func = new AttrRenderFragment(new KeySetter(compId).Invoke);
                    index_2 = func.Invoke(comp, builder, index_1);
                }

                // The render function is one shared, stateless instance. The hook it receives
                // comes from the DIComponent at render time.
                builder.AddAttribute(index_2, "RenderFn", ProcessFragmentFunc.Instance);
                var index_3 = 1 + index_2;
                builder.AddAttribute(index_3, "IsStatic", false);
                index = 1 + index_3;
                builder.CloseComponent();
                return index;
            }
        }
        /// <summary>
        /// Key setter for the page-level DIComponent emitted by DiComponentRendererC.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class KeySetterB
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public string Key;
            public KeySetterB(string key)
            {
                this.Key = key;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(this.Key); return index;
            }
        }

        /// <summary>
        /// A full-size, centred column whose background image is the value it was given, written in
        /// the same append style as the other links.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FullSizeStyle
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public string value;
            public FullSizeStyle(string value)
            {
                this.value = value;
            }
            internal StringBuilder Invoke(StringBuilder sb)
            {
                return sb.Append("height").Append(": ").Append("100%").Append("; ").Append("width").Append(": ").Append("100%").Append("; ").Append("display").Append(": ").Append("flex").Append("; ").Append("flex-direction").Append(": ").Append(
   "column").Append("; ").Append("align-items").Append(": ").Append("center").Append("; ").Append("justify-content").Append(": ").Append("center").Append("; ").Append("background-image").Append(": ").Append(this.value).Append("; ");
            }
        }

        /// <summary>
        /// Starts the panel's style chain: full width and height, a flex column centred on both
        /// axes, and then the gap from its value. ElevationPaper passes "10px".
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FullSizeGapStyle
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public string value;
            public FullSizeGapStyle(string value)
            {
                this.value = value;
            }
            internal StringBuilder Invoke(StringBuilder sb)
            {
                return sb.Append("height").Append(": ").Append("100%").Append("; ").Append("width").Append(": ").Append("100%").Append("; ").Append("display").Append(": ").Append("flex").Append("; ").Append("flex-direction").Append(": ").Append(
   "column").Append("; ").Append("align-items").Append(": ").Append("center").Append("; ").Append("justify-content").Append(": ").Append("center").Append("; ").Append("gap").Append(": ").Append(this.value).Append("; ");
            }
        }

        /// <summary>
        /// Appends a fixed width of 500px after the full-size block, which replaces that block's
        /// 100% width.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class WidthStyle
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public CombineKeyValue comb;
            public WidthStyle(CombineKeyValue comb)
            {
                this.comb = comb;
            }
            internal StringBuilder Invoke(StringBuilder sb)
            {
                var sb_2 = this.comb.Invoke(sb);
                return sb_2.Append("width").Append(": ").Append(500).Append("px; ");
            }
        }

        /// <summary>
        /// Appends height auto, which replaces the 100% height written earlier in the chain.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class HeightAutoStyle
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public CombineKeyValue comb;
            public HeightAutoStyle(CombineKeyValue comb)
            {
                this.comb = comb;
            }
            internal StringBuilder Invoke(StringBuilder sb)
            {
                return this.comb.Invoke(sb).Append("height").Append(": ").Append("auto").Append("; ");
            }
        }

        /// <summary>
        /// Appends a minimum height of 320px, so the panel is never shorter than that even with an
        /// empty log.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MinHeightStyle
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public CombineKeyValue comb;
            public MinHeightStyle(CombineKeyValue comb)
            {
                this.comb = comb;
            }
            internal StringBuilder Invoke(StringBuilder sb)
            {
                var sb_2 = this.comb.Invoke(sb);
                return sb_2.Append("min-height").Append(": ").Append(320).Append("px; ");
            }
        }

        /// <summary>
        /// Caps the panel's height at 70%.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MaxHeight70Style
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public CombineKeyValue comb;
            public MaxHeight70Style(CombineKeyValue comb)
            {
                this.comb = comb;
            }
            internal StringBuilder Invoke(StringBuilder sb)
            {
                return this.comb.Invoke(sb).Append("max-height").Append(": ").Append("70%").Append("; ");
            }
        }

        /// <summary>
        /// Lets the panel scroll vertically once its content grows past the height cap.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class OverflowYStyle
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public CombineKeyValue comb;
            public OverflowYStyle(CombineKeyValue comb)
            {
                this.comb = comb;
            }
            internal StringBuilder Invoke(StringBuilder sb)
            {
                return this.comb.Invoke(sb).Append("overflow-y").Append(": ").Append("auto").Append("; ");
            }
        }

        /// <summary>
        /// Appends 12px of padding on all sides.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class PaddingStyle
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public CombineKeyValue comb;
            public PaddingStyle(CombineKeyValue comb)
            {
                this.comb = comb;
            }
            internal StringBuilder Invoke(StringBuilder sb)
            {
                var sb_2 = this.comb.Invoke(sb);
                return sb_2.Append("padding").Append(": ").Append(12).Append("px; ");
            }
        }

        /// <summary>
        /// Sets the background to MudBlazor's palette background colour through its CSS variable,
        /// so the panel follows the active theme.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class BackgroundStyle
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public CombineKeyValue comb;
            public BackgroundStyle(CombineKeyValue comb)
            {
                this.comb = comb;
            }
            internal StringBuilder Invoke(StringBuilder sb)
            {
                return this.comb.Invoke(sb).Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ");
            }
        }

        /// <summary>
        /// Writes the MudPaper's attributes: the style at index and Elevation 3 at index + 1,
        /// returning index + 2.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class ElevationPaper
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                {
                    // The pooled builder is turned into a string before it is returned to the pool
                    // in finally. Returning it first would let another render reuse the buffer
                    // while it is still being read.
                    var sb = stringBuilderPool.Get();
                    try
                    {
                        var builder_1 = builder;
                        var index_1 = index;
                        var name = "style";
                        Fun.Css.Internal.CombineKeyValue func0;
                        Fun.Css.Internal.CombineKeyValue func;
                        Fun.Css.Internal.CombineKeyValue func1;
                        Fun.Css.Internal.CombineKeyValue func2;
                        Fun.Css.Internal.CombineKeyValue func3;
                        Fun.Css.Internal.CombineKeyValue func4;
                        Fun.Css.Internal.CombineKeyValue func5;
                        Fun.Css.Internal.CombineKeyValue func6;
                        {
                            // The value is formatted with the invariant culture so the result is
                            // always "10px", whatever the current culture.
                            var value_1 = string.Concat(10.ToString(CultureInfo.InvariantCulture), "px");
                            func6 = new CombineKeyValue(new FullSizeGapStyle(value_1).Invoke);
                        }

                        func5 = new CombineKeyValue(new WidthStyle(func6).Invoke);
                        func4 = new CombineKeyValue(new HeightAutoStyle(func5).Invoke);
                        func3 = new CombineKeyValue(new MinHeightStyle(func4).Invoke);
                        func2 = new CombineKeyValue(new MaxHeight70Style(func3).Invoke);
                        func1 = new CombineKeyValue(new OverflowYStyle(func2).Invoke);
                        func = new CombineKeyValue(new PaddingStyle(func1).Invoke);
                        func0 = new CombineKeyValue(new BackgroundStyle(func).Invoke);
                        // Each wrapper calls the one it wraps before appending its own
                        // declaration, so the innermost style is written first. The order is:
                        // full-size gap block, width 500px, height auto, min-height 320px,
                        // max-height 70%, overflow-y auto, padding 12px, background, then
                        // border-radius 4px. Later declarations win in CSS. This lets the width of
                        // 500px and the height of auto override the 100% values set earlier.
                        var sb_1 = func0.Invoke(sb);
                        builder_1.AddAttribute(index_1, name, ((object)sb_1.Append("border-radius").Append(": ").Append(4).Append("px; ")).ToString());
                    }
                    finally
                    {
                        stringBuilderPool.Return(sb);
                    }
                }

                // The style used one number, and Elevation takes the next.
                index = index + 1;
                builder.AddAttribute(index, "Elevation", 3);
                return index + 1;
            }
        }

        /// <summary>
        /// Style and typography for the target title. The style goes at index and a fixed Typo
        /// value at index + 1, and the method returns index + 2.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class TypoStyle
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                {
                    var sb = stringBuilderPool.Get();
                    try
                    {
                        var x = builder;
                        var index_1 = index;
                        var name = "style";
                        // The two paddings are written straight into the pooled builder in this
                        // order, without a wrapper chain.
                        var sb_1 = sb.Append("padding-bottom").Append(": ").Append(5).Append("px; ");
                        x.AddAttribute(index_1, name, ((object)sb_1.Append("padding-left").Append(": ").Append(17).Append("px; ")).ToString());
                    }
                    finally
                    {
                        stringBuilderPool.Return(sb);
                    }
                }

                index = index + 1;
                builder.AddAttribute(index, "Typo", (MudBlazor.Typo)12);
                return index + 1;
            }
        }

        /// <summary>
        /// Writes the title text, which is the chosen target's name or place text, as child
        /// content.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TextContentD
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public string Text;
            public TextContentD(string text)
            {
                this.Text = text;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapter for a MudText child content, numbering from 0. Unlike the other adapters, its
        /// constructor takes the component first.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ChildFragmentRendererD
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public IComponent comp;
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public NodeRenderFragment child;
            public ChildFragmentRendererD(IComponent comp, NodeRenderFragment child)
            {
                this.comp = comp;
                this.child = child;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                var num = this.child.Invoke(this.comp, tb, 0);
            }
        }

        /// <summary>
        /// Runs when the page hook's OnDispose fires and passes that hook to Hooks.fcr. It returns
        /// unit.
        /// </summary>
        [global::System.Serializable]
        internal sealed class HookDisposeFunc : FSharpFunc<Unit, Unit>
        {
            public IComponentHook hook;
            [DebuggerNonUserCode]
            internal HookDisposeFunc(IComponentHook hook)
            {
                this.hook = hook;
            }
            public override Unit Invoke(Unit unitVar)
            {
                global::LanriNor.Client.Process.DuplicatesTransfer.Hooks.fcr(this.hook);
                return null;
            }
        }

        /// <summary>
        /// Key setter for the DIComponent that holds the scan field.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class KeySetterC
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public string Key;
            public KeySetterC(string key)
            {
                this.Key = key;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(this.Key); return index;
            }
        }

        /// <summary>
        /// The scan field's first attributes: a 200px width style, Disabled from the flag, and the
        /// translated label. With index 1 they take 1, 2 and 3, and the method returns 4.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DisabledLabelInput
        {
            /// <summary>
            /// The flag value at the time this instance was made. When the flag changes,
            /// TransferStateFunc rebuilds the field with a new instance.
            /// </summary>
            public bool isTransfering;
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public string Label;
            public DisabledLabelInput(bool isTransfering, string label)
            {
                this.isTransfering = isTransfering;
                this.Label = label;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                {
                    // The string is taken inside the try block, so the pooled builder goes back to
                    // the pool even if AddAttribute throws.
                    var sb = stringBuilderPool.Get();
                    try
                    { builder.AddAttribute(index, "style", ((object)sb.Append("width").Append(": ").Append(200).Append("px; ")).ToString()); }
                    finally
                    {
                        stringBuilderPool.Return(sb);
                    }
                }

                var index_1 = 1 + index;
                // The input is disabled exactly while the shared transfer flag is true, which
                // prevents a second code being entered during a transfer.
                builder.AddAttribute(index_1, "Disabled", this.isTransfering);
                index = 1 + index_1;
                builder.AddAttribute(index, "Label", this.Label);
                return index + 1;
            }
        }

        /// <summary>
        /// Sets AutoFocus after the wrapped attributes, so the field takes focus when it appears.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class AutoFocusWrapper
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            public AutoFocusWrapper(AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var index_1 = this.render.Invoke(comp, builder, index);
                // AutoFocus follows whatever index the wrapped attributes returned.
                builder.AddAttribute(index_1, "AutoFocus", true);
                return index_1 + 1;
            }
        }

        /// <summary>
        /// Adds the outlined variant after the wrapped attributes.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class VariantWrapper
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            public VariantWrapper(AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var index_1 = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(index_1, "Variant", MudBlazor.Variant.Outlined);
                return index_1 + 1;
            }
        }

        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class DuploQueryState
        {
            /// <summary>
            /// The target the scanned copy is moved to: a place when SelectedTarget is a place,
            /// otherwise a location.
            /// </summary>
            public SelectedTarget location;
            /// <summary>
            /// The page hook. TransferAsync takes the share store, the log value and the HTTP
            /// client from it.
            /// </summary>
            public IComponentHook hook;
            /// <summary>
            /// Shared cell that holds the rendered scan field. QueryRefSetter fills it, and
            /// TransferAsync reads it to clear and refocus the field.
            /// </summary>
            public FSharpRef<FSharpOption<MudTextField<string>>> duploQueryRef;
            /// <summary>
            /// The hook of the DIComponent that renders the field.
            /// </summary>
            public IComponentHook scopedHook;
            public DuploQueryState(SelectedTarget location, IComponentHook hook, FSharpRef<FSharpOption<MudTextField<string>>> duploQueryRef, IComponentHook scopedHook)
            {
                this.location = location;
                this.hook = hook;
                this.duploQueryRef = duploQueryRef;
                this.scopedHook = scopedHook;
            }
        }

        /// <summary>
        /// Adds ValueChanged after the wrapped attributes. Its handler is a new DuploQueryState
        /// made from the captured target, the hooks and the ref.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DuploQueryInputWrapper
        {
            public SelectedTarget location;
            public IComponentHook hook;
            public FSharpRef<FSharpOption<MudTextField<string>>> duploQueryRef;
            public IComponentHook scopedHook;
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            public DuploQueryInputWrapper(SelectedTarget location, IComponentHook hook, FSharpRef<FSharpOption<MudTextField<string>>> duploQueryRef, IComponentHook scopedHook, AttrRenderFragment render)
            {
                this.location = location;
                this.hook = hook;
                this.duploQueryRef = duploQueryRef;
                this.scopedHook = scopedHook;
                this.render = render;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var index_1 = this.render.Invoke(comp, builder, index);
                // The callback is created against comp. Blazor re-renders that component after the
                // handler runs.
                builder.AddAttribute<string>(index_1, "ValueChanged", EventCallback.Factory.Create<string>(comp, new System.Action<string>(new DuploQueryState(this.location, this.hook, this.duploQueryRef, this.scopedHook).Invoke)));
                return index_1 + 1;
            }
        }

        /// <summary>
        /// Stores the text-field instance that Blazor hands back through the reference capture.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class QueryRefSetter
        {
            public FSharpRef<FSharpOption<MudTextField<string>>> duploQueryRef;
            public QueryRefSetter(FSharpRef<FSharpOption<MudTextField<string>>> duploQueryRef)
            {
                this.duploQueryRef = duploQueryRef;
            }
            internal void Invoke(object x)
            {
                // The capture passes the component as object. The cast holds because the capture
                // is attached to the MudTextField<string> that MudTextFieldWrapper opens.
                var inputItem = (MudTextField<string>)x;
                // The ref always holds the latest rendered text field instance. Code that reads it
                // before the first render gets None.
                this.duploQueryRef.contents = FSharpOption<MudTextField<string>>.Some(inputItem);
            }
        }

        /// <summary>
        /// Adds the reference capture for the scan field, using one sequence number.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class QueryRefCapture
        {
            public FSharpRef<FSharpOption<MudTextField<string>>> duploQueryRef;
            public QueryRefCapture(FSharpRef<FSharpOption<MudTextField<string>>> duploQueryRef)
            {
                this.duploQueryRef = duploQueryRef;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddComponentReferenceCapture(index, new System.Action<object>(new QueryRefSetter(this.duploQueryRef).Invoke));
                return index + 1;
            }
        }
        /// <summary>
        /// Opens the scan field and writes its attributes, then the post fragment. With index 0 the
        /// field takes 0, style 1, Disabled 2, Label 3, AutoFocus 4, Variant 5, ValueChanged 6 and
        /// the reference capture 7, and the method returns 8.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MudTextFieldWrapper
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrs;
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public PostRenderFragment post;
            public MudTextFieldWrapper(AttrRenderFragment attrs, PostRenderFragment post)
            {
                this.attrs = attrs;
                this.post = post;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudTextField<string>>(index);
                int index_3;
                {
                    var index_1 = 1 + index;
                    var index_2 = this.attrs.Invoke(comp, builder, index_1);
                    // The post fragment continues numbering from the last attribute, so the
                    // reference capture gets a unique sequence number.
                    index_3 = this.post.Invoke(comp, builder, index_2);
                }

                builder.CloseComponent();
                // There is no extra increment, because the post fragment already returned the next
                // free number.
                return index_3;
            }
        }

        /// <summary>
        /// Builds the scan field for one value of the transfer flag. Because it is bound to the
        /// flag, it runs again each time the flag flips.
        /// </summary>
        [global::System.Serializable]
        internal sealed class TransferStateFunc : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            public SelectedTarget location;
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n I18n;
            public FSharpRef<FSharpOption<MudTextField<string>>> duploQueryRef;
            public IComponentHook scopedHook;
            [DebuggerNonUserCode]
            internal TransferStateFunc(SelectedTarget location, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharpRef<FSharpOption<MudTextField<string>>> duploQueryRef, IComponentHook scopedHook)
            {
                this.location = location;
                this.hook = hook;
                this.I18n = i18n;
                this.duploQueryRef = duploQueryRef;
                this.scopedHook = scopedHook;
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isTransfering)
            {
                var builderCE = new MudBlazor.DslCE.FindLocationDsl<string>();
                // Attributes are written in this order: style and Disabled, then Label, AutoFocus,
                // Variant and ValueChanged. Each wrapper continues from the index returned by the
                // one it wraps.
                var onInput = new AttrRenderFragment(new DisabledLabelInput(isTransfering, this.I18n.tran("Widgets.DuplicatesTransfer.TransferDuplo", Array.Empty<object>())).Invoke);
                var f_2 = new AttrRenderFragment(new AutoFocusWrapper(onInput).Invoke);
                var prop_1 = new AttrRenderFragment(new VariantWrapper(f_2).Invoke);
                var onValueChanged = new AttrRenderFragment(new DuploQueryInputWrapper(this.location, this.hook, this.duploQueryRef, this.scopedHook, prop_1).Invoke);
                // The reference capture is passed as the post fragment, so it is written after
                // every attribute. Blazor requires attributes to come before a component reference
                // capture.
                var bind = new PostRenderFragment(new QueryRefCapture(this.duploQueryRef).Invoke);
                // Each flag value gets its own fixed fragment, and nothing inside that fragment
                // reacts to later changes.
                return global::FSharp.Data.Adaptive.AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new MudTextFieldWrapper(onValueChanged, bind).Invoke));
            }
        }

        /// <summary>
        /// Render function of the scan field's DIComponent. It receives that component's own hook
        /// and passes it on as scopedHook, while the share store is still taken from the page hook.
        /// </summary>
        [global::System.Serializable]
        internal sealed class TransferStateTaskFunc : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            public SelectedTarget location;
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n I18n;
            public FSharpRef<FSharpOption<MudTextField<string>>> duploQueryRef;
            [DebuggerNonUserCode]
            internal TransferStateTaskFunc(SelectedTarget location, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharpRef<FSharpOption<MudTextField<string>>> duploQueryRef)
            {
                this.location = location;
                this.hook = hook;
                this.I18n = i18n;
                this.duploQueryRef = duploQueryRef;
            }
            public override Task<NodeRenderFragment> Invoke(IComponentHook scopedHook)
            {
                // The transfer flag is a keyed cval with a default of false. Any other code that
                // creates a cval under the same key "DuplicatesTransfer-IsTransferingDuplo"
                // through the same hook source shares this value. That shared flag is how the
                // input gets disabled while a transfer runs. Renaming the key on one side only
                // would break that link.
                return Task.FromResult<NodeRenderFragment>(global::Fun.Blazor.DslAdaptive.adapt.Run(global::FSharp.Data.Adaptive.AValModule.bind<bool, NodeRenderFragment>(new TransferStateFunc(this.location, this.hook, this.I18n, this.duploQueryRef, scopedHook), global::LanriNor.Client.Share.Hooks.GetShareStore(this.hook).CreateCVal<bool>($"DuplicatesTransfer-{"IsTransferingDuplo"}", false))));
            }
        }

        /// <summary>
        /// Emits the DIComponent that holds the scan field. With index 0 the component takes 0, the
        /// key uses no number, RenderFn takes 1 and IsStatic 2, and the method returns 3.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DiComponentRendererB
        {
            public SelectedTarget location;
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n I18n;
            public FSharpRef<FSharpOption<MudTextField<string>>> duploQueryRef;
            public DiComponentRendererB(SelectedTarget location, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharpRef<FSharpOption<MudTextField<string>>> duploQueryRef)
            {
                this.location = location;
                this.hook = hook;
                this.I18n = i18n;
                this.duploQueryRef = duploQueryRef;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                int index_4;
                {
                    var index_1 = 1 + index;
                    // A new GUID key on each render replaces the DIComponent, which resubscribes
                    // the input's adaptive state from scratch.
                    var compId = $"DIComponent-{Guid.NewGuid()}";
                    int index_2;
                    {
                        AttrRenderFragment func = new AttrRenderFragment(new KeySetterC(compId).Invoke);
                        index_2 = func.Invoke(comp, builder, index_1);
                    }

                    var index_3 = index_2;
                    // A new TransferStateTaskFunc is made on each render, carrying the target, the
                    // page hook, the translator and the field ref.
                    builder.AddAttribute(index_3, "RenderFn", new TransferStateTaskFunc(this.location, this.hook, this.I18n, this.duploQueryRef));
                    var index_5 = 1 + index_3;
                    builder.AddAttribute(index_5, "IsStatic", false);
                    index_4 = 1 + index_5;
                }

                builder.CloseComponent();
                return index_4;
            }
        }

        /// <summary>
        /// Key setter for the outer DIComponent, the one that creates the service scope.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class KeySetterD
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public string Key;
            public KeySetterD(string key)
            {
                this.Key = key;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(this.Key); return index;
            }
        }

        /// <summary>
        /// Disposes the service scope that ScopedServiceFunc created, once the owning hook is
        /// disposed.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ScopeDisposer : FSharpFunc<Unit, Unit>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpValueOption<IServiceScope> scope;
            [DebuggerNonUserCode]
            internal ScopeDisposer(FSharpValueOption<IServiceScope> scope)
            {
                this.scope = scope;
            }
            public override Unit Invoke(Unit unitVar)
            {
                // A Tag of 1 is ValueSome. A ValueNone scope has nothing to dispose.
                if (this.scope.Tag == 1)
                {
                    this.scope.Item.Dispose();
                }

                return null;
            }
        }

        /// <summary>
        /// Writes the CascadingValue attributes: Name at index, IsFixed at index + 1 and Value at
        /// index + 2, returning index + 3.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ServiceProviderAttribute
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public IServiceProvider Provider;
            public ServiceProviderAttribute(IServiceProvider provider)
            {
                this.Provider = provider;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The cascading value is looked up by this name, so it must match the name that
                // consumers of the scoped provider ask for.
                builder.AddAttribute(index, "Name", "fun-blazor-scoped-services");
                var index_1 = 1 + index;
                // With IsFixed set to true, Blazor does not track changes to the cascaded
                // provider. Replacing the provider later would not reach components that have
                // already rendered.
                builder.AddAttribute(index_1, "IsFixed", true);
                index = 1 + index_1;
                builder.AddAttribute(index, "Value", this.Provider);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapter that renders the wrapped node as the CascadingValue's child content, numbering
        /// from 0.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FragmentInvoker
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public NodeRenderFragment node;
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public IComponent comp;
            public FragmentInvoker(NodeRenderFragment node, IComponent comp)
            {
                this.node = node;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                var num = this.node.Invoke(this.comp, tb, 0);
            }
        }

        /// <summary>
        /// Wraps a node in a CascadingValue&lt;IServiceProvider&gt;. With index 0 the component
        /// takes 0, Name 1, IsFixed 2, Value 3 and ChildContent 4, and the method returns 5.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class CascadingProviderWrapper
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public NodeRenderFragment node;
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrs;
            public CascadingProviderWrapper(NodeRenderFragment node, AttrRenderFragment attrs)
            {
                this.node = node;
                this.attrs = attrs;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::Microsoft.AspNetCore.Components.CascadingValue<IServiceProvider>>(index);
                var index_1 = this.attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(index_1, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new FragmentInvoker(this.node, comp).Invoke));
                builder.CloseComponent();
                return index_1 + 1;
            }
        }
        /// <summary>
        /// Render function of the outer DIComponent. It opens a service scope for its subtree and
        /// cascades that scope's provider around the node it was given.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ScopedServiceFunc : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public NodeRenderFragment node;
            [DebuggerNonUserCode]
            internal ScopedServiceFunc(NodeRenderFragment node)
            {
                this.node = node;
            }
            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                // The scope is always created here, so children resolve scoped services from their
                // own scope rather than from the hook's provider.
                var scope = FSharpValueOption<IServiceScope>.NewValueSome(hook.ServiceProvider.GetService<IServiceScopeFactory>().CreateScope());
                // The scope is disposed when the hook is disposed. That ties the lifetime of the
                // scoped services to this DIComponent instance, and so to its per-render key.
                CommonExtensions.AddToObservable<Unit>(hook.OnDispose, new ScopeDisposer(scope));
                var builderCE = new Fun.Blazor.DslComponents.ServiceProviderHolder<IServiceProvider>();
                IServiceProvider serviceProvider_1;
                // Tag 0 is ValueNone. The scope was just created as ValueSome, so the provider
                // chosen here is always the scope's own.
                if (scope.Tag == 0)
                {
                    serviceProvider_1 = hook.ServiceProvider;
                }
                else
                {
                    serviceProvider_1 = scope.Item.ServiceProvider;
                }
                var serviceProvider = serviceProvider_1;
                var f_1 = new AttrRenderFragment(new ServiceProviderAttribute(serviceProvider).Invoke);
                return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new CascadingProviderWrapper(this.node, f_1).Invoke));
            }
        }

        /// <summary>
        /// Places the scan field under two DIComponents. This outer one runs ScopedServiceFunc, and
        /// the scope it cascades wraps DiComponentRendererB and that renderer's own DIComponent for
        /// the field.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DuploQueryDiWrapper
        {
            public SelectedTarget location;
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n I18n;
            public FSharpRef<FSharpOption<MudTextField<string>>> duploQueryRef;
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public IComponent comp;
            public DuploQueryDiWrapper(SelectedTarget location, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharpRef<FSharpOption<MudTextField<string>>> duploQueryRef, IComponent comp)
            {
                this.location = location;
                this.hook = hook;
                this.I18n = i18n;
                this.duploQueryRef = duploQueryRef;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                // Numbering starts at 0 because this is the root of a fresh RenderFragment. The
                // final index is not needed after the component closes.
                var start = 0;
                var start_1 = start;
                var component = new ComponentWithChildBuilder<global::Fun.Blazor.DIComponent<global::Fun.Blazor.IComponentHook>>();
                var node = new NodeRenderFragment(new DiComponentRendererB(this.location, this.hook, this.I18n, this.duploQueryRef).Invoke);
                var component_1 = new ComponentWithChildBuilder<DIComponent<IComponentHook>>();
                tb.OpenComponent<global::Fun.Blazor.DIComponent<global::Fun.Blazor.IComponentHook>>(start_1);
                var index = 1 + start_1;
                // A fresh GUID key is made on every render of this fragment. The diff therefore
                // never matches the previous DIComponent, so Blazor disposes it and builds a new
                // one each time. The render function, its service scope and any hook state go with
                // it.
                var compId = $"DIComponent-{Guid.NewGuid()}";
                int keyIndex;
                {
                    AttrRenderFragment keyAttr = new AttrRenderFragment(new KeySetterD(compId).Invoke);
                    keyIndex = keyAttr.Invoke(this.comp, tb, index);
                }

                start = keyIndex;
                // The node handed to ScopedServiceFunc is the scan field's DIComponent, so the
                // field renders inside the cascaded scope.
                tb.AddAttribute(start, "RenderFn", new ScopedServiceFunc(node));
                var index_2 = 1 + start;
                tb.AddAttribute(index_2, "IsStatic", false);
                var index_1 = 1 + index_2;
                tb.CloseComponent();
                var result = index_1;
            }
        }

        /// <summary>
        /// The busy bar: a 200px div whose region holds the linear loader. With index 4 the div
        /// takes 4, the style 5 and the region 6, and the method returns 7.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TransferBlockRenderer
        {
            public bool isTransfering;
            public TransferBlockRenderer(bool isTransfering)
            {
                this.isTransfering = isTransfering;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)Fun.Blazor.DslElements_generated.div).Name);
                var index_1 = 1 + index;
                {
                    var sb = stringBuilderPool.Get();
                    try
                    {
                        // The width matches the input above, so the progress bar spans the same
                        // 200px.
                        builder.AddAttribute(index_1, "style", ((object)sb.Append("width").Append(": ").Append(200).Append("px; ")).ToString());
                    }
                    finally
                    {
                        stringBuilderPool.Return(sb);
                    }
                }

                var index_2 = 1 + index_1;
                // Inside a region, sequence numbers restart at 0. That is why the loader is
                // rendered starting from 0 and not from index_2.
                builder.OpenRegion(index_2);
                int index_2_1;
                // The loader appears only while the shared transfer flag is true. When the flag is
                // false, the region is left empty, but the 200px div stays, so the layout does not
                // shift.
                if (this.isTransfering)
                {
                    index_2_1 = global::LanriNor.Client.Share.Loader.linearLoader.Invoke(comp, builder, 0);
                }
                else
                { index_2_1 = 0; }

                var index_3 = index_2_1;
                builder.CloseRegion();
                // The outer sequence always advances by exactly one past the region. The loader's
                // own count stays inside the region, so the numbering of sibling frames is the
                // same whether or not a transfer is running.
                index = 1 + index_2;
                builder.CloseElement();
                return index;
            }
        }

        /// <summary>
        /// Maps each flag value to a fixed busy-bar fragment. DuploPageArgs binds it to the shared
        /// transfer flag.
        /// </summary>
        [global::System.Serializable]
        internal sealed class TransferBlockFunc : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            [DebuggerNonUserCode]
            internal TransferBlockFunc()
            {
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isTransfering)
            {
                // A new constant fragment is made for each flag value. The bind above it swaps
                // fragments when the flag changes.
                return global::FSharp.Data.Adaptive.AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new TransferBlockRenderer(isTransfering).Invoke));
            }
            /// <summary>
            /// The function keeps no state, so one instance is shared.
            /// </summary>
            internal static readonly TransferBlockFunc Instance = new TransferBlockFunc();
        }

        /// <summary>
        /// A style and typography pair that caps the width at 300px and then sets the same fixed
        /// Typo value as TypoStyle. Its numbering matches TypoStyle's.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class MaxWidthTypoStyle
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                {
                    var sb = stringBuilderPool.Get();
                    try
                    { builder.AddAttribute(index, "style", ((object)sb.Append("max-width").Append(": ").Append(300).Append("px; ")).ToString()); }
                    finally
                    {
                        stringBuilderPool.Return(sb);
                    }
                }

                index = index + 1;
                builder.AddAttribute(index, "Typo", (MudBlazor.Typo)12);
                return index + 1;
            }
        }

        /// <summary>
        /// Writes one text as child content with one sequence number, like the other TextContent
        /// types.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TextContentE
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public string Text;
            public TextContentE(string text)
            {
                this.Text = text;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapter for the title MudText's child content, numbering from 0.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ChildFragmentRendererE
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public NodeRenderFragment child;
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public IComponent comp;
            public ChildFragmentRendererE(NodeRenderFragment child, IComponent comp)
            {
                this.child = child;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                var num = this.child.Invoke(this.comp, tb, 0);
            }
        }

        /// <summary>
        /// The MudText used for the panel title, with TypoStyle as its attributes. Its numbering
        /// matches the other MudText wrappers.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MudTextWithChildD
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrs;
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public NodeRenderFragment child;
            public MudTextWithChildD(AttrRenderFragment attrs, NodeRenderFragment child)
            {
                this.attrs = attrs;
                this.child = child;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudText>(index);
                var index_1 = this.attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(index_1, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new ChildFragmentRendererE(this.child, comp).Invoke));
                builder.CloseComponent();
                return index_1 + 1;
            }
        }

        /// <summary>
        /// Holds the same five values as DuploPageArgs: the locations, the chosen target, the page
        /// hook, the translator and the scan-field ref.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DuploPageState
        {
            public FSharpList<global::LanriNor.Share.Process.MlocationDetail> locations;
            public SelectedTarget location;
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n I18n;
            public FSharpRef<FSharpOption<MudTextField<string>>> duploQueryRef;
            public DuploPageState(FSharpList<global::LanriNor.Share.Process.MlocationDetail> locations, SelectedTarget location, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharpRef<FSharpOption<MudTextField<string>>> duploQueryRef)
            {
                this.locations = locations;
                this.location = location;
                this.hook = hook;
                this.I18n = i18n;
                this.duploQueryRef = duploQueryRef;
            }
        }

        /// <summary>
        /// Adapter that renders the panel's children inside the MudPaper's ChildContent, numbering
        /// from 0.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ChildFragmentRendererF
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public IComponent comp;
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public NodeRenderFragment child;
            public ChildFragmentRendererF(IComponent comp, NodeRenderFragment child)
            {
                this.comp = comp;
                this.child = child;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                var num = this.child.Invoke(this.comp, tb, 0);
            }
        }

        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class DuploPageArgs
        {
            public FSharpList<global::LanriNor.Share.Process.MlocationDetail> locations;
            public SelectedTarget location;
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n I18n;
            public FSharpRef<FSharpOption<MudTextField<string>>> duploQueryRef;
            /// <summary>
            /// Made once per run of PageFragmentFunc, so the field ref and the translator are
            /// shared by every render of this instance.
            /// </summary>
            public DuploPageArgs(FSharpList<global::LanriNor.Share.Process.MlocationDetail> locations, SelectedTarget location, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharpRef<FSharpOption<MudTextField<string>>> duploQueryRef)
            {
                this.locations = locations;
                this.location = location;
                this.hook = hook;
                this.I18n = i18n;
                this.duploQueryRef = duploQueryRef;
            }
        }

        /// <summary>
        /// Render function of the page-level DIComponent. It reads the translator, creates an empty
        /// field ref and returns the panel fragment.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PageFragmentFunc : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            public FSharpList<global::LanriNor.Share.Process.MlocationDetail> locations;
            public SelectedTarget location;
            [DebuggerNonUserCode]
            internal PageFragmentFunc(FSharpList<global::LanriNor.Share.Process.MlocationDetail> locations, SelectedTarget location)
            {
                this.locations = locations;
                this.location = location;
            }
            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                // The translator is resolved once each time the render function runs, not once per
                // label.
                var i18n = global::LanriNor.Client.Share.ShareStore.GetI18n(global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                // The ref starts as None. A null FSharpOption is None.
                var duploQueryRef = new FSharpRef<FSharpOption<MudBlazor.MudTextField<string>>>(null);
                return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new DuploPageArgs(this.locations, this.location, hook, i18n, duploQueryRef).Invoke));
            }
        }
        /// <summary>
        /// Emits the page-level DIComponent. With index 0 the component takes 0, RenderFn 1 and
        /// IsStatic 2, and the method returns 3.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DiComponentRendererC
        {
            public FSharpList<global::LanriNor.Share.Process.MlocationDetail> locations;
            public SelectedTarget location;
            public DiComponentRendererC(FSharpList<global::LanriNor.Share.Process.MlocationDetail> locations, SelectedTarget location)
            {
                this.locations = locations;
                this.location = location;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                int index_4;
                {
                    var index_1 = 1 + index;
                    // The key is regenerated on every render. That makes the page-level
                    // DIComponent a new instance each time, so PageFragmentFunc runs again, with a
                    // new duploQueryRef and a fresh i18n read.
                    var compId = $"DIComponent-{Guid.NewGuid()}";
                    int index_2;
                    {
                        AttrRenderFragment func = new AttrRenderFragment(new KeySetterB(compId).Invoke);
                        index_2 = func.Invoke(comp, builder, index_1);
                    }

                    var index_3 = index_2;
                    // A new PageFragmentFunc is made on each render and carries the locations and
                    // the target into the component.
                    builder.AddAttribute(index_3, "RenderFn", new PageFragmentFunc(this.locations, this.location));
                    var index_5 = 1 + index_3;
                    builder.AddAttribute(index_5, "IsStatic", false);
                    index_4 = 1 + index_5;
                }

                builder.CloseComponent();
                return index_4;
            }
        }
    }
}

/*
 * Builds MudBlazor data-grid columns for LocationPlaceDuplo rows that show tool measurements
 * (LColl, CRadius) and cell templates that turn nullable float values into text. A column builder
 * opens a PropertyColumn, then runs a chain of attribute fragments: the property fragment adds the
 * Property expression and the title fragment adds a translated Title. Each fragment takes a
 * render-tree sequence number and returns the next free one, so the numbers run on without gaps.
 * The column then gets a CellTemplate whose factory makes a new render fragment for each
 * CellContext. Numbers are formatted with the invariant culture, and a missing value becomes an
 * empty string.
 */
namespace ToolDuploColumns
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using global::Microsoft.AspNetCore.Components;
    using global::Microsoft.AspNetCore.Components.Rendering;
    using global::Microsoft.FSharp.Core;
    using global::MudBlazor;
    using LanriNor;
    using LanriNor.Client.Process.ToolDuplo;
    using LanriNor.Share.Tool;

    internal static partial class ColumnFragments
    {
        internal sealed partial class LCollColumnState
        {
            /// <summary>
            /// Writes one PropertyColumn frame and returns the next free sequence number. The order
            /// of the numbers is fixed: the component, then Property, Title and CellTemplate. A
            /// caller that renders more after this column must continue from the returned value.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.PropertyColumn<LocationPlaceDuplo, Nullable<float>>>(index);
                int next = index + 1;
                // PropertyColumn reads its column value from this expression. It goes through
                // ToolDuploOrDefault, not the toolDuplo option.
                Expression<Func<LocationPlaceDuplo, Nullable<float>>> propertyExpression = x => x.ToolDuploOrDefault.toolNrNavigation.LColl;
                Fun.Blazor.AttrRenderFragment attrRenderFragment = new Fun.Blazor.AttrRenderFragment(new ColumnFragments.LColumnPropertyFragment(propertyExpression).Invoke);
                // The key is translated with no format arguments. Because this runs on every
                // Invoke, the title follows the translator's current language each time the column
                // is rendered.
                string title = this.Translator.tran("WT.Tool.cmtLColl", new Object[]
                {
                });
                Fun.Blazor.AttrRenderFragment fragment = new Fun.Blazor.AttrRenderFragment(new ColumnFragments.LColumnTitleFragment(attrRenderFragment, title).Invoke);
                // The title fragment first runs the property fragment it wraps. For index 10: the
                // component opens at 10, Property goes at 11, Title at 12, and 13 comes back as
                // attrIndex.
                int attrIndex = fragment.Invoke(comp, builder, next);
                FSharpOption<IComponent> comp2 = FSharpOption<IComponent>.Some(comp);
                // The cell factory is called by the grid with each row's CellContext. Following
                // the trace above, CellTemplate takes 13 and the method returns 14.
                builder.AddAttribute(attrIndex, "CellTemplate", (object)new RenderFragment<CellContext<LocationPlaceDuplo>>(new ColumnFragments.LColumnCellFactory(comp2).Invoke));
                int result = attrIndex + 1;
                builder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// Holds the expression so that it can be added later as the column's Property attribute
        /// when the title fragment chain is run.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class LColumnPropertyFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Expression<Func<LocationPlaceDuplo, Nullable<float>>> property;

            public LColumnPropertyFragment(Expression<Func<LocationPlaceDuplo, Nullable<float>>> property)
            {
                this.property = property;
            }

            /// <summary>
            /// Adds exactly one attribute, so it uses up one sequence number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)this.property);
                return index + 1;
            }
        }

        /// <summary>
        /// Wraps another attribute fragment and adds a Title attribute after whatever that fragment
        /// writes.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class LColumnTitleFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string title;

            public LColumnTitleFragment(Fun.Blazor.AttrRenderFragment render, string title)
            {
                this.render = render;
                this.title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The wrapped fragment must run first so that Title takes the sequence number
                // after the wrapped fragment's last attribute. Reversing the order would give two
                // frames the same number.
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "Title", (object)this.title);
                return num + 1;
            }
        }

        /// <summary>
        /// Renders one grid cell as a span that holds the tool's CRadius as text.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class LColumnCellFragment
        {
            public CellContext<LocationPlaceDuplo> ctx;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public LColumnCellFragment(CellContext<LocationPlaceDuplo> ctx, FSharpOption<IComponent> comp)
            {
                this.ctx = ctx;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                int seq = 0;
                // The numbers 0 and 1 are constants inside this fragment, so the diff matches the
                // same frames on every render.
                tb.OpenElement(seq, ((Fun.Blazor.IElementBuilder)Fun.Blazor.DslElements_generated.span).Name);
                string text;
                FSharpOption<ToolDuplo> toolDuplo = this.ctx.Item.toolDuplo;
                FSharpOption<string> value;
                // A None option is null at run time, so a row without toolDuplo ends as an empty
                // span.
                if (toolDuplo == null)
                {
                    value = null;
                }
                else
                {
                    ToolDuplo value2 = toolDuplo.Value;
                    Nullable<float> cRadius = value2.toolNrNavigation.CRadius;
                    // Boxing a Nullable<float> that has no value gives null, so the IFormattable
                    // test fails and the else branch runs.
                    object value3 = cRadius;
                    IFormattable formattable = value3 as IFormattable;
                    string text2;
                    if (formattable != null)
                    {
                        // With the invariant culture, 2.5 becomes "2.5" whatever the user's
                        // culture is, never "2,5".
                        string args = formattable.ToString(null, CultureInfo.InvariantCulture);
                        if (args != null)
                        {
                            text2 = args;
                        }
                        else
                        {
                            text2 = "";
                        }
                    }
                    else
                    {
                        Nullable<float> value4 = cRadius;
                        // Nullable<float>.ToString returns "" when there is no value, so an empty
                        // CRadius shows as an empty span.
                        string args = value4.ToString();
                        if (args != null)
                        {
                            text2 = args;
                        }
                        else
                        {
                            text2 = "";
                        }
                    }
                    value = FSharpOption<string>.Some(text2);
                }
                // This reduces both cases, no toolDuplo or formatted text, to one string for the
                // span content.
                text = value != null ? value.Value : string.Empty;
                tb.AddContent(1, text);
                tb.CloseElement();
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class LColumnCellFactory
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public LColumnCellFactory(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            /// <summary>
            /// The grid calls this once for each cell, and each call captures that cell's context
            /// in a new fragment.
            /// </summary>
            internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx)
            {
                // DefaultArg turns None into null, and that result is wrapped again in Some. A
                // missing component therefore goes on as Some(null), not None.
                IComponent comp = Operators.DefaultArg<IComponent>(this.comp, null);
                FSharpOption<IComponent> comp2 = FSharpOption<IComponent>.Some(comp);
                return new RenderFragment(new ColumnFragments.LColumnCellFragment(ctx, comp2).Invoke);
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class CRadiusColumnFragment
        {
            public Fun.Blazor.I18n.I18n i18n;

            public CRadiusColumnFragment(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }

            /// <summary>
            /// Writes the CRadius column with the same frame layout and sequence numbering as the
            /// LColl column. For index 10 it also returns 14.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.PropertyColumn<LocationPlaceDuplo, Nullable<float>>>(index);
                int next = index + 1;
                Expression<Func<LocationPlaceDuplo, Nullable<float>>> propertyExpression = x => x.ToolDuploOrDefault.toolNrNavigation.CRadius;
                Fun.Blazor.AttrRenderFragment attrRenderFragment = new Fun.Blazor.AttrRenderFragment(new ColumnFragments.LColumnPropertyFragment(propertyExpression).Invoke);
                // The title comes from the i18n field held by this instance. It is translated on
                // every Invoke.
                string title = this.i18n.tran("WT.Tool.cmtCRadius", new Object[]
                {
                });
                Fun.Blazor.AttrRenderFragment fragment = new Fun.Blazor.AttrRenderFragment(new ColumnFragments.LColumnTitleFragment(attrRenderFragment, title).Invoke);
                int attrIndex = fragment.Invoke(comp, builder, next);
                FSharpOption<IComponent> comp2 = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(attrIndex, "CellTemplate", (object)new RenderFragment<CellContext<LocationPlaceDuplo>>(new ColumnFragments.LColumnCellFactory(comp2).Invoke));
                int result = attrIndex + 1;
                builder.CloseComponent();
                return result;
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class CRadiusPropertyFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Expression<Func<LocationPlaceDuplo, Nullable<float>>> property;

            public CRadiusPropertyFragment(Expression<Func<LocationPlaceDuplo, Nullable<float>>> property)
            {
                this.property = property;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", (object)this.property);
                return index + 1;
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class CRadiusTitleFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string title;

            public CRadiusTitleFragment(Fun.Blazor.AttrRenderFragment render, string title)
            {
                this.render = render;
                this.title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "Title", (object)this.title);
                return num + 1;
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ContentFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object content;

            public ContentFragment(object content)
            {
                this.content = content;
            }

            /// <summary>
            /// Adds one text or object content frame and uses up one sequence number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.content);
                return index + 1;
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class NodeFragmentInvoker2
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public NodeFragmentInvoker2(Fun.Blazor.NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            /// <summary>
            /// Starts the wrapped node fragment at sequence 0 inside a fresh RenderFragment and
            /// discards the sequence number it returns, because nothing follows it in this
            /// fragment.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                this.render.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class CmainArcCellFactory
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public CmainArcCellFactory(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            /// <summary>
            /// Makes the CmainArc cell as plain text content with no wrapping element.
            /// </summary>
            internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx)
            {
                string text;
                // Unlike the CRadius span cell, there is no option check here: the value is read
                // through ToolDuploOrDefault.
                Nullable<float> cMainArc = ctx.Item.ToolDuploOrDefault.toolNrNavigation.CmainArc;
                object value = cMainArc;
                IFormattable formattable = value as IFormattable;
                if (formattable != null)
                {
                    string args = formattable.ToString(null, CultureInfo.InvariantCulture);
                    if (args != null)
                    {
                        text = args;
                    }
                    else
                    {
                        text = "";
                    }
                }
                else
                {
                    Nullable<float> value2 = cMainArc;
                    string args = value2.ToString();
                    if (args != null)
                    {
                        text = args;
                    }
                    else
                    {
                        text = "";
                    }
                }
                // The text is worked out when the factory runs, not when the fragment renders, so
                // the fragment keeps the value that was current at that moment.
                value = text;
                Fun.Blazor.NodeRenderFragment node = new Fun.Blazor.NodeRenderFragment(new ColumnFragments.ContentFragment(value).Invoke);
                IComponent comp = Operators.DefaultArg<IComponent>(this.comp, null);
                FSharpOption<IComponent> comp2 = FSharpOption<IComponent>.Some(comp);
                return new RenderFragment(new ColumnFragments.NodeFragmentInvoker2(node, comp2).Invoke);
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed partial class LocalizerHolder
        {
            /// <summary>
            /// Stores the I18n instance that was passed to the constructor, for use by other parts
            /// of this partial class.
            /// </summary>
            public Fun.Blazor.I18n.I18n Localizer;

            public LocalizerHolder(Fun.Blazor.I18n.I18n localizer)
            {
                this.Localizer = localizer;
            }
        }
    }
}

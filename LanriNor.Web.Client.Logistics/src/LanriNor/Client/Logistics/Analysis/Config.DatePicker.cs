/*
 * Builds the MudBlazor form controls for an analysis configuration as adaptive Fun.Blazor render
 * fragments. The chart-type control is re-derived from the configuration field whenever that field
 * changes, offering a choice set that depends on the analysis type. The date picker is composed
 * from small renderer objects that each append attributes to one Blazor render tree. Each renderer
 * takes a sequence index, writes at that index and the ones after it, and returns the next free
 * index, so the renderers must run in the order they are nested. Date changes and the clear button
 * both report back through the same setter function.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using MudBlazor;

namespace LanriNor.Client.Logistics.Analysis
{
    public static partial class Config
    {
        internal sealed partial class AnalysisTypeFormFactory : FSharpFunc<AnalysisType, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Chooses the chart types allowed for the given analysis type, then binds the
            /// chart-type field of the configuration form to a fragment built from those choices.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(AnalysisType analysisType)
            {
                FSharpList<ChartType> chartTypeVals;
                // Tag selects the union case: tag 0 allows two chart types, tag 8 allows four
                // including Table, and every other tag allows three, Bar, Line and Pie.
                switch (analysisType.Tag)
                {
                    case 0:
                        chartTypeVals = ListModule.OfArray<ChartType>(new ChartType[2] { ChartType.Bar, ChartType.Line });
                        break;
                    case 8:
                        chartTypeVals = ListModule.OfArray<ChartType>(new ChartType[4]
                        {
                            ChartType.Bar,
                            ChartType.Line,
                            ChartType.Pie,
                            ChartType.Table
                        });
                        break;
                    default:
                        chartTypeVals = ListModule.OfArray<ChartType>(new ChartType[3]
                        {
                            ChartType.Bar,
                            ChartType.Line,
                            ChartType.Pie
                        });
                        break;
                }

                FSharpList<ChartType> chartTypes = chartTypeVals;
                // configForm.UseField yields an adaptive pair of the field's current ChartType and
                // its setter, keyed by a quoted selector from AnalysisConfig to ChartType. Binding
                // it means ChartTypeOptionsFactory is invoked again, with i18n and the fixed
                // chartTypes list, each time that pair changes.
                return AValModule.bind<Tuple<ChartType, FSharpFunc<ChartType, Unit>>, NodeRenderFragment>(new ChartTypeOptionsFactory(i18n, chartTypes), configForm.UseField<ChartType>(LeafExpressionConverter.QuotationToLambdaExpression(FSharpExpr.Cast<Func<AnalysisConfig, ChartType>>(FSharpExpr.Deserialize40(typeof(Config), new Type[]
                {
                    typeof(AnalysisConfig),
                    typeof(Func<,>),
                    typeof(ChartType),
                    typeof(Tuple<,>),
                    typeof(string),
                    typeof(Tuple<,,,,>),
                    typeof(int)
                }, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[]
                {
                    1, 1, 49, 1, 0, 1, 1, 48, 1, 1,
                    50, 1, 1, 120, 1, 9, 67, 104, 97, 114,
                    116, 84, 121, 112, 101, 1, 1, 51, 1, 1, 52, 1,
                    1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103,
                    82, 97, 110, 103, 101, 1, 88, 67, 58, 92, 85, 115,
                    101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117,
                    109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83,
                    119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92,
                    83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46,
                    67, 108, 105, 101, 110, 116, 46, 76, 111, 103, 105, 115,
                    116, 105, 99, 115, 92, 65, 110, 97, 108, 121, 115, 105,
                    115, 92, 67, 111, 110, 102, 105, 103, 46, 102, 115, 0,
                    128, 211, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1,
                    2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0,
                    1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2,
                    1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1,
                    1, 2, 6, 1, 1, 1, 2, 7, 1, 0, 1, 1,
                    2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2,
                    9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2,
                    9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 0,
                    1, 0, 12, 10, 1, 1, 2, 7, 1, 0, 0, 0,
                    1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 7,
                    1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9,
                    1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9,
                    1, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 7,
                    1, 0, 0, 0, 1, 0, 20, 128, 163, 1, 1, 2,
                    9, 1, 0, 0, 0, 1, 0, 20, 54, 1, 1, 2,
                    9, 1, 0, 0, 0, 1, 0, 20, 128, 163, 1, 1,
                    2, 9, 1, 0, 0, 0, 1, 0, 20, 76, 1, 1,
                    2, 9, 1, 0, 0, 0, 0, 0, 0
                })))));
            }
        }

        /// <summary>
        /// Writes a single "Label" attribute holding the text it was created with.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LabelRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string LabelText;

            public LabelRenderer(string labelText)
            {
                this.LabelText = labelText;
            }

            /// <summary>
            /// Uses exactly one sequence number, so a call at index 1 returns 2 for the next
            /// renderer.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Label", (object)this.LabelText);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts the F# setter to an Action&lt;DateTime?&gt; so it can back a Blazor
        /// EventCallback; the picked value, null included, is passed through unchanged.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DateValueSetter
        {
            public FSharpFunc<DateTime?, Unit> setValue;

            public DateValueSetter(FSharpFunc<DateTime?, Unit> setValue)
            {
                this.setValue = setValue;
            }

            internal void Invoke(DateTime? value)
            {
                this.setValue.Invoke(value);
            }
        }

        /// <summary>
        /// Runs the wrapped attribute renderer first, then binds the picker's Date to the captured
        /// value and DateChanged to the setter.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DateAttributeRenderer
        {
            public DateTime? DateValue;

            public FSharpFunc<DateTime?, Unit> setValue;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public DateAttributeRenderer(DateTime? dateValue, FSharpFunc<DateTime?, Unit> setValue, AttrRenderFragment render)
            {
                this.DateValue = dateValue;
                this.setValue = setValue;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The wrapped renderer decides how many indices it used, so Date and DateChanged
                // must be placed after its returned index rather than at fixed positions.
                int nextIndex = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(nextIndex, "Date", (object)this.DateValue);
                // The callback is created with comp as receiver, so Blazor routes the change event
                // through that component after the setter runs.
                builder.AddAttribute<DateTime?>(nextIndex + 1, "DateChanged", EventCallback.Factory.Create<DateTime?>(comp, new Action<DateTime?>(new DateValueSetter(setValue).Invoke)));
                // Two attributes were added, so the next free index is two past the one the inner
                // renderer returned.
                return nextIndex + 2;
            }
        }

        /// <summary>
        /// Runs the wrapped attribute renderer, then sets AutoClose to true on the same component.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class AutoCloseRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public AutoCloseRenderer(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int nextIndex = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(nextIndex, "AutoClose", true);
                return nextIndex + 1;
            }
        }

        /// <summary>
        /// Ignores the mouse event and always sends null to the setter, which empties the date.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ClearDateHandler
        {
            public FSharpFunc<DateTime?, Unit> setValue;

            public ClearDateHandler(FSharpFunc<DateTime?, Unit> setValue)
            {
                this.setValue = setValue;
            }

            internal void Invoke(MouseEventArgs args)
            {
                DateTime? value = null;
                this.setValue.Invoke(value);
            }
        }

        /// <summary>
        /// Attaches an OnClick callback that clears the date through ClearDateHandler, using one
        /// sequence number.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ClearButtonClickRenderer
        {
            public FSharpFunc<DateTime?, Unit> setValue;

            public ClearButtonClickRenderer(FSharpFunc<DateTime?, Unit> setValue)
            {
                this.setValue = setValue;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute<MouseEventArgs>(index, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ClearDateHandler(setValue).Invoke)));
                return index + 1;
            }
        }

        /// <summary>
        /// Writes the stored string as the text content at the given index.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TextContentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string ContentText;

            public TextContentRenderer(string contentText)
            {
                this.ContentText = contentText;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.ContentText);
                return index + 1;
            }
        }

        /// <summary>
        /// Renders node content into a child builder that has its own sequence, which is why it
        /// always starts at 0 and discards the returned index.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ChildContentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment content;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public ChildContentRenderer(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                _ = this.content.Invoke(this.comp, tb, 0);
            }
        }

        /// <summary>
        /// Opens a MudButton, lets the attribute renderer fill in its parameters, then supplies
        /// ChildContent as a separate render fragment.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ButtonComponentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attributes;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment content;

            public ButtonComponentRenderer(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Example: called at index 0, the button opens at 0, the OnClick attribute takes 1
                // and returns 2, ChildContent goes at 2, and 3 is returned.
                builder.OpenComponent<MudButton>(index);
                int nextIndex = this.attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(nextIndex, "ChildContent", (MulticastDelegate)new RenderFragment(new ChildContentRenderer(content, comp).Invoke));
                // CloseComponent must come after every attribute; no attribute can be added to the
                // button once it is closed.
                builder.CloseComponent();
                return nextIndex + 1;
            }
        }

        /// <summary>
        /// Turns a node fragment into a plain RenderFragment, starting a fresh sequence at 0 in the
        /// builder it is given.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class RenderWithComponent
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public RenderWithComponent(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // A None component is passed on as null to the node fragment.
                _ = this.render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Supplies the picker's action area: a clear button whose caption is the translated
        /// "Common.BtnClear" text and whose click sets the date to null.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class PickerRenderer
        {
            public Fun.Blazor.I18n.I18n i18n;

            public FSharpFunc<DateTime?, Unit> setValue;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public PickerRenderer(Fun.Blazor.I18n.I18n i18n, FSharpFunc<DateTime?, Unit> setValue, FSharpOption<IComponent> comp)
            {
                this.i18n = i18n;
                this.setValue = setValue;
                this.comp = comp;
            }

            internal RenderFragment Invoke(MudPicker<DateTime?> picker)
            {
                // The picker argument is not read; the fragment depends only on the captured
                // setter, translator and component. Wrapping DefaultArg in Some means the option
                // handed on is Some even when comp was None, then holding null.
                return new RenderFragment(new RenderWithComponent(new NodeRenderFragment(new ButtonComponentRenderer(new AttrRenderFragment(new ClearButtonClickRenderer(setValue).Invoke), new NodeRenderFragment(new TextContentRenderer(i18n.tran("Common.BtnClear", Array.Empty<object>())).Invoke)).Invoke), FSharpOption<IComponent>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null))).Invoke);
            }
        }

        /// <summary>
        /// Renders a MudDatePicker labelled with the translated "Common.From" text, showing the
        /// captured date and reporting changes and clears to the setter.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DatePickerRenderer
        {
            public Fun.Blazor.I18n.I18n i18n;

            public DateTime? DateValue;

            public FSharpFunc<DateTime?, Unit> setValue;

            public DatePickerRenderer(Fun.Blazor.I18n.I18n i18n, DateTime? dateValue, FSharpFunc<DateTime?, Unit> setValue)
            {
                this.i18n = i18n;
                this.DateValue = dateValue;
                this.setValue = setValue;
            }

            /// <summary>
            /// Example at index 0: the component opens at 0, Label takes 1, Date 2, DateChanged 3,
            /// AutoClose 4, PickerActions 5, and 6 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudDatePicker>(index);
                // The attribute chain is nested inside-out, so the label is written first and
                // AutoClose last, each starting at the index the previous one returned.
                int nextIndex = new AttrRenderFragment(new AutoCloseRenderer(new AttrRenderFragment(new DateAttributeRenderer(DateValue, setValue, new AttrRenderFragment(new LabelRenderer(i18n.tran("Common.From", Array.Empty<object>())).Invoke)).Invoke)).Invoke).Invoke(comp, builder, index + 1);
                // PickerActions is a RenderFragment<MudPicker<DateTime?>>, so the picker calls
                // PickerRenderer with itself each time it renders its action area.
                builder.AddAttribute(nextIndex, "PickerActions", (object)new RenderFragment<MudPicker<DateTime?>>(new PickerRenderer(i18n, setValue, FSharpOption<IComponent>.Some(comp)).Invoke));
                int result = nextIndex + 1;
                builder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// Maps a pair of the current date and its setter to the date picker fragment, matching the
        /// argument shape that AValModule.bind hands over for a form field.
        /// </summary>
        [Serializable]
        internal sealed class DatePickerFactory : FSharpFunc<Tuple<DateTime?, FSharpFunc<DateTime?, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public Fun.Blazor.I18n.I18n i18n;

            [DebuggerNonUserCode]
            internal DatePickerFactory(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<DateTime?, FSharpFunc<DateTime?, Unit>> args)
            {
                DateTime? item = args.Item1;
                FSharpFunc<DateTime?, Unit> setValue = args.Item2;
                // The result is a constant adaptive value; a new date produces a new fragment only
                // when this factory is invoked again with the new pair.
                return AValModule.constant(new NodeRenderFragment(new DatePickerRenderer(i18n, item, setValue).Invoke));
            }
        }

        /// <summary>
        /// Writes a single "Label" attribute from the stored text and returns the next index, the
        /// same as LabelRenderer.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LabelAttributeRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string LabelText;

            public LabelAttributeRenderer(string labelText)
            {
                this.LabelText = labelText;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Label", (object)this.LabelText);
                return index + 1;
            }
        }

        /// <summary>
        /// Forwards a picked date, null included, to the setter so it can be used as an
        /// EventCallback action.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DateValueChangeHandler
        {
            public FSharpFunc<DateTime?, Unit> setValue;

            public DateValueChangeHandler(FSharpFunc<DateTime?, Unit> setValue)
            {
                this.setValue = setValue;
            }

            internal void Invoke(DateTime? value)
            {
                this.setValue.Invoke(value);
            }
        }

        /// <summary>
        /// Binds Date and DateChanged after the wrapped renderer's attributes, using the two
        /// indices that follow the one it returns.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DateChangedRenderer
        {
            public DateTime? DateValue;

            public FSharpFunc<DateTime?, Unit> setValue;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public DateChangedRenderer(DateTime? dateValue, FSharpFunc<DateTime?, Unit> setValue, AttrRenderFragment render)
            {
                this.DateValue = dateValue;
                this.setValue = setValue;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int nextIndex = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(nextIndex, "Date", (object)this.DateValue);
                builder.AddAttribute<DateTime?>(nextIndex + 1, "DateChanged", EventCallback.Factory.Create<DateTime?>(comp, new Action<DateTime?>(new DateValueChangeHandler(setValue).Invoke)));
                return nextIndex + 2;
            }
        }

        /// <summary>
        /// Appends AutoClose set to true after the wrapped renderer's attributes and returns the
        /// next index.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class AutoCloseAttributeRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public AutoCloseAttributeRenderer(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int nextIndex = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(nextIndex, "AutoClose", true);
                return nextIndex + 1;
            }
        }

        /// <summary>
        /// Clears the date by sending null to the setter; the mouse event data is not read.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ClickDateResetHandler
        {
            public FSharpFunc<DateTime?, Unit> setValue;

            public ClickDateResetHandler(FSharpFunc<DateTime?, Unit> setValue)
            {
                this.setValue = setValue;
            }

            internal void Invoke(MouseEventArgs args)
            {
                DateTime? value = null;
                this.setValue.Invoke(value);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class DateClickAttribute
        {
            /// <summary>
            /// Setter that receives the new date value, with null standing for no date.
            /// </summary>
            public FSharpFunc<DateTime?, Unit> setValue;

            public DateClickAttribute(FSharpFunc<DateTime?, Unit> setValue)
            {
                this.setValue = setValue;
            }
        }
    }
}

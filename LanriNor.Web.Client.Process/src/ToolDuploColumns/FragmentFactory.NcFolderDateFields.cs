/*
 * Builds Blazor render pieces for the NC folder and date fields of a job form as small closure
 * classes, each keeping its captured values in public fields. Attribute and node fragments share
 * one rule: Invoke gets the next free sequence number, writes from there and returns the number
 * after the last one it used, so fragments can be chained without clashing. The field factories
 * translate a label through the I18n instance and wrap an editor in a LabelField that is given the
 * negated edit permission. JobIdBindingFactory feeds the form's NC folder number binding into
 * JobIdFieldFactory through an adaptive bind.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using static LanriNor.Client.Share.BasicControls;
using static LanriNor.Client.Share.Fields;
using LanriNor.Share.Process;

namespace ToolDuploColumns
{
    internal static partial class FragmentFactory
    {
        /// <summary>
        /// Turns an optional NC folder entry into display text by handing it to GetNameOrEmpty.
        /// </summary>
        internal static class NcFolderFormatter
        {
            internal static string Invoke(FSharpOption<NcFolderEntry<string, int>> ncFolder)
            {
                return GetNameOrEmpty(ncFolder);
            }
        }

        /// <summary>
        /// Closure that passes a formatting function to a component as its ToStringFunc parameter.
        /// </summary>
        internal sealed class ToStringAttributeWriter
        {
            public Func<FSharpOption<NcFolderEntry<string, int>>, string> value;

            public ToStringAttributeWriter(Func<FSharpOption<NcFolderEntry<string, int>>, string> value)
            {
                this.value = value;
            }

            internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                // The function is boxed to object so it is written as a plain attribute value,
                // using exactly one sequence number.
                builder.AddAttribute(index, "ToStringFunc", (object)value);
                return index + 1;
            }
        }

        /// <summary>
        /// Chains two attribute fragments into one.
        /// </summary>
        internal sealed class AttrFragmentPair
        {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;

            public AttrFragmentPair(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The index returned by render becomes the start for render2, so the second
                // fragment's sequence numbers always follow the first's.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Wraps an attribute fragment and adds a dense Margin after it.
        /// </summary>
        internal sealed class MarginAttributeFragment
        {
            public AttrRenderFragment render;

            public MarginAttributeFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Margin takes the first number render left free. For example, if render starts at
                // 4 and writes two attributes, it returns 6, Margin is written at 6 and 7 is
                // returned.
                builder.AddAttribute(next, "Margin", (object)Margin.Dense);
                return next + 1;
            }
        }

        internal sealed partial class NcFolderContext
        {
            /// <summary>
            /// Values the NC folder editor fragment needs. They are fixed at construction, so
            /// NcFolderFieldFactory.Invoke creates a fresh instance for each folder value.
            /// </summary>
            public CNCApi cncApi;
            public ICNCComponent cncComp;
            public FSharpOption<int> jobId;
            /// <summary>
            /// Callback that receives an NC folder number, or None, from the editor.
            /// </summary>
            public FSharpFunc<FSharpOption<int>, Unit> setNcFolderNr;
            public FSharpOption<NcFolderEntry<string, int>> ncFolder;

            public NcFolderContext(CNCApi cncApi, ICNCComponent cncComp, FSharpOption<int> jobId, FSharpFunc<FSharpOption<int>, Unit> setNcFolderNr, FSharpOption<NcFolderEntry<string, int>> ncFolder)
            {
                this.cncApi = cncApi;
                this.cncComp = cncComp;
                this.jobId = jobId;
                this.setNcFolderNr = setNcFolderNr;
                this.ncFolder = ncFolder;
            }
        }

        /// <summary>
        /// F# function value that builds the NC folder field for a given folder entry.
        /// </summary>
        internal sealed class NcFolderFieldFactory : FSharpFunc<FSharpOption<NcFolderEntry<string, int>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public Fun.Blazor.I18n.I18n i18n;
            public CNCApi cncApi;
            public ICNCComponent cncComp;
            public FSharpOption<int> jobId;
            /// <summary>
            /// When false, the field is built with its flag set to true, because the factory passes
            /// !canEdit.
            /// </summary>
            public bool canEdit;
            public FSharpFunc<FSharpOption<int>, Unit> setNcFolderNr;

            internal NcFolderFieldFactory(Fun.Blazor.I18n.I18n i18n, CNCApi cncApi, ICNCComponent cncComp, FSharpOption<int> jobId, bool canEdit, FSharpFunc<FSharpOption<int>, Unit> setNcFolderNr)
            {
                this.i18n = i18n;
                this.cncApi = cncApi;
                this.cncComp = cncComp;
                this.jobId = jobId;
                this.canEdit = canEdit;
                this.setNcFolderNr = setNcFolderNr;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<NcFolderEntry<string, int>> ncFolder)
            {
                // The label text is looked up once for each Invoke call, with no format arguments.
                var label = FSharpOption<string>.Some(i18n.tran("PCS.FindJob.NCFolderName", Array.Empty<object>()));
                // The actions fragment gets the current folder entry, so it matches the value
                // being shown.
                var actions = FSharpOption<NodeRenderFragment>.Some(new NodeRenderFragment(new CncFolderActionRenderer(cncComp, jobId, ncFolder).Invoke));
                var editor = FSharpOption<NodeRenderFragment>.Some(new NodeRenderFragment(new NcFolderContext(cncApi, cncComp, jobId, setNcFolderNr, ncFolder).Invoke));
                // The Some(!canEdit) argument turns the edit permission into the negated flag. The
                // null arguments leave the other LabelField options as None.
                var field = LabelField.Create(label, null, null, actions, editor, FSharpOption<bool>.Some(!canEdit), null, null, null, null);
                // The result is a constant, so it never changes by itself. A different folder only
                // shows when Invoke is called again with the new entry.
                return AValModule.constant<NodeRenderFragment>(field);
            }
        }

        /// <summary>
        /// Closure that writes a fixed new value into a ChangeableValue when invoked.
        /// </summary>
        internal sealed class ChangeableValueSetter : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<NcFolderEntry<string, int>>> data;
            public FSharpOption<NcFolderEntry<string, int>> NewValue;

            internal ChangeableValueSetter(ChangeableValue<FSharpOption<NcFolderEntry<string, int>>> data, FSharpOption<NcFolderEntry<string, int>> newValue)
            {
                this.data = data;
                this.NewValue = newValue;
            }

            public override Unit Invoke(Unit unit)
            {
                data.Value = NewValue;
                // F# represents unit as null, so returning null is the unit result.
                return null;
            }
        }

        internal sealed partial class JobIdFieldFactory : FSharpFunc<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public Fun.Blazor.I18n.I18n i18n;
            public CNCApi cncApi;
            public ICNCComponent cncComp;
            public FSharpOption<int> jobId;
            public bool canEdit;

            internal JobIdFieldFactory(Fun.Blazor.I18n.I18n i18n, CNCApi cncApi, ICNCComponent cncComp, FSharpOption<int> jobId, bool canEdit)
            {
                this.i18n = i18n;
                this.cncApi = cncApi;
                this.cncComp = cncComp;
                this.jobId = jobId;
                this.canEdit = canEdit;
            }
        }

        internal sealed class JobIdBindingFactory : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            public Fun.Blazor.I18n.I18n i18n;
            public CNCApi cncApi;
            public ICNCComponent cncComp;
            public FSharpOption<int> jobId;
            public AdaptiveForm<JobCuo, string> jobForm;

            internal JobIdBindingFactory(Fun.Blazor.I18n.I18n i18n, CNCApi cncApi, ICNCComponent cncComp, FSharpOption<int> jobId, AdaptiveForm<JobCuo, string> jobForm)
            {
                this.i18n = i18n;
                this.cncApi = cncApi;
                this.cncComp = cncComp;
                this.jobId = jobId;
                this.jobForm = jobForm;
            }

            /// <summary>
            /// canEdit is passed into each JobIdFieldFactory, so the permission is fixed for the
            /// adaptive value returned here.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool canEdit)
            {
                // UseField gives an adaptive pair for NcfolderNr: the current number and a setter
                // that writes back into the form.
                var ncFolderNrField = jobForm.UseField<FSharpOption<int>>(x => x.NcfolderNr);
                // bind runs JobIdFieldFactory again whenever that pair changes, so the fragment
                // follows the form field.
                return AValModule.bind<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, NodeRenderFragment>(
                    new JobIdFieldFactory(i18n, cncApi, cncComp, jobId, canEdit),
                    ncFolderNrField);
            }
        }

        internal static class SizeColorAttributeFragment
        {
            /// <summary>
            /// Uses two sequence numbers. For example, at index 1 Size goes at 1, Color at 2, and 3
            /// is returned.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Size", (object)Size.Small);
                int next = index + 1;
                builder.AddAttribute(next, "Color", (object)Color.Primary);
                return next + 1;
            }
        }

        /// <summary>
        /// Exposes i18n.tran as an F# string-to-string function, always with an empty argument
        /// array.
        /// </summary>
        internal sealed class TranslationLookup : FSharpFunc<string, string>
        {
            public Fun.Blazor.I18n.I18n i18n;

            internal TranslationLookup(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }

            public override string Invoke(string key)
            {
                return i18n.tran(key, Array.Empty<object>());
            }
        }

        internal sealed class TextContentFragment
        {
            public string Text;

            public TextContentFragment(string text)
            {
                this.Text = text;
            }

            /// <summary>
            /// Plain text content uses one sequence number.
            /// </summary>
            internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate so it can be passed as
        /// child content.
        /// </summary>
        internal sealed class ChildContentRenderer2
        {
            public NodeRenderFragment node;
            public IComponent comp;

            public ChildContentRenderer2(NodeRenderFragment node, IComponent comp)
            {
                this.node = node;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Numbering starts at 0 because child content renders in its own builder callback.
                // The returned index is not needed and is dropped.
                node.Invoke(comp, tb, 0);
            }
        }

        internal sealed class MudChipFragment
        {
            public AttrRenderFragment attributes;
            public NodeRenderFragment childContent;

            public MudChipFragment(AttrRenderFragment attributes, NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }

            /// <summary>
            /// Trace with index 0 and the Size/Color fragment: the chip opens at 0, Size and Color
            /// take 1 and 2, ChildContent takes 3, and 4 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudChip<string>>(index);
                // Attributes start after the number the OpenComponent call used.
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentRenderer2(childContent, comp).Invoke));
                // The component must be closed after all of its attributes, including
                // ChildContent, have been added.
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed partial class I18nIndexedFactory : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
        {
            public Fun.Blazor.I18n.I18n i18n;

            internal I18nIndexedFactory(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }
        }

        /// <summary>
        /// F# function value that builds the date field from a form binding.
        /// </summary>
        internal sealed class DateFieldFactory : FSharpFunc<Tuple<DateTime, FSharpFunc<DateTime, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public Fun.Blazor.I18n.I18n i18n;
            public bool canEdit;

            internal DateFieldFactory(Fun.Blazor.I18n.I18n i18n, bool canEdit)
            {
                this.i18n = i18n;
                this.canEdit = canEdit;
            }

            /// <summary>
            /// Item1 of binding is the current date and Item2 is the setter that stores a newly
            /// picked date.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<DateTime, FSharpFunc<DateTime, Unit>> binding)
            {
                var label = FSharpOption<string>.Some(i18n.tran("PCS.frmJobs.lblDate1", Array.Empty<object>()));
                // The picker receives the whole binding, so changes go back through the setter. It
                // is styled with dense margin and the outlined variant.
                var picker = DateTimePicker.Create(binding, null, null, null, FSharpOption<Margin>.Some(Margin.Dense), FSharpOption<Variant>.Some(Variant.Outlined));
                // The current date is also passed to LabelField, boxed as object, next to the
                // picker editor and the negated edit flag.
                var field = LabelField.Create(label, null, FSharpOption<object>.Some(binding.Item1), null, FSharpOption<NodeRenderFragment>.Some(picker), FSharpOption<bool>.Some(!canEdit), null, null, null, null);
                // The field is a constant snapshot for this binding, so it shows a new date only
                // when Invoke is called again.
                return AValModule.constant<NodeRenderFragment>(field);
            }
        }

        internal sealed partial class DateFieldBuilder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            public Fun.Blazor.I18n.I18n i18n;
            /// <summary>
            /// The job form the date field's binding comes from.
            /// </summary>
            public AdaptiveForm<JobCuo, string> jobForm;

            internal DateFieldBuilder(Fun.Blazor.I18n.I18n i18n, AdaptiveForm<JobCuo, string> jobForm)
            {
                this.i18n = i18n;
                this.jobForm = jobForm;
            }
        }
    }
}

/*
 * Renders an editing form for a RoleActionAccountCuo transaction with Fun.Blazor and MudBlazor: a
 * caption text field, an action-type select, a source and a target cost-centre autocomplete, and a
 * row with cancel and save buttons. transactionForm mounts a DIComponent keyed by the transaction.
 * Its render function creates one adaptive form, and every part reads and writes that form through
 * adaptive binds on its fields and on the cost-centre and transaction-type loading hooks. The
 * target list is rebuilt whenever the loaded cost centres, the action type or the source number
 * change, and is narrowed by site, by account type and by IsValidTarget. Most nested classes are
 * small function objects. Attribute fragments take a sequence number, write their attributes and
 * return the next free number, so chaining them fixes the attribute order.
 */
using System;
using System.Collections.Generic;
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
using LanriNor.Client.Share;
using LanriNor.Share.Logistics;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Client.Logistics.Transaction
{
    using CostCenter = LanriNor.Share.Logistics.CostCenter; // the folder namespace Logistics.CostCenter hides the record
    [AutoOpen]
    public static partial class TransactionForm
    {
        /// <summary>
        /// Formats a packed colour integer as a CSS rgba() string with the given alpha. It splits
        /// the integer into three base-256 digits and feeds them to an F# printf format through the
        /// curried stage classes below.
        /// </summary>
        internal static string intToRGB(int i, double alpha)
        {
            // These three lines split i into its top, middle and lowest byte by integer division:
            // for 1193046 (0x123456), num is 18, num2 is 52 and num3 is 86. Nothing clamps the
            // parts, so an i of 16777216 or more gives num above 255, and a negative i gives
            // negative parts because division truncates toward zero.
            int num = i / 65536;
            int num2 = (i - num * 65536) / 256;
            int num3 = i - num * 65536 - num2 * 256;
            // The format takes three %d integers and one %f double; F# %f writes six decimals, so
            // an alpha of 1.0 appears as 1.000000.
            FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>>> format = PrintfModule.PrintFormatToStringThen<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>>>>(new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>>>, Unit, string, string, Tuple<int, int, int, double>>("rgba(%d, %d, %d, %f)"));
            // Arguments go in as num3, num2, num, so the lowest byte fills the first slot: 1193046
            // with alpha 1.0 yields rgba(86, 52, 18, 1.000000). InvokeFast applies the four
            // arguments one after another through the RgbaRedStage chain.
            return FSharpFunc<int, int>.InvokeFast<int, double, string>(new RgbaRedStage(format), num3, num2, num, alpha);
        }

        /// <summary>
        /// Narrows cost centres to those whose caption contains the search text, ignoring case. A
        /// null or empty search returns the input sequence itself, unfiltered.
        /// </summary>
        internal static IEnumerable<CostCenter> FilterByCaption(IEnumerable<CostCenter> costCenters, string searchText)
        {
            FSharpChoice<Unit, string> fSharpChoice;
            // Null and empty text both choose the first case, which carries no text and leads to
            // the unfiltered return at the end.
            if (string.IsNullOrEmpty(searchText))
            {
                fSharpChoice = FSharpChoice<Unit, string>.NewChoice1Of2(null);
            }
            else
            {
                fSharpChoice = FSharpChoice<Unit, string>.NewChoice2Of2(searchText);
            }

            FSharpChoice<Unit, string> fSharpChoice2 = fSharpChoice;
            if (fSharpChoice2 is FSharpChoice<Unit, string>.Choice2Of2 choice)
            {
                string q = choice.Item;
                // SeqModule.Filter is lazy, so the caption test runs only when the result is
                // enumerated, and it runs again on each enumeration.
                return SeqModule.Filter<CostCenter>(new CaptionContainsFilter(q), costCenters);
            }

            return costCenters;
        }

        /// <summary>
        /// Builds the autocomplete node for picking one cost centre. The list is sorted by caption,
        /// the current value is looked up by number, and choosing an entry reports its Nr through
        /// setNr.
        /// </summary>
        internal static NodeRenderFragment costCenterSelector(Fun.Blazor.I18n.I18n i18n, bool isDisabled, string label, int nr, FSharpFunc<int, Unit> setNr, IEnumerable<CostCenter> costCenters)
        {
            // SortBy orders by caption with the default string comparison and keeps equal captions
            // in input order. The sorted sequence is both searched here and handed to the
            // autocomplete as its option source.
            IEnumerable<CostCenter> value = SeqModule.SortBy<CostCenter, string>(CaptionSelector.Instance, costCenters);
            // Finds the first cost centre whose Nr equals nr. When none matches, for example
            // because nr is not in the given list, the selector gets None and shows no value.
            FSharpOption<CostCenter> costCenter = SeqModule.TryFind<CostCenter>(new NrMatcher(nr), value);
            // The fragment captures the sorted list and the found option, so a changed list or
            // number needs a new call to this method.
            return new NodeRenderFragment(new CostCenterAutocompleteFragment(i18n, isDisabled, label, setNr, value, costCenter).Invoke);
        }

        /// <summary>
        /// Decides whether toCostCenter may receive a transaction of the given action type. For
        /// action types 1 to 8, 11 and 12 the answer depends on the target's account type alone.
        /// ToCostCenterFilter answers 9 and 10 itself before calling here.
        /// </summary>
        internal static bool IsValidTarget(int actionTypeNr, CostCenter from, CostCenter toCostCenter, Unit unitVar)
        {
            // Each listed action type requires one target account type. Action type 1 accepts only
            // targets of account type 2, while types 2, 4, 5 and 8 accept only type 1.
            switch (actionTypeNr)
            {
                case 1:
                    return toCostCenter.AccountTypeNr == 2;
                case 2:
                    return toCostCenter.AccountTypeNr == 1;
                case 3:
                    return toCostCenter.AccountTypeNr == 3;
                case 4:
                    return toCostCenter.AccountTypeNr == 1;
                case 5:
                    return toCostCenter.AccountTypeNr == 1;
                case 6:
                    return toCostCenter.AccountTypeNr == 5;
                case 7:
                    return toCostCenter.AccountTypeNr == 4;
                case 8:
                    return toCostCenter.AccountTypeNr == 1;
                case 11:
                    return toCostCenter.AccountTypeNr == 5;
                case 12:
                    return toCostCenter.AccountTypeNr == 3;
                // Any other action type depends on the source. A source of account type 2 may send
                // to targets of type 5 or type 2, and every other source gets no target.
                default:
                    if (from.AccountTypeNr == 2 && toCostCenter.AccountTypeNr == 5)
                    {
                        return true;
                    }

                    if (from.AccountTypeNr == 2)
                    {
                        return toCostCenter.AccountTypeNr == 2;
                    }

                    return false;
            }
        }

        /// <summary>
        /// Entry point: returns a node that mounts the form in its own dependency-injected
        /// component for the given transaction. isDisabled makes the fields read-only and holds the
        /// save button disabled.
        /// </summary>
        public static NodeRenderFragment transactionForm(bool isDisabled, RoleActionAccountCuo transaction)
        {
            return new NodeRenderFragment(new DiComponentFragment(isDisabled, transaction).Invoke);
        }

        [Serializable]
        internal sealed class AlphaFormatter : FSharpFunc<double, string>
        {
            public FSharpFunc<double, string> Formatter;

            internal AlphaFormatter(FSharpFunc<double, string> formatter)
            {
                this.Formatter = formatter;
            }

            public override string Invoke(double arg40)
            {
                return Formatter.Invoke(arg40);
            }
        }

        /// <summary>
        /// Third stage: it applies the third integer, which is num in intToRGB, and wraps the
        /// remaining formatter in AlphaFormatter.
        /// </summary>
        [Serializable]
        internal sealed class RgbaGreenStage : FSharpFunc<int, FSharpFunc<double, string>>
        {
            public FSharpFunc<int, FSharpFunc<double, string>> Formatter;

            internal RgbaGreenStage(FSharpFunc<int, FSharpFunc<double, string>> formatter)
            {
                this.Formatter = formatter;
            }

            public override FSharpFunc<double, string> Invoke(int arg30)
            {
                FSharpFunc<double, string> fSharpFunc = Formatter.Invoke(arg30);
                return new AlphaFormatter(fSharpFunc);
            }
        }

        /// <summary>
        /// Second stage: it applies the second integer, which is num2 in intToRGB, and wraps the
        /// remaining formatter in RgbaGreenStage.
        /// </summary>
        [Serializable]
        internal sealed class RgbaBlueStage : FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>>
        {
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>> Formatter;

            internal RgbaBlueStage(FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>> formatter)
            {
                this.Formatter = formatter;
            }

            public override FSharpFunc<int, FSharpFunc<double, string>> Invoke(int arg20)
            {
                FSharpFunc<int, FSharpFunc<double, string>> fSharpFunc = Formatter.Invoke(arg20);
                return new RgbaGreenStage(fSharpFunc);
            }
        }

        /// <summary>
        /// First stage: it applies the first integer, which intToRGB fills with the lowest byte,
        /// and wraps the rest in RgbaBlueStage. Each stage holds the F# formatter returned by the
        /// previous partial application.
        /// </summary>
        [Serializable]
        internal sealed class RgbaRedStage : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>>>
        {
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>>> Formatter;

            internal RgbaRedStage(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>>> formatter)
            {
                this.Formatter = formatter;
            }

            public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>> Invoke(int arg10)
            {
                FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>> fSharpFunc = Formatter.Invoke(arg10);
                return new RgbaBlueStage(fSharpFunc);
            }
        }

        /// <summary>
        /// Sort key for costCenterSelector: the cost centre's caption, shared through one static
        /// instance.
        /// </summary>
        [Serializable]
        internal sealed class CaptionSelector : FSharpFunc<CostCenter, string>
        {
            internal static readonly CaptionSelector Instance = new CaptionSelector();

            internal CaptionSelector()
            {
            }

            public override string Invoke(CostCenter x)
            {
                return x.Caption;
            }
        }

        /// <summary>
        /// Predicate that matches a cost centre whose Nr equals the captured number;
        /// costCenterSelector uses it to find the current value.
        /// </summary>
        [Serializable]
        internal sealed class NrMatcher : FSharpFunc<CostCenter, bool>
        {
            public int nr;

            internal NrMatcher(int nr)
            {
                this.nr = nr;
            }

            public override bool Invoke(CostCenter x)
            {
                return x.Nr == nr;
            }
        }

        /// <summary>
        /// Predicate for FilterByCaption: an ordinal, case-insensitive substring test on the
        /// caption, so ab matches xABy.
        /// </summary>
        [Serializable]
        internal sealed class CaptionContainsFilter : FSharpFunc<CostCenter, bool>
        {
            public string SearchText;

            internal CaptionContainsFilter(string searchText)
            {
                this.SearchText = searchText;
            }

            public override bool Invoke(CostCenter x)
            {
                return x.Caption.Contains(SearchText, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Search function handed to the autocomplete: it filters the captured cost centres by the
        /// typed text through FilterByCaption.
        /// </summary>
        [Serializable]
        internal sealed class CostCenterSearch : FSharpFunc<string, Task<IEnumerable<CostCenter>>>
        {
            public IEnumerable<CostCenter> costCenters;

            internal CostCenterSearch(IEnumerable<CostCenter> costCenters)
            {
                this.costCenters = costCenters;
            }

            public override Task<IEnumerable<CostCenter>> Invoke(string x)
            {
                // The filtering runs synchronously; the result is wrapped in an already completed
                // task to fit the task-returning search signature.
                return Task.FromResult(FilterByCaption(costCenters, x));
            }
        }

        /// <summary>
        /// Bridges the autocomplete's ValueChanged callback to the form's setNr function.
        /// </summary>
        [Serializable]
        internal sealed class SetNrCallback
        {
            public FSharpFunc<int, Unit> setNr;

            public SetNrCallback(FSharpFunc<int, Unit> setNr)
            {
                this.setNr = setNr;
            }

            internal void Invoke(FSharpOption<CostCenter> x)
            {
                // A None selection returns without calling setNr, so clearing the field leaves the
                // stored number at its previous value.
                if (x == null)
                {
                    return;
                }

                CostCenter value = x.Value;
                setNr.Invoke(value.Nr);
            }
        }

        /// <summary>
        /// Writes the autocomplete's core attributes in this order: Label, ReadOnly, Value,
        /// ValueChanged and SearchFunc.
        /// </summary>
        [Serializable]
        internal sealed class AutocompleteAttributes
        {
            public bool isDisabled;

            public string label;

            public FSharpFunc<int, Unit> setNr;

            public FSharpOption<CostCenter> costCenter;

            public FSharpFunc<string, Task<IEnumerable<CostCenter>>> x;

            public AutocompleteAttributes(bool isDisabled, string label, FSharpFunc<int, Unit> setNr, FSharpOption<CostCenter> costCenter, FSharpFunc<string, Task<IEnumerable<CostCenter>>> x)
            {
                this.isDisabled = isDisabled;
                this.label = label;
                this.setNr = setNr;
                this.costCenter = costCenter;
                this.x = x;
            }

            /// <summary>
            /// Like the other attribute fragments here, it writes from index upward and returns the
            /// next unused sequence number. Starting at 5, it uses 5 to 9 and returns 10.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Label", (object)label);
                int seq = index + 1;
                builder.AddAttribute(seq, "ReadOnly", isDisabled);
                int seq2 = seq + 1;
                builder.AddAttribute(seq2, "Value", (object)costCenter);
                int seq3 = seq2 + 1;
                // The callback is created against comp, the component that receives the event. The
                // chosen option goes to SetNrCallback.
                builder.AddAttribute<FSharpOption<CostCenter>>(seq3, "ValueChanged", EventCallback.Factory.Create<FSharpOption<CostCenter>>(comp, new Action<FSharpOption<CostCenter>>(new SetNrCallback(setNr).Invoke)));
                int seq4 = seq3 + 1;
                // x is the CostCenterSearch built by CostCenterAutocompleteFragment.
                builder.AddAttribute(seq4, "SearchFunc", (object)x);
                return seq4 + 1;
            }
        }

        /// <summary>
        /// Caption projection passed to the autocomplete as its ToStringFunc.
        /// </summary>
        [Serializable]
        internal sealed class CaptionSelectorAlt : FSharpFunc<CostCenter, string>
        {
            internal static readonly CaptionSelectorAlt Instance = new CaptionSelectorAlt();

            internal CaptionSelectorAlt()
            {
            }

            public override string Invoke(CostCenter x)
            {
                return x.Caption;
            }
        }

        /// <summary>
        /// Runs the wrapped attribute fragment first, then adds ToStringFunc at the number that
        /// fragment returns.
        /// </summary>
        [Serializable]
        internal sealed class ToStringFuncAttributes
        {
            public AttrRenderFragment render;

            public FSharpFunc<CostCenter, string> x;

            public ToStringFuncAttributes(AttrRenderFragment render, FSharpFunc<CostCenter, string> x)
            {
                this.render = render;
                this.x = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int seq = render(comp, builder, index);
                builder.AddAttribute(seq, "ToStringFunc", (object)x);
                return seq + 1;
            }
        }

        /// <summary>
        /// Marks the autocomplete as required and gives the required message, using two consecutive
        /// sequence numbers.
        /// </summary>
        [Serializable]
        internal sealed class RequiredAttribute
        {
            public string x;

            public RequiredAttribute(string x)
            {
                this.x = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Required", true);
                int seq = index + 1;
                builder.AddAttribute(seq, "RequiredError", (object)x);
                return seq + 1;
            }
        }

        /// <summary>
        /// Runs two attribute fragments back to back, feeding the first one's returned number into
        /// the second so their sequence numbers do not overlap.
        /// </summary>
        [Serializable]
        internal sealed class AttributePair
        {
            public AttrRenderFragment render;

            public AttrRenderFragment render2;

            public AttributePair(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The inner call runs first, so the first fragment's attributes precede the
                // second's.
                return render2(comp, builder, render(comp, builder, index));
            }
        }

        /// <summary>
        /// Renders one Autocomplete&lt;CostCenter&gt; for costCenterSelector, adding search,
        /// display, required and outlined settings around the captured values.
        /// </summary>
        [Serializable]
        internal sealed class CostCenterAutocompleteFragment
        {
            public Fun.Blazor.I18n.I18n i18n;

            public bool isDisabled;

            public string label;

            public FSharpFunc<int, Unit> setNr;

            public IEnumerable<CostCenter> costCenters;

            public FSharpOption<CostCenter> costCenter;

            public CostCenterAutocompleteFragment(Fun.Blazor.I18n.I18n i18n, bool isDisabled, string label, FSharpFunc<int, Unit> setNr, IEnumerable<CostCenter> costCenters, FSharpOption<CostCenter> costCenter)
            {
                this.i18n = i18n;
                this.isDisabled = isDisabled;
                this.label = label;
                this.setNr = setNr;
                this.costCenters = costCenters;
                this.costCenter = costCenter;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Attribute order, traced from index 0: the component at 0, Label 1, ReadOnly 2,
                // Value 3, ValueChanged 4, SearchFunc 5, ToStringFunc 6, Required 7, RequiredError
                // 8 and Variant 9. The method returns 10.
                builder.OpenComponent<Autocomplete<CostCenter>>(index);
                FSharpFunc<string, Task<IEnumerable<CostCenter>>> search = new CostCenterSearch(costCenters);
                AttrRenderFragment attributes = new AttrRenderFragment(new AutocompleteAttributes(isDisabled, label, setNr, costCenter, search).Invoke);
                AttrRenderFragment withToString = new AttrRenderFragment(new ToStringFuncAttributes(attributes, CaptionSelectorAlt.Instance).Invoke);
                // The required message is translated on each render, using the i18n instance
                // captured from the share store.
                string requiredError = i18n.tran("Validation.Required", Array.Empty<object>());
                AttrRenderFragment required = new AttrRenderFragment(new RequiredAttribute(requiredError).Invoke);
                AttrRenderFragment all = new AttrRenderFragment(new AttributePair(withToString, required).Invoke);
                // Attributes start at index + 1 because index itself is taken by the component
                // frame.
                int seq = all(comp, builder, index + 1);
                builder.AddAttribute(seq, "Variant", (object)Variant.Outlined);
                builder.CloseComponent();
                return seq + 1;
            }
        }

        /// <summary>
        /// Writes the Disabled attribute from the captured flag at one sequence number.
        /// </summary>
        [Serializable]
        internal sealed class DisabledAttribute
        {
            public bool x;

            public DisabledAttribute(bool x)
            {
                this.x = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Disabled", x);
                return index + 1;
            }
        }

        /// <summary>
        /// Click handler for the cancel button: it puts the captured original transaction back into
        /// the form.
        /// </summary>
        [Serializable]
        internal sealed class TransactionClickHandler
        {
            public RoleActionAccountCuo transaction;

            public AdaptiveForm<RoleActionAccountCuo, string> transactionForm;

            public TransactionClickHandler(RoleActionAccountCuo transaction, AdaptiveForm<RoleActionAccountCuo, string> transactionForm)
            {
                this.transaction = transaction;
                this.transactionForm = transactionForm;
            }

            internal void Invoke(MouseEventArgs args)
            {
                // SetValue replaces the edited values with the transaction the form was created
                // from, discarding unsaved edits.
                transactionForm.SetValue(transaction);
            }
        }

        /// <summary>
        /// Adds the reset click handler after the wrapped fragment's attributes, so the cancel
        /// button gets Disabled and then OnClick.
        /// </summary>
        [Serializable]
        internal sealed class SubmitButtonFragment
        {
            public RoleActionAccountCuo transaction;

            public AdaptiveForm<RoleActionAccountCuo, string> transactionForm;

            public AttrRenderFragment render;

            public SubmitButtonFragment(RoleActionAccountCuo transaction, AdaptiveForm<RoleActionAccountCuo, string> transactionForm, AttrRenderFragment render)
            {
                this.transaction = transaction;
                this.transactionForm = transactionForm;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int seq = render(comp, builder, index);
                builder.AddAttribute<MouseEventArgs>(seq, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new TransactionClickHandler(transaction, transactionForm).Invoke)));
                return seq + 1;
            }
        }

        /// <summary>
        /// Writes a text node with the captured string; it carries the cancel caption.
        /// </summary>
        [Serializable]
        internal sealed class TextContent
        {
            public string x;

            public TextContent(string x)
            {
                this.x = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, x);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a node fragment to a Blazor RenderFragment for the cancel button's ChildContent.
        /// </summary>
        [Serializable]
        internal sealed class NodeContentInvoker
        {
            public NodeRenderFragment content;

            public IComponent comp;

            public NodeContentInvoker(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Child content builds its own render tree, so its sequence numbers restart at 0.
                content(comp, tb, 0);
            }
        }

        /// <summary>
        /// Renders a MudButton with the given attributes, followed by ChildContent built from the
        /// content fragment.
        /// </summary>
        [Serializable]
        internal sealed class ButtonFragment
        {
            public AttrRenderFragment attributes;

            public NodeRenderFragment content;

            public ButtonFragment(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudButton>(index);
                int seq = attributes(comp, builder, index + 1);
                // ChildContent takes the number after the last attribute, and the method returns
                // one past it.
                builder.AddAttribute(seq, "ChildContent", new RenderFragment(new NodeContentInvoker(content, comp).Invoke));
                builder.CloseComponent();
                return seq + 1;
            }
        }

        /// <summary>
        /// Builds the cancel button for one saving state and one has-changes value. It sits under
        /// SavingStateBinder, so it is rebuilt when either value changes.
        /// </summary>
        [Serializable]
        internal sealed class ActionsFragmentFactory : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            public RoleActionAccountCuo transaction;

            public Fun.Blazor.I18n.I18n i18n;

            public AdaptiveForm<RoleActionAccountCuo, string> transactionForm;

            public bool isSaving;

            internal ActionsFragmentFactory(RoleActionAccountCuo transaction, Fun.Blazor.I18n.I18n i18n, AdaptiveForm<RoleActionAccountCuo, string> transactionForm, bool isSaving)
            {
                this.transaction = transaction;
                this.i18n = i18n;
                this.transactionForm = transactionForm;
                this.isSaving = isSaving;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool hasChanges)
            {
                // The cancel button is disabled when the form has no changes or a save is running;
                // the form's isDisabled flag is not taken into account here. With changes present
                // and no save running, the button is enabled.
                bool isDisabled = !hasChanges || isSaving;
                AttrRenderFragment disabled = new AttrRenderFragment(new DisabledAttribute(isDisabled).Invoke);
                AttrRenderFragment attributes = new AttrRenderFragment(new SubmitButtonFragment(transaction, transactionForm, disabled).Invoke);
                // Translated caption for the cancel button.
                string caption = i18n.tran("Common.BtnCancel", Array.Empty<object>());
                NodeRenderFragment content = new NodeRenderFragment(new TextContent(caption).Invoke);
                // The node is wrapped as a constant because the enclosing binds already track its
                // inputs and call this again when they change.
                return AValModule.constant(new NodeRenderFragment(new ButtonFragment(attributes, content).Invoke));
            }
        }

        /// <summary>
        /// Outer half of the cancel-button binding: for each saving flag, it binds
        /// ActionsFragmentFactory to the form's has-changes value.
        /// </summary>
        [Serializable]
        internal sealed class SavingStateBinder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            public RoleActionAccountCuo transaction;

            public Fun.Blazor.I18n.I18n i18n;

            public AdaptiveForm<RoleActionAccountCuo, string> transactionForm;

            internal SavingStateBinder(RoleActionAccountCuo transaction, Fun.Blazor.I18n.I18n i18n, AdaptiveForm<RoleActionAccountCuo, string> transactionForm)
            {
                this.transaction = transaction;
                this.i18n = i18n;
                this.transactionForm = transactionForm;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isSaving)
            {
                // This reruns when the saving flag changes, and the inner bind reruns when
                // has-changes changes.
                return AValModule.bind<bool, NodeRenderFragment>(new ActionsFragmentFactory(transaction, i18n, transactionForm, isSaving), transactionForm.UseHasChanges());
            }
        }

        /// <summary>
        /// Writes the save button's style at three consecutive numbers: primary colour, filled
        /// variant and the Disabled flag.
        /// </summary>
        [Serializable]
        internal sealed class ButtonStyleAttributes
        {
            public bool x;

            public ButtonStyleAttributes(bool x)
            {
                this.x = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", (object)Color.Primary);
                int seq = index + 1;
                builder.AddAttribute(seq, "Variant", (object)Variant.Filled);
                int seq2 = seq + 1;
                builder.AddAttribute(seq2, "Disabled", x);
                return seq2 + 1;
            }
        }

        /// <summary>
        /// Save click handler: it passes the form's values and the component hook to
        /// Hooks.SaveTransaction.
        /// </summary>
        [Serializable]
        internal sealed class HookClickHandler
        {
            public IComponentHook hook;

            public AdaptiveForm<RoleActionAccountCuo, string> transactionForm;

            public HookClickHandler(IComponentHook hook, AdaptiveForm<RoleActionAccountCuo, string> transactionForm)
            {
                this.hook = hook;
                this.transactionForm = transactionForm;
            }

            internal void Invoke(MouseEventArgs args)
            {
                // GetValue is called at click time, so the values saved are those current at the
                // moment of the click, not those captured when the button rendered.
                Hooks.SaveTransaction(hook, transactionForm.GetValue());
            }
        }

        /// <summary>
        /// Appends the save click handler after the style attributes, giving Color, Variant,
        /// Disabled and OnClick.
        /// </summary>
        [Serializable]
        internal sealed class HookButtonFragment
        {
            public IComponentHook hook;

            public AdaptiveForm<RoleActionAccountCuo, string> transactionForm;

            public AttrRenderFragment render;

            public HookButtonFragment(IComponentHook hook, AdaptiveForm<RoleActionAccountCuo, string> transactionForm, AttrRenderFragment render)
            {
                this.hook = hook;
                this.transactionForm = transactionForm;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int seq = render(comp, builder, index);
                builder.AddAttribute<MouseEventArgs>(seq, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new HookClickHandler(hook, transactionForm).Invoke)));
                return seq + 1;
            }
        }

        /// <summary>
        /// Writes the save caption as a text node.
        /// </summary>
        [Serializable]
        internal sealed class LabelContent
        {
            public string x;

            public LabelContent(string x)
            {
                this.x = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, x);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts the save caption fragment to ChildContent, with its sequence numbers starting at
        /// 0.
        /// </summary>
        [Serializable]
        internal sealed class ChildContentInvoker
        {
            public NodeRenderFragment content;

            public IComponent comp;

            public ChildContentInvoker(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                content(comp, tb, 0);
            }
        }

        /// <summary>
        /// Renders the save MudButton: attributes from index + 1, then ChildContent.
        /// </summary>
        [Serializable]
        internal sealed class ButtonWithChildFragment
        {
            public AttrRenderFragment attributes;

            public NodeRenderFragment content;

            public ButtonWithChildFragment(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudButton>(index);
                int seq = attributes(comp, builder, index + 1);
                builder.AddAttribute(seq, "ChildContent", new RenderFragment(new ChildContentInvoker(content, comp).Invoke));
                builder.CloseComponent();
                return seq + 1;
            }
        }

        /// <summary>
        /// Builds the save button for one combination of has-changes, errors-empty and saving
        /// state. These values arrive through the chain ValidationBinder, ErrorsBinder and then
        /// this class.
        /// </summary>
        [Serializable]
        internal sealed class SaveEnabledSelector : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            public bool isDisabled;

            public IComponentHook hook;

            public Fun.Blazor.I18n.I18n i18n;

            public AdaptiveForm<RoleActionAccountCuo, string> transactionForm;

            public bool hasChanges;

            public bool isErrorsEmpty;

            internal SaveEnabledSelector(bool isDisabled, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, AdaptiveForm<RoleActionAccountCuo, string> transactionForm, bool hasChanges, bool isErrorsEmpty)
            {
                this.isDisabled = isDisabled;
                this.hook = hook;
                this.i18n = i18n;
                this.transactionForm = transactionForm;
                this.hasChanges = hasChanges;
                this.isErrorsEmpty = isErrorsEmpty;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isSaving)
            {
                // Save stays disabled while there are no changes, a save is running, or validation
                // errors exist. Only when none of these hold does isDisabled decide. For example,
                // changes present, not saving, no errors and isDisabled false give an enabled
                // button.
                bool disabled = (!hasChanges || isSaving || !isErrorsEmpty) ? true : isDisabled;
                AttrRenderFragment style = new AttrRenderFragment(new ButtonStyleAttributes(disabled).Invoke);
                AttrRenderFragment attributes = new AttrRenderFragment(new HookButtonFragment(hook, transactionForm, style).Invoke);
                string caption = i18n.tran("Common.BtnSave", Array.Empty<object>());
                NodeRenderFragment content = new NodeRenderFragment(new LabelContent(caption).Invoke);
                return AValModule.constant(new NodeRenderFragment(new ButtonWithChildFragment(attributes, content).Invoke));
            }
        }

        /// <summary>
        /// Middle link of the save-button binding: for each errors-empty value, it binds
        /// SaveEnabledSelector to the saving flag kept in the share store.
        /// </summary>
        [Serializable]
        internal sealed class ErrorsBinder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            public bool isDisabled;

            public IComponentHook hook;

            public Fun.Blazor.I18n.I18n i18n;

            public AdaptiveForm<RoleActionAccountCuo, string> transactionForm;

            public bool hasChanges;

            internal ErrorsBinder(bool isDisabled, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, AdaptiveForm<RoleActionAccountCuo, string> transactionForm, bool hasChanges)
            {
                this.isDisabled = isDisabled;
                this.hook = hook;
                this.i18n = i18n;
                this.transactionForm = transactionForm;
                this.hasChanges = hasChanges;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isErrorsEmpty)
            {
                // The share store is looked up through the component hook each time this runs.
                IStoreManager store = (IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook);
                // CreateCVal is asked for the value under this key, with false as the initial
                // value; the save button's saving state follows it.
                IAdaptiveValue<bool> isSaving = (IAdaptiveValue<bool>)store.CreateCVal<bool>("logistics-transaction-IsSaving", false);
                return AValModule.bind<bool, NodeRenderFragment>(new SaveEnabledSelector(isDisabled, hook, i18n, transactionForm, hasChanges, isErrorsEmpty), isSaving);
            }
        }

        /// <summary>
        /// Tests whether an F# list of error messages is empty.
        /// </summary>
        [Serializable]
        internal sealed class IsEmptyListTester : FSharpFunc<FSharpList<string>, bool>
        {
            internal static readonly IsEmptyListTester Instance = new IsEmptyListTester();

            internal IsEmptyListTester()
            {
            }

            public override bool Invoke(FSharpList<string> list)
            {
                // An empty F# list is the only list node whose tail is null, so a null tail means
                // no errors.
                return (object)list.TailOrNull == null;
            }
        }

        /// <summary>
        /// Outer link of the save-button binding: for each has-changes value, it derives an
        /// errors-empty flag from the form's error list and binds ErrorsBinder to it.
        /// </summary>
        [Serializable]
        internal sealed class ValidationBinder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            public bool isDisabled;

            public IComponentHook hook;

            public Fun.Blazor.I18n.I18n i18n;

            public AdaptiveForm<RoleActionAccountCuo, string> transactionForm;

            internal ValidationBinder(bool isDisabled, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, AdaptiveForm<RoleActionAccountCuo, string> transactionForm)
            {
                this.isDisabled = isDisabled;
                this.hook = hook;
                this.i18n = i18n;
                this.transactionForm = transactionForm;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool hasChanges)
            {
                // Maps the form's error list to true when the list is empty.
                IAdaptiveValue<bool> isErrorsEmpty = AValModule.map<FSharpList<string>, bool>(IsEmptyListTester.Instance, transactionForm.UseErrors());
                return AValModule.bind<bool, NodeRenderFragment>(new ErrorsBinder(isDisabled, hook, i18n, transactionForm, hasChanges), isErrorsEmpty);
            }
        }

        [Serializable]
        internal sealed partial class TransactionFormState
        {
            public bool isDisabled;

            public RoleActionAccountCuo transaction;

            public IComponentHook hook;

            public Fun.Blazor.I18n.I18n i18n;

            /// <summary>
            /// The one form created by TransactionFormRenderer; the buttons read its changes and
            /// errors and write back to it.
            /// </summary>
            public AdaptiveForm<RoleActionAccountCuo, string> transactionForm;

            public TransactionFormState(bool isDisabled, RoleActionAccountCuo transaction, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, AdaptiveForm<RoleActionAccountCuo, string> transactionForm)
            {
                this.isDisabled = isDisabled;
                this.transaction = transaction;
                this.hook = hook;
                this.i18n = i18n;
                this.transactionForm = transactionForm;
            }

            /// <summary>The action row: cancel (follows the saving flag and the changes), then save (follows the changes and the errors).</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // A flex row pushes the buttons to the right edge with an 8px gap between them.
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "display: flex; justify-content: flex-end; gap: 8px; margin-top: 12px;");
                // Cancel comes first, then save. Each is an adaptive node that re-renders on its
                // own when its inputs change.
                IEnumerable<NodeRenderFragment> buttons = new NodeRenderFragment[]
                {
                    Fun.Blazor.DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(new SavingStateBinder(transaction, i18n, transactionForm), Hooks.IsSaving(hook))),
                    Fun.Blazor.DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(new ValidationBinder(isDisabled, hook, i18n, transactionForm), transactionForm.UseHasChanges())),
                };
                // The region gives the buttons their own sequence space, so
                // LoadingFragments.Sequence can start at 0 without clashing with the div's
                // numbers.
                builder.OpenRegion(index + 2);
                LanriNor.Client.Logistics.LoadingFragments.Sequence(buttons, comp, builder, 0);
                builder.CloseRegion();
                builder.CloseElement();
                // The div used index, its style used index + 1 and the region used index + 2, so
                // the next free number is index + 3.
                return index + 3;
            }
        }

        /// <summary>
        /// Selects the cost centres allowed as the source for the captured action type, by account
        /// type alone. For example, action type 3 allows only sources of account type 4, and action
        /// type 12 only sources of type 5.
        /// </summary>
        [Serializable]
        internal sealed class ActionTypeFilter : FSharpFunc<CostCenter, bool>
        {
            public int actionTypeNr;

            internal ActionTypeFilter(int actionTypeNr)
            {
                this.actionTypeNr = actionTypeNr;
            }

            public override bool Invoke(CostCenter fromCostCenter)
            {
                switch (actionTypeNr)
                {
                    case 1:
                        return fromCostCenter.AccountTypeNr == 1;
                    case 2:
                        return fromCostCenter.AccountTypeNr == 2;
                    case 3:
                        return fromCostCenter.AccountTypeNr == 4;
                    case 4:
                        return fromCostCenter.AccountTypeNr == 3;
                    case 5:
                        return fromCostCenter.AccountTypeNr == 4;
                    case 6:
                        return fromCostCenter.AccountTypeNr == 1;
                    case 7:
                        return fromCostCenter.AccountTypeNr == 3;
                    case 8:
                        return fromCostCenter.AccountTypeNr == 4;
                    case 9:
                        return fromCostCenter.AccountTypeNr == 1;
                    case 10:
                        return fromCostCenter.AccountTypeNr == 2;
                    case 11:
                        return fromCostCenter.AccountTypeNr == 2;
                    case 12:
                        return fromCostCenter.AccountTypeNr == 5;
                    // An action type outside 1 to 12 lets every cost centre through.
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Renders the linear loader inside its own region while loading, and an empty region
        /// otherwise.
        /// </summary>
        [Serializable]
        internal sealed class LoadingIndicator
        {
            public bool isLoading;

            public LoadingIndicator(bool isLoading)
            {
                this.isLoading = isLoading;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                // Inside the region the loader starts at 0, and the outer number advances by
                // exactly one whether or not the loader is drawn.
                builder.OpenRegion(sequence);
                if (isLoading)
                {
                    Loader.linearLoader(comp, builder, 0);
                }

                builder.CloseRegion();
                return sequence + 1;
            }
        }

        [Serializable]
        internal sealed partial class NodeCollection
        {
            /// <summary>
            /// The source-block nodes, rendered in order through LoadingFragments.Sequence.
            /// </summary>
            public IEnumerable<NodeRenderFragment> nodes;

            public NodeCollection(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
        }

        /// <summary>
        /// Builds the source cost-centre block for one action type, one loaded list and one
        /// AccountNrFrom state. The block holds the selector, the field's errors, and a loader
        /// slot.
        /// </summary>
        [Serializable]
        internal sealed class FromCostCentersFragment : FSharpFunc<Tuple<Tuple<int, FSharpFunc<int, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public bool isDisabled;

            public Fun.Blazor.I18n.I18n i18n;

            public int actionTypeNr;

            public bool isLoading;

            public FSharpList<CostCenter> costCenters;

            internal FromCostCentersFragment(bool isDisabled, Fun.Blazor.I18n.I18n i18n, int actionTypeNr, bool isLoading, FSharpList<CostCenter> costCenters)
            {
                this.isDisabled = isDisabled;
                this.i18n = i18n;
                this.actionTypeNr = actionTypeNr;
                this.isLoading = isLoading;
                this.costCenters = costCenters;
            }

            /// <summary>
            /// field pairs the current number and its setter with the field's validation messages.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Tuple<int, FSharpFunc<int, Unit>>, FSharpList<string>> field)
            {
                FSharpList<string> errors = field.Item2;
                Tuple<int, FSharpFunc<int, Unit>> binding = field.Item1;
                // Only cost centres that ActionTypeFilter accepts for this action type are offered
                // as sources. The target side works from the unfiltered list.
                FSharpList<CostCenter> fromCostCenters = ListModule.Filter<CostCenter>(new ActionTypeFilter(actionTypeNr), costCenters);
                // Three nodes in a fixed order: the selector with its translated label, the error
                // view, and the loader slot.
                IEnumerable<NodeRenderFragment> nodes = new NodeRenderFragment[3]
                {
                    costCenterSelector(i18n, isDisabled, i18n.tran("Domain.Logistics.From", Array.Empty<object>()), binding.Item1, binding.Item2, fromCostCenters),
                    BasicControls.errorView(errors),
                    new NodeRenderFragment(new LoadingIndicator(isLoading).Invoke)
                };
                return AValModule.constant(new NodeRenderFragment(new NodeCollection(nodes).Invoke));
            }
        }

        /// <summary>
        /// Binds the source block to the AccountNrFrom field and its errors, for one action type
        /// and one snapshot of the loaded cost centres.
        /// </summary>
        [Serializable]
        internal sealed class ActionTypeCostCenterBinder : FSharpFunc<Tuple<FSharpList<CostCenter>, bool>, IAdaptiveValue<NodeRenderFragment>>
        {
            public bool isDisabled;

            public Fun.Blazor.I18n.I18n i18n;

            public AdaptiveForm<RoleActionAccountCuo, string> transactionForm;

            public int actionTypeNr;

            internal ActionTypeCostCenterBinder(bool isDisabled, Fun.Blazor.I18n.I18n i18n, AdaptiveForm<RoleActionAccountCuo, string> transactionForm, int actionTypeNr)
            {
                this.isDisabled = isDisabled;
                this.i18n = i18n;
                this.transactionForm = transactionForm;
                this.actionTypeNr = actionTypeNr;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<CostCenter>, bool> loaded)
            {
                bool isLoading = loaded.Item2;
                FSharpList<CostCenter> costCenters = loaded.Item1;
                // A change to the source number or its errors reruns FromCostCentersFragment with
                // the same list and action type.
                return AValModule.bind<Tuple<Tuple<int, FSharpFunc<int, Unit>>, FSharpList<string>>, NodeRenderFragment>(
                    new FromCostCentersFragment(isDisabled, i18n, actionTypeNr, isLoading, costCenters),
                    transactionForm.UseFieldWithErrors<int>(x => x.AccountNrFrom));
            }
        }

        /// <summary>
        /// Turns the cost-centre loading state into a list and a loading flag for the source block.
        /// Where the state carries no list, the empty list given at construction is used.
        /// </summary>
        [Serializable]
        internal sealed class LoadingStateMapper : FSharpFunc<LoadingState<FSharpList<CostCenter>>, Tuple<FSharpList<CostCenter>, bool>>
        {
            public FSharpList<CostCenter> defaultValue;

            internal LoadingStateMapper(FSharpList<CostCenter> defaultValue)
            {
                this.defaultValue = defaultValue;
            }

            public override Tuple<FSharpList<CostCenter>, bool> Invoke(LoadingState<FSharpList<CostCenter>> x)
            {
                switch (x.Tag)
                {
                    // Tag 0 carries no list and is not loading, so the result is the default list
                    // with false.
                    case 0:
                        return new Tuple<FSharpList<CostCenter>, bool>(defaultValue, false);
                    // Tag 1 is loading with no list, so the result is the default list with true,
                    // and the loader shows.
                    case 1:
                        return new Tuple<FSharpList<CostCenter>, bool>(defaultValue, true);
                    // Tag 3 carries a previous list while loading again: that list is shown
                    // together with the loader.
                    case 3:
                        {
                            var reloading = (LoadingState<FSharpList<CostCenter>>.Reloading)x;
                            return new Tuple<FSharpList<CostCenter>, bool>(reloading.Item, true);
                        }
                    // Any other tag is cast to Loaded; its list is shown and the loader is hidden.
                    default:
                        {
                            var loaded = (LoadingState<FSharpList<CostCenter>>.Loaded)x;
                            return new Tuple<FSharpList<CostCenter>, bool>(loaded.Item, false);
                        }
                }
            }
        }

        /// <summary>
        /// Outer link of the source block: for each action type, it fetches the cost-centre loading
        /// state, maps it to a list and flag, and binds ActionTypeCostCenterBinder to the result.
        /// </summary>
        [Serializable]
        internal sealed class CostCenterLoadBinder : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
        {
            public bool isDisabled;

            public IComponentHook hook;

            public Fun.Blazor.I18n.I18n i18n;

            public AdaptiveForm<RoleActionAccountCuo, string> transactionForm;

            internal CostCenterLoadBinder(bool isDisabled, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, AdaptiveForm<RoleActionAccountCuo, string> transactionForm)
            {
                this.isDisabled = isDisabled;
                this.hook = hook;
                this.i18n = i18n;
                this.transactionForm = transactionForm;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(int actionTypeNr)
            {
                ActionTypeCostCenterBinder binder = new ActionTypeCostCenterBinder(isDisabled, i18n, transactionForm, actionTypeNr);
                // The cost-centre hook is called each time this runs, that is, on each new action
                // type value.
                ChangeableValue<LoadingState<FSharpList<CostCenter>>> costCenters = Hooks_AppBasic.CostCentersHook(hook, null);
                FSharpList<CostCenter> empty = FSharpList<CostCenter>.Empty;
                // The cast lets AValModule.map read the changeable value as a plain adaptive
                // value.
                IAdaptiveValue<Tuple<FSharpList<CostCenter>, bool>> mapped = AValModule.map<LoadingState<FSharpList<CostCenter>>, Tuple<FSharpList<CostCenter>, bool>>(new LoadingStateMapper(empty), (IAdaptiveValue<LoadingState<FSharpList<CostCenter>>>)costCenters);
                // A new load state or a new action type rebuilds the whole source block.
                return AValModule.bind<Tuple<FSharpList<CostCenter>, bool>, NodeRenderFragment>(binder, mapped);
            }
        }

        /// <summary>
        /// Finds the source cost centre in the loaded list by the form's AccountNrFrom.
        /// </summary>
        [Serializable]
        internal sealed class FromCostCenterMatcher : FSharpFunc<CostCenter, bool>
        {
            public int fromCostCenterNr;

            internal FromCostCenterMatcher(int fromCostCenterNr)
            {
                this.fromCostCenterNr = fromCostCenterNr;
            }

            public override bool Invoke(CostCenter x)
            {
                return x.Nr == fromCostCenterNr;
            }
        }

        /// <summary>
        /// Sort key for the target list: the caption.
        /// </summary>
        [Serializable]
        internal sealed class CaptionSelectorSorted : FSharpFunc<CostCenter, string>
        {
            internal static readonly CaptionSelectorSorted Instance = new CaptionSelectorSorted();

            internal CaptionSelectorSorted()
            {
            }

            public override string Invoke(CostCenter x)
            {
                return x.Caption;
            }
        }

        /// <summary>
        /// Decides whether a cost centre may be offered as the target for the captured action type
        /// and source. The checks run in a fixed order, and each early return skips the later ones.
        /// </summary>
        [Serializable]
        internal sealed class ToCostCenterFilter : FSharpFunc<CostCenter, bool>
        {
            public int actionTypeNr;

            public int fromCostCenterNr;

            public CostCenter from;

            internal ToCostCenterFilter(int actionTypeNr, int fromCostCenterNr, CostCenter from)
            {
                this.actionTypeNr = actionTypeNr;
                this.fromCostCenterNr = fromCostCenterNr;
                this.from = from;
            }

            public override bool Invoke(CostCenter toCostCenter)
            {
                // Action type 9 accepts any cost centre of account type 1. It returns before the
                // site and same-number checks, so neither applies to it.
                if (actionTypeNr == 9)
                {
                    return toCostCenter.AccountTypeNr == 1;
                }

                // From here on, only cost centres at the source's site qualify.
                if (toCostCenter.SiteNr != from.SiteNr)
                {
                    return false;
                }

                // Action type 10 accepts same-site cost centres of account type 2, and it returns
                // before the same-number check.
                if (actionTypeNr == 10)
                {
                    return toCostCenter.AccountTypeNr == 2;
                }

                // Other action types exclude the source itself before deferring to IsValidTarget.
                if (toCostCenter.Nr == fromCostCenterNr)
                {
                    return false;
                }

                // Example: for action type 4 and a source Nr 7 at site 3, a target must be at site
                // 3, must not be Nr 7, and must have account type 1.
                return IsValidTarget(actionTypeNr, from, toCostCenter, null);
            }
        }

        [Serializable]
        internal sealed partial class ToNodeCollection
        {
            /// <summary>
            /// The target-block nodes, rendered in order through LoadingFragments.Sequence.
            /// </summary>
            public IEnumerable<NodeRenderFragment> nodes;

            public ToNodeCollection(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
        }

        /// <summary>
        /// Builds the target block from the already filtered and sorted target list. The block
        /// holds the selector bound to AccountNrTo, the error view, and a loader while loading.
        /// </summary>
        [Serializable]
        internal sealed class ToCostCenterFragment : FSharpFunc<Tuple<Tuple<int, FSharpFunc<int, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public bool isDisabled;

            public Fun.Blazor.I18n.I18n i18n;

            public bool isLoading;

            public FSharpList<CostCenter> toCostCenters;

            internal ToCostCenterFragment(bool isDisabled, Fun.Blazor.I18n.I18n i18n, bool isLoading, FSharpList<CostCenter> toCostCenters)
            {
                this.isDisabled = isDisabled;
                this.i18n = i18n;
                this.isLoading = isLoading;
                this.toCostCenters = toCostCenters;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Tuple<int, FSharpFunc<int, Unit>>, FSharpList<string>> field)
            {
                FSharpList<string> errors = field.Item2;
                Tuple<int, FSharpFunc<int, Unit>> binding = field.Item1;
                List<NodeRenderFragment> nodes = new List<NodeRenderFragment>();
                // The selector sorts again by caption and looks for its current value only in the
                // filtered list. A stored target that no longer qualifies therefore shows as
                // empty, and nothing here clears the stored number.
                nodes.Add(costCenterSelector(i18n, isDisabled, i18n.tran("WT.RoleActionAccount.cmtAccountNrTo", Array.Empty<object>()), binding.Item1, binding.Item2, toCostCenters));
                nodes.Add(BasicControls.errorView(errors));
                // Unlike the source block, the loader node is added only while loading, so the
                // list holds two or three nodes.
                if (isLoading)
                {
                    nodes.Add(Loader.linearLoader);
                }

                return AValModule.constant(new NodeRenderFragment(new ToNodeCollection(nodes).Invoke));
            }
        }

        /// <summary>
        /// Innermost filter step of the target block: for one source number, it finds the source
        /// cost centre, computes the allowed targets, and binds the AccountNrTo field.
        /// </summary>
        [Serializable]
        internal sealed class FromCostCenterBinder : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
        {
            public bool isDisabled;

            public Fun.Blazor.I18n.I18n i18n;

            public AdaptiveForm<RoleActionAccountCuo, string> transactionForm;

            public bool isLoading;

            public FSharpList<CostCenter> costCenters;

            public int actionTypeNr;

            internal FromCostCenterBinder(bool isDisabled, Fun.Blazor.I18n.I18n i18n, AdaptiveForm<RoleActionAccountCuo, string> transactionForm, bool isLoading, FSharpList<CostCenter> costCenters, int actionTypeNr)
            {
                this.isDisabled = isDisabled;
                this.i18n = i18n;
                this.transactionForm = transactionForm;
                this.isLoading = isLoading;
                this.costCenters = costCenters;
                this.actionTypeNr = actionTypeNr;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(int fromCostCenterNr)
            {
                // Looks up the source by number in the full loaded list, not in the
                // source-filtered one.
                FSharpOption<CostCenter> from = ListModule.TryFind<CostCenter>(new FromCostCenterMatcher(fromCostCenterNr), costCenters);
                FSharpList<CostCenter> toCostCenters;
                // With no matching source, for example a number absent from the list, the target
                // list is empty.
                if (from == null)
                {
                    toCostCenters = FSharpList<CostCenter>.Empty;
                }
                else
                {
                    // Filters with ToCostCenterFilter, then sorts by caption. ListModule.SortBy is
                    // stable, so equal captions keep their load order.
                    FSharpList<CostCenter> matching = ListModule.Filter<CostCenter>(new ToCostCenterFilter(actionTypeNr, fromCostCenterNr, from.Value), costCenters);
                    toCostCenters = ListModule.SortBy<CostCenter, string>(CaptionSelectorSorted.Instance, matching);
                }

                // A change to AccountNrTo or its errors re-renders only the target block, without
                // recomputing the filtered list.
                return AValModule.bind<Tuple<Tuple<int, FSharpFunc<int, Unit>>, FSharpList<string>>, NodeRenderFragment>(
                    new ToCostCenterFragment(isDisabled, i18n, isLoading, toCostCenters),
                    transactionForm.UseFieldWithErrors<int>(x => x.AccountNrTo));
            }
        }

        /// <summary>
        /// Middle link of the target block: for one action type, it binds FromCostCenterBinder to
        /// the AccountNrFrom value, so choosing a new source recomputes the targets.
        /// </summary>
        [Serializable]
        internal sealed class ActionTypeBinder : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
        {
            public bool isDisabled;

            public Fun.Blazor.I18n.I18n i18n;

            public AdaptiveForm<RoleActionAccountCuo, string> transactionForm;

            public bool isLoading;

            public FSharpList<CostCenter> costCenters;

            internal ActionTypeBinder(bool isDisabled, Fun.Blazor.I18n.I18n i18n, AdaptiveForm<RoleActionAccountCuo, string> transactionForm, bool isLoading, FSharpList<CostCenter> costCenters)
            {
                this.isDisabled = isDisabled;
                this.i18n = i18n;
                this.transactionForm = transactionForm;
                this.isLoading = isLoading;
                this.costCenters = costCenters;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(int actionTypeNr)
            {
                // Only the source value is needed here; the source errors appear in the source
                // block.
                return AValModule.bind<int, NodeRenderFragment>(
                    new FromCostCenterBinder(isDisabled, i18n, transactionForm, isLoading, costCenters, actionTypeNr),
                    transactionForm.UseFieldValue<int>(x => x.AccountNrFrom));
            }
        }

        /// <summary>
        /// Outer link of the target block: for each snapshot of the loaded cost centres, it binds
        /// ActionTypeBinder to the ActionTypeNr field. The full chain runs load state, action type,
        /// source number, then target field.
        /// </summary>
        [Serializable]
        internal sealed class ToCostCenterBinder : FSharpFunc<Tuple<FSharpList<CostCenter>, bool>, IAdaptiveValue<NodeRenderFragment>>
        {
            public bool isDisabled;

            public Fun.Blazor.I18n.I18n i18n;

            public AdaptiveForm<RoleActionAccountCuo, string> transactionForm;

            internal ToCostCenterBinder(bool isDisabled, Fun.Blazor.I18n.I18n i18n, AdaptiveForm<RoleActionAccountCuo, string> transactionForm)
            {
                this.isDisabled = isDisabled;
                this.i18n = i18n;
                this.transactionForm = transactionForm;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<CostCenter>, bool> loaded)
            {
                bool isLoading = loaded.Item2;
                FSharpList<CostCenter> costCenters = loaded.Item1;
                return AValModule.bind<int, NodeRenderFragment>(
                    new ActionTypeBinder(isDisabled, i18n, transactionForm, isLoading, costCenters),
                    transactionForm.UseFieldValue<int>(x => x.ActionTypeNr));
            }
        }

        /// <summary>
        /// Same mapping as LoadingStateMapper, used for the target block. Tags 0 and 1 give the
        /// default list, tag 3 gives the reloading list with the loader, and any other tag gives
        /// the loaded list.
        /// </summary>
        [Serializable]
        internal sealed class DefaultLoadingMapper : FSharpFunc<LoadingState<FSharpList<CostCenter>>, Tuple<FSharpList<CostCenter>, bool>>
        {
            public FSharpList<CostCenter> defaultValue;

            internal DefaultLoadingMapper(FSharpList<CostCenter> defaultValue)
            {
                this.defaultValue = defaultValue;
            }

            public override Tuple<FSharpList<CostCenter>, bool> Invoke(LoadingState<FSharpList<CostCenter>> x)
            {
                switch (x.Tag)
                {
                    case 0:
                        return new Tuple<FSharpList<CostCenter>, bool>(defaultValue, false);
                    case 1:
                        return new Tuple<FSharpList<CostCenter>, bool>(defaultValue, true);
                    case 3:
                        {
                            var reloading = (LoadingState<FSharpList<CostCenter>>.Reloading)x;
                            return new Tuple<FSharpList<CostCenter>, bool>(reloading.Item, true);
                        }
                    default:
                        {
                            var loaded = (LoadingState<FSharpList<CostCenter>>.Loaded)x;
                            return new Tuple<FSharpList<CostCenter>, bool>(loaded.Item, false);
                        }
                }
            }
        }

        /// <summary>
        /// Writes Label at one sequence number; it is the first attribute of the caption field.
        /// </summary>
        [Serializable]
        internal sealed class LabelAttribute
        {
            public string x;

            public LabelAttribute(string x)
            {
                this.x = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Label", (object)x);
                return index + 1;
            }
        }

        /// <summary>
        /// Bridges the text field's ValueChanged to the form's string setter.
        /// </summary>
        [Serializable]
        internal sealed class StringCallbackInvoker
        {
            public FSharpFunc<string, Unit> fn;

            public StringCallbackInvoker(FSharpFunc<string, Unit> fn)
            {
                this.fn = fn;
            }

            internal void Invoke(string value)
            {
                fn.Invoke(value);
            }
        }

        /// <summary>
        /// Writes the caption field's Value and ValueChanged at index and index + 1, and returns
        /// index + 2.
        /// </summary>
        [Serializable]
        internal sealed class ValueChangeAttributes
        {
            public string value;

            public FSharpFunc<string, Unit> fn;

            public ValueChangeAttributes(string value, FSharpFunc<string, Unit> fn)
            {
                this.value = value;
                this.fn = fn;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (object)value);
                // The callback is created against comp and forwards each new text to the setter
                // from the form field binding.
                builder.AddAttribute<string>(index + 1, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(new StringCallbackInvoker(fn).Invoke)));
                return index + 2;
            }
        }

        /// <summary>
        /// Runs the label fragment and then the value fragment, chaining their sequence numbers.
        /// </summary>
        [Serializable]
        internal sealed class DualAttributeFragment
        {
            public AttrRenderFragment render;

            public AttrRenderFragment render2;

            public DualAttributeFragment(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2(comp, builder, render(comp, builder, index));
            }
        }

        /// <summary>
        /// Appends Immediate true, which makes MudTextField report value changes as the user types
        /// instead of when the field loses focus.
        /// </summary>
        [Serializable]
        internal sealed class ImmediateAttribute
        {
            public AttrRenderFragment render;

            public ImmediateAttribute(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int seq = render(comp, builder, index);
                builder.AddAttribute(seq, "Immediate", true);
                return seq + 1;
            }
        }

        /// <summary>
        /// Appends ReadOnly from isDisabled after the wrapped attributes.
        /// </summary>
        [Serializable]
        internal sealed class ReadOnlyAttribute
        {
            public bool isDisabled;

            public AttrRenderFragment render;

            public ReadOnlyAttribute(bool isDisabled, AttrRenderFragment render)
            {
                this.isDisabled = isDisabled;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int seq = render(comp, builder, index);
                builder.AddAttribute(seq, "ReadOnly", isDisabled);
                return seq + 1;
            }
        }

        /// <summary>
        /// Writes Error, which is true when the field has validation messages.
        /// </summary>
        [Serializable]
        internal sealed class ErrorAttribute
        {
            public bool x;

            public ErrorAttribute(bool x)
            {
                this.x = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Error", x);
                return index + 1;
            }
        }

        /// <summary>
        /// Appends ErrorText, the joined messages, after the Error flag.
        /// </summary>
        [Serializable]
        internal sealed class ErrorTextAttribute
        {
            public AttrRenderFragment render;

            public string x;

            public ErrorTextAttribute(AttrRenderFragment render, string x)
            {
                this.render = render;
                this.x = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int seq = render(comp, builder, index);
                builder.AddAttribute(seq, "ErrorText", (object)x);
                return seq + 1;
            }
        }

        /// <summary>
        /// Chains the read-only prefix with the error attributes.
        /// </summary>
        [Serializable]
        internal sealed class ErrorAttributeChain
        {
            public AttrRenderFragment render;

            public AttrRenderFragment render2;

            public ErrorAttributeChain(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2(comp, builder, render(comp, builder, index));
            }
        }

        /// <summary>
        /// Writes Required and RequiredError for the caption field at two consecutive numbers.
        /// </summary>
        [Serializable]
        internal sealed class RequiredValidation
        {
            public string x;

            public RequiredValidation(string x)
            {
                this.x = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Required", true);
                int seq = index + 1;
                builder.AddAttribute(seq, "RequiredError", (object)x);
                return seq + 1;
            }
        }

        /// <summary>
        /// Renders the MudTextField bound to the transaction's Caption, with the translated label,
        /// immediate updates, read-only state, validation errors and the required rule.
        /// </summary>
        [Serializable]
        internal sealed class DescriptionTextField
        {
            public bool isDisabled;

            public Fun.Blazor.I18n.I18n i18n;

            public FSharpList<string> errors;

            public Tuple<string, FSharpFunc<string, Unit>> binding;

            public DescriptionTextField(bool isDisabled, Fun.Blazor.I18n.I18n i18n, FSharpList<string> errors, Tuple<string, FSharpFunc<string, Unit>> binding)
            {
                this.isDisabled = isDisabled;
                this.i18n = i18n;
                this.errors = errors;
                this.binding = binding;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Traced from index 0: Label 1, Value 2, ValueChanged 3, Immediate 4, ReadOnly 5,
                // Error 6, ErrorText 7, Required 8 and RequiredError 9. The method returns 10.
                builder.OpenComponent<MudTextField<string>>(index);
                // The caption field is labelled with the Domain.CostCenter.Descript text.
                string label = i18n.tran("Domain.CostCenter.Descript", Array.Empty<object>());
                AttrRenderFragment labelAttr = new AttrRenderFragment(new LabelAttribute(label).Invoke);
                AttrRenderFragment valueAttr = new AttrRenderFragment(new ValueChangeAttributes(binding.Item1, binding.Item2).Invoke);
                AttrRenderFragment labelAndValue = new AttrRenderFragment(new DualAttributeFragment(labelAttr, valueAttr).Invoke);
                AttrRenderFragment immediate = new AttrRenderFragment(new ImmediateAttribute(labelAndValue).Invoke);
                AttrRenderFragment readOnly = new AttrRenderFragment(new ReadOnlyAttribute(isDisabled, immediate).Invoke);
                // Error is set whenever the message list has at least one entry.
                bool hasErrors = !SeqModule.IsEmpty<string>(errors);
                AttrRenderFragment errorFlag = new AttrRenderFragment(new ErrorAttribute(hasErrors).Invoke);
                // Messages are joined with a comma and a space, so two messages a and b give a, b;
                // an empty list gives an empty string.
                string errorText = StringModule.Concat(", ", errors);
                AttrRenderFragment errorAttrs = new AttrRenderFragment(new ErrorTextAttribute(errorFlag, errorText).Invoke);
                AttrRenderFragment withErrors = new AttrRenderFragment(new ErrorAttributeChain(readOnly, errorAttrs).Invoke);
                string requiredError = i18n.tran("Validation.Required", Array.Empty<object>());
                AttrRenderFragment required = new AttrRenderFragment(new RequiredValidation(requiredError).Invoke);
                // Required runs last, starting from the number the error chain returns.
                int seq = required(comp, builder, withErrors(comp, builder, index + 1));
                builder.CloseComponent();
                // seq already points past RequiredError, so it is returned without adding one.
                return seq;
            }
        }

        /// <summary>
        /// Binds the caption field: for each value, setter and message list of Caption, it yields a
        /// constant DescriptionTextField node.
        /// </summary>
        [Serializable]
        internal sealed class TextFieldBinder : FSharpFunc<Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public bool isDisabled;

            public Fun.Blazor.I18n.I18n i18n;

            internal TextFieldBinder(bool isDisabled, Fun.Blazor.I18n.I18n i18n)
            {
                this.isDisabled = isDisabled;
                this.i18n = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>> field)
            {
                FSharpList<string> errors = field.Item2;
                Tuple<string, FSharpFunc<string, Unit>> binding = field.Item1;
                return AValModule.constant(new NodeRenderFragment(new DescriptionTextField(isDisabled, i18n, errors, binding).Invoke));
            }
        }

        /// <summary>
        /// Keys the action-type select by the transaction-type list, then writes its Label.
        /// </summary>
        [Serializable]
        internal sealed class TransactionTypeLabel
        {
            public FSharpList<TransactionType> transactionTypes;

            public string x;

            public TransactionTypeLabel(FSharpList<TransactionType> transactionTypes, string x)
            {
                this.transactionTypes = transactionTypes;
                this.x = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // SetKey acts on the MudSelect just opened. With the list as its key, a different
                // list instance makes Blazor replace the select instead of updating it. This
                // fragment is first in the chain, so the key is set before any attribute.
                builder.SetKey(transactionTypes);
                builder.AddAttribute(index, "Label", (object)x);
                return index + 1;
            }
        }

        /// <summary>
        /// Bridges the select's int ValueChanged to the form's setter for ActionTypeNr.
        /// </summary>
        [Serializable]
        internal sealed class IntCallbackInvoker
        {
            public FSharpFunc<int, Unit> setItem;

            public IntCallbackInvoker(FSharpFunc<int, Unit> setItem)
            {
                this.setItem = setItem;
            }

            internal void Invoke(int value)
            {
                setItem.Invoke(value);
            }
        }

        /// <summary>
        /// Appends the select's Value and ValueChanged after the wrapped label, using two numbers.
        /// </summary>
        [Serializable]
        internal sealed class ValueAttribute
        {
            public FSharpFunc<int, Unit> setItem;

            public int item;

            public AttrRenderFragment render;

            public ValueAttribute(FSharpFunc<int, Unit> setItem, int item, AttrRenderFragment render)
            {
                this.setItem = setItem;
                this.item = item;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int seq = render(comp, builder, index);
                builder.AddAttribute(seq, "Value", (object)item);
                builder.AddAttribute<int>(seq + 1, "ValueChanged", EventCallback.Factory.Create<int>(comp, new Action<int>(new IntCallbackInvoker(setItem).Invoke)));
                return seq + 2;
            }
        }

        /// <summary>
        /// Appends ReadOnly from isDisabled for the action-type select.
        /// </summary>
        [Serializable]
        internal sealed class ReadOnlyFragment
        {
            public bool isDisabled;

            public AttrRenderFragment render;

            public ReadOnlyFragment(bool isDisabled, AttrRenderFragment render)
            {
                this.isDisabled = isDisabled;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int seq = render(comp, builder, index);
                builder.AddAttribute(seq, "ReadOnly", isDisabled);
                return seq + 1;
            }
        }

        /// <summary>
        /// Writes Required and RequiredError for the action-type select.
        /// </summary>
        [Serializable]
        internal sealed class RequiredValidation2
        {
            public string x;

            public RequiredValidation2(string x)
            {
                this.x = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Required", true);
                int seq = index + 1;
                builder.AddAttribute(seq, "RequiredError", (object)x);
                return seq + 1;
            }
        }

        /// <summary>
        /// Chains the read-only prefix with the required attributes.
        /// </summary>
        [Serializable]
        internal sealed class RequiredChain
        {
            public AttrRenderFragment render;

            public AttrRenderFragment render2;

            public RequiredChain(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2(comp, builder, render(comp, builder, index));
            }
        }

        /// <summary>
        /// Writes Error, which is true when the action type has validation messages.
        /// </summary>
        [Serializable]
        internal sealed class ErrorFlagAttribute
        {
            public bool x;

            public ErrorFlagAttribute(bool x)
            {
                this.x = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Error", x);
                return index + 1;
            }
        }

        /// <summary>
        /// Appends ErrorText with the joined action-type messages.
        /// </summary>
        [Serializable]
        internal sealed class ErrorTextAttribute2
        {
            public AttrRenderFragment render;

            public string x;

            public ErrorTextAttribute2(AttrRenderFragment render, string x)
            {
                this.render = render;
                this.x = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int seq = render(comp, builder, index);
                builder.AddAttribute(seq, "ErrorText", (object)x);
                return seq + 1;
            }
        }

        /// <summary>
        /// Chains the required prefix with the error attributes.
        /// </summary>
        [Serializable]
        internal sealed class AttributePair5
        {
            public AttrRenderFragment render;

            public AttrRenderFragment render2;

            public AttributePair5(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2(comp, builder, render(comp, builder, index));
            }
        }

        /// <summary>
        /// Appends the outlined variant as the select's last attribute before ChildContent.
        /// </summary>
        [Serializable]
        internal sealed class VariantAttribute
        {
            public AttrRenderFragment render;

            public VariantAttribute(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int seq = render(comp, builder, index);
                builder.AddAttribute(seq, "Variant", (object)Variant.Outlined);
                return seq + 1;
            }
        }

        /// <summary>
        /// Sort key for transaction types: the caption.
        /// </summary>
        [Serializable]
        internal sealed class TransactionTypeCaption : FSharpFunc<TransactionType, string>
        {
            internal static readonly TransactionTypeCaption Instance = new TransactionTypeCaption();

            internal TransactionTypeCaption()
            {
            }

            public override string Invoke(TransactionType x)
            {
                return x.Caption;
            }
        }

        /// <summary>
        /// Writes an int Value attribute at one sequence number.
        /// </summary>
        [Serializable]
        internal sealed class IntValueAttribute
        {
            public int x;

            public IntValueAttribute(int x)
            {
                this.x = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (object)x);
                return index + 1;
            }
        }

        /// <summary>
        /// Renders a transaction type as a span showing its caption, coloured from the type's Color
        /// through intToRGB at full opacity.
        /// </summary>
        [Serializable]
        internal sealed class TransactionTypeRow
        {
            public TransactionType item;

            public TransactionTypeRow(TransactionType item)
            {
                this.item = item;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)Fun.Blazor.DslElements_generated.span).Name);
                int seq = index + 1;
                // The StringBuilder comes from Fun.Blazor's pool and goes back in finally, even
                // when formatting throws.
                StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // Example: a Color of 255 gives rgba(255, 0, 0, 1.000000), because the lowest
                    // byte comes first.
                    string color = intToRGB(item.Color, 1.0);
                    // The attribute text reads color: followed by the rgba string and a semicolon.
                    builder.AddAttribute(seq, "style", style.Append("color").Append(": ").Append(color).Append("; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
                }

                int seq2 = seq + 1;
                builder.AddContent(seq2, item.Caption);
                int result = seq2 + 1;
                builder.CloseElement();
                return result;
            }
        }

        /// <summary>
        /// Adapts a node fragment to a RenderFragment, with child sequence numbers starting at 0.
        /// </summary>
        [Serializable]
        internal sealed class ComponentContent
        {
            public IComponent comp;

            public NodeRenderFragment content;

            public ComponentContent(IComponent comp, NodeRenderFragment content)
            {
                this.comp = comp;
                this.content = content;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                content(comp, tb, 0);
            }
        }

        [Serializable]
        internal sealed partial class TransactionTypeCollection
        {
            /// <summary>
            /// Transaction types, already sorted by caption, to be turned into select items.
            /// </summary>
            public IEnumerable<TransactionType> items;

            public TransactionTypeCollection(IEnumerable<TransactionType> items)
            {
                this.items = items;
            }

            /// <summary>One select item per transaction type: its number as value, its caption as text.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Every item reuses the same three sequence numbers, as a loop in a Razor template
                // does, and Blazor tells the items apart by their position.
                foreach (TransactionType item in items)
                {
                    // Copied into a local so each ChildContent lambda keeps its own item's
                    // caption.
                    string caption = item.Caption;
                    builder.OpenComponent<MudSelectItem<int>>(index);
                    // The item's Number is the value the select reports through ValueChanged, and
                    // it ends up in ActionTypeNr.
                    builder.AddAttribute(index + 1, "Value", item.Number);
                    builder.AddAttribute(index + 2, "ChildContent", (RenderFragment)(tb => tb.AddContent(0, caption)));
                    builder.CloseComponent();
                }
                // Returns index + 3 whatever the item count, including for an empty list.
                return index + 3;
            }
        }

        /// <summary>
        /// Adapts the option list to the select's ChildContent, starting at 0.
        /// </summary>
        [Serializable]
        internal sealed class ComponentContentInvoker
        {
            public NodeRenderFragment content;

            public IComponent comp;

            public ComponentContentInvoker(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                content(comp, tb, 0);
            }
        }

        /// <summary>
        /// Renders MudSelect&lt;int&gt; with the chained attributes from index + 1, followed by
        /// ChildContent holding the options.
        /// </summary>
        [Serializable]
        internal sealed class MudSelectFragment
        {
            public AttrRenderFragment attributes;

            public NodeRenderFragment content;

            public MudSelectFragment(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudSelect<int>>(index);
                int seq = attributes(comp, builder, index + 1);
                builder.AddAttribute(seq, "ChildContent", new RenderFragment(new ComponentContentInvoker(content, comp).Invoke));
                builder.CloseComponent();
                return seq + 1;
            }
        }

        [Serializable]
        internal sealed partial class NodeListCollection
        {
            /// <summary>
            /// The select node plus, while loading, the loader, rendered in order through
            /// LoadingFragments.Sequence.
            /// </summary>
            public IEnumerable<NodeRenderFragment> nodes;

            public NodeListCollection(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
        }

        /// <summary>
        /// Builds the action-type select for one loaded type list, one loading flag and one
        /// ActionTypeNr field state.
        /// </summary>
        [Serializable]
        internal sealed class TransactionTypeFragment : FSharpFunc<Tuple<Tuple<int, FSharpFunc<int, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public bool isDisabled;

            public Fun.Blazor.I18n.I18n i18n;

            public FSharpList<TransactionType> transactionTypes;

            public bool isLoading;

            internal TransactionTypeFragment(bool isDisabled, Fun.Blazor.I18n.I18n i18n, FSharpList<TransactionType> transactionTypes, bool isLoading)
            {
                this.isDisabled = isDisabled;
                this.i18n = i18n;
                this.transactionTypes = transactionTypes;
                this.isLoading = isLoading;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Tuple<int, FSharpFunc<int, Unit>>, FSharpList<string>> field)
            {
                FSharpFunc<int, Unit> setItem = field.Item1.Item2;
                int item = field.Item1.Item1;
                FSharpList<string> errors = field.Item2;
                List<NodeRenderFragment> nodes = new List<NodeRenderFragment>();
                string label = i18n.tran("Domain.Logistics.ActionType", Array.Empty<object>());
                // Attribute order: the key and Label, Value, ValueChanged, ReadOnly, Required,
                // RequiredError, Error, ErrorText and Variant. ChildContent follows in
                // MudSelectFragment.
                AttrRenderFragment labelAttr = new AttrRenderFragment(new TransactionTypeLabel(transactionTypes, label).Invoke);
                AttrRenderFragment valueAttr = new AttrRenderFragment(new ValueAttribute(setItem, item, labelAttr).Invoke);
                AttrRenderFragment readOnly = new AttrRenderFragment(new ReadOnlyFragment(isDisabled, valueAttr).Invoke);
                string requiredError = i18n.tran("Validation.Required", Array.Empty<object>());
                AttrRenderFragment required = new AttrRenderFragment(new RequiredValidation2(requiredError).Invoke);
                AttrRenderFragment withRequired = new AttrRenderFragment(new RequiredChain(readOnly, required).Invoke);
                // Error and ErrorText follow the caption field's rule: the flag is set by a
                // non-empty list, and messages are joined with a comma and a space.
                bool hasErrors = !SeqModule.IsEmpty<string>(errors);
                AttrRenderFragment errorFlag = new AttrRenderFragment(new ErrorFlagAttribute(hasErrors).Invoke);
                string errorText = StringModule.Concat(", ", errors);
                AttrRenderFragment errorAttrs = new AttrRenderFragment(new ErrorTextAttribute2(errorFlag, errorText).Invoke);
                AttrRenderFragment withErrors = new AttrRenderFragment(new AttributePair5(withRequired, errorAttrs).Invoke);
                AttrRenderFragment attributes = new AttrRenderFragment(new VariantAttribute(withErrors).Invoke);
                // Options are ordered by caption, while the list used as the select's key stays
                // unsorted.
                IEnumerable<TransactionType> sorted = SeqModule.SortBy<TransactionType, string>(TransactionTypeCaption.Instance, transactionTypes);
                NodeRenderFragment options = new NodeRenderFragment(new TransactionTypeCollection(sorted).Invoke);
                nodes.Add(new NodeRenderFragment(new MudSelectFragment(attributes, options).Invoke));
                // The loader is appended only while the type list is loading.
                if (isLoading)
                {
                    nodes.Add(Loader.linearLoader);
                }

                return AValModule.constant(new NodeRenderFragment(new NodeListCollection(nodes).Invoke));
            }
        }

        /// <summary>
        /// Binds the action-type select to the ActionTypeNr field and its errors, for one snapshot
        /// of the transaction-type list.
        /// </summary>
        [Serializable]
        internal sealed class TransactionTypeBinder : FSharpFunc<Tuple<FSharpList<TransactionType>, bool>, IAdaptiveValue<NodeRenderFragment>>
        {
            public bool isDisabled;

            public Fun.Blazor.I18n.I18n i18n;

            public AdaptiveForm<RoleActionAccountCuo, string> transactionForm;

            internal TransactionTypeBinder(bool isDisabled, Fun.Blazor.I18n.I18n i18n, AdaptiveForm<RoleActionAccountCuo, string> transactionForm)
            {
                this.isDisabled = isDisabled;
                this.i18n = i18n;
                this.transactionForm = transactionForm;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<TransactionType>, bool> loaded)
            {
                FSharpList<TransactionType> transactionTypes = loaded.Item1;
                bool isLoading = loaded.Item2;
                return AValModule.bind<Tuple<Tuple<int, FSharpFunc<int, Unit>>, FSharpList<string>>, NodeRenderFragment>(
                    new TransactionTypeFragment(isDisabled, i18n, transactionTypes, isLoading),
                    transactionForm.UseFieldWithErrors<int>(x => x.ActionTypeNr));
            }
        }

        /// <summary>
        /// Maps the transaction-type loading state to a list and a flag, following the same tag
        /// rules as the cost-centre mappers.
        /// </summary>
        [Serializable]
        internal sealed class TransactionTypeLoadingMapper : FSharpFunc<LoadingState<FSharpList<TransactionType>>, Tuple<FSharpList<TransactionType>, bool>>
        {
            public FSharpList<TransactionType> defaultValue;

            internal TransactionTypeLoadingMapper(FSharpList<TransactionType> defaultValue)
            {
                this.defaultValue = defaultValue;
            }

            public override Tuple<FSharpList<TransactionType>, bool> Invoke(LoadingState<FSharpList<TransactionType>> x)
            {
                switch (x.Tag)
                {
                    case 0:
                        return new Tuple<FSharpList<TransactionType>, bool>(defaultValue, false);
                    case 1:
                        return new Tuple<FSharpList<TransactionType>, bool>(defaultValue, true);
                    case 3:
                        {
                            var reloading = (LoadingState<FSharpList<TransactionType>>.Reloading)x;
                            return new Tuple<FSharpList<TransactionType>, bool>(reloading.Item, true);
                        }
                    default:
                        {
                            var loaded = (LoadingState<FSharpList<TransactionType>>.Loaded)x;
                            return new Tuple<FSharpList<TransactionType>, bool>(loaded.Item, false);
                        }
                }
            }
        }

        [Serializable]
        internal sealed partial class FormLayout
        {
            public bool isDisabled;

            public IComponentHook hook;

            public Fun.Blazor.I18n.I18n i18n;

            public AdaptiveForm<RoleActionAccountCuo, string> transactionForm;

            /// <summary>
            /// Prebuilt adaptive nodes for the action row, the source block and the target block,
            /// all created once by TransactionFormRenderer.
            /// </summary>
            public NodeRenderFragment actions;

            public NodeRenderFragment fromCostCenter;

            public NodeRenderFragment toCostCenter;

            public FormLayout(bool isDisabled, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, AdaptiveForm<RoleActionAccountCuo, string> transactionForm, NodeRenderFragment actions, NodeRenderFragment fromCostCenter, NodeRenderFragment toCostCenter)
            {
                this.isDisabled = isDisabled;
                this.hook = hook;
                this.i18n = i18n;
                this.transactionForm = transactionForm;
                this.actions = actions;
                this.fromCostCenter = fromCostCenter;
                this.toCostCenter = toCostCenter;
            }

            /// <summary>Caption, action type, source and target cost centre, then the action row.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The transaction-type hook is called each time the layout renders; while it
                // reports tag 1, the loader shows under the select.
                IAdaptiveValue<Tuple<FSharpList<TransactionType>, bool>> transactionTypes = AValModule.map<LoadingState<FSharpList<TransactionType>>, Tuple<FSharpList<TransactionType>, bool>>(
                    new TransactionTypeLoadingMapper(FSharpList<TransactionType>.Empty), Hooks_AppBasic.TransactionTypesHook(hook, null));
                // Fixed order: caption field, action-type select, source block, target block, then
                // the action row.
                IEnumerable<NodeRenderFragment> nodes = new NodeRenderFragment[]
                {
                    Fun.Blazor.DslAdaptive.adapt.Run(AValModule.bind<Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>, NodeRenderFragment>(new TextFieldBinder(isDisabled, i18n), transactionForm.UseFieldWithErrors<string>(x => x.Caption))),
                    Fun.Blazor.DslAdaptive.adapt.Run(AValModule.bind<Tuple<FSharpList<TransactionType>, bool>, NodeRenderFragment>(new TransactionTypeBinder(isDisabled, i18n, transactionForm), transactionTypes)),
                    fromCostCenter,
                    toCostCenter,
                    actions,
                };
                // Sequence renders the nodes starting at index, and its result is returned as the
                // next free number.
                return LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
            }
        }

        /// <summary>
        /// Render function of the DIComponent: it runs with the component's hook and wires one
        /// shared form into every part of the layout.
        /// </summary>
        [Serializable]
        internal sealed class TransactionFormRenderer : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            public bool isDisabled;

            public RoleActionAccountCuo transaction;

            internal TransactionFormRenderer(bool isDisabled, RoleActionAccountCuo transaction)
            {
                this.isDisabled = isDisabled;
                this.transaction = transaction;
            }

            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                // The i18n instance is read once here, and all the fragments built below capture
                // it.
                Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                // Creates the adaptive form initialised from the transaction; every fragment below
                // reads and writes this one instance.
                AdaptiveForm<RoleActionAccountCuo, string> transactionForm = Hooks.CreateRoleActionForm(hook, transaction);
                // The action row gets the original transaction so the cancel button can reset the
                // form to it.
                NodeRenderFragment actions = new NodeRenderFragment(new TransactionFormState(isDisabled, transaction, hook, i18n, transactionForm).Invoke);
                // The source block is bound to ActionTypeNr through CostCenterLoadBinder, then
                // ActionTypeCostCenterBinder, then FromCostCentersFragment.
                NodeRenderFragment fromCostCenter = Fun.Blazor.DslAdaptive.adapt.Run(AValModule.bind<int, NodeRenderFragment>(
                    new CostCenterLoadBinder(isDisabled, hook, i18n, transactionForm),
                    transactionForm.UseFieldValue<int>(x => x.ActionTypeNr)));
                // The target block makes its own call to the cost-centre hook and maps the result
                // with DefaultLoadingMapper.
                ChangeableValue<LoadingState<FSharpList<CostCenter>>> costCenters = Hooks_AppBasic.CostCentersHook(hook, null);
                FSharpList<CostCenter> empty = FSharpList<CostCenter>.Empty;
                IAdaptiveValue<Tuple<FSharpList<CostCenter>, bool>> mapped = AValModule.map<LoadingState<FSharpList<CostCenter>>, Tuple<FSharpList<CostCenter>, bool>>(new DefaultLoadingMapper(empty), (IAdaptiveValue<LoadingState<FSharpList<CostCenter>>>)costCenters);
                // Target chain: load state, then ActionTypeNr, AccountNrFrom and AccountNrTo, so a
                // change at any level recomputes everything below it.
                NodeRenderFragment toCostCenter = Fun.Blazor.DslAdaptive.adapt.Run(AValModule.bind<Tuple<FSharpList<CostCenter>, bool>, NodeRenderFragment>(new ToCostCenterBinder(isDisabled, i18n, transactionForm), mapped));
                // Nothing is awaited, so the layout node is returned as an already completed task.
                return Task.FromResult(new NodeRenderFragment(new FormLayout(isDisabled, hook, i18n, transactionForm, actions, fromCostCenter, toCostCenter).Invoke));
            }
        }

        /// <summary>
        /// Mounts DIComponent&lt;IComponentHook&gt; for one transaction and hands it
        /// TransactionFormRenderer as its render function.
        /// </summary>
        [Serializable]
        internal sealed class DiComponentFragment
        {
            public bool isDisabled;

            public RoleActionAccountCuo transaction;

            public DiComponentFragment(bool isDisabled, RoleActionAccountCuo transaction)
            {
                this.isDisabled = isDisabled;
                this.transaction = transaction;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Traced from index 0: the component at 0, RenderFn 1 and IsStatic 2. The method
                // returns 3.
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                int seq = index + 1;
                // The component is keyed by the transaction instance. Passing a different
                // transaction makes Blazor create a new component, and with it a new form, instead
                // of reusing the old one.
                builder.SetKey(transaction);
                // The renderer captures isDisabled and the transaction as they are when this node
                // renders.
                builder.AddAttribute(seq, "RenderFn", (object)new TransactionFormRenderer(isDisabled, transaction));
                int seq2 = seq + 1;
                builder.AddAttribute(seq2, "IsStatic", (object)true);
                int result = seq2 + 1;
                builder.CloseComponent();
                return result;
            }
        }
    }
}

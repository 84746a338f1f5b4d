/*
 * Builds Blazor render fragments for dialogs: a revision form that shows a caller-supplied target
 * view above a multi-line reason box, and helpers for dialog content, title, a title bar with a
 * close button, plain content and filled button styling. Each fragment takes the component, the
 * builder and a starting sequence number, and returns the next free number, so fragments can be
 * chained one after another. The reason box is driven by FSharp.Data.Adaptive values: it is
 * rebuilt when the required flag or the reason cell changes, and typing writes back to the cell
 * inside a transaction.
 */
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace RenderFragments;

using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using System;
using FSharp.Data.Adaptive;

internal static partial class DialogFragmentFactory 
{
     public static NodeRenderFragment RevisionTrackingForm(I18n i18n,
                                NodeRenderFragment rcTargetView, IAdaptiveValue<bool> isCommentRequired)
     {
          // A fresh reason cell starting as an empty string is created here, so the typed reason
          // stays inside the form and this overload's caller cannot read it.
          return RevisionTrackingForm(i18n, rcTargetView, isCommentRequired, new ChangeableValue<string>(""));
     }

     /// <summary>The form over a reason cell the caller holds (the change dialog saves it).</summary>
     internal static NodeRenderFragment RevisionTrackingForm(I18n i18n,
                                NodeRenderFragment rcTargetView, IAdaptiveValue<bool> isCommentRequired, ChangeableValue<string> changeReason)
     {
          return (comp, builder, index) =>
          {
               builder.OpenElement(index, "div");
               builder.AddAttribute(index + 1, "style", $"min-width: {300}px; ");
               // The div's own attributes use index and index+1, so the target view starts at
               // index+2; its returned number carries the chain on to the reason field.
               var next = rcTargetView(comp, builder, index + 2);
               // Binding on the required flag rebuilds the reason field whenever the flag changes.
               var reasonField = AValModule.bind(
                    FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>.FromConverter(required => ReasonField(i18n, required, changeReason)),
                    isCommentRequired);
               // The adaptive fragment is rendered at the number the target view returned, and the
               // div closes after it.
               next = DslAdaptive.adapt.Run(reasonField)(comp, builder, next);
               builder.CloseElement();
               return next;
          };
     }

     private static IAdaptiveValue<NodeRenderFragment> ReasonField(I18n i18n, bool isCommentRequired, ChangeableValue<string> changeReason)
     {
          // Writes to a ChangeableValue must run inside a transaction; returning null stands for
          // F# unit.
          FSharpFunc<string, Unit> setChangeReason = FSharpFunc<string, Unit>.FromConverter(x =>
               TransactionModule.transact(FSharpFunc<Unit, Unit>.FromConverter(_ =>
               {
                    changeReason.Value = x;
                    return null;
               })));
          // Each new reason text is paired with the same setter, so the bind below yields a new
          // text field holding the current value.
          var reasonWithSetter = AValModule.map(
               FSharpFunc<string, Tuple<string, FSharpFunc<string, Unit>>>.FromConverter(x => Tuple.Create(x, setChangeReason)),
               changeReason);
          return AValModule.bind(
               FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, IAdaptiveValue<NodeRenderFragment>>.FromConverter(pair =>
                    AValModule.constant(ReasonTextField(i18n, isCommentRequired, pair.Item1, pair.Item2))),
               reasonWithSetter);
     }

     /// <summary>
     /// Uses sequence numbers index through index+8, so a field rendered at 5 returns 14.
     /// </summary>
     private static NodeRenderFragment ReasonTextField(I18n i18n, bool isCommentRequired, string changeReason, FSharpFunc<string, Unit> setChangeReason) =>
          (comp, builder, index) =>
          {
               builder.OpenComponent<MudTextField<string>>(index);
               builder.AddAttribute(index + 1, "Lines", 3);
               builder.AddAttribute(index + 2, "Variant", Variant.Outlined);
               builder.AddAttribute(index + 3, "Value", changeReason);
               // The callback is tied to comp, so that component re-renders after the setter
               // updates the cell.
               builder.AddAttribute(index + 4, "ValueChanged", EventCallback.Factory.Create<string>(comp, (Action<string>)(x => setChangeReason.Invoke(x))));
               builder.AddAttribute(index + 5, "Label", i18n.tran("RCTool.RevisionTrackingForm.lbl_EnterReason", Array.Empty<object>()));
               builder.AddAttribute(index + 6, "AutoFocus", true);
               builder.AddAttribute(index + 7, "Required", isCommentRequired);
               builder.AddAttribute(index + 8, "ErrorText", i18n.tran("Validation.Required", Array.Empty<object>()));
               builder.CloseComponent();
               return index + 9;
          };

     /// <summary>
     /// The DialogContent attribute follows whatever attributes render added, and content renders
     /// into its own child builder from sequence 0.
     /// </summary>
     public static AttrRenderFragment DialogContent(AttrRenderFragment render, NodeRenderFragment content) =>
          (comp, builder, index) =>
          {
               var next = render(comp, builder, index);
               builder.AddAttribute(next, "DialogContent", (RenderFragment)(tb => content(comp, tb, 0)));
               return next + 1;
          };

     public static AttrRenderFragment TitleContent(NodeRenderFragment fragment) =>
          (comp, builder, index) =>
          {
               builder.AddAttribute(index, "TitleContent", (RenderFragment)(tb => fragment(comp, tb, 0)));
               return index + 1;
          };

     /// <summary>
     /// OpenRegion takes one outer sequence number and lets the inner numbers restart at 0, which
     /// is why sequence+1 is returned.
     /// </summary>
     public static NodeRenderFragment dialog(FSharpFunc<Unit, Unit> close, NodeRenderFragment title) =>
          (comp, builder, sequence) =>
          {
               builder.OpenRegion(sequence);
               builder.OpenElement(0, "div");
               builder.AddAttribute(1, "class", "dialog-title");
               var next = title(comp, builder, 2);
               builder.CloseElement();
               // The close button takes its sequence numbers from where the title fragment
               // stopped.
               builder.OpenComponent<MudIconButton>(next);
               builder.AddAttribute(next + 1, "style", 
                    $"position: absolute; top: {0}px; right: {0}px; background-color: var(--mud-palette-background); ");
               builder.AddAttribute(next + 2, "Icon", Icons.Material.Filled.Close);
               builder.AddAttribute(next + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, (Action<MouseEventArgs>)(_ => close.Invoke(null))));
               builder.CloseComponent();
               builder.CloseRegion();
               return sequence + 1;
          };

     internal static NodeRenderFragment ContentFragment(object content) =>
          (comp, builder, index) =>
          {
               builder.AddContent(index, content);
               return index + 1;
          };

     /// <summary>
     /// Adds three attributes, so a start of 4 returns 7.
     /// </summary>
     internal static AttrRenderFragment ColoredDisabledFragment(bool isDisabled) =>
          (comp, builder, index) =>
          {
               builder.AddAttribute(index, "Variant", Variant.Filled);
               builder.AddAttribute(index + 1, "Color", Color.Primary);
               builder.AddAttribute(index + 2, "Disabled", isDisabled);
               return index + 3;
          };
}

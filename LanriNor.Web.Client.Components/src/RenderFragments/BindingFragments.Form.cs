using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share.Tool;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;

namespace RenderFragments
{
  // The tool-list tool editor's lost pieces: the form body, the action list, the load (gqb) and
  // the save (gpz).
  internal static partial class BindingFragments
  {
    internal sealed partial class FormState
    {
      /// <summary>
      /// The form body: a grid of the entry's fields, the diameter row (D, D2, D3) and the height
      /// row (H, H2, H3) as their binding chains build them, the other fields half a row each.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        NodeRenderFragment[] rows = new NodeRenderFragment[]
        {
          Item(DslAdaptive.adapt.Run(AValModule.bind(IntNumericFieldFactory.Instance, LanriNor.Client.Share.Hooks.toNullableBinding<int>(toolForm.UseField<FSharpOption<int>>(x => x.T))))),
          Item(DslAdaptive.adapt.Run(AValModule.bind(ShortNumericFieldFactory.Instance, LanriNor.Client.Share.Hooks.toNullableBinding<short>(toolForm.UseField<FSharpOption<short>>(x => x.S))))),
          DslAdaptive.adapt.Run(AValModule.bind(new ToolFormValueSelector(toolForm), LanriNor.Client.Share.Hooks.toNullableBinding<int>(toolForm.UseField<FSharpOption<int>>(x => x.D)))),
          DslAdaptive.adapt.Run(AValModule.bind(new ToolFieldBindingFactory(toolForm), LanriNor.Client.Share.Hooks.toNullableBinding<int>(toolForm.UseField<FSharpOption<int>>(x => x.H)))),
          Item(DslAdaptive.adapt.Run(AValModule.bind(NumericDoubleFragmentFactory.Instance, LanriNor.Client.Share.Hooks.toNullableBinding<double>(toolForm.UseField<FSharpOption<double>>(x => x.Time))))),
          Item(DslAdaptive.adapt.Run(AValModule.bind(NumericDoubleFieldFactory.Instance, LanriNor.Client.Share.Hooks.toNullableBinding<double>(toolForm.UseField<FSharpOption<double>>(x => x.OperatingTime))))),
          Item(DslAdaptive.adapt.Run(AValModule.bind(NumericDoubleFragmentFactory.Instance, LanriNor.Client.Share.Hooks.toNullableBinding<double>(toolForm.UseField<FSharpOption<double>>(x => x.ToolQuantity))))),
          Item(DslAdaptive.adapt.Run(AValModule.bind(NumericDoubleFieldFactory.Instance, LanriNor.Client.Share.Hooks.toNullableBinding<double>(toolForm.UseField<FSharpOption<double>>(x => x.Size))))),
          Item(DslAdaptive.adapt.Run(AValModule.bind(NumericShortFragmentFactory.Instance, LanriNor.Client.Share.Hooks.toNullableBinding<short>(toolForm.UseField<FSharpOption<short>>(x => x.Revolver))))),
          Item(DslAdaptive.adapt.Run(AValModule.bind(IntNumericFieldRendererFactory.Instance, LanriNor.Client.Share.Hooks.toNullableBinding<int>(toolForm.UseField<FSharpOption<int>>(x => x.Station))))),
          Item(DslAdaptive.adapt.Run(AValModule.bind(NumericFieldBindingFactory.Instance, LanriNor.Client.Share.Hooks.toNullableBinding<int>(toolForm.UseField<FSharpOption<int>>(x => x.Orientation))))),
          Item(DslAdaptive.adapt.Run(AValModule.bind(TextFieldFactory.Instance, LanriNor.Client.Share.Hooks.toStringBinding(toolForm.UseField<FSharpOption<string>>(x => x.Rem))))),
          Item(DslAdaptive.adapt.Run(AValModule.bind(TextFieldRendererFactory.Instance, LanriNor.Client.Share.Hooks.toStringBinding(toolForm.UseField<FSharpOption<string>>(x => x.How))))),
        };
        return new MudGridBuilder(new AttrRenderFragment(SpacingAttributes.Invoke), new NodeRenderFragment(new FragmentListRenderer(rows).Invoke)).Invoke(comp, builder, index);
      }

      private static NodeRenderFragment Item(NodeRenderFragment field) =>
        new NodeRenderFragment(new MudItemBuilder(new AttrRenderFragment(XsSixAttribute.Invoke), field).Invoke);
    }

    internal sealed partial class FragmentListRenderer
    {
      /// <summary>The fragments one after another, each going on from the number the last returned.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = index;
        foreach (NodeRenderFragment fragment in fragments)
          next = fragment.Invoke(comp, builder, next);
        return next;
      }
    }

    /// <summary>
    /// Loads the list's entry toolListToolNr (the list with only that entry expanded) into the
    /// form; an error is shown as a notice.
    /// </summary>
    internal static async Task gqb(int toolListToolNr, int toolListNr, ToolApi toolApi, Notification notification, Fun.Blazor.I18n.I18n i18n, AdaptiveForm<ToolListToolUpdateDto, object> toolForm, Unit unitVar)
    {
      OdataAndQuery<ToolListBrief> filter = new OdataAndQuery<ToolListBrief>();
      string entryFilter = filter.Run(new Internal.FilterCombinator(new ToolNrFilter(toolListToolNr, filter).Invoke));
      FSharpList<Query> entry = FSharpList<Query>.Cons(Query.NewFilter(entryFilter), FSharpList<Query>.Empty);
      FSharpList<Query> queries = FSharpList<Query>.Cons(Query.NewExpandEx(FSharpList<Tuple<string, FSharpList<Query>>>.Cons(Tuple.Create("ToolList", entry), FSharpList<Tuple<string, FSharpList<Query>>>.Empty)), FSharpList<Query>.Empty);
      FSharpResult<ToolListEnvelope<FSharpList<ToolListToolUpdateDto>>, AppHttpClientExtensions.HttpError> result = await toolApi.GetToolList<ToolListEnvelope<FSharpList<ToolListToolUpdateDto>>>(toolListNr, FSharpOption<FSharpList<Query>>.Some(queries));
      if (result.IsOk)
        ApplySingleToolOrError(notification, i18n, toolForm, result.ResultValue);
      else
        result.ErrorValue.Handle(i18n, notification);
    }

    /// <summary>
    /// Saves the form's entry to its list; on success the notice, onSave and the close follow,
    /// an error is shown in the snackbar and the dialog stays open.
    /// </summary>
    internal static async Task gpz(FSharpOption<FSharpFunc<Unit, Unit>> onSave, FSharpFunc<Unit, Unit> onClose, ISnackbar snackbar, ToolApi toolApi, Fun.Blazor.I18n.I18n i18n, AdaptiveForm<ToolListToolUpdateDto, object> toolForm, Unit unitVar)
    {
      ToolListToolUpdateDto value = toolForm.GetValue();
      FSharpResult<Unit, AppHttpClientExtensions.HttpError> result = await toolApi.http.Put<ToolListToolUpdateDto, Unit>($"/api/v1/ToolLists/{value.ToolListNr}/Tools/{value.ToolNr}", value, null, null);
      if (result.IsOk)
        NotifySavedAndClose(onSave, onClose, snackbar, i18n, null);
      else
        snackbar.Add(i18n.tran("Common.MsgError") + ": " + result.ErrorValue.Message, Severity.Error, null, "");
    }
  }
}

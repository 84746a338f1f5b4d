/*
 * Builds the part editing form as Fun.Blazor render fragments over MudBlazor inputs. Each field is
 * an adaptive binding: the form's field value is converted into an input's value type, and an edit
 * is converted back and passed to the field's setter. FormInput is the shared path, and
 * OptionTextInput, NumberInput and OptionNumberInput only supply the two conversions. The small
 * holder classes each render one such input with its label. PartForm assembles viewer, header,
 * field grid and dates into one flex column. Header, viewer and shape upload share two changeable
 * values: which view is shown and a shape refresh counter. The header, toolbar, stored-data and
 * delete fragments are chosen by part id, where 0 means a new part.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Part;
using LanriNor.Share.Tool;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace RenderFragments
{
  // The part form's render bodies lost from the first commit (its closures keep their fields):
  // the form's fields, one holder per field, the header with the picture/3D switch, shape upload
  // and release state, the delete button, and the lists the form renders in sequence.
  internal static partial class ComponentFragments
  {
    /// <summary>
    /// A form field as an outlined, dense input bound to the form: editable or read-only. The
    /// input follows the field's value; an edit goes to the form through the field's setter.
    /// </summary>
    internal static NodeRenderFragment FormInput<TComponent, TField, TValue>(AdaptiveForm<PartCuo, string> partForm, bool isEditable, string label, Expression<Func<PartCuo, TField>> field, Func<TField, TValue> toInput, Func<TValue, TField> fromInput)
      where TComponent : IComponent =>
      DslAdaptive.adapt.Run(AValModule.map(FSharpFunc<Tuple<TField, FSharpFunc<TField, Unit>>, NodeRenderFragment>.FromConverter(binding =>
        new NodeRenderFragment(new FormInputRenderer<TComponent, TValue>(label, isEditable, toInput(binding.Item1), v => binding.Item2.Invoke(fromInput(v))).Invoke)),
        partForm.UseField(field)));

    /// <summary>
    /// F# None arrives as null and shows as an empty box. On the way back, a null or empty string
    /// becomes None, so clearing the text stores no value rather than an empty string. For example,
    /// Some "abc" shows "abc", and typing "" stores None.
    /// </summary>
    internal static NodeRenderFragment OptionTextInput(AdaptiveForm<PartCuo, string> partForm, bool isEditable, string label, Expression<Func<PartCuo, FSharpOption<string>>> field) =>
      FormInput<MudTextField<string>, FSharpOption<string>, string>(partForm, isEditable, label, field,
        v => v == null ? "" : v.Value, s => string.IsNullOrEmpty(s) ? null : FSharpOption<string>.Some(s));

    /// <summary>
    /// The field and the input share the type T, so both conversions are the identity.
    /// </summary>
    internal static NodeRenderFragment NumberInput<T>(AdaptiveForm<PartCuo, string> partForm, bool isEditable, string label, Expression<Func<PartCuo, T>> field) =>
      FormInput<MudNumericField<T>, T, T>(partForm, isEditable, label, field, v => v, v => v);

    /// <summary>
    /// An optional number maps to a nullable T? so MudNumericField can show an empty box. None
    /// shows as null and Some 5 shows as 5. A cleared box (null) goes back as None, and 7 goes back
    /// as Some 7.
    /// </summary>
    internal static NodeRenderFragment OptionNumberInput<T>(AdaptiveForm<PartCuo, string> partForm, bool isEditable, string label, Expression<Func<PartCuo, FSharpOption<T>>> field) where T : struct =>
      FormInput<MudNumericField<T?>, FSharpOption<T>, T?>(partForm, isEditable, label, field,
        v => v == null ? (T?)null : v.Value, v => v.HasValue ? FSharpOption<T>.Some(v.Value) : null);

    /// <summary>One input: label, value, change callback, read-only unless editable.</summary>
    internal sealed class FormInputRenderer<TComponent, TValue> where TComponent : IComponent
    {
      public string label;
      public bool isEditable;
      /// <summary>
      /// The value has already been converted to the input's type by the caller's toInput.
      /// </summary>
      public TValue value;
      /// <summary>
      /// The setter wraps fromInput and the field's setter, so the input never touches the form's
      /// field type.
      /// </summary>
      public Action<TValue> setValue;

      public FormInputRenderer(string label, bool isEditable, TValue value, Action<TValue> setValue)
      {
        this.label = label;
        this.isEditable = isEditable;
        this.value = value;
        this.setValue = setValue;
      }

      /// <summary>
      /// Writes one component frame and six attributes at sequence numbers index to index + 6. It
      /// returns index + 7, so a caller starting at 10 continues at 17 with no clash.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<TComponent>(index);
        builder.AddAttribute(index + 1, "Label", label);
        builder.AddAttribute(index + 2, "Value", value);
        // The callback is created with comp as receiver, so Blazor handles the change event on
        // that component and renders it again after the setter runs.
        builder.AddAttribute(index + 3, "ValueChanged", EventCallback.Factory.Create<TValue>(comp, setValue));
        // ReadOnly is the negation of isEditable, so one flag drives both editing and display.
        builder.AddAttribute(index + 4, "ReadOnly", !isEditable);
        builder.AddAttribute(index + 5, "Variant", Variant.Outlined);
        builder.AddAttribute(index + 6, "Margin", Margin.Dense);
        builder.CloseComponent();
        return index + 7;
      }
    }

    /// <summary>Renders the fragments one after the other.</summary>
    internal static int RenderAll(IEnumerable<NodeRenderFragment> nodes, IComponent comp, RenderTreeBuilder builder, int index)
    {
      // Each fragment gets its own region opened at the same sequence number. Sequence numbers
      // restart inside a region, so every fragment can start at 0 without clashing with its
      // siblings.
      foreach (NodeRenderFragment node in nodes)
      {
        builder.OpenRegion(index);
        node.Invoke(comp, builder, 0);
        builder.CloseRegion();
      }
      // All regions share the one sequence number, so the result is index + 1 whatever the count.
      // An empty list writes nothing but still uses index.
      return index + 1;
    }

    internal sealed partial class NodeListRenderer
    {
      /// <summary>
      /// Renders the nodes it holds in order through RenderAll.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderAll(nodes, comp, builder, index);
    }

    internal sealed partial class RenderListHolder
    {
      /// <summary>
      /// Same as NodeListRenderer, over the renders field.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderAll(renders, comp, builder, index);
    }

    internal sealed partial class WearPartItems
    {
      /// <summary>One select item per wear-part type, showing its name.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // One region per item, so each select item's frames start at 0. Item1 is the selected int
        // value and Item2 the shown text.
        foreach (Tuple<int, string> item in items)
        {
          builder.OpenRegion(index);
          builder.OpenComponent<MudSelectItem<int>>(0);
          builder.AddAttribute(1, "Value", item.Item1);
          // The text is wrapped in its own RenderFragment because MudSelectItem takes its content
          // as ChildContent.
          builder.AddAttribute(2, "ChildContent", (RenderFragment)(tb => tb.AddContent(0, item.Item2)));
          builder.CloseComponent();
          builder.CloseRegion();
        }
        return index + 1;
      }
    }

    // The measures (Dmc, cutting length, length, corner radius, main arc).
    internal sealed partial class PartFormState
    {
      /// <summary>
      /// Each holder passes its own partForm and isEditable to one input builder and renders it at
      /// the caller's index. A call starting at index n therefore returns n + 7.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
        NumberInput(partForm, isEditable, Translations.tran("WT.PartSearchClass.cmtDMC"), x => x.Diameter).Invoke(comp, builder, index);
    }

    internal sealed partial class PartFormStateTwo
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
        NumberInput(partForm, isEditable, Translations.tran("WT.PartSearchClass.cmtLColl"), x => x.Clength).Invoke(comp, builder, index);
    }

    internal sealed partial class PartFormStateThree
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
        NumberInput(partForm, isEditable, Translations.tran("WT.PartSearchClass.cmtLength"), x => x.Length).Invoke(comp, builder, index);
    }

    internal sealed partial class PartFormStateFour
    {
      /// <summary>
      /// Cradius is optional, so an empty box stores None rather than 0.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
        OptionNumberInput(partForm, isEditable, Translations.tran("WT.DXSearch.Part.CRadius"), x => x.Cradius).Invoke(comp, builder, index);
    }

    internal sealed partial class PartFormStateFive
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
        OptionNumberInput(partForm, isEditable, Translations.tran("WT.DXSearch.Part.CMainArc"), x => x.CmainArc).Invoke(comp, builder, index);
    }

    // Cutter flag, follow-up count, package size and weight.
    internal sealed partial class PartFormState2
    {
      /// <summary>
      /// The check box is rebuilt through AValModule.bind whenever the Cutter field changes.
      /// ReadOnlyCheckBoxFactory gets isEditable and i18n to decide how it is shown.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
        DslAdaptive.adapt.Run(AValModule.bind(new ReadOnlyCheckBoxFactory(isEditable, i18n), partForm.UseField(x => x.Cutter))).Invoke(comp, builder, index);
    }

    internal sealed partial class PartFormHost
    {
      /// <summary>
      /// These labels come from the holder's own i18n instance, not from the static Translations.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
        NumberInput(partForm, isEditable, i18n.tran("WT.Part.lblFollowing"), x => x.Following).Invoke(comp, builder, index);
    }

    internal sealed partial class PartFormSource
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
        OptionNumberInput(partForm, isEditable, i18n.tran("WT.Part.lblPackageSize"), x => x.PackageSize).Invoke(comp, builder, index);
    }

    internal sealed partial class PartFormSnapshot
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
        NumberInput(partForm, isEditable, i18n.tran("WT.Part.lblWeight"), x => x.Weight).Invoke(comp, builder, index);
    }

    // Standards and remark.
    internal sealed partial class PartFormState3
    {
      /// <summary>
      /// The standards and remark are optional texts, so an empty box stores None.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
        OptionTextInput(partForm, isEditable, Translations.tran("WT.Part.lblDinNorm"), x => x.Dinnorm).Invoke(comp, builder, index);
    }

    internal sealed partial class PartFormContext
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
        OptionTextInput(partForm, isEditable, Translations.tran("WT.Part.lblIsoNorm"), x => x.Isonorm).Invoke(comp, builder, index);
    }

    internal sealed partial class PartFormSnapshot2
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
        OptionTextInput(partForm, isEditable, Translations.tran("WT.Part.lblRemark"), x => x.Urem).Invoke(comp, builder, index);
    }

    // The nine user fields, titled as the parts grid titles them.
    internal sealed partial class PartFormState5
    {
      /// <summary>
      /// The user field labels are fixed strings and are not translated.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => OptionTextInput(partForm, isEditable, "User 1", x => x.Custom1).Invoke(comp, builder, index);
    }

    internal sealed partial class PartFormHolder2
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => OptionTextInput(partForm, isEditable, "User 2", x => x.Custom2).Invoke(comp, builder, index);
    }

    internal sealed partial class PartFormSnapshot3
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => OptionTextInput(partForm, isEditable, "User 3", x => x.Custom3).Invoke(comp, builder, index);
    }

    internal sealed partial class PartFormEditor2
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => OptionTextInput(partForm, isEditable, "User 4", x => x.Custom4).Invoke(comp, builder, index);
    }

    internal sealed partial class PartFormViewer
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => OptionTextInput(partForm, isEditable, "User 5", x => x.Custom5).Invoke(comp, builder, index);
    }

    internal sealed partial class PartFormState4
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => OptionTextInput(partForm, isEditable, "User 6", x => x.Custom6).Invoke(comp, builder, index);
    }

    internal sealed partial class EditablePartFormState
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => OptionTextInput(partForm, isEditable, "User 7", x => x.Custom7).Invoke(comp, builder, index);
    }

    internal sealed partial class PartFormHolder
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => OptionTextInput(partForm, isEditable, "User 8", x => x.Custom8).Invoke(comp, builder, index);
    }

    internal sealed partial class PartFormEditor
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => OptionTextInput(partForm, isEditable, "User 9", x => x.Custom9).Invoke(comp, builder, index);
    }

    internal sealed partial class ImageViewState
    {
      /// <summary>
      /// The picture / 3D switch: two buttons, the one of the view shown filled.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Each attribute writer wraps the one before it, so the final fragment writes color,
        // variant, size and click handler in that order.
        var imageAttrs = new AttrRenderFragment(new ColorAttributeWriter(isViewImage ? Color.Primary : Color.Default).Invoke);
        // The picture button is filled when isViewImage is true. The 3D button below gets the
        // opposite color and variant, so exactly one of the two is filled.
        imageAttrs = new AttrRenderFragment(new VariantAttributeWriter(imageAttrs, isViewImage ? Variant.Filled : Variant.Outlined).Invoke);
        imageAttrs = new AttrRenderFragment(new SizeAttributeWriter(imageAttrs).Invoke);
        imageAttrs = new AttrRenderFragment(new ClickableRenderer(setIsViewImage, imageAttrs).Invoke);
        // The index returned by the first button is passed to the second, so their sequence
        // numbers do not overlap.
        int next = new MudButtonRenderer(imageAttrs, new NodeRenderFragment(new TextContentRenderer(Localizer.tran("WT.Part.lblImage")).Invoke)).Invoke(comp, builder, index);
        var stlAttrs = new AttrRenderFragment(new ColorAttributeRenderer(isViewImage ? Color.Default : Color.Primary).Invoke);
        stlAttrs = new AttrRenderFragment(new VariantAttributeRenderer(stlAttrs, isViewImage ? Variant.Outlined : Variant.Filled).Invoke);
        stlAttrs = new AttrRenderFragment(new SizeAttributeRenderer(stlAttrs).Invoke);
        // Both buttons' click renderers receive the same setIsViewImage, the one flag the viewer
        // also reads.
        stlAttrs = new AttrRenderFragment(new ImageViewClickRenderer(setIsViewImage, stlAttrs).Invoke);
        return new MudButtonRenderer2(stlAttrs, new NodeRenderFragment(StlContentRenderer.Invoke)).Invoke(comp, builder, next);
      }
    }

    internal sealed partial class AdaptiveValueBinder
    {
      /// <summary>
      /// The form's header for the part: the picture/3D switch, for a stored part that may be
      /// edited the shape upload (its file picks the view and reloads it), and for a stored part
      /// its release state.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(int partId)
      {
        // The list order is the row order, left to right. The flex divider sits after the switch.
        var nodes = new List<NodeRenderFragment>
        {
          new NodeRenderFragment(new ImageViewState(Localizer, setIsViewImage, isViewImage).Invoke),
          new NodeRenderFragment(FlexDividerRenderer.Invoke),
        };
        // An id of 0 marks a new part, which gets no upload. A stored part that is read-only also
        // gets none. The handler receives the refresh counter and its setter along with
        // setIsViewImage.
        if (partId != 0 && isEditable)
          nodes.Add(PartShapeUploader.Btn(partId, FSharpOption<FSharpFunc<string, Unit>>.Some(new ShapeFileSelectedHandler(setIsViewImage, shapeRefreshCount, setShapeRefreshCount)), null, null, FSharpOption<Size>.Some(Size.Small), null));
        // The spacer pushes the release state that follows to the row's end.
        nodes.Add(new NodeRenderFragment(SpacerRenderer.Invoke));
        // The release state is shown only for a stored part. onRCStateChanged reports its changes.
        if (partId != 0)
          nodes.Add(new NodeRenderFragment(new DIComponentRenderer(onRCStateChanged, partId).Invoke));
        var row = new NodeRenderFragment(new NodeListRenderer(nodes).Invoke);
        // The row depends only on values fixed when it is built, so it is a constant adaptive
        // value.
        return AValModule.constant(new NodeRenderFragment((comp, builder, index) =>
        {
          builder.OpenElement(index, "div");
          builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; gap: 8px; ");
          // The div takes index and its style index + 1, so the row starts at index + 2 and,
          // through RenderAll, returns index + 3.
          int next = row.Invoke(comp, builder, index + 2);
          builder.CloseElement();
          return next;
        }));
      }
    }

    internal sealed partial class ToolbarFragmentFunc
    {
      /// <summary>A stored part (id not 0) shows its shape above the toolbar; a new one only the toolbar.</summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(int partId) =>
        AValModule.constant(partId == 0 ? toolbar : new NodeRenderFragment(new NodeListRenderer(new[] { toolShape, toolbar }).Invoke));
    }

    internal sealed partial class ToolDbInfoSelector
    {
      /// <summary>The stored data of a part (id not 0); nothing for a new one.</summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(int partId) =>
        AValModule.constant(partId == 0 ? new NodeRenderFragment(NoOpFragment.Invoke) : toolDbInfo);
    }

    internal sealed partial class ToolViewFactory
    {
      public AdaptiveForm<PartCuo, string> partForm;

      /// <summary>
      /// Runs the other constructor first for the shared callbacks and services, then keeps the
      /// form.
      /// </summary>
      internal ToolViewFactory(AdaptiveForm<PartCuo, string> partForm, FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, IShareStore store, ToolApi toolApi, ChangeableValue<bool> isLoading, short initialState)
        : this(onClose, onSaved, hook, store, toolApi, isLoading, initialState)
      {
        this.partForm = partForm;
      }

      /// <summary>For a stored part (id not 0) its delete button (with confirmation); none for a new one.</summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(int partId)
      {
        // A new part (id 0) gets an empty fragment in place of the delete button.
        if (partId == 0)
          return AValModule.constant(new NodeRenderFragment(NoOpRenderer2.Invoke));
        // The button gets a runner holding the close and saved callbacks, hook, API, loading flag
        // and this part id. All other options are left unset.
        return AValModule.constant(DeleteBtn.Create(new SaveTaskRunner(onClose, onSaved, hook, toolApi, isLoading, partId), null, null, null, null, null, null, null, null, null, null));
      }
    }

    internal sealed partial class FormState
    {
      /// <summary>The header for the view and refresh state the form keeps (see BindFormFragment).</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
        DslAdaptive.adapt.Run(AValModule.bind(new BindFormFragment(partForm, isEditable, onRCStateChanged, I18n, shapeRefreshCount),
          AValModule.map(new PairWithBoolSetter(new ViewImageSetter(isViewImage)), isViewImage))).Invoke(comp, builder, index);
    }

    /// <summary>
    /// The part form: the picture or 3D shape, its header, then the fields in a grid (numbers and
    /// names, type, wear part and flags, measures, further data, the user fields) and the stored
    /// dates.
    /// </summary>
    internal static NodeRenderFragment PartForm(AdaptiveForm<PartCuo, string> partForm, bool isEditable, FSharpFunc<short, Unit> onRCStateChanged, I18n i18n)
    {
      // The form opens on the picture view. The header switch and the viewer both read this value.
      var isViewImage = new ChangeableValue<bool>(true);
      // The counter starts at 0. The upload handler in the header gets it with its setter, and the
      // viewer reads it.
      var shapeRefreshCount = new ChangeableValue<int>(0);
      // One attribute fragment is shared by every grid item, so all items get the same grid
      // sizing.
      var itemAttrs = new AttrRenderFragment(GridSizeRenderer.Invoke);
      // The general fields in grid order. Mid is a plain string, so its conversions are the
      // identity. The type, wear part, active flag, cutter block and measures follow.
      var general = new NodeRenderFragment(new NodeListRenderer(new[]
      {
        Item(itemAttrs, FormInput<MudTextField<string>, string, string>(partForm, isEditable, i18n.tran("WTR.Commissions.txtMID"), x => x.Mid, v => v, v => v)),
        Item(itemAttrs, OptionNumberInput(partForm, isEditable, i18n.tran("WT.Part.cmtUNr"), x => x.ExternalNumber)),
        Item(itemAttrs, OptionTextInput(partForm, isEditable, i18n.tran("WT.Part.cmtUID"), x => x.Uid)),
        Item(itemAttrs, OptionTextInput(partForm, isEditable, i18n.tran("WT.Part.txtDescript"), x => x.Descript)),
        Item(itemAttrs, OptionTextInput(partForm, isEditable, i18n.tran("WT.Tool.cmtDesign"), x => x.Design)),
        Item(itemAttrs, OptionTextInput(partForm, isEditable, "Sort", x => x.Sort)),
        Item(itemAttrs, OptionTextInput(partForm, isEditable, "Adapt", x => x.Adapt)),
        Item(itemAttrs, new NodeRenderFragment(new DIComponentFragment(partForm, isEditable).Invoke)),
        Item(itemAttrs, DslAdaptive.adapt.Run(AValModule.bind(new PartFieldFactory(isEditable, Hooks_AppBasic.SortLabels(i18n)), partForm.UseField(x => x.WearPart)))),
        Item(itemAttrs, DslAdaptive.adapt.Run(AValModule.bind(new CheckBoxFieldFactory(isEditable, i18n), partForm.UseField(x => x.Uactiv)))),
        Item(itemAttrs, new NodeRenderFragment(new PartFormState2(partForm, isEditable, i18n).Invoke)),
        Item(itemAttrs, new NodeRenderFragment(new PartFormState(partForm, isEditable, i18n).Invoke)),
      }).Invoke);
      // The blocks nest: each builder receives the block before it as content. Measures takes
      // general, the further data takes measures plus the follow-up count, and the field grid
      // takes the further data.
      var measures = new NodeRenderFragment(new PartFormItem(partForm, isEditable, i18n, itemAttrs, general).Invoke);
      var further = new NodeRenderFragment(new FormLayoutBuilder(partForm, isEditable, i18n, itemAttrs,
        new NodeRenderFragment(new NodeListRenderer(new[] { measures, Item(itemAttrs, new NodeRenderFragment(new PartFormHost(partForm, isEditable, i18n).Invoke)) }).Invoke)).Invoke);
      var fields = new NodeRenderFragment(new PartFormFragment(partForm, isEditable, itemAttrs, further).Invoke);
      // Header and viewer get the same isViewImage and shapeRefreshCount, so the switch or an
      // upload in the header changes what the viewer shows.
      var header = new NodeRenderFragment(new FormState(partForm, isEditable, onRCStateChanged, i18n, isViewImage, shapeRefreshCount).Invoke);
      var viewer = new NodeRenderFragment(new PartDetailElement(partForm, isViewImage, shapeRefreshCount).Invoke);
      var dates = new NodeRenderFragment(new PartGridRenderer(partForm, i18n, itemAttrs).Invoke);
      return (comp, builder, index) =>
      {
        builder.OpenElement(index, "div");
        builder.AddAttribute(index + 1, "style", "display: flex; flex-direction: column; gap: 8px; ");
        // The column's div takes index and its style index + 1. The viewer starts at index + 2,
        // and the header continues from the viewer's returned index.
        int next = viewer.Invoke(comp, builder, index + 2);
        next = header.Invoke(comp, builder, next);
        // The grid takes the next free number, with Spacing at next + 1 and ChildContent at next +
        // 2, so the dates start at next + 3.
        builder.OpenComponent<MudGrid>(next);
        builder.AddAttribute(next + 1, "Spacing", 2);
        // The fields render inside the grid's own RenderFragment, so their sequence numbers
        // restart at 0 there.
        builder.AddAttribute(next + 2, "ChildContent", (RenderFragment)(tb => fields.Invoke(comp, tb, 0)));
        builder.CloseComponent();
        next = dates.Invoke(comp, builder, next + 3);
        builder.CloseElement();
        return next;
      };
    }

    /// <summary>
    /// Wraps content in a grid item carrying the shared item attributes.
    /// </summary>
    internal static NodeRenderFragment Item(AttrRenderFragment itemAttrs, NodeRenderFragment content) =>
      new NodeRenderFragment(new ItemFragment(itemAttrs, content).Invoke);
  }
}

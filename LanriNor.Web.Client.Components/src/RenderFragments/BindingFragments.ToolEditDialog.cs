/*
 * Builds a MudBlazor edit dialog for one tool-list entry out of small closure objects, each of
 * which writes into a RenderTreeBuilder and returns the next free sequence number.
 * DialogHostRenderer opens a keyed DIComponent whose RenderFn is a DialogComponentFactory. The
 * factory resolves services, creates an adaptive form seeded with
 * ToolListToolUpdateDto.DefaultValue, queues a first-after-render task and returns a
 * ToolEditDialogRenderer. That renderer opens a MudDialog with three parts: a title bound to an
 * int field of the form, form content, and an actions area bound to the form's has-changes flag.
 * The actions area shows a Save button that is disabled until the form changes, and a click on it
 * runs the shared save routine.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share;
using LanriNor.Share.Tool;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;

namespace RenderFragments
{
  internal static partial class BindingFragments
  {
    /// <summary>
    /// Adds the dialog's title attributes, then its DialogContent fragment, to an open MudDialog.
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DialogContentRenderer
    {
      /// <summary>
      /// Writes the title attributes, starting at the index passed to Invoke.
      /// </summary>
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Body rendered as DialogContent; it is bound to the owning component when rendered.
      /// </summary>
      public Fun.Blazor.NodeRenderFragment fragment;

      public DialogContentRenderer(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.NodeRenderFragment fragment)
      {
        this.render = render;
        this.fragment = fragment;
      }

      /// <summary>
      /// The DialogContent slot takes the sequence number returned by render, so the two never
      /// share an index.
      /// </summary>
      internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var nextIndex = render.Invoke(comp, builder, index);
        // The fragment is wrapped with Some(comp), so the DialogContent body renders against the
        // same owning component as the dialog.
        builder.AddAttribute(nextIndex, "DialogContent", (Microsoft.AspNetCore.Components.RenderFragment)new BindingFragments.FragmentInvoker(fragment, FSharpOption<IComponent>.Some(comp)).Invoke);
        return nextIndex + 1;
      }
    }

    /// <summary>
    /// Adds the Save button's fixed look (Primary colour, Filled variant) and its Disabled flag on
    /// three consecutive sequence numbers.
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ButtonStyleAttributes
    {
      /// <summary>
      /// True when the form has no unsaved changes; HasChangesBinder computes it as the negation of
      /// hasChanges.
      /// </summary>
      public bool IsDisabled;

      public ButtonStyleAttributes(bool isDisabled)
      {
        this.IsDisabled = isDisabled;
      }

      /// <summary>
      /// Example with index 5: Color is written at 5, Variant at 6 and Disabled at 7, and the
      /// method returns 8.
      /// </summary>
      internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Color", (object)Color.Primary);
        int disabledIndex;
        int variantIndex = index + 1;
        builder.AddAttribute(variantIndex, "Variant", (object)Variant.Filled);
        disabledIndex = variantIndex + 1;
        builder.AddAttribute(disabledIndex, "Disabled", IsDisabled);
        return disabledIndex + 1;
      }
    }

    /// <summary>
    /// Target of the Save button's OnClick; it holds everything the save routine needs.
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class SaveClickHandler
    {
      public FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose;

      /// <summary>
      /// Optional callback; None means the caller supplied no save hook.
      /// </summary>
      public FSharpOption<FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSave;

      public ISnackbar snackbar;

      public ToolApi toolApi;

      public Fun.Blazor.I18n.I18n i18n;

      /// <summary>
      /// Adaptive form holding the edited ToolListToolUpdateDto; this same instance is shared with
      /// the dialog's title, content and has-changes binding.
      /// </summary>
      public Fun.Blazor.AdaptiveForm<ToolListToolUpdateDto, object> toolForm;

      public SaveClickHandler(FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose, FSharpOption<FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSave, ISnackbar snackbar, ToolApi toolApi, Fun.Blazor.I18n.I18n i18n, Fun.Blazor.AdaptiveForm<ToolListToolUpdateDto, object> toolForm)
      {
        this.onClose = onClose;
        this.onSave = onSave;
        this.snackbar = snackbar;
        this.toolApi = toolApi;
        this.i18n = i18n;
        this.toolForm = toolForm;
      }

      /// <summary>
      /// The mouse event data is not passed on; the save routine receives only the captured
      /// callbacks, services and form.
      /// </summary>
      internal Task Invoke(MouseEventArgs x)
      {
        return BindingFragments.gpz(onSave, onClose, snackbar, toolApi, i18n, toolForm, null);
      }
    }

    /// <summary>
    /// Extends a set of button attributes with an OnClick callback that runs SaveClickHandler.
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class SaveButtonRenderer
    {
      public FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose;

      public FSharpOption<FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSave;

      public ISnackbar snackbar;

      public ToolApi toolApi;

      public Fun.Blazor.I18n.I18n i18n;

      public Fun.Blazor.AdaptiveForm<ToolListToolUpdateDto, object> toolForm;

      /// <summary>
      /// Attributes written first, here the ButtonStyleAttributes of the Save button.
      /// </summary>
      public Fun.Blazor.AttrRenderFragment render;

      public SaveButtonRenderer(FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose, FSharpOption<FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSave, ISnackbar snackbar, ToolApi toolApi, Fun.Blazor.I18n.I18n i18n, Fun.Blazor.AdaptiveForm<ToolListToolUpdateDto, object> toolForm, Fun.Blazor.AttrRenderFragment render)
      {
        this.onClose = onClose;
        this.onSave = onSave;
        this.snackbar = snackbar;
        this.toolApi = toolApi;
        this.i18n = i18n;
        this.toolForm = toolForm;
        this.render = render;
      }

      /// <summary>
      /// Example with index 1: the style attributes use 1 to 3 and return 4, OnClick takes 4, and
      /// the method returns 5.
      /// </summary>
      internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var nextIndex = render.Invoke(comp, builder, index);
        // Creating the callback with comp as receiver makes Blazor re-render that component after
        // the async handler completes. Each render builds a new SaveClickHandler from the current
        // captured values.
        builder.AddAttribute<MouseEventArgs>(nextIndex, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(comp, new global::System.Func<MouseEventArgs, Task>(new BindingFragments.SaveClickHandler(onClose, onSave, snackbar, toolApi, i18n, toolForm).Invoke)));
        return nextIndex + 1;
      }
    }

    /// <summary>
    /// Writes a single text node, such as the translated Save caption.
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class TextContentRenderer
    {
      public string Text;

      public TextContentRenderer(string text)
      {
        this.Text = text;
      }

      internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // Takes exactly one sequence number, so the method returns index + 1.
        builder.AddContent(index, Text);
        return index + 1;
      }
    }

    /// <summary>
    /// Adapts a Fun.Blazor node fragment to a plain Blazor RenderFragment that renders against a
    /// fixed component.
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ChildContentRenderer
    {
      public Fun.Blazor.NodeRenderFragment content;

      public IComponent comp;

      public ChildContentRenderer(Fun.Blazor.NodeRenderFragment content, IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        // A RenderFragment gets its own sequence space, so numbering restarts at 0. The returned
        // next index is not needed.
        var _ = content.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Renders a MudButton: the component frame first, then its attributes, then ChildContent.
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ButtonRenderer
    {
      public Fun.Blazor.AttrRenderFragment attributes;

      public Fun.Blazor.NodeRenderFragment content;

      public ButtonRenderer(Fun.Blazor.AttrRenderFragment attributes, Fun.Blazor.NodeRenderFragment content)
      {
        this.attributes = attributes;
        this.content = content;
      }

      internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The component frame uses index itself, so the attributes start at index + 1.
        builder.OpenComponent<MudButton>(index);
        // Worked case with index 0 and the Save attributes: Color 1, Variant 2, Disabled 3,
        // OnClick 4. ChildContent then takes 5 and the method returns 6.
        var nextIndex = attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(nextIndex, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new BindingFragments.ChildContentRenderer(content, comp).Invoke));
        // Closes the MudButton frame; every attribute must be added before this call.
        builder.CloseComponent();
        return nextIndex + 1;
      }
    }

    /// <summary>
    /// Maps the form's has-changes flag to the Save button fragment. The adaptive bind in
    /// ToolEditDialogRenderer runs this again whenever the flag flips.
    /// </summary>
    [Serializable]
    internal sealed class HasChangesBinder : FSharpFunc<bool, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
    {
      public FSharpFunc<Unit, Unit> onClose;

      public FSharpOption<FSharpFunc<Unit, Unit>> onSave;

      public ISnackbar snackbar;

      public ToolApi toolApi;

      public Fun.Blazor.I18n.I18n i18n;

      public Fun.Blazor.AdaptiveForm<ToolListToolUpdateDto, object> toolForm;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal HasChangesBinder(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onSave, ISnackbar snackbar, ToolApi toolApi, Fun.Blazor.I18n.I18n i18n, Fun.Blazor.AdaptiveForm<ToolListToolUpdateDto, object> toolForm)
      {
        this.onClose = onClose;
        this.onSave = onSave;
        this.snackbar = snackbar;
        this.toolApi = toolApi;
        this.i18n = i18n;
        this.toolForm = toolForm;
      }

      /// <summary>
      /// Builds the button in three layers: style attributes, then OnClick added on top, then the
      /// MudButton with a text child.
      /// </summary>
      public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(bool hasChanges)
      {
        Fun.Blazor.AttrRenderFragment buttonAttrs, styleAttrs;
        // Example: an unchanged form gives hasChanges false, so isDisabled is true and the button
        // renders disabled.
        var isDisabled = !hasChanges;
        styleAttrs = new Fun.Blazor.AttrRenderFragment(new BindingFragments.ButtonStyleAttributes(isDisabled).Invoke);
        buttonAttrs = new Fun.Blazor.AttrRenderFragment(new BindingFragments.SaveButtonRenderer(onClose, onSave, snackbar, toolApi, i18n, toolForm, styleAttrs).Invoke);
        // The caption is looked up each time the binder runs, using the i18n instance captured
        // when the dialog was created.
        var text = i18n.tran("Common.BtnSave");
        // The value is constant because reactivity comes from the outer bind re-invoking this
        // method, not from the fragment itself.
        return FSharp.Data.Adaptive.AValModule.constant<Fun.Blazor.NodeRenderFragment>(new Fun.Blazor.NodeRenderFragment(new BindingFragments.ButtonRenderer(buttonAttrs, new Fun.Blazor.NodeRenderFragment(new BindingFragments.TextContentRenderer(text).Invoke)).Invoke));
      }
    }

    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed partial class FragmentListRenderer
    {
      /// <summary>
      /// Fragments used as the dialog's action area; ToolEditDialogRenderer passes a one-element
      /// array holding the bound Save button.
      /// </summary>
      public IEnumerable<Fun.Blazor.NodeRenderFragment> fragments;

      public FragmentListRenderer(IEnumerable<Fun.Blazor.NodeRenderFragment> fragments)
      {
        this.fragments = fragments;
      }
    }

    /// <summary>
    /// Adapts the actions fragment to the RenderFragment type that MudDialog's DialogActions
    /// parameter expects.
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DialogActionsRenderer
    {
      public Fun.Blazor.NodeRenderFragment fragment;

      /// <summary>
      /// Owning component as an option. The only construction shown passes Some.
      /// </summary>
      public FSharpOption<IComponent> comp;

      public DialogActionsRenderer(Fun.Blazor.NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        // DefaultArg unwraps the option and yields null when it is None. Numbering starts at 0
        // because this is a separate fragment.
        var _ = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
      }
    }

    /// <summary>
    /// Renders the MudDialog for one tool-list entry. It captures the same form and services as the
    /// factory that created it.
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ToolEditDialogRenderer
    {
      public int toolListNr;

      public FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose;

      public FSharpOption<FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSave;

      public ISnackbar snackbar;

      public ToolApi toolApi;

      public Fun.Blazor.I18n.I18n i18n;

      public Fun.Blazor.AdaptiveForm<ToolListToolUpdateDto, object> toolForm;

      public ToolEditDialogRenderer(int toolListNr, FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose, FSharpOption<FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSave, ISnackbar snackbar, ToolApi toolApi, Fun.Blazor.I18n.I18n i18n, Fun.Blazor.AdaptiveForm<ToolListToolUpdateDto, object> toolForm)
      {
        this.toolListNr = toolListNr;
        this.onClose = onClose;
        this.onSave = onSave;
        this.snackbar = snackbar;
        this.toolApi = toolApi;
        this.i18n = i18n;
        this.toolForm = toolForm;
      }

      /// <summary>
      /// Sequence layout: MudDialog at index, the title and DialogContent attributes from index + 1
      /// on, then DialogActions at the index they return.
      /// </summary>
      internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudDialog>(index);
        int nextIndex;
        int attrIndex = index + 1;
        Fun.Blazor.AttrRenderFragment dialogAttrs, titleAttrs;
        // Title body: the form's int field, selected by a serialized quotation turned into a
        // lambda expression, is bound through ToolLabelFactory with toolListNr. adapt.Run turns
        // that adaptive value into a node that re-renders when the field changes.
        Fun.Blazor.NodeRenderFragment fragment = Fun.Blazor.DslAdaptive.adapt.Run(FSharp.Data.Adaptive.AValModule.bind<int, Fun.Blazor.NodeRenderFragment>(new BindingFragments.ToolLabelFactory(toolListNr), toolForm.UseFieldValue<int>(Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<global::System.Func<ToolListToolUpdateDto, int>>(Microsoft.FSharp.Quotations.FSharpExpr.Cast<global::System.Func<ToolListToolUpdateDto, int>>(Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(BindingFragments), new global::System.Type[]
        {
          typeof(ToolListToolUpdateDto), typeof(global::System.Func<,>), typeof(int), typeof(global::System.Tuple<,>), typeof(global::System.String), typeof(global::System.Tuple<,,,,>)
        }, global::System.Array.Empty<global::System.Type>(), global::System.Array.Empty<Microsoft.FSharp.Quotations.FSharpExpr>(), new byte[]
        {
          1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 6,
          84, 111, 111, 108, 78, 114, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1,
          10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 101, 67, 58, 92,
          85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109,
          101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115,
          92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84,
          111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111, 109, 112, 111,
          110, 101, 110, 116, 115, 92, 84, 111, 111, 108, 76, 105, 115, 116, 92, 84,
          111, 111, 108, 76, 105, 115, 116, 84, 111, 111, 108, 69, 100, 105, 116, 111,
          114, 46, 102, 115, 0, 128, 209, 5, 0, 33, 1, 1, 2, 0, 1, 1,
          1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4,
          1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0,
          0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 7, 1, 0, 1,
          1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0,
          1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3,
          1, 0, 0, 0, 0, 1, 0, 12, 9, 1, 1, 2, 7, 1, 0, 0,
          0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1,
          1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1,
          0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2,
          7, 1, 0, 0, 0, 1, 0, 20, 60, 1, 1, 2, 3, 1, 0, 0,
          0, 1, 0, 20, 64, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20,
          60, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 83, 1, 1, 2,
          3, 1, 0, 0, 0, 0, 0, 0
        }))))));
        // DialogHeaderRenderer takes the current value of fragment here, so reusing the variable
        // below does not change the header.
        var header = new Fun.Blazor.NodeRenderFragment(new BindingFragments.DialogHeaderRenderer(onClose, fragment).Invoke);
        // The title renderer is wrapped as an attribute fragment; its Item is then passed to
        // RenderDelegate.
        var titleWrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new Fun.Blazor.AttrRenderFragment(new BindingFragments.TitleContentRenderer(header).Invoke));
        var titleContent = titleWrapper.Item;
        titleAttrs = new Fun.Blazor.AttrRenderFragment(new BindingFragments.RenderDelegate(titleContent).Invoke);
        // The variable now holds the dialog body: FormState built from i18n and the shared form.
        fragment = new Fun.Blazor.NodeRenderFragment(new BindingFragments.FormState(i18n, toolForm).Invoke);
        // Combines the title attributes with the DialogContent body into one attribute writer for
        // the dialog.
        dialogAttrs = new Fun.Blazor.AttrRenderFragment(new BindingFragments.DialogContentRenderer(titleAttrs, fragment).Invoke);
        // The action area holds a single element: the Save button bound to the form's has-changes
        // state.
        var fragments = new Fun.Blazor.NodeRenderFragment[1]
        {
          Fun.Blazor.DslAdaptive.adapt.Run(FSharp.Data.Adaptive.AValModule.bind<bool, Fun.Blazor.NodeRenderFragment>(new BindingFragments.HasChangesBinder(onClose, onSave, snackbar, toolApi, i18n, toolForm), toolForm.UseHasChanges()))
        };
        // The variable is reused a third time, now for the action list.
        fragment = new Fun.Blazor.NodeRenderFragment(new BindingFragments.FragmentListRenderer(fragments).Invoke);
        // The title and content attributes must be written before DialogActions, which takes the
        // sequence number they return.
        var actionsIndex = dialogAttrs.Invoke(comp, builder, attrIndex);
        builder.AddAttribute(actionsIndex, "DialogActions", (Microsoft.AspNetCore.Components.RenderFragment)new BindingFragments.DialogActionsRenderer(fragment, FSharpOption<IComponent>.Some(comp)).Invoke);
        nextIndex = actionsIndex + 1;
        // Closes the MudDialog frame opened at index.
        builder.CloseComponent();
        return nextIndex;
      }
    }

    /// <summary>
    /// Used as the DIComponent's RenderFn. It receives the hook and the injected services as one
    /// tuple and produces the dialog fragment.
    /// </summary>
    [Serializable]
    internal sealed class DialogComponentFactory : FSharpFunc<Tuple<Fun.Blazor.IComponentHook, ISnackbar, IDialogService, ToolApi, LanriNor.Client.Share.Notification>, Task<Fun.Blazor.NodeRenderFragment>>
    {
      /// <summary>
      /// Tool-list number, passed to both the load task and the title label.
      /// </summary>
      public int toolListNr;

      /// <summary>
      /// Number of the entry within the list, used only by the load task.
      /// </summary>
      public int toolListToolNr;

      public FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose;

      public FSharpOption<FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSave;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DialogComponentFactory(int toolListNr, int toolListToolNr, FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose, FSharpOption<FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSave)
      {
        this.toolListNr = toolListNr;
        this.toolListToolNr = toolListToolNr;
        this.onClose = onClose;
        this.onSave = onSave;
      }

      /// <summary>
      /// The Task completes at once; any asynchronous work is queued on the hook instead of being
      /// awaited here.
      /// </summary>
      public override Task<Fun.Blazor.NodeRenderFragment> Invoke(Tuple<Fun.Blazor.IComponentHook, ISnackbar, IDialogService, ToolApi, LanriNor.Client.Share.Notification> x)
      {
        var hook = x.Item1;
        ISnackbar snackbar = x.Item2;
        ToolApi toolApi = x.Item4;
        var notification = x.Item5;
        // Reads the i18n instance from the shared store attached to the hook.
        var i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
        // The form starts from ToolListToolUpdateDto.DefaultValue, so the first render shows
        // default values until the queued task changes the form.
        var toolForm = Fun.Blazor.AdaptiveFormExtensions.UseAdaptiveForm<ToolListToolUpdateDto, object>(hook, ToolListToolUpdateDto.DefaultValue);
        // Registered on the hook so that it runs after the first render, with the ids, API,
        // notification, i18n and form it needs.
        hook.AddFirstAfterRenderTask(new BindingFragments.ToolLoadClosure(toolListNr, toolListToolNr, toolApi, notification, i18n, toolForm));
        // The dialog renderer captures this form instance, so the title, body, Save button and
        // load task all work on the same state.
        return Task.FromResult<Fun.Blazor.NodeRenderFragment>(new Fun.Blazor.NodeRenderFragment(new BindingFragments.ToolEditDialogRenderer(toolListNr, onClose, onSave, snackbar, toolApi, i18n, toolForm).Invoke));
      }
    }

    /// <summary>
    /// Hosts the edit dialog inside a keyed DIComponent that supplies the hook and services to
    /// DialogComponentFactory.
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DialogHostRenderer
    {
      public int toolListNr;

      public int toolListToolNr;

      public FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose;

      public FSharpOption<FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSave;

      /// <summary>
      /// Blazor key for the hosted component; a different key makes Blazor build a new component,
      /// and with it a new form, instead of reusing the old one.
      /// </summary>
      public Tuple<int, int> Key;

      public DialogHostRenderer(int toolListNr, int toolListToolNr, FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose, FSharpOption<FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSave, Tuple<int, int> key)
      {
        this.toolListNr = toolListNr;
        this.toolListToolNr = toolListToolNr;
        this.onClose = onClose;
        this.onSave = onSave;
        this.Key = key;
      }

      /// <summary>
      /// Example with index 0: the component frame uses 0, RenderFn 1 and IsStatic 2, and the
      /// method returns 3.
      /// </summary>
      internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::Fun.Blazor.DIComponent<Tuple<Fun.Blazor.IComponentHook, ISnackbar, IDialogService, ToolApi, LanriNor.Client.Share.Notification>>>(index);
        int nextIndex;
        int keyIndex = index + 1;
        // SetKey uses no sequence number, which is why RenderFn takes keyIndex itself.
        builder.SetKey(Key);
        int renderFnIndex = keyIndex;
        // A new factory is created on each render and carries the current ids and callbacks.
        builder.AddAttribute(renderFnIndex, "RenderFn", new DialogComponentFactory(toolListNr, toolListToolNr, onClose, onSave));
        int isStaticIndex = renderFnIndex + 1;
        builder.AddAttribute(isStaticIndex, "IsStatic", true);
        nextIndex = isStaticIndex + 1;
        // Closes the DIComponent; the key and attributes must be set before this call.
        builder.CloseComponent();
        return nextIndex;
      }
    }

    [Serializable]
    internal sealed partial class DialogPropsHandler : FSharpFunc<LanriNor.Client.Share.Dialogs.FunDialogProps, Fun.Blazor.NodeRenderFragment>
    {
      /// <summary>
      /// Tool-list number captured for building the dialog from the dialog props.
      /// </summary>
      public int toolListNr;

      /// <summary>
      /// Number of the entry within the list, captured alongside toolListNr.
      /// </summary>
      public int toolListToolNr;

      /// <summary>
      /// Optional save callback; None when the caller passes no save hook.
      /// </summary>
      public FSharpOption<FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSave;
    }
  }
}

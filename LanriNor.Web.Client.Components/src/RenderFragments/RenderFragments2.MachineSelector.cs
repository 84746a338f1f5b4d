/*
 * Render-fragment building blocks for a tool edit form. They render a machine-number selector and
 * a type selector through dependency-injected components, wrap content in MudBlazor items and
 * grids, and render an optional float as text. Every block's Invoke takes the next free Blazor
 * sequence number and returns the next one after what it wrote, so blocks can be chained by
 * passing each result to the following block. The selector blocks create their button functions
 * from the shared toolForm and isEditable values, so a block always reflects the editability it
 * was constructed with.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using static LanriNor.Client.Share.BasicControls;
using LanriNor.Share.Tool;

namespace RenderFragments
{
  internal static partial class RenderFragments2
  {
    internal sealed partial class MachineSelectorFunc : FSharpFunc<ISystemComponent, Task<NodeRenderFragment>>
    {
      /// <summary>
      /// Runs when the DI component supplies its ISystemComponent, and builds the button
      /// synchronously, so the task is already completed.
      /// </summary>
      public override Task<NodeRenderFragment> Invoke(ISystemComponent basicComp)
      {
        // Binds the button to the form's MachineNr field. The boolean option is the negation of
        // isEditable, so it is true exactly when the form is read-only, and the button uses the
        // outlined variant.
        return Task.FromResult<NodeRenderFragment>(basicComp.MachineSelectorBtn(toolForm.UseField<FSharpOption<int>>(x => x.MachineNr), null, null, FSharpOption<Variant>.Some(Variant.Outlined), FSharpOption<bool>.Some(!isEditable), null, null));
      }
    }

    internal sealed class MachineSelectorBlock
    {
      public AdaptiveForm<ToolCuo, string> toolForm;
      public bool isEditable;

      public MachineSelectorBlock(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable)
      {
        this.toolForm = toolForm;
        this.isEditable = isEditable;
      }

      /// <summary>
      /// Opens the component at index and writes its attributes from index + 1 onward. The returned
      /// value is the sequence number after the last attribute.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<ISystemComponent>>(index);
        // A new GUID is built on every call, so the key differs on each render.
        string key = "DIComponent-" + Guid.NewGuid().ToString();
        AttrRenderFragment keyFragment = new AttrRenderFragment(new KeyAttributeRenderer(key).Invoke);
        // The key fragment starts at index + 1, and its returned number is where the following
        // attributes continue.
        int index2 = keyFragment.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index2, "RenderFn", new MachineSelectorFunc(toolForm, isEditable)); index2 = index2 + 1;
        builder.AddAttribute(index2, "IsStatic", false); index2 = index2 + 1;
        builder.CloseComponent();
        return index2;
      }
    }

    internal sealed class MachineNrLabelBlock
    {
      public AdaptiveForm<ToolCuo, string> toolForm;
      public bool isEditable;
      public Fun.Blazor.I18n.I18n i18n;

      public MachineNrLabelBlock(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable, Fun.Blazor.I18n.I18n i18n)
      {
        this.toolForm = toolForm;
        this.isEditable = isEditable;
        this.i18n = i18n;
      }

      /// <summary>
      /// Wraps the machine selector in a LabelField whose text is looked up by translation key on
      /// each call, and passes 80px as one of the field's options.
      /// </summary>
      internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
      {
        FSharpOption<string> label = FSharpOption<string>.Some(i18n.tran("WT.Tool.cmtMachineNr", Array.Empty<object>()));
        return LabelField.Create(label, null, null, FSharpOption<NodeRenderFragment>.Some(new NodeRenderFragment(new MachineSelectorBlock(toolForm, isEditable).Invoke)), null, null, FSharpOption<string>.Some("80px"), null, null, null).Invoke(c, b, i);
      }
    }

    internal sealed class ItemContentRenderer
    {
      public NodeRenderFragment body;
      public IComponent comp;

      public ItemContentRenderer(NodeRenderFragment body, IComponent comp)
      {
        this.body = body;
        this.comp = comp;
      }

      /// <summary>
      /// Child content runs in its own builder, so numbering restarts at 0 instead of continuing
      /// from the parent's index.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        body.Invoke(comp, tb, 0);
      }
    }

    internal sealed class MudItemBlock
    {
      public AttrRenderFragment mudItem6_4;
      public NodeRenderFragment body;

      public MudItemBlock(AttrRenderFragment mudItem6_4, NodeRenderFragment body)
      {
        this.mudItem6_4 = mudItem6_4;
        this.body = body;
      }

      /// <summary>
      /// The caller's attribute fragment writes the item's attributes, and the body is attached
      /// afterwards as ChildContent.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudItem>(index);
        var index2 = mudItem6_4.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index2, "ChildContent", new RenderFragment(new ItemContentRenderer(body, comp).Invoke)); index2 = index2 + 1;
        builder.CloseComponent();
        return index2;
      }
    }

    internal static class GridSizes
    {
      /// <summary>
      /// Sets the MudBlazor breakpoint columns out of 12: full width on extra-small screens, half
      /// on medium, two thirds on large. It consumes three sequence numbers, so index 5 returns 8.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "xs", 12); ++index;
        builder.AddAttribute(index, "md", 6); ++index;
        builder.AddAttribute(index, "lg", 8); ++index;
        return index;
      }
    }

    internal sealed class KeyedBlock
    {
      public string Key;

      public KeyedBlock(string key)
      {
        this.Key = key;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey(Key);
        return index;
      }
    }

    internal sealed class TypeSelectorFunc : FSharpFunc<IToolComponent, Task<NodeRenderFragment>>
    {
      public AdaptiveForm<ToolCuo, string> toolForm;
      public bool isEditable;

      internal TypeSelectorFunc(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable)
      {
        this.toolForm = toolForm;
        this.isEditable = isEditable;
      }

      public override Task<NodeRenderFragment> Invoke(IToolComponent toolComp)
      {
        // Binds the form's ClassNr field. Here the read-only flag (not isEditable) comes before
        // the outlined variant, which is the reverse of the machine selector's argument order.
        return Task.FromResult<NodeRenderFragment>(toolComp.TypeSelectorBtn(toolForm.UseField<FSharpOption<int>>(x => x.ClassNr), null, FSharpOption<bool>.Some(!isEditable), FSharpOption<Variant>.Some(Variant.Outlined), null, null));
      }
    }

    internal sealed class TypeSelectorBlock
    {
      public AdaptiveForm<ToolCuo, string> toolForm;
      public bool isEditable;

      public TypeSelectorBlock(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable)
      {
        this.toolForm = toolForm;
        this.isEditable = isEditable;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Follows the same layout as the machine selector block. KeyedBlock consumes no sequence
        // number, so RenderFn lands at index + 1 and IsStatic at index + 2.
        builder.OpenComponent<DIComponent<IToolComponent>>(index);
        // Because the key is a new GUID on each render, Blazor treats the component as a different
        // one every time and recreates it instead of reusing the previous instance.
        string key = "DIComponent-" + Guid.NewGuid().ToString();
        AttrRenderFragment keyFragment = new AttrRenderFragment(new KeyedBlock(key).Invoke);
        int index2 = keyFragment.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index2, "RenderFn", new TypeSelectorFunc(toolForm, isEditable)); index2 = index2 + 1;
        builder.AddAttribute(index2, "IsStatic", false); index2 = index2 + 1;
        builder.CloseComponent();
        return index2;
      }
    }

    internal static class HeightStyle
    {
      /// <summary>
      /// Appends "height: 100%; " to the given builder and returns that same builder so further
      /// style calls can be chained.
      /// </summary>
      internal static StringBuilder Invoke(StringBuilder x)
      {
        return x.Append("height").Append(": ").Append("100%").Append("; ");
      }
    }

    internal sealed class ContentRenderer
    {
      public IComponent comp;
      public NodeRenderFragment body;

      public ContentRenderer(IComponent comp, NodeRenderFragment body)
      {
        this.comp = comp;
        this.body = body;
      }

      /// <summary>
      /// Like ItemContentRenderer, this starts the body at sequence 0 inside the delegate's own
      /// builder.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        body.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Groups the values a form section needs so they can be passed around as one object.
    /// </summary>
    internal sealed class FormContext
    {
      public AdaptiveForm<ToolCuo, string> toolForm;
      public bool isEditable;
      public Fun.Blazor.I18n.I18n i18n;
      public AttrRenderFragment mudItem6_4;
      public NodeRenderFragment render1;

      public FormContext(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable, Fun.Blazor.I18n.I18n i18n, AttrRenderFragment mudItem6_4, NodeRenderFragment render1)
      {
        this.toolForm = toolForm;
        this.isEditable = isEditable;
        this.i18n = i18n;
        this.mudItem6_4 = mudItem6_4;
        this.render1 = render1;
      }
    }

    internal sealed class GridContentRenderer
    {
      public NodeRenderFragment body;
      public IComponent comp;

      public GridContentRenderer(NodeRenderFragment body, IComponent comp)
      {
        this.body = body;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        body.Invoke(comp, tb, 0);
      }
    }

    internal sealed class MudGridBlock
    {
      public AttrRenderFragment attrs;
      public NodeRenderFragment body;

      public MudGridBlock(AttrRenderFragment attrs, NodeRenderFragment body)
      {
        this.attrs = attrs;
        this.body = body;
      }

      /// <summary>
      /// Opens a MudGrid, lets attrs write its attributes from index + 1, and then attaches the
      /// body as ChildContent.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudGrid>(index);
        var index2 = attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index2, "ChildContent", new RenderFragment(new GridContentRenderer(body, comp).Invoke)); index2 = index2 + 1;
        builder.CloseComponent();
        return index2;
      }
    }

    internal static class ZeroSpacing
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Writes the single attribute Spacing = 0, so it returns index + 1.
        builder.AddAttribute(index, "Spacing", 0); ++index;
        return index;
      }
    }

    internal sealed class NumberSpan
    {
      /// <summary>
      /// An F# None arrives here as null.
      /// </summary>
      public FSharpOption<float> Amount;

      public NumberSpan(FSharpOption<float> amount)
      {
        this.Amount = amount;
      }

      /// <summary>
      /// Writes a span containing the number and uses two sequence numbers: index for the element
      /// and index + 1 for its text.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
        // A missing value is shown as 0 rather than as empty text.
        float value = Amount == null ? 0.0f : Amount.Value;
        // Invariant culture keeps a dot as the decimal separator whatever the user's locale, so
        // Some 2.5 renders as "2.5" and never "2,5".
        builder.AddContent(index + 1, value.ToString((string) null, CultureInfo.InvariantCulture));
        builder.CloseElement();
        return index + 2;
      }
    }

    internal sealed class NumberSpanFactory : FSharpFunc<FSharpOption<float>, IAdaptiveValue<NodeRenderFragment>>
    {
      internal NumberSpanFactory()
      {
      }

      /// <summary>
      /// Wraps each value in a constant adaptive value, so the resulting fragment never changes
      /// after it is created.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<float> v)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new NumberSpan(v).Invoke));
      }

      /// <summary>
      /// The factory holds no state, so one shared instance serves every call.
      /// </summary>
      internal static readonly NumberSpanFactory Instance = new NumberSpanFactory();
    }

    internal static class Passthrough
    {
      /// <summary>
      /// An attribute fragment that writes nothing, for places that require one but need no
      /// attributes.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => index;
    }

    /// <summary>
    /// Holds the form, the editability flag and the translator together without any layout
    /// fragments.
    /// </summary>
    internal sealed class FormState
    {
      public AdaptiveForm<ToolCuo, string> toolForm;
      public bool isEditable;
      public Fun.Blazor.I18n.I18n i18n;

      public FormState(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable, Fun.Blazor.I18n.I18n i18n)
      {
        this.toolForm = toolForm;
        this.isEditable = isEditable;
        this.i18n = i18n;
      }
    }

    internal sealed partial class ContentRenderer2
    {
      public NodeRenderFragment body;
      public IComponent comp;

      public ContentRenderer2(NodeRenderFragment body, IComponent comp)
      {
        this.body = body;
        this.comp = comp;
      }
    }
  }
}

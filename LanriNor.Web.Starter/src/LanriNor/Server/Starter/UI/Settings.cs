/*
 * Renders a settings screen as Fun.Blazor node and attribute fragments built from MudBlazor
 * components. The public settings fragment mounts a DIComponent whose render function,
 * SettingsTaskFactory, creates a settings form from the component hook, records whether that form
 * already has errors, and binds the shared I18n adaptive value through HostedStateFactory to
 * produce the content. Each small renderer class stores its inputs in fields and exposes an Invoke
 * that writes into a RenderTreeBuilder from a given sequence index and returns the next free
 * index, so fragments chain by passing each result on. The component wrappers open a MudBlazor
 * component, run an attribute fragment, then hand their child node fragment over as ChildContent
 * through a holder that replays it from index 0 with the same component.
 * StrictSecurityFragmentFactory combines these pieces into a switch inside a tooltip, bound to an
 * optional boolean and its setter.
 */
namespace LanriNor.Server.Starter.UI;

using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using ClientHooks = LanriNor.Client.Share.Hooks;
using I18nService = Fun.Blazor.I18n.I18n;

[AutoOpen]
public static partial class Settings {
  /// <summary>
  /// Built once per type from the static DiComponentRenderer.Invoke, so every use of settings
  /// shares this one delegate and runs it again on each render.
  /// </summary>
  private static readonly NodeRenderFragment SettingsFragment = new NodeRenderFragment(DiComponentRenderer.Invoke);
  /// <summary>
  /// A single shared builder instance for DIComponent&lt;IComponentHook&gt;, exposed internally
  /// through DiComponentBuilder.
  /// </summary>
  private static readonly ComponentWithChildBuilder<DIComponent<IComponentHook>> SettingsBuilder = new ComponentWithChildBuilder<DIComponent<IComponentHook>>();

  public static NodeRenderFragment settings => SettingsFragment;

  internal static ComponentWithChildBuilder<DIComponent<IComponentHook>> DiComponentBuilder => SettingsBuilder;

  /// <summary>
  /// Attribute fragment that only sets the Blazor key of the element or component currently open in
  /// the builder.
  /// </summary>
  internal sealed class KeyedRenderer {
    public string Key;

    public KeyedRenderer(string key) {
      Key = key;
    }

    /// <summary>
    /// SetKey takes no sequence number, so the index comes back unchanged for the next attribute to
    /// reuse.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.SetKey(Key);
      return index;
    }
  }

  /// <summary>
  /// Paper attributes: a fixed 520px centred box with hidden overflow and elevation 10, taking two
  /// sequence slots (index 5 writes 5 and 6, returns 7).
  /// </summary>
  internal static class PaperStyleRenderer {
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddAttribute(index, "style", "margin: auto; width: 520px; overflow: hidden; ");
      builder.AddAttribute(index + 1, "Elevation", 10);
      return index + 2;
    }
  }

  internal static class RelativePaddingRenderer {
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddAttribute(index, "style", "position: relative; padding: 15px; ");
      return index + 1;
    }
  }

  /// <summary>
  /// Sets MudText's Typo parameter to h5; uses one slot.
  /// </summary>
  internal static class TypoAttributeRenderer {
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddAttribute(index, "Typo", Typo.h5);
      return index + 1;
    }
  }

  /// <summary>
  /// Writes a fixed string as text content, one slot.
  /// </summary>
  internal sealed class TextContentRenderer {
    public string Text;

    public TextContentRenderer(string text) {
      Text = text;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddContent(index, Text);
      return index + 1;
    }
  }

  /// <summary>
  /// Adapts a node fragment to a plain RenderFragment by closing over the component it must run
  /// with.
  /// </summary>
  internal sealed class FragmentRenderer {
    public NodeRenderFragment Content;
    public IComponent Comp;

    public FragmentRenderer(NodeRenderFragment content, IComponent comp) {
      Content = content;
      Comp = comp;
    }

    /// <summary>
    /// The child content is rebuilt in its own frame, so its sequence numbers restart at 0 instead
    /// of continuing from the parent.
    /// </summary>
    internal void Invoke(RenderTreeBuilder tb) {
      Content.Invoke(Comp, tb, 0);
    }
  }

  internal sealed class TextComponentRenderer {
    public AttrRenderFragment Attributes;
    public NodeRenderFragment Content;

    public TextComponentRenderer(AttrRenderFragment attributes, NodeRenderFragment content) {
      Attributes = attributes;
      Content = content;
    }

    /// <summary>
    /// MudText opens at index, attributes start at index + 1 and ChildContent takes whatever index
    /// they return; with TypoAttributeRenderer at index 0 that is MudText at 0, Typo at 1,
    /// ChildContent at 2, returning 3.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<MudText>(index);
      int next = Attributes.Invoke(comp, builder, index + 1);
      builder.AddAttribute(next, "ChildContent", new RenderFragment(new FragmentRenderer(Content, comp).Invoke));
      builder.CloseComponent();
      return next + 1;
    }
  }

  /// <summary>
  /// Paragraph holding the translated strict-security text, used as the tooltip body.
  /// </summary>
  internal sealed class StrictSecurityMessageRenderer {
    public I18nService i18n;

    public StrictSecurityMessageRenderer(I18nService i18n) {
      this.i18n = i18n;
    }

    /// <summary>
    /// Element, style and text take index, index + 1 and index + 2, so the next free slot is index
    /// + 3.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenElement(index, "p");
      builder.AddAttribute(index + 1, "style", "max-width: 200px; ");
      builder.AddContent(index + 2, i18n.tran("Hosting.StrictSecurityMsg"));
      builder.CloseElement();
      return index + 3;
    }
  }

  internal sealed class OptionalComponentFragmentRenderer {
    public NodeRenderFragment Fragment;
    public FSharpOption<IComponent> Comp;

    public OptionalComponentFragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
      Fragment = fragment;
      Comp = comp;
    }

    /// <summary>
    /// DefaultArg turns None into a null component; TooltipContentRenderer always passes Some, so
    /// the fragment receives the rendering component.
    /// </summary>
    internal void Invoke(RenderTreeBuilder tb) {
      Fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(Comp, (IComponent)null), tb, 0);
    }
  }

  internal sealed class TooltipContentRenderer {
    public NodeRenderFragment Fragment;

    public TooltipContentRenderer(NodeRenderFragment fragment) {
      Fragment = fragment;
    }

    /// <summary>
    /// Supplies the message fragment as MudTooltip's TooltipContent parameter rather than as child
    /// content.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      var content = new OptionalComponentFragmentRenderer(Fragment, FSharpOption<IComponent>.Some(comp));
      builder.AddAttribute(index, "TooltipContent", new RenderFragment(content.Invoke));
      return index + 1;
    }
  }

  /// <summary>
  /// Colours the switch as Primary and binds its Value to the captured state, two slots.
  /// </summary>
  internal sealed class CheckedColorRenderer {
    public bool Checked;

    public CheckedColorRenderer(bool isChecked) {
      Checked = isChecked;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddAttribute(index, "Color", Color.Primary);
      builder.AddAttribute(index + 1, "Value", Checked);
      return index + 2;
    }
  }

  /// <summary>
  /// Converts MudSwitch's plain bool callback into the Some-wrapped value the F# setter expects.
  /// </summary>
  internal sealed class CheckedChangedHandler {
    public FSharpFunc<FSharpOption<bool>, Unit> SetValue;

    public CheckedChangedHandler(FSharpFunc<FSharpOption<bool>, Unit> setValue) {
      SetValue = setValue;
    }

    internal void Invoke(bool value) {
      SetValue.Invoke(FSharpOption<bool>.Some(value));
    }
  }

  internal sealed class CheckboxRenderer {
    public FSharpFunc<FSharpOption<bool>, Unit> SetValue;
    public AttrRenderFragment Render;

    public CheckboxRenderer(FSharpFunc<FSharpOption<bool>, Unit> setValue, AttrRenderFragment render) {
      SetValue = setValue;
      Render = render;
    }

    /// <summary>
    /// Writes the wrapped attributes first, then appends ValueChanged at the index they return.
    /// Creating the EventCallback with comp as receiver lets Blazor re-render that component after
    /// the setter runs.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int next = Render.Invoke(comp, builder, index);
      builder.AddAttribute(next, "ValueChanged", EventCallback.Factory.Create<bool>(comp, new Action<bool>(new CheckedChangedHandler(SetValue).Invoke)));
      return next + 1;
    }
  }

  internal sealed class LabelTextRenderer {
    public string Text;

    public LabelTextRenderer(string text) {
      Text = text;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddContent(index, Text);
      return index + 1;
    }
  }

  /// <summary>
  /// Child-content holder for the switch label, replayed from index 0.
  /// </summary>
  internal sealed class SwitchContentRenderer {
    public NodeRenderFragment Content;
    public IComponent Comp;

    public SwitchContentRenderer(NodeRenderFragment content, IComponent comp) {
      Content = content;
      Comp = comp;
    }

    internal void Invoke(RenderTreeBuilder tb) {
      Content.Invoke(Comp, tb, 0);
    }
  }

  /// <summary>
  /// Opens MudSwitch&lt;bool&gt;, applies colour, value and change attributes, and places the label
  /// as ChildContent.
  /// </summary>
  internal sealed class SwitchRenderer {
    public AttrRenderFragment Attributes;
    public NodeRenderFragment Content;

    public SwitchRenderer(AttrRenderFragment attributes, NodeRenderFragment content) {
      Attributes = attributes;
      Content = content;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<MudSwitch<bool>>(index);
      int next = Attributes.Invoke(comp, builder, index + 1);
      builder.AddAttribute(next, "ChildContent", new RenderFragment(new SwitchContentRenderer(Content, comp).Invoke));
      builder.CloseComponent();
      return next + 1;
    }
  }

  /// <summary>
  /// Child-content holder for whatever the tooltip wraps.
  /// </summary>
  internal sealed class TooltipFragmentRenderer {
    public NodeRenderFragment Content;
    public IComponent Comp;

    public TooltipFragmentRenderer(NodeRenderFragment content, IComponent comp) {
      Content = content;
      Comp = comp;
    }

    internal void Invoke(RenderTreeBuilder tb) {
      Content.Invoke(Comp, tb, 0);
    }
  }

  /// <summary>
  /// Opens MudTooltip; the attributes carry TooltipContent and the wrapped node becomes
  /// ChildContent.
  /// </summary>
  internal sealed class TooltipRenderer {
    public AttrRenderFragment Attributes;
    public NodeRenderFragment Content;

    public TooltipRenderer(AttrRenderFragment attributes, NodeRenderFragment content) {
      Attributes = attributes;
      Content = content;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<MudTooltip>(index);
      int next = Attributes.Invoke(comp, builder, index + 1);
      builder.AddAttribute(next, "ChildContent", new RenderFragment(new TooltipFragmentRenderer(Content, comp).Invoke));
      builder.CloseComponent();
      return next + 1;
    }
  }

  /// <summary>
  /// Maps a pair of optional bool state and its setter to an adaptive fragment for the
  /// strict-security switch.
  /// </summary>
  internal sealed class StrictSecurityFragmentFactory : FSharpFunc<Tuple<FSharpOption<bool>, FSharpFunc<FSharpOption<bool>, Unit>>, IAdaptiveValue<NodeRenderFragment>> {
    public I18nService i18n;

    internal StrictSecurityFragmentFactory(I18nService i18n) {
      this.i18n = i18n;
    }

    public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<bool>, FSharpFunc<FSharpOption<bool>, Unit>> value) {
      var setValue = value.Item2;
      var message = new NodeRenderFragment(new StrictSecurityMessageRenderer(i18n).Invoke);
      var tooltipAttributes = new AttrRenderFragment(new TooltipContentRenderer(message).Invoke);
      // A missing value (None) shows the switch as off.
      bool isChecked = Microsoft.FSharp.Core.Operators.DefaultArg(value.Item1, false);
      var colorAttributes = new AttrRenderFragment(new CheckedColorRenderer(isChecked).Invoke);
      var switchAttributes = new AttrRenderFragment(new CheckboxRenderer(setValue, colorAttributes).Invoke);
      var label = new NodeRenderFragment(new LabelTextRenderer(i18n.tran("Hosting.StrictSecurity")).Invoke);
      var switchNode = new NodeRenderFragment(new SwitchRenderer(switchAttributes, label).Invoke);
      // The fragment is built from the values in this one tuple, so it is wrapped as a constant; a
      // changed state needs a new call to produce a new fragment.
      return AValModule.constant(new NodeRenderFragment(new TooltipRenderer(tooltipAttributes, switchNode).Invoke));
    }
  }

  /// <summary>
  /// Heading style: 30px top margin and h5 typography, two slots.
  /// </summary>
  internal static class HeadingRenderer {
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddAttribute(index, "style", "margin-top: 30px; ");
      builder.AddAttribute(index + 1, "Typo", Typo.h5);
      return index + 2;
    }
  }

  /// <summary>
  /// Writes a fixed string as content, one slot.
  /// </summary>
  internal sealed class FormTextRenderer {
    public string Text;

    public FormTextRenderer(string text) {
      Text = text;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddContent(index, Text);
      return index + 1;
    }
  }

  /// <summary>
  /// Replays a text node from index 0 as MudText child content.
  /// </summary>
  internal sealed class TextFragmentHolder {
    public NodeRenderFragment Content;
    public IComponent Comp;

    public TextFragmentHolder(NodeRenderFragment content, IComponent comp) {
      Content = content;
      Comp = comp;
    }

    internal void Invoke(RenderTreeBuilder tb) {
      Content.Invoke(Comp, tb, 0);
    }
  }

  /// <summary>
  /// Same MudText pattern as TextComponentRenderer, with its body passed through
  /// TextFragmentHolder.
  /// </summary>
  internal sealed class TextWrapperRenderer {
    public AttrRenderFragment Attributes;
    public NodeRenderFragment Content;

    public TextWrapperRenderer(AttrRenderFragment attributes, NodeRenderFragment content) {
      Attributes = attributes;
      Content = content;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<MudText>(index);
      int next = Attributes.Invoke(comp, builder, index + 1);
      builder.AddAttribute(next, "ChildContent", new RenderFragment(new TextFragmentHolder(Content, comp).Invoke));
      builder.CloseComponent();
      return next + 1;
    }
  }

  /// <summary>
  /// Same attributes as HeadingRenderer: 30px top margin and h5, two slots.
  /// </summary>
  internal static class SubheadingRenderer {
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddAttribute(index, "style", "margin-top: 30px; ");
      builder.AddAttribute(index + 1, "Typo", Typo.h5);
      return index + 2;
    }
  }

  /// <summary>
  /// Writes a fixed string as content, one slot.
  /// </summary>
  internal sealed class ContentTextRenderer {
    public string Text;

    public ContentTextRenderer(string text) {
      Text = text;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddContent(index, Text);
      return index + 1;
    }
  }

  /// <summary>
  /// Replays the text body from index 0 inside MudText.
  /// </summary>
  internal sealed class TextBodyHolder {
    public NodeRenderFragment Content;
    public IComponent Comp;

    public TextBodyHolder(NodeRenderFragment content, IComponent comp) {
      Content = content;
      Comp = comp;
    }

    internal void Invoke(RenderTreeBuilder tb) {
      Content.Invoke(Comp, tb, 0);
    }
  }

  /// <summary>
  /// MudText wrapper whose child is replayed through TextBodyHolder.
  /// </summary>
  internal sealed class TextBlockRenderer {
    public AttrRenderFragment Attributes;
    public NodeRenderFragment Content;

    public TextBlockRenderer(AttrRenderFragment attributes, NodeRenderFragment content) {
      Attributes = attributes;
      Content = content;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<MudText>(index);
      int next = Attributes.Invoke(comp, builder, index + 1);
      builder.AddAttribute(next, "ChildContent", new RenderFragment(new TextBodyHolder(Content, comp).Invoke));
      builder.CloseComponent();
      return next + 1;
    }
  }

  /// <summary>
  /// Reads the form's current Setting value each time it is invoked, rather than capturing it once.
  /// </summary>
  internal sealed class SettingsValueGetter : FSharpFunc<Unit, Setting> {
    public AdaptiveForm<Setting, string> settingsForm;

    internal SettingsValueGetter(AdaptiveForm<Setting, string> settingsForm) {
      this.settingsForm = settingsForm;
    }

    public override Setting Invoke(Unit unitVar) {
      return settingsForm.GetValue();
    }
  }

  /// <summary>
  /// Bundles the form, the error flag captured when the form was created, and the translation
  /// service.
  /// </summary>
  internal sealed class SettingsFormState {
    public AdaptiveForm<Setting, string> settingsForm;
    public bool hasInitError;
    public I18nService I18n;

    public SettingsFormState(AdaptiveForm<Setting, string> settingsForm, bool hasInitError, I18nService i18n) {
      this.settingsForm = settingsForm;
      this.hasInitError = hasInitError;
      I18n = i18n;
    }
  }

  /// <summary>
  /// Replays the form body from index 0 as MudForm child content.
  /// </summary>
  internal sealed class FormBodyHolder {
    public NodeRenderFragment Content;
    public IComponent Comp;

    public FormBodyHolder(NodeRenderFragment content, IComponent comp) {
      Content = content;
      Comp = comp;
    }

    internal void Invoke(RenderTreeBuilder tb) {
      Content.Invoke(Comp, tb, 0);
    }
  }

  /// <summary>
  /// Opens MudForm, applies the given attributes, then nests the body as ChildContent.
  /// </summary>
  internal sealed class MudFormRenderer {
    public AttrRenderFragment Attributes;
    public NodeRenderFragment Content;

    public MudFormRenderer(AttrRenderFragment attributes, NodeRenderFragment content) {
      Attributes = attributes;
      Content = content;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<MudForm>(index);
      int next = Attributes.Invoke(comp, builder, index + 1);
      builder.AddAttribute(next, "ChildContent", new RenderFragment(new FormBodyHolder(Content, comp).Invoke));
      builder.CloseComponent();
      return next + 1;
    }
  }

  /// <summary>
  /// Card style: 10px padding, 30px top margin, MudBlazor's lightest grey background and elevation
  /// 0, two slots.
  /// </summary>
  internal static class CardRenderer {
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      string background = Colors.Gray.Lighten5;
      builder.AddAttribute(index, "style", "padding: 10px; margin-top: 30px; background-color: " + background + "; ");
      builder.AddAttribute(index + 1, "Elevation", 0);
      return index + 2;
    }
  }

  internal sealed class NonEmptyListPredicate : FSharpFunc<FSharpList<string>, bool> {
    internal NonEmptyListPredicate() {
    }

    /// <summary>
    /// An F# list's TailOrNull is null only for the empty list, so this is true when at least one
    /// error string is present.
    /// </summary>
    public override bool Invoke(FSharpList<string> x) {
      return x.TailOrNull != null;
    }

    internal static readonly NonEmptyListPredicate Instance = new NonEmptyListPredicate();
  }

  /// <summary>
  /// Like SettingsValueGetter, returns the form's value at call time.
  /// </summary>
  internal sealed class SettingsFormValueGetter : FSharpFunc<Unit, Setting> {
    public AdaptiveForm<Setting, string> settingsForm;

    internal SettingsFormValueGetter(AdaptiveForm<Setting, string> settingsForm) {
      this.settingsForm = settingsForm;
    }

    public override Setting Invoke(Unit unitVar) {
      return settingsForm.GetValue();
    }
  }

  /// <summary>
  /// Pairs a component with a node fragment so the fragment can be replayed from index 0 as a
  /// RenderFragment.
  /// </summary>
  internal sealed class ComponentFragmentHolder {
    public IComponent Comp;
    public NodeRenderFragment Content;

    public ComponentFragmentHolder(IComponent comp, NodeRenderFragment content) {
      Comp = comp;
      Content = content;
    }

    internal void Invoke(RenderTreeBuilder tb) {
      Content.Invoke(Comp, tb, 0);
    }
  }

  /// <summary>
  /// Keeps the form together with a prepared render fragment.
  /// </summary>
  internal sealed class SettingsFormRenderState {
    public AdaptiveForm<Setting, string> settingsForm;
    public NodeRenderFragment Render;

    public SettingsFormRenderState(AdaptiveForm<Setting, string> settingsForm, NodeRenderFragment render) {
      this.settingsForm = settingsForm;
      Render = render;
    }
  }

  /// <summary>
  /// Replays the paper body from index 0 as MudPaper child content.
  /// </summary>
  internal sealed class PaperBodyHolder {
    public NodeRenderFragment Content;
    public IComponent Comp;

    public PaperBodyHolder(NodeRenderFragment content, IComponent comp) {
      Content = content;
      Comp = comp;
    }

    internal void Invoke(RenderTreeBuilder tb) {
      Content.Invoke(Comp, tb, 0);
    }
  }

  /// <summary>
  /// Opens MudPaper with the given attributes and nests the body as ChildContent.
  /// </summary>
  internal sealed class PaperRenderer {
    public AttrRenderFragment Attributes;
    public NodeRenderFragment Content;

    public PaperRenderer(AttrRenderFragment attributes, NodeRenderFragment content) {
      Attributes = attributes;
      Content = content;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<MudPaper>(index);
      int next = Attributes.Invoke(comp, builder, index + 1);
      builder.AddAttribute(next, "ChildContent", new RenderFragment(new PaperBodyHolder(Content, comp).Invoke));
      builder.CloseComponent();
      return next + 1;
    }
  }

  internal sealed partial class HostedStateFactory : FSharpFunc<I18nService, IAdaptiveValue<NodeRenderFragment>> {
    /// <summary>
    /// Form and error flag captured by SettingsTaskFactory, used each time the bound I18n value is
    /// mapped to content.
    /// </summary>
    public AdaptiveForm<Setting, string> settingsForm;
    public bool hasInitError;

    internal HostedStateFactory(AdaptiveForm<Setting, string> settingsForm, bool hasInitError) {
      this.settingsForm = settingsForm;
      this.hasInitError = hasInitError;
    }
  }

  internal sealed class SettingsTaskFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>> {
    internal SettingsTaskFactory() {
    }

    /// <summary>
    /// Runs once per DIComponent instance, with the hook of that instance.
    /// </summary>
    public override Task<NodeRenderFragment> Invoke(IComponentHook hook) {
      AdaptiveForm<Setting, string> settingsForm = Hooks.CreateSettingsForm(hook);
      // Reads the errors at the top adaptive token once; the flag stays fixed for this content
      // even if validation later clears or adds errors.
      bool hasInitError = settingsForm.UseErrors().GetValue(AdaptiveToken.Top).TailOrNull != null;
      IAdaptiveValue<I18nService> i18n = ShareStore.GetI18n(ClientHooks.GetShareStore(hook));
      // bind re-evaluates HostedStateFactory whenever the shared I18n value changes, so translated
      // content follows language switches.
      var content = AValModule.bind<I18nService, NodeRenderFragment>(new HostedStateFactory(settingsForm, hasInitError), i18n);
      // The content is ready without awaiting, so it is returned as an already completed task.
      return Task.FromResult(DslAdaptive.adapt.Run(content));
    }

    internal static readonly SettingsTaskFactory Instance = new SettingsTaskFactory();
  }

  internal static class DiComponentRenderer {
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      // Sequence use from index 0: component at 0, key takes no slot, RenderFn at 1, IsStatic at
      // 2, returning 3.
      builder.OpenComponent<DIComponent<IComponentHook>>(index);
      // A new GUID on every render gives the DIComponent a different key each time, so Blazor
      // replaces the instance instead of updating it, and the form is created again.
      var key = new AttrRenderFragment(new KeyedRenderer("DIComponent-" + Guid.NewGuid().ToString()).Invoke);
      int next = key.Invoke(comp, builder, index + 1);
      builder.AddAttribute(next, "RenderFn", (object)SettingsTaskFactory.Instance);
      // IsStatic is false, so the DIComponent is not rendered as a static component.
      builder.AddAttribute(next + 1, "IsStatic", false);
      builder.CloseComponent();
      return next + 2;
    }
  }
}

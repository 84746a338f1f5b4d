/*
 * Builds the sound part of a general configuration form. Getter and updater function objects each
 * read one string field of a Sounds value, or return a new Sounds with only that field replaced.
 * LoadingStateSplitter turns the audio loading state into a (list, isLoading) pair.
 * AudioListBinder prepends two fixed entries to that list and binds the form's NoSound field
 * through ConfigFragmentBinder, which wraps a GeneralConfigRenderer. The renderer writes a loader
 * while loading, the no-sound switch, a spacer, and then the sound settings only when sound is on.
 * Each render method takes a starting sequence index and returns the next free one, so the calls
 * can be chained.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Fun.Blazor;
using Fun.Result;
using MudBlazor;
using FSharp.Data.Adaptive;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share;

namespace LanriNor.Client.Logistics.SmartBooker;

public static partial class GeneralConfigView
{
  [Serializable]
  internal sealed partial class QuaternarySoundGetter : FSharpFunc<Sounds, string>
  {
    /// <summary>
    /// Shared static instance, so every use reuses one function object instead of allocating a new
    /// one.
    /// </summary>
    internal static readonly GeneralConfigView.QuaternarySoundGetter SoundTextGetterInstance = new GeneralConfigView.QuaternarySoundGetter();
  }
  [Serializable]
  internal sealed class SoundFourthUpdater : OptimizedClosures.FSharpFunc<Sounds, string, Sounds>
  {
    internal static readonly GeneralConfigView.SoundFourthUpdater SoundFourthUpdaterInstance = new GeneralConfigView.SoundFourthUpdater();
    [DebuggerNonUserCode]
    internal SoundFourthUpdater()
    {
    }
    /// <summary>
    /// Copies five fields from f into a new Sounds and puts x in the fourth constructor slot, where
    /// the other updaters pass bookingDoneSound. Invoke never assigns to f.
    /// </summary>
    public override Sounds Invoke(Sounds f, string x) => new Sounds(f.entryAcceptedSound, f.entryDeniedSound, f.errorSound, x, f.notBookedSound, f.belowMinimumInventorySound);
  }
  [Serializable]
  internal sealed class SoundFifthGetter : FSharpFunc<Sounds, string>
  {
    internal static readonly GeneralConfigView.SoundFifthGetter SoundFifthGetterInstance = new GeneralConfigView.SoundFifthGetter();
    [DebuggerNonUserCode]
    internal SoundFifthGetter()
    {
    }
    /// <summary>
    /// Reads the field that SoundFifthUpdater replaces, so the two form a getter and setter pair
    /// for notBookedSound.
    /// </summary>
    public override string Invoke(Sounds x) => x.notBookedSound;
  }
  [Serializable]
  internal sealed class SoundFifthUpdater : OptimizedClosures.FSharpFunc<Sounds, string, Sounds>
  {
    internal static readonly GeneralConfigView.SoundFifthUpdater SoundFifthUpdaterInstance = new GeneralConfigView.SoundFifthUpdater();
    [DebuggerNonUserCode]
    internal SoundFifthUpdater()
    {
    }
    /// <summary>
    /// Same copy-and-replace pattern as SoundFourthUpdater, with x in the fifth slot in place of
    /// notBookedSound.
    /// </summary>
    public override Sounds Invoke(Sounds f, string x) => new Sounds(f.entryAcceptedSound, f.entryDeniedSound, f.errorSound, f.bookingDoneSound, x, f.belowMinimumInventorySound);
  }
  [Serializable]
  internal sealed class SoundSixthGetter : FSharpFunc<Sounds, string>
  {
    internal static readonly GeneralConfigView.SoundSixthGetter SoundSixthGetterInstance = new GeneralConfigView.SoundSixthGetter();
    [DebuggerNonUserCode]
    internal SoundSixthGetter()
    {
    }
    /// <summary>
    /// Getter half of the pair for belowMinimumInventorySound, the last constructor argument.
    /// </summary>
    public override string Invoke(Sounds x) => x.belowMinimumInventorySound;
  }
  [Serializable]
  internal sealed class SoundSixthUpdater : OptimizedClosures.FSharpFunc<Sounds, string, Sounds>
  {
    internal static readonly GeneralConfigView.SoundSixthUpdater SoundSixthUpdaterInstance = new GeneralConfigView.SoundSixthUpdater();
    [DebuggerNonUserCode]
    internal SoundSixthUpdater()
    {
    }
    /// <summary>
    /// Replaces only the sixth slot; the other five come from f in constructor order.
    /// </summary>
    public override Sounds Invoke(Sounds f, string x) => new Sounds(f.entryAcceptedSound, f.entryDeniedSound, f.errorSound, f.bookingDoneSound, f.notBookedSound, x);
  }
  [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class GeneralConfigRenderer
  {
    /// <summary>
    /// These values are captured when ConfigFragmentBinder runs and are only read by Invoke, which
    /// passes them on to the child fragments.
    /// </summary>
    public bool isDisabled;
    public AdaptiveForm<GeneralConfig, string> configForm;
    public IComponentHook hook;
    public Fun.Blazor.I18n.I18n i18n;
    public bool isLoading;
    public FSharpList<Audio> audioes;
    public FSharpFunc<bool, Microsoft.FSharp.Core.Unit> setNoSound;
    public bool noSound;
    public GeneralConfigRenderer(bool isDisabled, AdaptiveForm<GeneralConfig, string> configForm, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, bool isLoading, FSharpList<Audio> audioes, FSharpFunc<bool, Microsoft.FSharp.Core.Unit> setNoSound, bool noSound)
    {
      this.isDisabled = isDisabled;
      this.configForm = configForm;
      this.hook = hook;
      this.i18n = i18n;
      this.isLoading = isLoading;
      this.audioes = audioes;
      this.setNoSound = setNoSound;
      this.noSound = noSound;
    }

    /// <summary>
    /// The outer region opened at sequence gives the body its own numbering, so the inner calls can
    /// start again at 0 and 1 whatever the caller passes. The whole block then counts as one slot,
    /// which is why the method returns sequence + 1.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
    {
      builder.OpenRegion(sequence);
      // Region 0 holds the optional loader, so the frames that follow keep the same position
      // whether or not the loader is written.
      builder.OpenRegion(0);
      if (isLoading)
      {
        LanriNor.Client.Share.Loader.linearLoader.Invoke(comp, builder, 0);
      }
      builder.CloseRegion();
      // The switch is written at 1. Its returned index feeds spaceV4, and spaceV4's returned index
      // (afterSpace) numbers the next region. Changing what either one writes shifts only the
      // numbers that follow it.
      NodeRenderFragment noSoundSwitch = new NodeRenderFragment(new GeneralConfigView.NoSoundSwitchFragment(isDisabled, i18n, setNoSound, noSound).Invoke);
      int afterSwitch = noSoundSwitch.Invoke(comp, builder, 1);
      int afterSpace = LanriNor.Client.Share.BasicControls.spaceV4.Invoke(comp, builder, afterSwitch);
      // When noSound is true this region stays empty, so the sound settings are hidden but the
      // frame layout does not change.
      builder.OpenRegion(afterSpace);
      if (!noSound)
      {
        GeneralConfigView.SoundSettingsSection(isDisabled, configForm, hook, i18n, audioes, comp, builder, null);
      }
      builder.CloseRegion();
      builder.CloseRegion();
      return sequence + 1;
    }
  }
  [Serializable]
  internal sealed class ConfigFragmentBinder : FSharpFunc<Tuple<bool, FSharpFunc<bool, Microsoft.FSharp.Core.Unit>>, IAdaptiveValue<NodeRenderFragment>>
  {
    public bool isDisabled;
    public AdaptiveForm<GeneralConfig, string> configForm;
    public IComponentHook hook;
    public Fun.Blazor.I18n.I18n i18n;
    public bool isLoading;
    public FSharpList<Audio> audioes;
    [DebuggerNonUserCode]
    internal ConfigFragmentBinder(bool isDisabled, AdaptiveForm<GeneralConfig, string> configForm, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, bool isLoading, FSharpList<Audio> audioes)
    {
      this.isDisabled = isDisabled;
      this.configForm = configForm;
      this.hook = hook;
      this.i18n = i18n;
      this.isLoading = isLoading;
      this.audioes = audioes;
    }

    /// <summary>
    /// Item1 is the current NoSound value and Item2 is the setter from UseField. The fragment is
    /// wrapped as a constant because AValModule.bind calls this method again each time the field
    /// changes, and each call builds a new renderer.
    /// </summary>
    public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Microsoft.FSharp.Core.Unit>> field)
    {
      FSharpFunc<bool, Microsoft.FSharp.Core.Unit> setNoSound = field.Item2;
      bool noSound = field.Item1;
      return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new GeneralConfigRenderer(isDisabled, configForm, hook, i18n, isLoading, audioes, setNoSound, noSound).Invoke));
    }
  }
  [Serializable]
  internal sealed class AudioListBinder : FSharpFunc<Tuple<FSharpList<Audio>, bool>, IAdaptiveValue<NodeRenderFragment>>
  {
    public bool isDisabled;
    public AdaptiveForm<GeneralConfig, string> configForm;
    public IComponentHook hook;
    public Fun.Blazor.I18n.I18n i18n;
    [DebuggerNonUserCode]
    internal AudioListBinder(bool isDisabled, AdaptiveForm<GeneralConfig, string> configForm, IComponentHook hook, Fun.Blazor.I18n.I18n i18n)
    {
      this.isDisabled = isDisabled;
      this.configForm = configForm;
      this.hook = hook;
      this.i18n = i18n;
    }

    public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<Audio>, bool> audioState)
    {
      bool isLoading = audioState.Item2;
      FSharpList<Audio> xs = audioState.Item1;
      // Puts the two fixed entries, stamped DateTime.MinValue, ahead of the loaded list. For
      // example, a loaded [a; b] becomes [Success; Error; a; b], and an empty list gives just the
      // two fixed entries.
      FSharpList<Audio> xs2 = Microsoft.FSharp.Core.Operators.op_Append<Audio>(FSharpList<Audio>.Cons(new Audio("Success", DateTime.MinValue), FSharpList<Audio>.Cons(new Audio("Error", DateTime.MinValue), FSharpList<Audio>.Empty)), xs);
      // The binder gets the list that already includes the fixed entries. Each change of the
      // NoSound value or setter re-runs ConfigFragmentBinder with the same captured list and
      // loading flag.
      return AValModule.bind<Tuple<bool, FSharpFunc<bool, Microsoft.FSharp.Core.Unit>>, NodeRenderFragment>(new ConfigFragmentBinder(isDisabled, configForm, hook, i18n, isLoading, xs2), configForm.UseField<bool>(x => x.NoSound));
    }
  }
  [Serializable]
  internal sealed class LoadingStateSplitter : FSharpFunc<LoadingState<FSharpList<Audio>>, Tuple<FSharpList<Audio>, bool>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpList<Audio> defaultValue;
    [DebuggerNonUserCode]
    internal LoadingStateSplitter(FSharpList<Audio> defaultValue)
    {
      this.defaultValue = defaultValue;
    }

    /// <summary>
    /// NotStartYet gives (defaultValue, false). Loading gives (defaultValue, true). Reloading keeps
    /// showing its item with the flag set to true. Every other tag is cast to Loaded and gives
    /// (item, false). The flag is true only while a load is in progress.
    /// </summary>
    public override Tuple<FSharpList<Audio>, bool> Invoke(LoadingState<FSharpList<Audio>> x)
    {
      switch (x.Tag)
      {
        case LoadingState<FSharpList<Audio>>.Tags.NotStartYet:
          return new Tuple<FSharpList<Audio>, bool>(defaultValue, false);
        case LoadingState<FSharpList<Audio>>.Tags.Loading:
          return new Tuple<FSharpList<Audio>, bool>(defaultValue, true);
        case LoadingState<FSharpList<Audio>>.Tags.Reloading:
          LoadingState<FSharpList<Audio>>.Reloading reloading = (LoadingState<FSharpList<Audio>>.Reloading)x;
          return new Tuple<FSharpList<Audio>, bool>(reloading.Item, true);
        default:
          LoadingState<FSharpList<Audio>>.Loaded loaded = (LoadingState<FSharpList<Audio>>.Loaded)x;
          return new Tuple<FSharpList<Audio>, bool>(loaded.Item, false);
      }
    }
  }
  [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal static class BlockSubtitleRenderer
  {
    /// <summary>
    /// Writes two attributes: a style of "display: block; " at index and Typo subtitle2 at index +
    /// 1. For example, index 4 uses 4 and 5 and returns 6.
    /// </summary>
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      // The StringBuilder is borrowed from a shared pool and handed back in the finally block,
      // even if AddAttribute throws.
      System.Text.StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
      try
      {
        builder.AddAttribute(index, "style", sb.Append("display").Append(": ").Append("block").Append("; ").ToString());
      }
      finally
      {
        Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
      }
      builder.AddAttribute(index + 1, "Typo", MudBlazor.Typo.subtitle2);
      return index + 1 + 1;
    }
  }
  [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class PlainTextRenderer
  {
    public string Text;
    public PlainTextRenderer(string text)
    {
      Text = text;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      // Adds the text as one content frame, so it uses exactly one sequence number.
      builder.AddContent(index, Text);
      return index + 1;
    }
  }
  [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class ComponentFragmentWriter
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment childContent;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IComponent comp;
    public ComponentFragmentWriter(NodeRenderFragment childContent, IComponent comp)
    {
      this.childContent = childContent;
      this.comp = comp;
    }

    /// <summary>
    /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate. The child content starts at
    /// 0 because it is rendered into the component's own builder, and the returned index is not
    /// needed there.
    /// </summary>
    internal void Invoke(RenderTreeBuilder tb)
    {
      int num = childContent.Invoke(comp, tb, 0);
    }
  }
  [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class TextWithChildRenderer
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment attributes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment childContent;
    public TextWithChildRenderer(AttrRenderFragment attributes, NodeRenderFragment childContent)
    {
      this.attributes = attributes;
      this.childContent = childContent;
    }

    /// <summary>
    /// Opens a MudText at index, lets the attribute fragment number from index + 1, and puts
    /// ChildContent at the index that fragment returns. For example, with index 5 and two
    /// attributes at 6 and 7, ChildContent goes at 8 and the method returns 9.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<MudBlazor.MudText>(index);
      int num = attributes.Invoke(comp, builder, index + 1);
      builder.AddAttribute(num, "ChildContent", new RenderFragment(new ComponentFragmentWriter(childContent, comp).Invoke));
      builder.CloseComponent();
      return num + 1;
    }
  }
  [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal static class BlockCaptionRenderer
  {
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      // Same pooled-builder pattern as BlockSubtitleRenderer; only the Typo value differs.
      System.Text.StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
      try
      {
        builder.AddAttribute(index, "style", sb.Append("display").Append(": ").Append("block").Append("; ").ToString());
      }
      finally
      {
        Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
      }
      // body2 here, where BlockSubtitleRenderer uses subtitle2. Both return index + 2.
      builder.AddAttribute(index + 1, "Typo", MudBlazor.Typo.body2);
      return index + 1 + 1;
    }
  }
  [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class ContentTextRenderer
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string x;
    public ContentTextRenderer(string x)
    {
      this.x = x;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      // Writes one content frame at index and returns index + 1.
      builder.AddContent(index, x);
      return index + 1;
    }
  }
  [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class ComponentFragmentAction
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment childContent;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IComponent comp;
    public ComponentFragmentAction(NodeRenderFragment childContent, IComponent comp)
    {
      this.childContent = childContent;
      this.comp = comp;
    }

    /// <summary>
    /// Same adapter as ComponentFragmentWriter. Its result index is discarded for the same reason.
    /// </summary>
    internal void Invoke(RenderTreeBuilder tb)
    {
      int num = childContent.Invoke(comp, tb, 0);
    }
  }
  [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class TextWithChildContentRenderer
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment attributes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment childContent;
    public TextWithChildContentRenderer(AttrRenderFragment attributes, NodeRenderFragment childContent)
    {
      this.attributes = attributes;
      this.childContent = childContent;
    }

    /// <summary>
    /// Same numbering as TextWithChildRenderer: the component at index, attributes from index + 1,
    /// ChildContent at the returned index, and one more slot after that.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<MudBlazor.MudText>(index);
      int num = attributes.Invoke(comp, builder, index + 1);
      builder.AddAttribute(num, "ChildContent", new RenderFragment(new ComponentFragmentAction(childContent, comp).Invoke));
      builder.CloseComponent();
      return num + 1;
    }
  }
  [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class ChildFragmentList
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NodeRenderFragment> childItems;
    public ChildFragmentList(IEnumerable<NodeRenderFragment> childItems)
    {
      this.childItems = childItems;
    }

      /// <summary>
      /// Passes the stored fragments and the caller's index to LoadingFragments.Sequence and
      /// returns whatever index it reports.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(childItems, comp, builder, index);
  }
  [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class BarcodeFragmentSequence
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NodeRenderFragment> nodes;
    public BarcodeFragmentSequence(IEnumerable<NodeRenderFragment> nodes)
    {
      this.nodes = nodes;
    }

      /// <summary>
      /// Same forwarding as ChildFragmentList, over its own stored nodes.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
  }
  [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class LabelAttributeRenderer2
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string x;
    public LabelAttributeRenderer2(string x)
    {
      this.x = x;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      // Sets the Label parameter to x and uses a single sequence slot.
      builder.AddAttribute(index, "Label", x);
      return index + 1;
    }
  }
  [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class ColorAttributeRenderer2
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;
    public ColorAttributeRenderer2(AttrRenderFragment render)
    {
      this.render = render;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      // Writes the wrapped attributes first, then Color at the index they return, so Color always
      // comes after them. For example, a wrapped fragment that writes at 2 and returns 3 puts
      // Color at 3, and this method returns 4.
      int index2 = render.Invoke(comp, builder, index);
      builder.AddAttribute(index2, "Color", MudBlazor.Color.Primary);
      return index2 + 1;
    }
  }
  [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class NoSoundSetter
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<bool, Microsoft.FSharp.Core.Unit> Action;
    public NoSoundSetter(FSharpFunc<bool, Microsoft.FSharp.Core.Unit> action)
    {
      this.Action = action;
    }

    /// <summary>
    /// Bridges a bool-taking .NET delegate to the F# setter. The Unit it returns is ignored, so a
    /// toggle event updates NoSound through the form field's setter.
    /// </summary>
    internal void Invoke(bool delegateArg0)
    {
      Action.Invoke(delegateArg0);
    }
  }
}

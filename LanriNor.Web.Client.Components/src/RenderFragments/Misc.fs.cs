/*
 * Builds a render fragment that shows an error alert listing the rights a user is missing.
 * MissingRightsFragment opens a DIComponent whose RenderFn is a MissingRightsRenderer. When that
 * renderer receives the IShareStore, it formats the rights, prefixes a translated message and
 * returns an AlertFragment. AlertFragment opens a MudAlert, applies SeverityAlertFragment for
 * error severity and wraps TextContentFragment as child content through ChildContentFragment. Each
 * fragment's Invoke takes a sequence number and returns the next free one, so the steps chain on
 * one builder.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using LanriNor.Client.Share;
using static LanriNor.Client.Share.BasicControls;
using LanriNor.Share;

namespace RenderFragments
{
  internal static class FragmentFactories
  {
    /// <summary>
    /// Attribute step that only sets the component key. SetKey uses no sequence number, so Invoke
    /// returns index unchanged and the next attribute reuses it.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class KeyedFragment
    {
      public string Key;

      public KeyedFragment(string key)
      {
        this.Key = key;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey(this.Key);
        return index;
      }
    }

    /// <summary>
    /// Sets the enclosing MudAlert's Severity to Error at the given sequence number and consumes
    /// exactly one number.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal static class SeverityAlertFragment
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Severity", (object) Severity.Error);
        return index + 1;
      }
    }

    [Serializable]
    internal sealed class RightToStringConverter : FSharpFunc<SystemRight, string>
    {
      [DebuggerNonUserCode]
      internal RightToStringConverter()
      {
      }

      /// <summary>
      /// Formats through IFormattable with a null format and the invariant culture, so the text
      /// does not follow the user's culture.
      /// </summary>
      public override string Invoke(SystemRight value)
      {
        return ((IFormattable) value).ToString(null, System.Globalization.CultureInfo.InvariantCulture);
      }

      /// <summary>
      /// One shared instance serves every MissingRightsRenderer call, since the converter holds no
      /// state.
      /// </summary>
      internal static readonly FragmentFactories.RightToStringConverter Instance = new FragmentFactories.RightToStringConverter();
    }

    /// <summary>
    /// Writes a fixed text as content. The text is captured at construction, so it carries the
    /// translation taken when the renderer ran.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class TextContentFragment
    {
      public string Text;

      public TextContentFragment(string text)
      {
        this.Text = text;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Text);
        return index + 1;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class ChildContentFragment
    {
      public NodeRenderFragment content;
      public IComponent comp;

      public ChildContentFragment(NodeRenderFragment content, IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }

      /// <summary>
      /// Adapts a NodeRenderFragment to a plain RenderFragment. Numbering starts at 0 because the
      /// child content delegate has its own sequence numbers.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        this.content.Invoke(this.comp, tb, 0);
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class AlertFragment
    {
      public AttrRenderFragment attributes;
      public NodeRenderFragment content;

      public AlertFragment(AttrRenderFragment attributes, NodeRenderFragment content)
      {
        this.attributes = attributes;
        this.content = content;
      }

      /// <summary>
      /// Traced from index 0: MudAlert opens at 0, the attribute fragment writes at 1 and returns
      /// 2, ChildContent takes 2, and 3 is returned. The attributes must be added before
      /// ChildContent and before CloseComponent.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudAlert>(index);
        int next = this.attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", new RenderFragment(new FragmentFactories.ChildContentFragment(this.content, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    [Serializable]
    internal sealed partial class MissingRightsRenderer : FSharpFunc<IShareStore, Task<NodeRenderFragment>>
    {
      public SystemRight[] missingRights;

      [DebuggerNonUserCode]
      internal MissingRightsRenderer(SystemRight[] missingRights)
      {
        this.missingRights = missingRights;
      }

      /// <summary>
      /// An error alert telling the user which rights the page needs (written in the invariant
      /// culture, comma separated).
      /// </summary>
      public override Task<NodeRenderFragment> Invoke(IShareStore store)
      {
        Fun.Blazor.I18n.I18n i18n = ShareStore.GetI18n(store).Value;
        // Example: rights A and B give "A, B". An empty array gives an empty string, so the alert
        // text ends in ": ".
        string rights = string.Join(", ", Array.ConvertAll(this.missingRights, r => FragmentFactories.RightToStringConverter.Instance.Invoke(r)));
        string text = i18n.tran("Common.NoPermission", Array.Empty<object>()) + ": " + rights;
        AttrRenderFragment attrs = new AttrRenderFragment(FragmentFactories.SeverityAlertFragment.Invoke);
        NodeRenderFragment content = new NodeRenderFragment(new FragmentFactories.TextContentFragment(text).Invoke);
        // Returned as an already completed task, since nothing here awaits.
        return Task.FromResult(new NodeRenderFragment(new FragmentFactories.AlertFragment(attrs, content).Invoke));
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class MissingRightsFragment
    {
      public SystemRight[] missingRights;

      public MissingRightsFragment(SystemRight[] missingRights)
      {
        this.missingRights = missingRights;
      }

      /// <summary>
      /// From index 0: the DIComponent opens at 0, the key step leaves 1 free, RenderFn takes 1,
      /// IsStatic takes 2 and 3 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<IShareStore>>(index);
        int code = index + 1;
        string keyPrefix = "DIComponent-";
        AttrRenderFragment attrRenderFragment;
        string key;
        // A new Guid is drawn on every call, so each render gives the DIComponent a different key.
        // Blazor then treats it as a new component instance rather than updating the previous one.
        Guid guid = Guid.NewGuid();
        key = keyPrefix + guid.ToString();
        attrRenderFragment = new AttrRenderFragment(new FragmentFactories.KeyedFragment(key).Invoke);
        int index2 = attrRenderFragment.Invoke(comp, builder, code);
        // The renderer keeps a reference to the same rights array. The DIComponent calls it with
        // the IShareStore.
        builder.AddAttribute(index2, "RenderFn", (object) new FragmentFactories.MissingRightsRenderer(this.missingRights));
        int index3 = index2 + 1;
        builder.AddAttribute(index3, "IsStatic", (object) false);
        int next = index3 + 1;
        builder.CloseComponent();
        return next;
      }
    }
  }
}

/*
 * Renders a live log of transaction steps as MudBlazor text and icon components, rebuilt whenever
 * the localizer, the log list or the in-progress flag changes. Rendering starts at
 * DIComponentTupleFragment, whose render function nests three adaptive binds: localizer, then the
 * transaction logs store, then the IsTransacting value, ending in a constant TransactState
 * fragment. TransactState lays out an optional progress bar and one DIComponent per log entry.
 * Each of those resolves the localizer through HookRenderFunc and draws a RenderState line. Every
 * fragment here follows one contract: it takes the next free sequence number, writes frames from
 * it, and returns the next free number for the sibling that follows.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor.Utils;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Components;
using LanriNor.Client.Logistics;
using LanriNor.Client.Share;
using LanriNor.Share;
namespace App.Ordering
{
  internal static partial class FragmentBuilders
  {
    /// <summary>
    /// Sets the diff key on the frame opened just before it. SetKey writes no frame of its own, so
    /// Invoke returns index unchanged and the next attribute reuses that number. It must run right
    /// after OpenComponent and before any attribute is added.
    /// </summary>
    [global::System.Serializable]
    internal sealed class KeyFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Key;
      public KeyFragment(string key)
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
/// Attribute pair for the started line's MudText: default colour and body2 typography, two sequence
/// numbers in all; from index 1 it writes 1 and 2 and returns 3.
/// </summary>
[global::System.Serializable]
    internal static class ColorTypoFragment
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Color", global::MudBlazor.Color.Default);
        int index2 = index + 1;
        builder.AddAttribute(index2, "Typo", global::MudBlazor.Typo.body2);
        return index2 + 1;
      }
    }
/// <summary>
/// Text content for the started line: one content frame, one sequence number.
/// </summary>
[global::System.Serializable]
    internal sealed class TextFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Text;
      public TextFragment(string text)
      {
        this.Text = text;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Text);
        return index + 1;
      }
    }
    /// <summary>
    /// Turns a NodeRenderFragment into Blazor's RenderFragment shape by binding the parent
    /// component to it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NodeClosure
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public IComponent comp;
      public NodeClosure(NodeRenderFragment node, IComponent comp)
      {
        this.node = node;
        this.comp = comp;
      }
      /// <summary>
      /// A RenderFragment renders into its own child frame list, so numbering restarts at 0 here
      /// and the returned count is not needed.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        int index = this.node.Invoke(this.comp, tb, 0);
      }
    }
/// <summary>
/// Builds the started line's MudText from an attribute fragment and a text node.
/// </summary>
[global::System.Serializable]
    internal sealed class MudTextFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment attrs;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      public MudTextFragment(AttrRenderFragment attrs, NodeRenderFragment node)
      {
        this.attrs = attrs;
        this.node = node;
      }
      /// <summary>
      /// Opens MudText, lets the attribute fragment fill the numbers after it, then adds the text
      /// node as ChildContent at the number the attributes returned. From index 0 with
      /// ColorTypoFragment: open at 0, Color 1, Typo 2, ChildContent 3, returns 4.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::MudBlazor.MudText>(index);
        int index2 = this.attrs.Invoke(comp, builder, index + 1);
        // The closure captures comp, so when MudText later renders its child content the text node
        // runs against the same component.
        builder.AddAttribute(index2, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new FragmentBuilders.NodeClosure(this.node, comp).Invoke));
        builder.CloseComponent();
        return index2 + 1;
      }
    }
    /// <summary>
    /// Info-coloured MudIcon given a fixed SVG markup string; open, Icon and Color take three
    /// numbers, so from 4 it returns 7.
    /// </summary>
    [global::System.Serializable]
    internal static class MudIconFragment
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::MudBlazor.MudIcon>(index);
        int index2;
        int iconIndex = index + 1;
        builder.AddAttribute(iconIndex, "Icon", "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M12,2C6.48,2,2,6.48,2,12c0,5.52,4.48,10,10,10s10-4.48,10-10C22,6.48,17.52,2,12,2z M13.5,6c0.55,0,1,0.45,1,1 c0,0.55-0.45,1-1,1s-1-0.45-1-1C12.5,6.45,12.95,6,13.5,6z M16,12c-0.7,0-2.01-0.54-2.91-1.76l-0.41,2.35L14,14.03V18h-1v-3.58 l-1.11-1.21l-0.52,2.64L7.6,15.08l0.2-0.98l2.78,0.57l0.96-4.89L10,10.35V12H9V9.65l3.28-1.21c0.49-0.18,1.03,0.06,1.26,0.53 C14.37,10.67,15.59,11,16,11V12z\"/></g>");
        int colorIndex = iconIndex + 1;
        builder.AddAttribute(colorIndex, "Color", global::MudBlazor.Color.Info);
        index2 = colorIndex + 1;
        builder.CloseComponent();
        return index2;
      }
    }
/// <summary>
/// Same two attributes as ColorTypoFragment but with the success colour, for the done line.
/// </summary>
[global::System.Serializable]
    internal static class ColorFiveTypoFragment
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Color", global::MudBlazor.Color.Success);
        int index2 = index + 1;
        builder.AddAttribute(index2, "Typo", global::MudBlazor.Typo.body2);
        return index2 + 1;
      }
    }
    /// <summary>
    /// Text content for the done line; one number.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PlainTextFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Text;
      public PlainTextFragment(string text)
      {
        this.Text = text;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Text);
        return index + 1;
      }
    }
    /// <summary>
    /// Child-content closure for the done line's MudText; numbering restarts at 0 as in
    /// NodeClosure.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NodeChildClosure
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public IComponent comp;
      public NodeChildClosure(NodeRenderFragment node, IComponent comp)
      {
        this.node = node;
        this.comp = comp;
      }
      internal void Invoke(RenderTreeBuilder tb)
      {
        int index = this.node.Invoke(this.comp, tb, 0);
      }
    }
    /// <summary>
    /// MudText builder for the done line; the numbering matches MudTextFragment.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MudTextChildFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment attrs;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      public MudTextChildFragment(AttrRenderFragment attrs, NodeRenderFragment node)
      {
        this.attrs = attrs;
        this.node = node;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::MudBlazor.MudText>(index);
        int index2 = this.attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index2, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new FragmentBuilders.NodeChildClosure(this.node, comp).Invoke));
        builder.CloseComponent();
        return index2 + 1;
      }
    }
/// <summary>
/// Success-coloured MudIcon with its own fixed SVG markup; three sequence numbers.
/// </summary>
[global::System.Serializable]
    internal static class CheckIconFragment
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::MudBlazor.MudIcon>(index);
        int index2;
        int iconIndex = index + 1;
        builder.AddAttribute(iconIndex, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M9 16.17L4.83 12l-1.42 1.41L9 19 21 7l-1.41-1.41z\"/>");
        int colorIndex = iconIndex + 1;
        builder.AddAttribute(colorIndex, "Color", global::MudBlazor.Color.Success);
        index2 = colorIndex + 1;
        builder.CloseComponent();
        return index2;
      }
    }
/// <summary>
/// Attributes for the ignored line: a left-margin style, body2 and the warning colour, three
/// numbers in total. The style value reads "margin-left: 10px; " including the trailing space.
/// </summary>
[global::System.Serializable]
    internal static class MarginTypoFragment
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int index2;
        int index3;
        global::System.Text.StringBuilder stringBuilder = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // ToString produces a new string before the builder goes back to the pool, so the
          // attribute value does not depend on the pooled builder afterwards.
          builder.AddAttribute(index, "style", stringBuilder.Append("margin-left").Append(": ").Append(10).Append("px; ").ToString());
        }
        finally
        {
          // Return runs in finally so the pooled builder is handed back even if AddAttribute
          // throws.
          global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
        }
        index2 = index + 1;
        builder.AddAttribute(index2, "Typo", global::MudBlazor.Typo.body2);
        index3 = index2 + 1;
        builder.AddAttribute(index3, "Color", global::MudBlazor.Color.Warning);
        return index3 + 1;
      }
    }
    /// <summary>
    /// Text content for the ignored line.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ContentFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Text;
      public ContentFragment(string text)
      {
        this.Text = text;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Text);
        return index + 1;
      }
    }
    /// <summary>
    /// Child-content closure for the ignored line; numbering restarts at 0.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NodeContentClosure
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public IComponent comp;
      public NodeContentClosure(NodeRenderFragment node, IComponent comp)
      {
        this.node = node;
        this.comp = comp;
      }
      internal void Invoke(RenderTreeBuilder tb)
      {
        int index = this.node.Invoke(this.comp, tb, 0);
      }
    }
    /// <summary>
    /// MudText builder for the ignored line; from index 0 it uses 0 to 4 and returns 5, because its
    /// attributes take three numbers.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MudTextContentFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment attrs;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      public MudTextContentFragment(AttrRenderFragment attrs, NodeRenderFragment node)
      {
        this.attrs = attrs;
        this.node = node;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::MudBlazor.MudText>(index);
        int index2 = this.attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index2, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new FragmentBuilders.NodeContentClosure(this.node, comp).Invoke));
        builder.CloseComponent();
        return index2 + 1;
      }
    }
/// <summary>
/// Attributes for the failed line: the same margin and typography as MarginTypoFragment, with the
/// error colour.
/// </summary>
[global::System.Serializable]
    internal static class MarginColorFragment
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int index2;
        int index3;
        global::System.Text.StringBuilder stringBuilder = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          builder.AddAttribute(index, "style", stringBuilder.Append("margin-left").Append(": ").Append(10).Append("px; ").ToString());
        }
        finally
        {
          global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
        }
        index2 = index + 1;
        builder.AddAttribute(index2, "Typo", global::MudBlazor.Typo.body2);
        index3 = index2 + 1;
        builder.AddAttribute(index3, "Color", global::MudBlazor.Color.Error);
        return index3 + 1;
      }
    }
    /// <summary>
    /// Text content for the failed line.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ContentTextFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Text;
      public ContentTextFragment(string text)
      {
        this.Text = text;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Text);
        return index + 1;
      }
    }
    /// <summary>
    /// Child-content closure for the failed line.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NodeRenderClosure
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public IComponent comp;
      public NodeRenderClosure(NodeRenderFragment node, IComponent comp)
      {
        this.node = node;
        this.comp = comp;
      }
      internal void Invoke(RenderTreeBuilder tb)
      {
        int index = this.node.Invoke(this.comp, tb, 0);
      }
    }
    /// <summary>
    /// MudText builder for the failed line; numbering as in MudTextContentFragment.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MudTextRenderFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment attrs;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      public MudTextRenderFragment(AttrRenderFragment attrs, NodeRenderFragment node)
      {
        this.attrs = attrs;
        this.node = node;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::MudBlazor.MudText>(index);
        int index2 = this.attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index2, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new FragmentBuilders.NodeRenderClosure(this.node, comp).Invoke));
        builder.CloseComponent();
        return index2 + 1;
      }
    }
    [global::System.Serializable]
    internal sealed partial class RenderState
    {
      /// <summary>
      /// The log entry to draw; which union case it is decides colour, icon and indent.
      /// </summary>
      public LanriNor.Share.LogisticsTransaction.TransactLog status;
      public I18n Localizer;
      public RenderState(LanriNor.Share.LogisticsTransaction.TransactLog status, I18n localizer)
      {
        this.status = status;
        this.Localizer = localizer;
      }
      /// <summary>
      /// One log line in a flex row: started in the default colour with an info icon, done in
      /// green with a check, ignored in orange and failed in red (both indented).
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Started and Successed go through Row to pair text with an icon. Ignored and Failed
        // render a bare MudText that its left margin indents instead.
        NodeRenderFragment line;
        switch (this.status)
        {
          case LanriNor.Share.LogisticsTransaction.TransactLog.Started started:
            line = Row(new NodeRenderFragment(new FragmentBuilders.MudTextFragment(new AttrRenderFragment(FragmentBuilders.ColorTypoFragment.Invoke), new NodeRenderFragment(new FragmentBuilders.TextFragment(started.Item).Invoke)).Invoke), new NodeRenderFragment(FragmentBuilders.MudIconFragment.Invoke));
            break;
          case LanriNor.Share.LogisticsTransaction.TransactLog.Successed successed:
            line = Row(new NodeRenderFragment(new FragmentBuilders.MudTextChildFragment(new AttrRenderFragment(FragmentBuilders.ColorFiveTypoFragment.Invoke), new NodeRenderFragment(new FragmentBuilders.PlainTextFragment(successed.Item).Invoke)).Invoke), new NodeRenderFragment(FragmentBuilders.CheckIconFragment.Invoke));
            break;
          case LanriNor.Share.LogisticsTransaction.TransactLog.Ignored ignored:
            line = new NodeRenderFragment(new FragmentBuilders.MudTextContentFragment(new AttrRenderFragment(FragmentBuilders.MarginTypoFragment.Invoke), new NodeRenderFragment(new FragmentBuilders.ContentFragment(ignored.Item).Invoke)).Invoke);
            break;
          // The default branch casts to Failed, so status must be one of the four cases; any other
          // value would throw InvalidCastException here.
          default:
            line = new NodeRenderFragment(new FragmentBuilders.MudTextRenderFragment(new AttrRenderFragment(FragmentBuilders.MarginColorFragment.Invoke), new NodeRenderFragment(new FragmentBuilders.ContentTextFragment(((LanriNor.Share.LogisticsTransaction.TransactLog.Failed)this.status).Item).Invoke)).Invoke);
            break;
        }
        // The chosen fragment starts at the caller's index, and its return value is passed back so
        // the caller's next sibling follows it.
        return line.Invoke(comp, builder, index);
      }

      /// <summary>
      /// Wraps text and icon in a flex div. The div takes index, its style index+1 and a region
      /// index+2. Inside the region numbering restarts at 0, so the text and icon chain from 0
      /// without clashing with the caller's numbers. For example, the text's MudText uses 0 to 3
      /// and returns 4, and the icon then uses 4 to 6. The outer return is always index+3.
      /// </summary>
      static NodeRenderFragment Row(NodeRenderFragment text, NodeRenderFragment icon) => (comp, builder, index) =>
      {
        builder.OpenElement(index, "div");
        builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; gap: 4px; ");
        builder.OpenRegion(index + 2);
        icon.Invoke(comp, builder, text.Invoke(comp, builder, 0));
        builder.CloseRegion();
        builder.CloseElement();
        return index + 3;
      };
    }
    /// <summary>
    /// Render function for one log entry's DIComponent. It reads the localizer's current Value once
    /// rather than binding to it, and hands it to a new RenderState with the entry. The task is
    /// returned already completed.
    /// </summary>
    [global::System.Serializable]
    internal sealed class HookRenderFunc : FSharpFunc<IComponentHook, global::System.Threading.Tasks.Task<NodeRenderFragment>>
    {
      public LanriNor.Share.LogisticsTransaction.TransactLog status;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal HookRenderFunc(LanriNor.Share.LogisticsTransaction.TransactLog status)
      {
        this.status = status;
      }
      public override global::System.Threading.Tasks.Task<NodeRenderFragment> Invoke(IComponentHook hook)
      {
        I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
        return global::System.Threading.Tasks.Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new FragmentBuilders.RenderState(this.status, i18n).Invoke));
      }
    }
    /// <summary>
    /// Hosts one log entry in a DIComponent keyed by a fresh GUID. Because the key differs on every
    /// render, Blazor's diff does not match it to the previous instance and creates a new component
    /// each time this fragment renders.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DIComponentFragment
    {
      public LanriNor.Share.LogisticsTransaction.TransactLog status;
      public DIComponentFragment(LanriNor.Share.LogisticsTransaction.TransactLog status)
      {
        this.status = status;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<IComponentHook>>(index);
        int index2;
        string key = "DIComponent-" + global::System.Guid.NewGuid().ToString();
        AttrRenderFragment keyFragment = new AttrRenderFragment(new FragmentBuilders.KeyFragment(key).Invoke);
        // The key fragment returns index+1 unchanged, so RenderFn lands at index+1 and IsStatic at
        // index+2; the method returns index+3.
        int renderFnIndex = keyFragment.Invoke(comp, builder, index + 1);
        builder.AddAttribute(renderFnIndex, "RenderFn", new FragmentBuilders.HookRenderFunc(this.status));
        int isStaticIndex = renderFnIndex + 1;
        builder.AddAttribute(isStaticIndex, "IsStatic", false);
        index2 = isStaticIndex + 1;
        builder.CloseComponent();
        return index2;
      }
    }
    /// <summary>
    /// Same keying as KeyFragment, used by DIComponentTupleFragment.
    /// </summary>
    [global::System.Serializable]
    internal sealed class KeyedFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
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
/// Attribute fragment that writes nothing and returns its index unchanged.
/// </summary>
[global::System.Serializable]
    internal static class IdentityFragment
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
      {
        return i;
      }
    }
    /// <summary>
    /// Holds the three values the adaptive chain resolves: the order flag, the log list and the
    /// in-progress flag.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TransactState
    {
      public bool desc;
      public FSharpList<LanriNor.Share.LogisticsTransaction.TransactLog> transactLogs;
      public bool isTransacting;
      public TransactState(bool desc, FSharpList<LanriNor.Share.LogisticsTransaction.TransactLog> transactLogs, bool isTransacting)
      {
        this.desc = desc;
        this.transactLogs = transactLogs;
        this.isTransacting = isTransacting;
      }
      /// <summary>
      /// A progress bar while a booking runs, then the log lines: newest first when desc (the
      /// store holds them newest first), else oldest first.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var nodes = new global::System.Collections.Generic.List<NodeRenderFragment>();
        // The progress node is added first so it sits above every log line. With no logs and
        // isTransacting false, the sequence is empty.
        if (this.isTransacting)
          nodes.Add(LanriNor.Client.Logistics.LoadingFragments.Progress);
        // desc true keeps the list order and false reverses it. With logs [c, b, a], desc gives c,
        // b, a, and otherwise a, b, c.
        foreach (var log in this.desc ? (global::System.Collections.Generic.IEnumerable<LanriNor.Share.LogisticsTransaction.TransactLog>)this.transactLogs : ListModule.Reverse(this.transactLogs))
          nodes.Add(new NodeRenderFragment(new FragmentBuilders.DIComponentFragment(log).Invoke));
        // The caller receives whatever Sequence returns as the next free number.
        return LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
      }
    }
[global::System.Serializable]
    internal sealed partial class DescAdaptiveFunc : FSharpFunc<bool, global::FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// Innermost bind step. Given the current in-progress flag, it builds the final fragment from
      /// desc and the log list captured by the middle step. AValModule.constant wraps it so the
      /// bind gets an adaptive result, and the step runs again when the flag changes.
      /// </summary>
      public bool desc;
      public FSharpList<LanriNor.Share.LogisticsTransaction.TransactLog> transactLogs;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DescAdaptiveFunc(bool desc, FSharpList<LanriNor.Share.LogisticsTransaction.TransactLog> transactLogs)
      {
        this.desc = desc;
        this.transactLogs = transactLogs;
      }
      public override global::FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(bool isTransacting)
      {
        return global::FSharp.Data.Adaptive.AValModule.constant(new NodeRenderFragment(new FragmentBuilders.TransactState(this.desc, this.transactLogs, isTransacting).Invoke));
      }
    }
/// <summary>
/// Middle bind step. For each new log list, it binds the in-progress flag taken from the share
/// store under the key "smart-booker-IsTransacting", with false as the initial value.
/// </summary>
[global::System.Serializable]
    internal sealed class TransactAdaptiveFunc : FSharpFunc<FSharpList<LanriNor.Share.LogisticsTransaction.TransactLog>, global::FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      public IComponentHook hook;
      public bool desc;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TransactAdaptiveFunc(IComponentHook hook, bool desc)
      {
        this.hook = hook;
        this.desc = desc;
      }
      public override global::FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<LanriNor.Share.LogisticsTransaction.TransactLog> transactLogs)
      {
        return FSharp.Data.Adaptive.AValModule.bind<bool, NodeRenderFragment>(new FragmentBuilders.DescAdaptiveFunc(this.desc, transactLogs), LanriNor.Client.Share.Hooks.GetShareStore(this.hook).CreateCVal<bool>("smart-booker-" + "IsTransacting", false));
      }
    }
/// <summary>
/// Outer bind step. It runs again when the localizer changes and then binds the transaction logs
/// store. The I18n it receives is not passed further down the chain.
/// </summary>
[global::System.Serializable]
    internal sealed class I18nAdaptiveFunc : FSharpFunc<I18n, global::FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
    {
      public IComponentHook hook;
      public bool desc;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal I18nAdaptiveFunc(IComponentHook hook, bool desc)
      {
        this.hook = hook;
        this.desc = desc;
      }
      public override global::FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(I18n i18n)
      {
        return FSharp.Data.Adaptive.AValModule.bind<FSharpList<LanriNor.Share.LogisticsTransaction.TransactLog>, NodeRenderFragment>(new FragmentBuilders.TransactAdaptiveFunc(this.hook, this.desc), LanriNor.Client.Logistics.SmartBooker.Stores.TransactLogsStore(this.hook));
      }
    }
/// <summary>
/// Render function for DIComponentTupleFragment. A missing desc defaults to false, so lines show
/// oldest first. The three-level bind over localizer, logs and in-progress flag is handed to
/// adapt.Run to become a NodeRenderFragment.
/// </summary>
[global::System.Serializable]
    internal sealed class ShareRenderFunc : FSharpFunc<global::System.Tuple<IComponentHook, IShareStore>, global::System.Threading.Tasks.Task<NodeRenderFragment>>
    {
      public FSharpOption<bool> desc;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ShareRenderFunc(FSharpOption<bool> desc)
      {
        this.desc = desc;
      }
      public override global::System.Threading.Tasks.Task<NodeRenderFragment> Invoke(global::System.Tuple<IComponentHook, IShareStore> x)
      {
        IComponentHook hook = x.Item1;
        IShareStore shareStore = x.Item2;
        bool descending = global::Microsoft.FSharp.Core.Operators.DefaultArg<bool>(this.desc, false);
        return global::System.Threading.Tasks.Task.FromResult<NodeRenderFragment>(global::Fun.Blazor.DslAdaptive.adapt.Run(FSharp.Data.Adaptive.AValModule.bind<I18n, NodeRenderFragment>(new FragmentBuilders.I18nAdaptiveFunc(hook, descending), LanriNor.Client.Share.ShareStore.GetI18n(shareStore))));
      }
    }
    /// <summary>
    /// Entry fragment for the log view. It hosts a DIComponent over the hook and share-store pair
    /// under a fresh GUID key each render. Numbering matches DIComponentFragment: from index it
    /// returns index+3.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DIComponentTupleFragment
    {
      public FSharpOption<bool> desc;
      public DIComponentTupleFragment(FSharpOption<bool> desc)
      {
        this.desc = desc;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<global::System.Tuple<IComponentHook, IShareStore>>>(index);
        int index2;
        string key = "DIComponent-" + global::System.Guid.NewGuid().ToString();
        AttrRenderFragment keyFragment = new AttrRenderFragment(new FragmentBuilders.KeyedFragment(key).Invoke);
        int renderFnIndex = keyFragment.Invoke(comp, builder, index + 1);
        builder.AddAttribute(renderFnIndex, "RenderFn", new FragmentBuilders.ShareRenderFunc(this.desc));
        int isStaticIndex = renderFnIndex + 1;
        builder.AddAttribute(isStaticIndex, "IsStatic", false);
        index2 = isStaticIndex + 1;
        builder.CloseComponent();
        return index2;
      }
    }
  }
}

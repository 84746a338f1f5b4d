/*
 * Builds the Blazor render fragments for a table of transaction items. One column shows cost
 * centers, with a custom filter template and cell template. Another shows user names, with an
 * autocomplete search filter. Most classes capture a few values and expose an Invoke that writes
 * attributes or components into a RenderTreeBuilder at a given sequence index and returns the next
 * free index. Wrapper classes first run an inner AttrRenderFragment and then add their own
 * attribute at the index it returns, so the chain order sets the sequence numbers. The user search
 * narrows a user list by the typed text, maps the users to names and hands them back as a
 * completed task. A filter value change either applies an "equals" filter or clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;
using Microsoft.FSharp.Reflection;
using MudBlazor;
using LanriNor.Client.Share;
using static LanriNor.Client.Share.Table;
using LanriNor.Share.Account;
using LanriNor.Share.Logistics;
using Fun.Blazor.Utils;
using System.Linq.Expressions;
using MudBlazor.Utilities;

namespace LanriNor.Client.Logistics.Histories
{
    using CostCenter = LanriNor.Share.Logistics.CostCenter; // the folder namespace Logistics.CostCenter hides the record
  public static partial class Histories
  {
    internal sealed partial class CostCenterFilterTemplate
    {
      /// <summary>
      /// Runs the captured render chain first and adds FilterTemplate at whatever index it returns.
      /// If the chain starts at 5 and returns 7, FilterTemplate is written at 7 and 8 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
          int index2 = render(comp, builder, index);
          // The column filter fragment takes the component as an F# option, so the non-null
          // component is wrapped in Some here.
          FSharpOption<IComponent> component = FSharpOption<IComponent>.Some(comp);
          builder.AddAttribute(index2, "FilterTemplate",
              ColumnFilter(new RenderFragment<Column<TransactionItem>>(new ColumnComponentFragment(sortedCostCenters, searchCostCenter, component).Invoke)));
          return index2 + 1;
      }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment into the single-argument shape that a Blazor RenderFragment
    /// delegate needs, carrying the component as an option.
    /// </summary>
    [Serializable]
    internal sealed class OptionalComponentRender
    {
      public NodeRenderFragment render;

      public FSharpOption<IComponent> comp;

      public OptionalComponentRender(NodeRenderFragment render, FSharpOption<IComponent> comp)
      {
          this.render = render;
          this.comp = comp;
      }

      /// <summary>
      /// A RenderFragment gets its own fresh builder region, so numbering restarts at 0. The
      /// returned index is not needed because nothing follows in that region.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
          NodeRenderFragment nodeRenderFragment = render;
          FSharpOption<IComponent> obj = comp;
          // An F# None option is represented as null at runtime, so None turns into a null
          // component here instead of dereferencing it.
          IComponent component = ((obj == null) ? null : obj.Value);
          int index = nodeRenderFragment.Invoke(component, tb, 0);
      }
    }

    [Serializable]
    internal sealed partial class CostCenterCellTemplate
    {
      /// <summary>
      /// Turns an optional integer into the node shown in each cell of the cost-center column.
      /// </summary>
      public FSharpFunc<FSharpOption<int>, NodeRenderFragment> displayCostCenter;

      public FSharpOption<IComponent> comp;

      public CostCenterCellTemplate(FSharpFunc<FSharpOption<int>, NodeRenderFragment> displayCostCenter, FSharpOption<IComponent> comp)
      {
          this.displayCostCenter = displayCostCenter;
          this.comp = comp;
      }
    }

    /// <summary>
    /// Captures everything the cost-center column needs: translations, the sorted cost centers for
    /// the filter, an async cost-center search and the cell display function.
    /// </summary>
    [Serializable]
    internal sealed class CostCenterColumn
    {
      public Fun.Blazor.I18n.I18n i18n;

      public FSharpList<CostCenter> sortedCostCenters;

      public FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter;

      public FSharpFunc<FSharpOption<int>, NodeRenderFragment> displayCostCenter;

      public CostCenterColumn(Fun.Blazor.I18n.I18n i18n, FSharpList<CostCenter> sortedCostCenters, FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter, FSharpFunc<FSharpOption<int>, NodeRenderFragment> displayCostCenter)
      {
          this.i18n = i18n;
          this.sortedCostCenters = sortedCostCenters;
          this.searchCostCenter = searchCostCenter;
          this.displayCostCenter = displayCostCenter;
      }

      /// <summary>
      /// Opens a DynamicColumn of TransactionItem and builds a chain from the inside out: field
      /// attributes, then title, then filter template. It runs the chain once and adds CellTemplate
      /// last. All attributes must go between OpenComponent and CloseComponent. The component takes
      /// index itself, the chain starts at index + 1, and if the chain returns 14, CellTemplate is
      /// written at 14 and 15 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
          builder.OpenComponent<LanriNor.Client.Share.Table.DynamicColumn<TransactionItem>>(index);
          int num = index + 1;
          Type type = typeof(string);
          // The field attributes are built for a string field type; the title and filter template
          // wrap this fragment, so it runs first.
          AttrRenderFragment fieldAttrs = new AttrRenderFragment(new ToNavigationFieldAttribute(type).Invoke);
          // Looks up the translated column title by key, with no format arguments.
          string title = i18n.tran("WT.AccountStatement.cmtTo", Array.Empty<object>());
          AttrRenderFragment titleAttrs = new AttrRenderFragment(new TitleAttributeChain(fieldAttrs, title).Invoke);
          AttrRenderFragment renderFragment = new AttrRenderFragment(new CostCenterFilterTemplate(sortedCostCenters, searchCostCenter, titleAttrs).Invoke);
          int num3 = renderFragment(comp, builder, num);
          // The cell template gets the component as Some, so the per-cell rendering can pass it on
          // to the display function.
          builder.AddAttribute(num3, "CellTemplate",
              new RenderFragment<CellContext<TransactionItem>>(
                  new CostCenterCellTemplate(displayCostCenter, FSharpOption<IComponent>.Some(comp)).Invoke));
          int num4 = num3 + 1;
          builder.CloseComponent();
          return num4;
      }
    }

    /// <summary>
    /// Holds a sequence of node fragments and renders them one after another through
    /// LoadingFragments.Sequence, which threads the sequence index through them.
    /// </summary>
    [Serializable]
    internal sealed class NodeSequence
    {
      public IEnumerable<Fun.Blazor.NodeRenderFragment> nodes;

      public NodeSequence(IEnumerable<Fun.Blazor.NodeRenderFragment> nodes)
      {
          this.nodes = nodes;
      }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
    }

    /// <summary>
    /// Predicate that keeps a user whose Name contains Needle, using an ordinal comparison that
    /// ignores case. An empty Needle matches every user, because every string contains the empty
    /// string.
    /// </summary>
    [Serializable]
    internal sealed class UserNameFilter : FSharpFunc<AppUser, bool>
    {
      public string Needle;

      internal UserNameFilter(string needle)
      {
          this.Needle = needle;
      }

      public override bool Invoke(AppUser x)
      {
          return x.Name.Contains(Needle, StringComparison.OrdinalIgnoreCase);
      }
    }

    /// <summary>
    /// Projects a user to its Name. It holds no state, so one shared Instance is enough.
    /// </summary>
    [Serializable]
    internal sealed class UserNameSelector : FSharpFunc<AppUser, string>
    {
      internal UserNameSelector()
      {
      }

      public override string Invoke(AppUser x)
      {
          return x.Name;
      }

      internal static readonly UserNameSelector Instance = new UserNameSelector();
    }

    /// <summary>
    /// Maps a user sequence to names with SeqModule.Map. That mapping is lazy, so names are only
    /// produced when the result is enumerated.
    /// </summary>
    [Serializable]
    internal sealed class UserNamesMapper : FSharpFunc<IEnumerable<AppUser>, IEnumerable<string>>
    {
      public FSharpFunc<AppUser, string> mapping;

      internal UserNamesMapper(FSharpFunc<AppUser, string> mapping)
      {
          this.mapping = mapping;
      }

      public override IEnumerable<string> Invoke(IEnumerable<AppUser> source)
      {
          return SeqModule.Map(mapping, source);
      }
    }

    /// <summary>
    /// Search step for the typed text: passes the captured users and the text to FilterUsers, then
    /// turns the resulting users into strings through func2.
    /// </summary>
    [Serializable]
    internal sealed class UserNameSearch : FSharpFunc<string, IEnumerable<string>>
    {
      public FSharpList<AppUser> users;

      public FSharpFunc<IEnumerable<AppUser>, IEnumerable<string>> func2;

      internal UserNameSearch(FSharpList<AppUser> users, FSharpFunc<IEnumerable<AppUser>, IEnumerable<string>> func2)
      {
          this.users = users;
          this.func2 = func2;
      }

      public override IEnumerable<string> Invoke(string x)
      {
          IEnumerable<AppUser> arg = FilterUsers(users, x);
          return func2.Invoke(arg);
      }
    }

    /// <summary>
    /// Wraps the synchronous search in an already completed Task, matching the Task-returning
    /// signature of the search attribute. The lazy sequence inside is not enumerated here.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSearch : FSharpFunc<string, Task<IEnumerable<string>>>
    {
      public FSharpFunc<string, IEnumerable<string>> func1;

      internal AsyncSearch(FSharpFunc<string, IEnumerable<string>> func1)
      {
          this.func1 = func1;
      }

      public override Task<IEnumerable<string>> Invoke(string x)
      {
          return Task.FromResult(func1.Invoke(x));
      }
    }

    /// <summary>
    /// Writes the autocomplete's SearchFunc and its current Value as two consecutive attributes.
    /// Starting at index 3, SearchFunc goes to 3, Value goes to 4, and 5 is returned.
    /// </summary>
    [Serializable]
    internal sealed class UserSearchAttributes
    {
      public FSharpFunc<string, Task<IEnumerable<string>>> searchUser;

      public FSharpOption<string> SelectedValue;

      public UserSearchAttributes(FSharpFunc<string, Task<IEnumerable<string>>> searchUser, FSharpOption<string> selectedValue)
      {
          this.searchUser = searchUser;
          this.SelectedValue = selectedValue;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
          builder.AddAttribute(index, "SearchFunc", searchUser);
          int num = index + 1;
          builder.AddAttribute(num, "Value", SelectedValue);
          return num + 1;
      }
    }

    /// <summary>
    /// Turns a selection from the user-name filter into a change of the column's filter definition.
    /// </summary>
    [Serializable]
    internal sealed class FilterValueChangedHandler
    {
      public Column<TransactionItem> ctx;

      public FilterValueChangedHandler(Column<TransactionItem> ctx)
      {
          this.ctx = ctx;
      }

      /// <summary>
      /// None and the empty string both clear the filter; any other text applies an exact-match
      /// filter. For example, "Ana" sets Value to "Ana" and Operator to "equals" before applying,
      /// while "" resets Value to null and clears.
      /// </summary>
      internal void Invoke(FSharpOption<string> selection)
      {
          FSharpOption<string> fSharpOption = selection;
          string item;
          if (fSharpOption == null)
          {
              // The stored value is reset first, so the definition passed to ClearFilterAsync no
              // longer carries the earlier selection.
              ctx.FilterContext.FilterDefinition.Value = null;
              ctx.FilterContext.Actions.ClearFilterAsync(ctx.FilterContext.FilterDefinition);
          }
          else
          {
              item = fSharpOption.Value;
              // Splits the selected text into two cases, empty and non-empty, so only non-empty
              // text reaches the apply branch.
              FSharpChoice<Microsoft.FSharp.Core.Unit, string> fSharpChoice = (string.IsNullOrEmpty(item) ? FSharpChoice<Microsoft.FSharp.Core.Unit, string>.NewChoice1Of2(null) : FSharpChoice<Microsoft.FSharp.Core.Unit, string>.NewChoice2Of2(item));
              FSharpChoice<Microsoft.FSharp.Core.Unit, string> fSharpChoice2 = fSharpChoice;
              if (fSharpChoice2 is FSharpChoice<Microsoft.FSharp.Core.Unit, string>.Choice2Of2)
              {
                  item = ((FSharpChoice<Microsoft.FSharp.Core.Unit, string>.Choice2Of2)fSharpChoice2).Item;
                  ctx.FilterContext.FilterDefinition.Value = item;
                  ctx.FilterContext.FilterDefinition.Operator = "equals";
                  ctx.FilterContext.Actions.ApplyFilterAsync(ctx.FilterContext.FilterDefinition);
              }
              else
              {
                  ctx.FilterContext.FilterDefinition.Value = null;
                  ctx.FilterContext.Actions.ClearFilterAsync(ctx.FilterContext.FilterDefinition);
              }
          }
      }
    }

    /// <summary>
    /// Adds a ValueChanged callback after the inner attributes. EventCallback.Factory.Create is
    /// given comp as the receiver, so the event is dispatched through that component.
    /// </summary>
    [Serializable]
    internal sealed class ValueChangedRenderer
    {
      public Column<TransactionItem> ctx;

      public AttrRenderFragment render;

      public ValueChangedRenderer(Column<TransactionItem> ctx, AttrRenderFragment render)
      {
          this.ctx = ctx;
          this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
          int num = render(comp, builder, index);
          builder.AddAttribute(num, "ValueChanged",
              EventCallback.Factory.Create(comp, new Action<FSharpOption<string>>(new FilterValueChangedHandler(ctx).Invoke)));
          return num + 1;
      }
    }

    /// <summary>
    /// Resets the column's filter value to null and clears the filter. It returns null, which is
    /// how F# unit is represented at runtime.
    /// </summary>
    [Serializable]
    internal sealed class ClearFilterAction2 : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
      public Column<TransactionItem> ctx;

      internal ClearFilterAction2(Column<TransactionItem> ctx)
      {
          this.ctx = ctx;
      }

      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitArg)
      {
          ctx.FilterContext.FilterDefinition.Value = null;
          ctx.FilterContext.Actions.ClearFilterAsync(ctx.FilterContext.FilterDefinition);
          return null;
      }
    }

    /// <summary>
    /// Adds the clear handler as the OnClearButtonClick attribute after the inner attributes, so it
    /// takes the index those attributes return.
    /// </summary>
    [Serializable]
    internal sealed class ClearButtonRenderer2
    {
      public AttrRenderFragment render;

      public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> ClearHandler;

      public ClearButtonRenderer2(AttrRenderFragment render, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> clearHandler)
      {
          this.render = render;
          this.ClearHandler = clearHandler;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
          int num = render(comp, builder, index);
          builder.AddAttribute(num, "OnClearButtonClick", (object)ClearHandler);
          return num + 1;
      }
    }

    [Serializable]
    internal static class TypoStyleRenderer
    {
      /// <summary>
      /// Borrows a pooled StringBuilder to build the style value "line-break: anywhere; ". The
      /// builder is returned in finally, even if AddAttribute throws. Typo is then set to caption
      /// at the next index, so the method returns index + 2.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
          int num;
          StringBuilder stringBuilder = Internal.stringBuilderPool.Get();
          try
          {
              builder.AddAttribute(index, "style", stringBuilder.Append("line-break: anywhere").Append("; ").ToString());
          }
          finally
          {
              Internal.stringBuilderPool.Return(stringBuilder);
          }
          num = index + 1;
          builder.AddAttribute(num, "Typo", Typo.caption);
          return num + 1;
      }
    }

    /// <summary>
    /// Writes one text frame holding the captured string and takes a single sequence index.
    /// </summary>
    [Serializable]
    internal sealed class TextContentRenderer
    {
      public string item;

      public TextContentRenderer(string item)
      {
          this.item = item;
      }

      internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
      {
          builder.AddContent(index, item);
          return index + 1;
      }
    }

    /// <summary>
    /// Same adaptation as OptionalComponentRender, but the component is held directly rather than
    /// as an option. Numbering restarts at 0 inside the child fragment.
    /// </summary>
    [Serializable]
    internal sealed class ChildContentRenderer2
    {
      public NodeRenderFragment childContent;

      public IComponent comp;

      public ChildContentRenderer2(NodeRenderFragment childContent, IComponent comp)
      {
          this.childContent = childContent;
          this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
          NodeRenderFragment nodeRenderFragment = childContent;
          IComponent component = comp;
          int index = nodeRenderFragment.Invoke(component, tb, 0);
      }
    }

    [Serializable]
    internal sealed class MudTextRenderer
    {
      public AttrRenderFragment attrs;

      public NodeRenderFragment childContent;

      public MudTextRenderer(AttrRenderFragment attrs, NodeRenderFragment childContent)
      {
          this.attrs = attrs;
          this.childContent = childContent;
      }

      /// <summary>
      /// Opens MudText at index, runs attrs from index + 1, then adds ChildContent at the index
      /// attrs returns and closes the component. If attrs adds two attributes starting at 1,
      /// ChildContent goes to 3 and 4 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
          builder.OpenComponent<MudBlazor.MudText>(index);
          AttrRenderFragment obj = attrs;
          int index2 = index + 1;
          int index3 = obj(comp, builder, index2);
          builder.AddAttribute(index3, "ChildContent",
              new RenderFragment(new ChildContentRenderer2(childContent, comp).Invoke));
          builder.CloseComponent();
          return index3 + 1;
      }
    }

    [Serializable]
    internal sealed partial class TextToNodeFunction : FSharpFunc<string, NodeRenderFragment>
    {
      internal TextToNodeFunction()
      {
      }

      /// <summary>
      /// Shared instance; the function holds no state, so one object serves every call.
      /// </summary>
      internal static readonly TextToNodeFunction Instance = new TextToNodeFunction();
    }

    /// <summary>
    /// Adds the ItemTemplate attribute, which maps each suggested string to a rendered node, after
    /// the inner attributes.
    /// </summary>
    [Serializable]
    internal sealed class ItemTemplateRenderer
    {
      public AttrRenderFragment render;

      public FSharpFunc<string, NodeRenderFragment> ItemTemplate;

      public ItemTemplateRenderer(AttrRenderFragment render, FSharpFunc<string, NodeRenderFragment> itemTemplate)
      {
          this.render = render;
          this.ItemTemplate = itemTemplate;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
          int num = render(comp, builder, index);
          builder.AddAttribute(num, "ItemTemplate", (object)ItemTemplate);
          return num + 1;
      }
    }

    [Serializable]
    internal sealed partial class UserSearchContext
    {
      /// <summary>
      /// Async user search given to the autocomplete in the user-name filter.
      /// </summary>
      public FSharpFunc<string, Task<IEnumerable<string>>> searchUser;

      /// <summary>
      /// Column whose filter definition the user-name filter reads and updates.
      /// </summary>
      public Column<TransactionItem> ctx;

      public UserSearchContext(FSharpFunc<string, Task<IEnumerable<string>>> searchUser, Column<TransactionItem> ctx)
      {
          this.searchUser = searchUser;
          this.ctx = ctx;
      }
    }

    /// <summary>
    /// Points the column at the "UserName" field and records its type as two consecutive
    /// attributes, returning index + 2.
    /// </summary>
    [Serializable]
    internal sealed class UserNameFieldRenderer
    {
      public Type FieldType;

      public UserNameFieldRenderer(Type fieldType)
      {
          this.FieldType = fieldType;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
          builder.AddAttribute(index, "Field", "UserName");
          int num = index + 1;
          builder.AddAttribute(num, "FieldType", FieldType);
          return num + 1;
      }
    }

    /// <summary>
    /// Adds the Title attribute after the inner attributes and returns the next index.
    /// </summary>
    [Serializable]
    internal sealed class TitleRenderer
    {
      public AttrRenderFragment render;

      public string TitleText;

      public TitleRenderer(AttrRenderFragment render, string titleText)
      {
          this.render = render;
          this.TitleText = titleText;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
          int num = render(comp, builder, index);
          builder.AddAttribute(num, "Title", TitleText);
          return num + 1;
      }
    }

    [Serializable]
    internal sealed partial class RenderNodeClosure
    {
      /// <summary>
      /// Node fragment to render, paired with the component it should receive as an F# option.
      /// </summary>
      public NodeRenderFragment render;

      public FSharpOption<IComponent> comp;
    }
  }
}

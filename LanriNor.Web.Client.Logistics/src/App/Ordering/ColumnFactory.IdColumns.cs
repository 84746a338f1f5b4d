/*
 * Builds MudBlazor data-grid columns over SitePartMinStockBrief rows, each a PropertyColumn with a
 * value selector and a translated header. Each column class's Invoke opens the component and
 * rebuilds its selector from a serialized F# quotation as a LINQ expression. It passes that
 * expression to a small fragment class that writes it as the "Property" attribute, then writes the
 * "Title" and closes the component. The Invoke methods thread the render-tree sequence number:
 * each takes the next free number and returns one past the last it used, so a caller can chain
 * columns one after another.
 */
using System;

namespace App.Ordering
{
  internal static partial class ColumnFactory
  {
    internal sealed partial class I18nHolder2
    {
      /// <summary>
      /// Adds one int-valued PropertyColumn to the render tree and returns the next free sequence
      /// number. The selector is written through IntPropertyFragment2, and the header is the
      /// translation of "Domain.Part.OrderQuant" from the i18n field. The number advances by one
      /// for the open, by whatever the fragment uses, and by one for the Title attribute.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp,
                          Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The incoming index becomes the component's sequence number. Every attribute added below
        // attaches to this component until CloseComponent, and Blazor accepts attributes only
        // directly after an open, before any child content.
        builder.OpenComponent<MudBlazor.PropertyColumn<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief,
                                                       int>>(index);
        // The number right after the open goes to the Property attribute that the fragment writes.
        var index1 = (index + 1);
        // Rebuilds the value selector in three steps. Deserialize40 decodes the bytes against the
        // listed types, with typeof(ColumnFactory) as the qualifying type. Cast then checks that
        // the result is a Func<SitePartMinStockBrief, int> and throws if it is not. Finally, the
        // converter turns it into a LINQ expression that PropertyColumn accepts. The two empty
        // arrays mean no generic type arguments and no spliced sub-expressions. The bytes refer to
        // the listed types by position, so the array and the bytes must change together.
        var property =
          Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<System.Func<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, int>>(
            Microsoft.FSharp.Quotations.FSharpExpr.Cast<System.Func<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, int>>(
              Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(ColumnFactory),
                new System.Type[] { typeof(LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief),
                                    typeof(System.Func<,>),
                                    typeof(int),
                                    typeof(System.Tuple<,>),
                                    typeof(string),
                                    typeof(System.Tuple<,,,,>) },
                new System.Type[0],
                new Microsoft.FSharp.Quotations.FSharpExpr[0],
                new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1,
                             10, 79, 114, 100, 101, 114, 81, 117, 97, 110, 116, 1, 1, 51,
                             1, 1, 52, 1, 1, 53, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110,
                             103, 101, 1, 103, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100,
                             101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67,
                             111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97,
                             114, 112, 92, 83, 114, 99, 92, 65, 112, 112, 84, 111, 111, 108,
                             46, 67, 108, 105, 101, 110, 116, 46, 76, 111, 103, 105, 115, 116,
                             105, 99, 115, 92, 65, 110, 97, 108, 121, 115, 105, 115, 92, 83,
                             105, 116, 101, 80, 97, 114, 116, 77, 105, 110, 83, 116, 111, 99,
                             107, 84, 97, 98, 108, 101, 46, 102, 115,
                             0, 128, 211, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2,
                             3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1,
                             0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 8,
                             1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2,
                             3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 0, 1, 0, 12, 9, 1, 1, 2, 7, 1, 0,
                             0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0,
                             1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0,
                             12, 10, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 20, 128, 180, 1, 1, 2, 3,
                             1, 0, 0, 0, 1, 0, 20, 40, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 128,
                             180, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 63, 1, 1, 2, 3, 1, 0, 0, 0,
                             0, 0, 0 })));
        // Wraps the fragment's Invoke so that it runs with the same (component, builder, index)
        // arguments and returns the next index.
        var render6 = new Fun.Blazor.AttrRenderFragment(new IntPropertyFragment2(property).Invoke);
        // Looks up the header text through tran with no format arguments. Doing this before the
        // fragment runs changes nothing in the tree, since only the AddAttribute calls write to
        // the builder.
        var str = this.i18n.tran("Domain.Part.OrderQuant", new object[] {});
        // index2 is the first sequence number the fragment left unused, so the Title cannot
        // collide with the Property attribute.
        var index2 = render6.Invoke(comp, builder, index1);
        // Title has to follow Property and come before CloseComponent so that both attributes land
        // on this column.
        builder.AddAttribute(index2, "Title", str);
        // The number after Title is what the next sibling component or caller continues from.
        int num = (index2 + 1);
        // Ends the PropertyColumn frame; anything added after this is a sibling, not an attribute
        // of the column.
        builder.CloseComponent();
        // Returning one past the Title's number lets calls chain without sharing or skipping
        // sequence numbers.
        return num;
      }
    }

    /// <summary>
    /// Holds a row-to-int? selector; Invoke writes it as the "Property" attribute of whatever
    /// component is currently open on the builder.
    /// </summary>
    [Serializable()]
    internal sealed class NullableIntPropertyFragment
    {
      /// <summary>
      /// Selector for the nullable-int column. It is stored as given and never checked for null
      /// before it is handed to AddAttribute.
      /// </summary>
      public System.Linq.Expressions.Expression<System.Func<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief,
                                                             int?>> Expression;
      /// <summary>
      /// Keeps the expression instance it is given, so the column receives the very object that the
      /// caller built.
      /// </summary>
      public NullableIntPropertyFragment(System.Linq.Expressions.Expression<System.Func<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief,
                                                                                         int?>> expression) { this.Expression = expression; }

      /// <summary>
      /// Uses exactly one sequence number. For example, called with 6 it writes the attribute at 6
      /// and returns 7.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp,
                          Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // AddAttribute attaches to the most recently opened frame, so this call is only valid
        // between OpenComponent and any child content of the column.
        builder.AddAttribute(index, "Property", Expression);
        // The caller uses this return value as the Title's sequence number.
        return (index + 1);
      }
    }

    /// <summary>
    /// Column for an int? value of each row, headed by the translation of "WT.Part.cmtUNr"; its
    /// selector goes through NullableIntPropertyFragment.
    /// </summary>
    [Serializable()]
    internal sealed class PartUnrColumn
    {
      /// <summary>
      /// Translator used to build the header on each Invoke. It is public and set only by the
      /// constructor here.
      /// </summary>
      public Fun.Blazor.I18n.I18n i18n;
      public PartUnrColumn(Fun.Blazor.I18n.I18n i18n) { this.i18n = i18n; }

      /// <summary>
      /// Worked through with index 10: the component opens at 10, the fragment writes Property at
      /// 11 and returns 12, Title is written at 12, and 13 is returned.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp,
                          Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The column's value type is int?, so the selector below must yield int? exactly, or Cast
        // rejects it.
        builder
          .OpenComponent<MudBlazor.PropertyColumn<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief,
                                                  int?>>(index);
        // Reserved for the Property attribute written by NullableIntPropertyFragment.
        var index1 = (index + 1);
        // Follows the same decoding path as the int column, but this type list also carries
        // PartBrief and Nullable<>, and Cast requires Func<SitePartMinStockBrief, int?>. If the
        // bytes and that delegate type disagree, Cast throws after OpenComponent has already run.
        // The list order differs from the other columns' lists, and since the bytes index into it,
        // each array fits only its own bytes.
        var property =
          Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<System.Func<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, int?>>(
            Microsoft.FSharp.Quotations.FSharpExpr.Cast<System.Func<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, int?>>(
              Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(ColumnFactory),
                new System.Type[] { typeof(LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief),
                                    typeof(LanriNor.Share.Tool.PartBrief),
                                    typeof(System.Func<,>),
                                    typeof(System.Nullable<>),
                                    typeof(int),
                                    typeof(System.Tuple<,>),
                                    typeof(string),
                                    typeof(System.Tuple<,,,,>) },
                new System.Type[0],
                new Microsoft.FSharp.Quotations.FSharpExpr[0],
                new byte[] { 1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 52, 1,
                             1, 120, 1, 1, 49, 1, 3, 85, 110, 114, 1, 4, 80, 97, 114, 116, 1,
                             1, 53, 1, 1, 54, 1, 1, 55, 1, 10, 68, 101, 98, 117, 103, 82,
                             97, 110, 103, 101, 1, 103, 67, 58, 92, 85, 115, 101, 114, 115,
                             92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115,
                             92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115,
                             104, 97, 114, 112, 92, 83, 114, 99, 92, 65, 112, 112, 84, 111,
                             111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 76, 111, 103, 105,
                             115, 116, 105, 99, 115, 92, 65, 110, 97, 108, 121, 115, 105, 115,
                             92, 83, 105, 116, 101, 80, 97, 114, 116, 77, 105, 110, 83, 116,
                             111, 99, 107, 84, 97, 98, 108, 101, 46, 102, 115,
                             0, 128, 225, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2,
                             3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4,
                             6, 1, 7, 0, 1, 0, 4, 2, 1, 8, 0, 1, 1, 0, 0, 0, 0, 1, 0, 8, 1, 1,
                             2, 9, 1, 1, 1, 2, 10, 1, 0, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1, 0, 1,
                             1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1,
                             0, 0, 0, 0, 1, 0, 12, 12, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 8, 1, 1,
                             2, 11, 1, 1, 1, 2, 10, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0,
                             1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 12, 13, 1, 1, 2,
                             10, 1, 0, 0, 0, 1, 0, 20, 128, 185, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0,
                             20, 40, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 20, 128, 185, 1, 1, 2, 4,
                             1, 0, 0, 0, 1, 0, 20, 61, 1, 1, 2, 4, 1, 0, 0, 0, 0, 0, 0 })));
        // NullableIntPropertyFragment uses a single number, so the later index2 is always index1 +
        // 1.
        var render6 = new Fun.Blazor.AttrRenderFragment(new NullableIntPropertyFragment(property).Invoke);
        // Header key for this column, translated with no format arguments.
        var str = this.i18n.tran("WT.Part.cmtUNr", new object[] {});
        // Writes Property at index1; the returned index2 equals index + 2.
        var index2 = render6.Invoke(comp, builder, index1);
        // Title at index + 2, still inside the open PropertyColumn.
        builder.AddAttribute(index2, "Title", str);
        // With index 10 this is 13.
        int num = (index2 + 1);
        // Closes the column after both attributes, as Blazor expects.
        builder.CloseComponent();
        // Returns index + 3, because this column uses exactly three sequence numbers.
        return num;
      }
    }

    /// <summary>
    /// Holds a row-to-string selector and writes it as the "Property" attribute; its shape matches
    /// the other string fragments.
    /// </summary>
    [Serializable()]
    internal sealed class PartUidPropertyFragment
    {
      /// <summary>
      /// String selector for the column built by PartUidColumn, stored as passed in.
      /// </summary>
      public System.Linq.Expressions.Expression<System.Func<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief,
                                                             string>> Expression;
      /// <summary>
      /// Keeps the expression instance unchanged.
      /// </summary>
      public PartUidPropertyFragment(System.Linq.Expressions.Expression<System.Func<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief,
                                                                                     string>> expression) { this.Expression = expression; }

      /// <summary>
      /// Writes at index and returns index + 1; for example, 21 writes at 21 and returns 22.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp,
                          Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // Valid only while the PropertyColumn opened by the caller is the current frame.
        builder.AddAttribute(index, "Property", Expression);
        return (index + 1);
      }
    }

    /// <summary>
    /// String column headed by the translation of "WT.Part.cmtUID", using PartUidPropertyFragment
    /// for its selector.
    /// </summary>
    [Serializable()]
    internal sealed class PartUidColumn
    {
      /// <summary>
      /// Translator read during each Invoke to produce the header.
      /// </summary>
      public Fun.Blazor.I18n.I18n i18n;
      public PartUidColumn(Fun.Blazor.I18n.I18n i18n) { this.i18n = i18n; }

      /// <summary>
      /// Uses three sequence numbers starting at index: the open, Property at index + 1 and Title
      /// at index + 2. It returns index + 3, so 20 returns 23.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp,
                          Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The value type is string, so the decoded quotation must be a Func<SitePartMinStockBrief,
        // string>.
        builder
          .OpenComponent<MudBlazor.PropertyColumn<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief,
                                                  string>>(index);
        // Goes to the Property attribute.
        var index1 = (index + 1);
        // Deserializes, type-checks and converts the selector in the same way as the other
        // columns. This type list puts int last and has no Nullable<>, and its positions are the
        // ones the bytes refer to. A quotation of any other delegate type makes Cast throw.
        var property =
          Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<System.Func<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, string>>(
            Microsoft.FSharp.Quotations.FSharpExpr.Cast<System.Func<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, string>>(
              Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(ColumnFactory),
                new System.Type[] { typeof(LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief),
                                    typeof(LanriNor.Share.Tool.PartBrief),
                                    typeof(System.Func<,>),
                                    typeof(string),
                                    typeof(System.Tuple<,>),
                                    typeof(System.Tuple<,,,,>),
                                    typeof(int) },
                new System.Type[0],
                new Microsoft.FSharp.Quotations.FSharpExpr[0],
                new byte[] { 1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 120, 1,
                             1, 49, 1, 3, 85, 105, 100, 1, 4, 80, 97, 114, 116, 1, 1, 52,
                             1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110,
                             103, 101, 1, 103, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100,
                             101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67,
                             111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97,
                             114, 112, 92, 83, 114, 99, 92, 65, 112, 112, 84, 111, 111, 108,
                             46, 67, 108, 105, 101, 110, 116, 46, 76, 111, 103, 105, 115, 116,
                             105, 99, 115, 92, 65, 110, 97, 108, 121, 115, 105, 115, 92, 83,
                             105, 116, 101, 80, 97, 114, 116, 77, 105, 110, 83, 116, 111, 99,
                             107, 84, 97, 98, 108, 101, 46, 102, 115,
                             0, 128, 219, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2,
                             3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 5, 1, 6, 0, 1, 0,
                             4, 2, 1, 7, 0, 1, 1, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2,
                             3, 1, 0, 1, 1, 2, 9, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1,
                             2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 0, 1, 0,
                             12, 11, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2,
                             3, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0,
                             1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 12, 12, 1, 1, 2, 3, 1, 0, 0, 0,
                             1, 0, 20, 128, 189, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 40, 1, 1,
                             2, 10, 1, 0, 0, 0, 1, 0, 20, 128, 189, 1, 1, 2, 10, 1, 0, 0,
                             0, 1, 0, 20, 61, 1, 1, 2, 10, 1, 0, 0, 0, 0, 0, 0 })));
        // The fragment captures the freshly built expression for this render.
        var render6 = new Fun.Blazor.AttrRenderFragment(new PartUidPropertyFragment(property).Invoke);
        // Header key, translated without format arguments.
        var str = this.i18n.tran("WT.Part.cmtUID", new object[] {});
        // index2 = index1 + 1, since the fragment writes one attribute.
        var index2 = render6.Invoke(comp, builder, index1);
        // Title follows Property inside the same component.
        builder.AddAttribute(index2, "Title", str);
        int num = (index2 + 1);
        // Both attributes are written before this close, which keeps them on this column.
        builder.CloseComponent();
        // Next free number for the caller.
        return num;
      }
    }

    /// <summary>
    /// Holds a string selector for the column built by CommissionMidColumn and writes it as
    /// "Property".
    /// </summary>
    [Serializable()]
    internal sealed class CommissionMidPropertyFragment
    {
      /// <summary>
      /// Stored as given; null is not checked here.
      /// </summary>
      public System.Linq.Expressions.Expression<System.Func<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief,
                                                             string>> Expression;
      public CommissionMidPropertyFragment(System.Linq.Expressions.Expression<System.Func<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief,
                                                                                           string>> expression) { this.Expression = expression; }

      /// <summary>
      /// Uses one sequence number: writes at index and returns index + 1.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp,
                          Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // Attaches to whatever component the caller last opened, so it must run before that
        // component's children or its close.
        builder.AddAttribute(index, "Property", Expression);
        return (index + 1);
      }
    }

    /// <summary>
    /// String column headed by the translation of "WTR.Commissions.txtMID", selecting its value
    /// through CommissionMidPropertyFragment.
    /// </summary>
    [Serializable()]
    internal sealed class CommissionMidColumn
    {
      /// <summary>
      /// Translator queried on each Invoke for the header text.
      /// </summary>
      public Fun.Blazor.I18n.I18n i18n;
      public CommissionMidColumn(Fun.Blazor.I18n.I18n i18n) { this.i18n = i18n; }

      /// <summary>
      /// Same three-number pattern as the other string columns: opened at index, Property at index
      /// + 1, Title at index + 2, returns index + 3.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp,
                          Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder
          .OpenComponent<MudBlazor.PropertyColumn<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief,
                                                  string>>(index);
        var index1 = (index + 1);
        // Its type array has the same entries in the same order as the PartUidColumn list, so the
        // same positions in the bytes resolve to the same types. Cast still checks the final
        // delegate type.
        var property =
          Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<System.Func<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, string>>(
            Microsoft.FSharp.Quotations.FSharpExpr.Cast<System.Func<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, string>>(
              Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(ColumnFactory),
                new System.Type[] { typeof(LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief),
                                    typeof(LanriNor.Share.Tool.PartBrief),
                                    typeof(System.Func<,>),
                                    typeof(string),
                                    typeof(System.Tuple<,>),
                                    typeof(System.Tuple<,,,,>),
                                    typeof(int) },
                new System.Type[0],
                new Microsoft.FSharp.Quotations.FSharpExpr[0],
                new byte[] { 1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 120, 1,
                             1, 49, 1, 3, 77, 105, 100, 1, 4, 80, 97, 114, 116, 1, 1, 52,
                             1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110,
                             103, 101, 1, 103, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100,
                             101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67,
                             111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97,
                             114, 112, 92, 83, 114, 99, 92, 65, 112, 112, 84, 111, 111, 108,
                             46, 67, 108, 105, 101, 110, 116, 46, 76, 111, 103, 105, 115, 116,
                             105, 99, 115, 92, 65, 110, 97, 108, 121, 115, 105, 115, 92, 83,
                             105, 116, 101, 80, 97, 114, 116, 77, 105, 110, 83, 116, 111, 99,
                             107, 84, 97, 98, 108, 101, 46, 102, 115,
                             0, 128, 219, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2,
                             3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 5, 1, 6, 0, 1, 0,
                             4, 2, 1, 7, 0, 1, 1, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2,
                             3, 1, 0, 1, 1, 2, 9, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1,
                             2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 0, 1, 0,
                             12, 11, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2,
                             3, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0,
                             1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 12, 12, 1, 1, 2, 3, 1, 0, 0, 0,
                             1, 0, 20, 128, 193, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 40, 1, 1,
                             2, 10, 1, 0, 0, 0, 1, 0, 20, 128, 193, 1, 1, 2, 10, 1, 0, 0,
                             0, 1, 0, 20, 61, 1, 1, 2, 10, 1, 0, 0, 0, 0, 0, 0 })));
        // Wraps this column's selector for use as an attribute fragment.
        var render6 = new Fun.Blazor.AttrRenderFragment(new CommissionMidPropertyFragment(property).Invoke);
        // The translated text becomes the column Title.
        var str = this.i18n.tran("WTR.Commissions.txtMID", new object[] {});
        // Property is written at index1 and index2 comes back as index1 + 1.
        var index2 = render6.Invoke(comp, builder, index1);
        // Title follows Property inside the still-open component.
        builder.AddAttribute(index2, "Title", str);
        int num = (index2 + 1);
        // Closes the PropertyColumn opened above.
        builder.CloseComponent();
        // Returns index + 3 so the next column starts without gaps or overlap.
        return num;
      }
    }

    /// <summary>
    /// Holds a string selector for the column built by ToolDesignColumn and writes it as
    /// "Property".
    /// </summary>
    [Serializable()]
    internal sealed class ToolDesignPropertyFragment
    {
      /// <summary>
      /// Stored without validation; whatever is passed becomes the column's Property value.
      /// </summary>
      public System.Linq.Expressions.Expression<System.Func<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief,
                                                             string>> Expression;
      public ToolDesignPropertyFragment(System.Linq.Expressions.Expression<System.Func<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief,
                                                                                        string>> expression) { this.Expression = expression; }

      /// <summary>
      /// Writes one attribute at index and returns index + 1.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp,
                          Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", Expression);
        return (index + 1);
      }
    }

    /// <summary>
    /// String column headed by the translation of "WT.Tool.cmtDesign", taking its selector through
    /// ToolDesignPropertyFragment.
    /// </summary>
    [Serializable()]
    internal sealed class ToolDesignColumn
    {
      /// <summary>
      /// Translator used for the header on each call.
      /// </summary>
      public Fun.Blazor.I18n.I18n i18n;
      public ToolDesignColumn(Fun.Blazor.I18n.I18n i18n) { this.i18n = i18n; }

      /// <summary>
      /// For example, index 30 opens at 30, puts Property at 31 and Title at 32, and returns 33.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp,
                          Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder
          .OpenComponent<MudBlazor.PropertyColumn<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief,
                                                  string>>(index);
        var index1 = (index + 1);
        // Decodes against the same type list layout as the other string columns. The bytes refer
        // to the array by position, and Cast requires a Func<SitePartMinStockBrief, string>.
        var property =
          Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<System.Func<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, string>>(
            Microsoft.FSharp.Quotations.FSharpExpr.Cast<System.Func<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief, string>>(
              Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(ColumnFactory),
                new System.Type[] { typeof(LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief),
                                    typeof(LanriNor.Share.Tool.PartBrief),
                                    typeof(System.Func<,>),
                                    typeof(string),
                                    typeof(System.Tuple<,>),
                                    typeof(System.Tuple<,,,,>),
                                    typeof(int) },
                new System.Type[0],
                new Microsoft.FSharp.Quotations.FSharpExpr[0],
                new byte[] { 1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 120, 1,
                             1, 49, 1, 6, 68, 101, 115, 105, 103, 110, 1, 4, 80, 97, 114, 116,
                             1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82,
                             97, 110, 103, 101, 1, 103, 67, 58, 92, 85, 115, 101, 114, 115,
                             92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115,
                             92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115,
                             104, 97, 114, 112, 92, 83, 114, 99, 92, 65, 112, 112, 84, 111,
                             111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 76, 111, 103, 105,
                             115, 116, 105, 99, 115, 92, 65, 110, 97, 108, 121, 115, 105, 115,
                             92, 83, 105, 116, 101, 80, 97, 114, 116, 77, 105, 110, 83, 116,
                             111, 99, 107, 84, 97, 98, 108, 101, 46, 102, 115,
                             0, 128, 219, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2,
                             3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 5, 1, 6, 0, 1, 0,
                             4, 2, 1, 7, 0, 1, 1, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2,
                             3, 1, 0, 1, 1, 2, 9, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1,
                             2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 0, 1, 0,
                             12, 11, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2,
                             3, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0,
                             1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 12, 12, 1, 1, 2, 3, 1, 0, 0, 0,
                             1, 0, 20, 128, 197, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 40, 1, 1,
                             2, 10, 1, 0, 0, 0, 1, 0, 20, 128, 197, 1, 1, 2, 10, 1, 0, 0,
                             0, 1, 0, 20, 64, 1, 1, 2, 10, 1, 0, 0, 0, 0, 0, 0 })));
        // The fragment is created per call and holds the expression built just above.
        var render6 = new Fun.Blazor.AttrRenderFragment(new ToolDesignPropertyFragment(property).Invoke);
        // Header key, translated with no format arguments.
        var str = this.i18n.tran("WT.Tool.cmtDesign", new object[] {});
        // Writes Property at index1, so index2 is index1 + 1.
        var index2 = render6.Invoke(comp, builder, index1);
        // Title on the same column, after Property.
        builder.AddAttribute(index2, "Title", str);
        int num = (index2 + 1);
        // Closes the column once both attributes are written.
        builder.CloseComponent();
        // One past the Title's number.
        return num;
      }
    }

    /// <summary>
    /// Generic holder for any row-to-string selector, writing it as the "Property" attribute of the
    /// currently open component, like the other string fragments.
    /// </summary>
    [Serializable()]
    internal sealed class StringPropertyFragment
    {
      /// <summary>
      /// Expression handed to AddAttribute as the column's Property value.
      /// </summary>
      public System.Linq.Expressions.Expression<System.Func<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief,
                                                             string>> Expression;
      public StringPropertyFragment(System.Linq.Expressions.Expression<System.Func<LanriNor.Client.Logistics.Analysis.SitePartMinStockBrief,
                                                                                    string>> expression) { this.Expression = expression; }

      /// <summary>
      /// Uses one sequence number and returns the next one.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp,
                          Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // Must run right after the owning PropertyColumn is opened.
        builder.AddAttribute(index, "Property", Expression);
        return (index + 1);
      }
    }

    [Serializable()]
    internal sealed partial class DescriptionColumnBuilder
    {
      /// <summary>
      /// Translator for DescriptionColumnBuilder, held in a public field that is set by the
      /// constructor.
      /// </summary>
      public Fun.Blazor.I18n.I18n Localizer;
      /// <summary>
      /// Stores the translator as given, with no null check, so a null only fails when the field is
      /// used.
      /// </summary>
      public DescriptionColumnBuilder(Fun.Blazor.I18n.I18n localizer) { this.Localizer = localizer; }
    }
  }
}

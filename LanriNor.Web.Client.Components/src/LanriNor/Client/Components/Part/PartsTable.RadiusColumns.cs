/*
 * Defines three MudBlazor PropertyColumn components for a grid of PartBrief rows, each bound to a
 * nullable double and given a translated header and a custom cell template. Each column's Invoke
 * opens the column component and adds its attributes in a fixed order: Property expression, then
 * Title, then CellTemplate. It does this by chaining small fragment objects, each of which adds
 * one attribute and returns the next free sequence number. Then it closes the component. The
 * radius and main-arc template classes run once per row: they turn the value into
 * invariant-culture text and return a RenderFragment that writes it. Each fragment object only
 * holds what its constructor was given.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using MudBlazor;
using Fun.Blazor;
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using LanriNor.Share.Tool;

namespace LanriNor.Client.Components.Part;

public static partial class PartsTable
{
internal sealed partial class LengthColumn
{
/// <summary>
/// Writes one column frame and returns the next free sequence number, so the caller can place
/// siblings after it. Given index 10, the component opens at 10, the fragment chain adds attributes
/// at 11 and 12, CellTemplate takes 13, and 14 is returned.
/// </summary>
internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
    // The column is typed as PartBrief rows with double? values, so the Property expression and
    // the CellTemplate argument below must use exactly these type arguments.
    builder.OpenComponent<global::MudBlazor.PropertyColumn<global::LanriNor.Share.Tool.PartBrief, global::System.Nullable<double>>>(index);
    int next;
    // Attributes must directly follow OpenComponent in the render tree, so their sequence numbers
    // start right after the component's own number.
    int attrIndex = index + 1;
    Fun.Blazor.AttrRenderFragment titled, property;
    // Rebuilds the LINQ lambda on every call by deserializing a stored F# quotation, casting it to
    // the PartBrief to double? function type and converting it with LeafExpressionConverter. The
    // type table lists the types the quotation refers to, and the byte array is its serialized
    // body, which must stay matched to that table.
    System.Linq.Expressions.Expression<System.Func<global::LanriNor.Share.Tool.PartBrief, global::System.Nullable<double>>> expression = Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<System.Func<global::LanriNor.Share.Tool.PartBrief, global::System.Nullable<double>>>(Microsoft.FSharp.Quotations.FSharpExpr.Cast<System.Func<global::LanriNor.Share.Tool.PartBrief, global::System.Nullable<double>>>(Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(PartsTable), new global::System.Type[]{typeof(global::LanriNor.Share.Tool.PartBrief), typeof(global::System.Func<,>), typeof(global::System.Nullable<>), typeof(double), typeof(global::System.Tuple<,>), typeof(string), typeof(global::System.Tuple<,,,,>), typeof(int)}, global::System.Array.Empty<global::System.Type>(), global::System.Array.Empty<Microsoft.FSharp.Quotations.FSharpExpr>(), new byte[]{(byte)1, (byte)1, (byte)49, (byte)1, (byte)0, (byte)1, (byte)1, (byte)48, (byte)1, (byte)1, (byte)50, (byte)1, (byte)1, (byte)51, (byte)1, (byte)1, (byte)120, (byte)1, (byte)6, (byte)76, (byte)101, (byte)110, (byte)103, (byte)116, (byte)104, (byte)1, (byte)1, (byte)52, (byte)1, (byte)1, (byte)53, (byte)1, (byte)1, (byte)54, (byte)1, (byte)1, (byte)55, (byte)1, (byte)10, (byte)68, (byte)101, (byte)98, (byte)117, (byte)103, (byte)82, (byte)97, (byte)110, (byte)103, (byte)101, (byte)1, (byte)89, (byte)67, (byte)58, (byte)92, (byte)85, (byte)115, (byte)101, (byte)114, (byte)115, (byte)92, (byte)100, (byte)101, (byte)118, (byte)92, (byte)68, (byte)111, (byte)99, (byte)117, (byte)109, (byte)101, (byte)110, (byte)116, (byte)115, (byte)92, (byte)67, (byte)111, (byte)100, (byte)101, (byte)92, (byte)83, (byte)119, (byte)105, (byte)115, (byte)115, (byte)92, (byte)102, (byte)115, (byte)104, (byte)97, (byte)114, (byte)112, (byte)92, (byte)83, (byte)114, (byte)99, (byte)92, (byte)87, (byte)105, (byte)110, (byte)84, (byte)111, (byte)111, (byte)108, (byte)46, (byte)67, (byte)108, (byte)105, (byte)101, (byte)110, (byte)116, (byte)46, (byte)67, (byte)111, (byte)109, (byte)112, (byte)111, (byte)110, (byte)101, (byte)110, (byte)116, (byte)115, (byte)92, (byte)80, (byte)97, (byte)114, (byte)116, (byte)92, (byte)80, (byte)97, (byte)114, (byte)116, (byte)115, (byte)84, (byte)97, (byte)98, (byte)108, (byte)101, (byte)46, (byte)102, (byte)115, (byte)0, (byte)128, (byte)217, (byte)5, (byte)0, (byte)33, (byte)1, (byte)1, (byte)2, (byte)0, (byte)1, (byte)1, (byte)1, (byte)2, (byte)2, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)3, (byte)1, (byte)1, (byte)1, (byte)2, (byte)4, (byte)1, (byte)0, (byte)0, (byte)0, (byte)0, (byte)1, (byte)2, (byte)5, (byte)1, (byte)2, (byte)2, (byte)1, (byte)0, (byte)0, (byte)0, (byte)4, (byte)2, (byte)1, (byte)6, (byte)0, (byte)1, (byte)1, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)8, (byte)1, (byte)1, (byte)2, (byte)7, (byte)1, (byte)1, (byte)1, (byte)2, (byte)8, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)9, (byte)1, (byte)1, (byte)1, (byte)2, (byte)8, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)12, (byte)11, (byte)1, (byte)1, (byte)2, (byte)8, (byte)1, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)8, (byte)1, (byte)1, (byte)2, (byte)9, (byte)1, (byte)1, (byte)1, (byte)2, (byte)8, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)12, (byte)12, (byte)1, (byte)1, (byte)2, (byte)8, (byte)1, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)20, (byte)128, (byte)209, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)20, (byte)32, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)20, (byte)128, (byte)209, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)20, (byte)51, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0})));
    // The expression is captured in a ClengthPropertyAttribute object whose Invoke becomes the
    // first fragment of the attribute chain.
    property = new Fun.Blazor.AttrRenderFragment(new global::LanriNor.Client.Components.Part.PartsTable.ClengthPropertyAttribute(expression).Invoke)
    ;
    // The header text is looked up through i18n by key with an empty argument array, so the key
    // must not expect format placeholders.
    string title = i18n.tran("WT.PartSearchClass.cmtLength", new object[0]);
    // Wraps the property fragment so that calling this one fragment writes both the Property
    // attribute and the Title attribute, in that order.
    titled = new Fun.Blazor.AttrRenderFragment(new global::LanriNor.Client.Components.Part.PartsTable.ClengthTitleAttribute(property, title).Invoke)
    ;
    // Runs the whole attribute chain starting at attrIndex, and gets back the first sequence
    // number that is still free.
    int cellIndex = titled.Invoke(comp, builder, attrIndex);
    Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;
    int templateIndex = cellIndex;
    string templateName = "CellTemplate";
    // The rendering component is captured as an option so that each row's template can pass it on
    // when it writes cell content.
    global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> owner = Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
    // CellTemplate is added last, at the number the chain returned, and before CloseComponent;
    // once the component is closed, no more attributes can be added to it.
    target.AddAttribute(templateIndex, templateName, new global::Microsoft.AspNetCore.Components.RenderFragment<global::MudBlazor.CellContext<global::LanriNor.Share.Tool.PartBrief>>(new global::LanriNor.Client.Components.Part.PartsTable.LengthCellTemplate(owner).Invoke))
    ;
    // One number is used for CellTemplate, so the next free number is one past it.
    next = cellIndex + 1;
    // Closes the frame opened at index; any attribute added after this would belong to a different
    // frame.
    builder.CloseComponent();
    return next;
}
}

/// <summary>
/// Attribute fragment that puts the radius column's Property expression onto the open
/// PropertyColumn.
/// </summary>
internal sealed class RadiusPropertyBinding
{
/// <summary>
/// The delegate-captured fields here and below are hidden from debugger variable windows by this
/// attribute; it does not affect how they behave at runtime.
/// </summary>
[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Share.Tool.PartBrief, global::System.Nullable<double>>> Expression;
public RadiusPropertyBinding(System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Share.Tool.PartBrief, global::System.Nullable<double>>> expression) {
    this.Expression = expression;
}
/// <summary>
/// Follows the attribute-fragment contract used across this file: add at the given sequence number
/// and return the next free one. Here exactly one number is used.
/// </summary>
internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
    // The expression value is stored as given; the column reads the row value through it.
    builder.AddAttribute(index, "Property", this.Expression);
    return index + 1;
}
}

/// <summary>
/// Attribute fragment that runs an inner attribute fragment and then adds the Title attribute after
/// it.
/// </summary>
internal sealed class RadiusTitleFragment
{
[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Fun.Blazor.AttrRenderFragment render;
[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public string Title;
public RadiusTitleFragment(Fun.Blazor.AttrRenderFragment render, string title) {
    this.render = render;
    this.Title = title;
}
internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
    // The inner fragment runs first and decides where Title goes. This keeps numbers increasing
    // however many attributes the inner fragment writes.
    int next = this.render.Invoke(comp, builder, index);
    // If render used index 11 and returned 12, Title goes at 12 and 13 is returned.
    builder.AddAttribute(next, "Title", this.Title);
    return next + 1;
}
}

/// <summary>
/// Node fragment that writes a single object as text content. The cell templates use it to emit the
/// formatted value.
/// </summary>
internal sealed class RadiusValueContent
{
[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public object Content;
public RadiusValueContent(object content) {
    this.Content = content;
}
/// <summary>
/// Uses one sequence number. The component argument is ignored because plain content needs no
/// owner.
/// </summary>
internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
    // AddContent with an object writes its string form as a text node. A null Content yields an
    // empty text node.
    builder.AddContent(index, this.Content);
    return index + 1;
}
}

/// <summary>
/// Adapter that turns a node fragment, which takes a component, a builder and a start index, into a
/// plain RenderFragment that takes only a builder.
/// </summary>
internal sealed class RadiusCellContent
{
/// <summary>
/// The fragment that writes the cell body.
/// </summary>
[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Fun.Blazor.NodeRenderFragment render;
/// <summary>
/// The owning component is kept as an option and unwrapped only when the fragment runs.
/// </summary>
[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
public RadiusCellContent(Fun.Blazor.NodeRenderFragment render, Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp) {
    this.render = render;
    this.comp = comp;
}
/// <summary>
/// Called by Blazor with the builder for the cell's own content, which has its own sequence space.
/// </summary>
internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
    // Starts at sequence 0 because this fragment's content is a fresh region. An absent option
    // becomes a null component through DefaultArg. The returned next number is not needed because
    // nothing else is written here.
    int next = this.render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
}
}

/// <summary>
/// Per-row cell template for the radius column: turns the row's Cradius into text and returns a
/// fragment that writes it.
/// </summary>
internal sealed class RadiusCellTemplate
{
/// <summary>
/// Owning component captured when the column was built, and shared by every row this template
/// renders.
/// </summary>
[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
public RadiusCellTemplate(Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp) {
    this.comp = comp;
}
/// <summary>
/// Called once per row with MudBlazor's cell context; ctx.Item is the PartBrief for that row.
/// </summary>
internal global::Microsoft.AspNetCore.Components.RenderFragment Invoke(global::MudBlazor.CellContext<global::LanriNor.Share.Tool.PartBrief> ctx) {
    Fun.Blazor.NodeRenderFragment content;
    string text;
    // The value is nullable, so both the present and the absent case must be handled below.
    System.Nullable<double> value = ctx.Item.Cradius;
    // Boxing a double? that has a value yields a boxed double, and boxing an empty one yields
    // null. The branch below relies on this.
    object boxed = (object)value;
    // A boxed double implements IFormattable, so this is non-null exactly when Cradius has a
    // value.
    System.IFormattable formattable = boxed as System.IFormattable;
    System.IFormattable format;
    string formatted;
    System.Nullable<double> raw;
    string result;
    if (formattable != null) {
        format = formattable;
        // InvariantCulture with the default format gives the same text on every client. For
        // example, 1234.5 shows as "1234.5" even where the local culture would write "1234,5".
        formatted = format.ToString((string)null, System.Globalization.CultureInfo.InvariantCulture);
        // A null result from ToString is turned into an empty string, so the cell always gets a
        // non-null string.
        if (formatted == null) {
            result = "";
        }
        else {
            result = formatted;
        }
    }
    else {
        // Only reached when Cradius is null. Nullable's ToString then returns an empty string, so
        // an empty value shows as an empty cell.
        raw = value;
        formatted = raw.ToString();
        if (formatted == null) {
            result = "";
        }
        else {
            result = formatted;
        }
    }
    text = result;
    // The string is stored as an object because the content fragment takes an object.
    boxed = text;
    // The content fragment holds the finished text, so formatting happens once per template call,
    // not each time the returned fragment renders.
    content = new Fun.Blazor.NodeRenderFragment(new global::LanriNor.Client.Components.Part.PartsTable.RadiusValueContent(boxed).Invoke)
    ;
    // DefaultArg unwraps the captured owner option, giving null when it holds no component.
    Microsoft.AspNetCore.Components.IComponent owner = Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(this.comp, (Microsoft.AspNetCore.Components.IComponent)null);
    // The owner is wrapped again because RadiusCellContent takes an option. When it runs, that
    // option unwraps to the same component, or to null.
    global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> ownerOption = Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(owner);
    // The returned RenderFragment is what MudBlazor renders inside the cell.
    return new Microsoft.AspNetCore.Components.RenderFragment(new global::LanriNor.Client.Components.Part.PartsTable.RadiusCellContent(content, ownerOption).Invoke);
}
}

/// <summary>
/// Column definition for the radius value. It follows the same open, attribute-chain, close pattern
/// as LengthColumn and uses the radius helper classes above.
/// </summary>
internal sealed class RadiusColumn
{
/// <summary>
/// Translation service passed in through the constructor, used only to fetch the header text.
/// </summary>
public Fun.Blazor.I18n.I18n i18n;
public RadiusColumn(Fun.Blazor.I18n.I18n i18n) {
    this.i18n = i18n;
}
/// <summary>
/// Uses the same numbering as LengthColumn: component at index, Property at index+1, Title at
/// index+2, CellTemplate at index+3, and returns index+4.
/// </summary>
internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
    builder.OpenComponent<global::MudBlazor.PropertyColumn<global::LanriNor.Share.Tool.PartBrief, global::System.Nullable<double>>>(index);
    int next;
    int attrIndex = index + 1;
    Fun.Blazor.AttrRenderFragment titled, property;
    // Deserializes and converts the quotation for this column's PartBrief to double? selector on
    // every call, in the same way as the length column. The serialized body must stay matched to
    // its type table.
    System.Linq.Expressions.Expression<System.Func<global::LanriNor.Share.Tool.PartBrief, global::System.Nullable<double>>> expression = Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<System.Func<global::LanriNor.Share.Tool.PartBrief, global::System.Nullable<double>>>(Microsoft.FSharp.Quotations.FSharpExpr.Cast<System.Func<global::LanriNor.Share.Tool.PartBrief, global::System.Nullable<double>>>(Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(PartsTable), new global::System.Type[]{typeof(global::LanriNor.Share.Tool.PartBrief), typeof(global::System.Func<,>), typeof(global::System.Nullable<>), typeof(double), typeof(global::System.Tuple<,>), typeof(string), typeof(global::System.Tuple<,,,,>), typeof(int)}, global::System.Array.Empty<global::System.Type>(), global::System.Array.Empty<Microsoft.FSharp.Quotations.FSharpExpr>(), new byte[]{(byte)1, (byte)1, (byte)49, (byte)1, (byte)0, (byte)1, (byte)1, (byte)48, (byte)1, (byte)1, (byte)50, (byte)1, (byte)1, (byte)51, (byte)1, (byte)1, (byte)120, (byte)1, (byte)7, (byte)67, (byte)114, (byte)97, (byte)100, (byte)105, (byte)117, (byte)115, (byte)1, (byte)1, (byte)52, (byte)1, (byte)1, (byte)53, (byte)1, (byte)1, (byte)54, (byte)1, (byte)1, (byte)55, (byte)1, (byte)10, (byte)68, (byte)101, (byte)98, (byte)117, (byte)103, (byte)82, (byte)97, (byte)110, (byte)103, (byte)101, (byte)1, (byte)89, (byte)67, (byte)58, (byte)92, (byte)85, (byte)115, (byte)101, (byte)114, (byte)115, (byte)92, (byte)100, (byte)101, (byte)118, (byte)92, (byte)68, (byte)111, (byte)99, (byte)117, (byte)109, (byte)101, (byte)110, (byte)116, (byte)115, (byte)92, (byte)67, (byte)111, (byte)100, (byte)101, (byte)92, (byte)83, (byte)119, (byte)105, (byte)115, (byte)115, (byte)92, (byte)102, (byte)115, (byte)104, (byte)97, (byte)114, (byte)112, (byte)92, (byte)83, (byte)114, (byte)99, (byte)92, (byte)87, (byte)105, (byte)110, (byte)84, (byte)111, (byte)111, (byte)108, (byte)46, (byte)67, (byte)108, (byte)105, (byte)101, (byte)110, (byte)116, (byte)46, (byte)67, (byte)111, (byte)109, (byte)112, (byte)111, (byte)110, (byte)101, (byte)110, (byte)116, (byte)115, (byte)92, (byte)80, (byte)97, (byte)114, (byte)116, (byte)92, (byte)80, (byte)97, (byte)114, (byte)116, (byte)115, (byte)84, (byte)97, (byte)98, (byte)108, (byte)101, (byte)46, (byte)102, (byte)115, (byte)0, (byte)128, (byte)217, (byte)5, (byte)0, (byte)33, (byte)1, (byte)1, (byte)2, (byte)0, (byte)1, (byte)1, (byte)1, (byte)2, (byte)2, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)3, (byte)1, (byte)1, (byte)1, (byte)2, (byte)4, (byte)1, (byte)0, (byte)0, (byte)0, (byte)0, (byte)1, (byte)2, (byte)5, (byte)1, (byte)2, (byte)2, (byte)1, (byte)0, (byte)0, (byte)0, (byte)4, (byte)2, (byte)1, (byte)6, (byte)0, (byte)1, (byte)1, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)8, (byte)1, (byte)1, (byte)2, (byte)7, (byte)1, (byte)1, (byte)1, (byte)2, (byte)8, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)9, (byte)1, (byte)1, (byte)1, (byte)2, (byte)8, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)12, (byte)11, (byte)1, (byte)1, (byte)2, (byte)8, (byte)1, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)8, (byte)1, (byte)1, (byte)2, (byte)9, (byte)1, (byte)1, (byte)1, (byte)2, (byte)8, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)12, (byte)12, (byte)1, (byte)1, (byte)2, (byte)8, (byte)1, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)20, (byte)128, (byte)214, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)20, (byte)32, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)20, (byte)128, (byte)214, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)20, (byte)52, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0})));
    property = new Fun.Blazor.AttrRenderFragment(new global::LanriNor.Client.Components.Part.PartsTable.RadiusPropertyBinding(expression).Invoke)
    ;
    // The header key is looked up through i18n with no format arguments.
    string title = i18n.tran("WT.DXSearch.Part.CRadius", new object[0]);
    titled = new Fun.Blazor.AttrRenderFragment(new global::LanriNor.Client.Components.Part.PartsTable.RadiusTitleFragment(property, title).Invoke)
    ;
    // The Property and Title fragments run here and return the number reserved for CellTemplate.
    int cellIndex = titled.Invoke(comp, builder, attrIndex);
    Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;
    int templateIndex = cellIndex;
    string templateName = "CellTemplate";
    global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> owner = Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
    // Each render creates a new RadiusCellTemplate that holds the current component as owner;
    // MudBlazor then calls it once per row.
    target.AddAttribute(templateIndex, templateName, new global::Microsoft.AspNetCore.Components.RenderFragment<global::MudBlazor.CellContext<global::LanriNor.Share.Tool.PartBrief>>(new global::LanriNor.Client.Components.Part.PartsTable.RadiusCellTemplate(owner).Invoke))
    ;
    // Accounts for the single number used by CellTemplate.
    next = cellIndex + 1;
    builder.CloseComponent();
    return next;
}
}

/// <summary>
/// Attribute fragment that puts the main-arc column's Property expression onto the open
/// PropertyColumn; it uses one sequence number, like RadiusPropertyBinding.
/// </summary>
internal sealed class MainArcPropertyBinding
{
[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Share.Tool.PartBrief, global::System.Nullable<double>>> Expression;
public MainArcPropertyBinding(System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Share.Tool.PartBrief, global::System.Nullable<double>>> expression) {
    this.Expression = expression;
}
/// <summary>
/// Adds Property at index and returns index+1 as the next free number.
/// </summary>
internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
    builder.AddAttribute(index, "Property", this.Expression);
    return index + 1;
}
}

/// <summary>
/// Attribute fragment that chains the main-arc Property fragment and then adds Title at whatever
/// number that fragment returns.
/// </summary>
internal sealed class MainArcTitleFragment
{
[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Fun.Blazor.AttrRenderFragment render;
[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public string Title;
public MainArcTitleFragment(Fun.Blazor.AttrRenderFragment render, string title) {
    this.render = render;
    this.Title = title;
}
/// <summary>
/// Because the inner fragment goes first, Title always follows Property; swapping the two lines
/// would give both attributes the same sequence number.
/// </summary>
internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
    int next = this.render.Invoke(comp, builder, index);
    builder.AddAttribute(next, "Title", this.Title);
    return next + 1;
}
}

/// <summary>
/// Node fragment that writes the formatted main-arc text as a single content node.
/// </summary>
internal sealed class MainArcValueContent
{
[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public object Content;
public MainArcValueContent(object content) {
    this.Content = content;
}
/// <summary>
/// Uses one sequence number; the component argument is not used.
/// </summary>
internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
    builder.AddContent(index, this.Content);
    return index + 1;
}
}

/// <summary>
/// Adapts the main-arc content fragment to a plain RenderFragment and supplies the captured owner
/// component when it runs.
/// </summary>
internal sealed class MainArcCellContent
{
[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Fun.Blazor.NodeRenderFragment render;
[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
public MainArcCellContent(Fun.Blazor.NodeRenderFragment render, Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp) {
    this.render = render;
    this.comp = comp;
}
/// <summary>
/// Content starts at sequence 0 in the cell's own region. An absent owner becomes null through
/// DefaultArg.
/// </summary>
internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
    int next = this.render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
}
}

/// <summary>
/// Per-row cell template for the main-arc column, built on the same formatting path as
/// RadiusCellTemplate.
/// </summary>
internal sealed class MainArcCellTemplate
{
[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
public MainArcCellTemplate(Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp) {
    this.comp = comp;
}
/// <summary>
/// Called by MudBlazor for each row; returns a fragment that writes that row's CmainArc as text.
/// </summary>
internal global::Microsoft.AspNetCore.Components.RenderFragment Invoke(global::MudBlazor.CellContext<global::LanriNor.Share.Tool.PartBrief> ctx) {
    Fun.Blazor.NodeRenderFragment content;
    string text;
    // A present value goes through the IFormattable branch, and an absent one, which boxes to
    // null, goes through the else branch.
    System.Nullable<double> value = ctx.Item.CmainArc;
    object boxed = (object)value;
    System.IFormattable formattable = boxed as System.IFormattable;
    System.IFormattable format;
    string formatted;
    System.Nullable<double> raw;
    string result;
    if (formattable != null) {
        format = formattable;
        // Invariant formatting makes values such as 0.25 show as "0.25" whatever the browser's
        // culture.
        formatted = format.ToString((string)null, System.Globalization.CultureInfo.InvariantCulture);
        if (formatted == null) {
            result = "";
        }
        else {
            result = formatted;
        }
    }
    else {
        raw = value;
        // Reached only for a null CmainArc; Nullable's ToString gives an empty string, so the cell
        // is blank.
        formatted = raw.ToString();
        if (formatted == null) {
            result = "";
        }
        else {
            result = formatted;
        }
    }
    text = result;
    // The text is stored as an object because MainArcValueContent takes an object.
    boxed = text;
    content = new Fun.Blazor.NodeRenderFragment(new global::LanriNor.Client.Components.Part.PartsTable.MainArcValueContent(boxed).Invoke)
    ;
    // Unwraps the captured owner, falling back to null when the option holds no component.
    Microsoft.AspNetCore.Components.IComponent owner = Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(this.comp, (Microsoft.AspNetCore.Components.IComponent)null);
    global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> ownerOption = Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(owner);
    // Pairs the content fragment with the owner option in the RenderFragment that MudBlazor places
    // in the cell.
    return new Microsoft.AspNetCore.Components.RenderFragment(new global::LanriNor.Client.Components.Part.PartsTable.MainArcCellContent(content, ownerOption).Invoke);
}
}

/// <summary>
/// Column definition for the main-arc value, built on the same pattern as RadiusColumn but using
/// the MainArc helper classes.
/// </summary>
internal sealed class MainArcColumn
{
/// <summary>
/// Translation service used only for this column's header text.
/// </summary>
public Fun.Blazor.I18n.I18n i18n;
public MainArcColumn(Fun.Blazor.I18n.I18n i18n) {
    this.i18n = i18n;
}
/// <summary>
/// Given index 20, it opens the column at 20, adds Property at 21, Title at 22 and CellTemplate at
/// 23, and returns 24.
/// </summary>
internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
    builder.OpenComponent<global::MudBlazor.PropertyColumn<global::LanriNor.Share.Tool.PartBrief, global::System.Nullable<double>>>(index);
    int next;
    int attrIndex = index + 1;
    Fun.Blazor.AttrRenderFragment titled, property;
    // Rebuilds this column's PartBrief to double? lambda from its serialized quotation on each
    // call, then converts it to a LINQ expression for the Property attribute.
    System.Linq.Expressions.Expression<System.Func<global::LanriNor.Share.Tool.PartBrief, global::System.Nullable<double>>> expression = Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<System.Func<global::LanriNor.Share.Tool.PartBrief, global::System.Nullable<double>>>(Microsoft.FSharp.Quotations.FSharpExpr.Cast<System.Func<global::LanriNor.Share.Tool.PartBrief, global::System.Nullable<double>>>(Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(PartsTable), new global::System.Type[]{typeof(global::LanriNor.Share.Tool.PartBrief), typeof(global::System.Func<,>), typeof(global::System.Nullable<>), typeof(double), typeof(global::System.Tuple<,>), typeof(string), typeof(global::System.Tuple<,,,,>), typeof(int)}, global::System.Array.Empty<global::System.Type>(), global::System.Array.Empty<Microsoft.FSharp.Quotations.FSharpExpr>(), new byte[]{(byte)1, (byte)1, (byte)49, (byte)1, (byte)0, (byte)1, (byte)1, (byte)48, (byte)1, (byte)1, (byte)50, (byte)1, (byte)1, (byte)51, (byte)1, (byte)1, (byte)120, (byte)1, (byte)8, (byte)67, (byte)109, (byte)97, (byte)105, (byte)110, (byte)65, (byte)114, (byte)99, (byte)1, (byte)1, (byte)52, (byte)1, (byte)1, (byte)53, (byte)1, (byte)1, (byte)54, (byte)1, (byte)1, (byte)55, (byte)1, (byte)10, (byte)68, (byte)101, (byte)98, (byte)117, (byte)103, (byte)82, (byte)97, (byte)110, (byte)103, (byte)101, (byte)1, (byte)89, (byte)67, (byte)58, (byte)92, (byte)85, (byte)115, (byte)101, (byte)114, (byte)115, (byte)92, (byte)100, (byte)101, (byte)118, (byte)92, (byte)68, (byte)111, (byte)99, (byte)117, (byte)109, (byte)101, (byte)110, (byte)116, (byte)115, (byte)92, (byte)67, (byte)111, (byte)100, (byte)101, (byte)92, (byte)83, (byte)119, (byte)105, (byte)115, (byte)115, (byte)92, (byte)102, (byte)115, (byte)104, (byte)97, (byte)114, (byte)112, (byte)92, (byte)83, (byte)114, (byte)99, (byte)92, (byte)87, (byte)105, (byte)110, (byte)84, (byte)111, (byte)111, (byte)108, (byte)46, (byte)67, (byte)108, (byte)105, (byte)101, (byte)110, (byte)116, (byte)46, (byte)67, (byte)111, (byte)109, (byte)112, (byte)111, (byte)110, (byte)101, (byte)110, (byte)116, (byte)115, (byte)92, (byte)80, (byte)97, (byte)114, (byte)116, (byte)92, (byte)80, (byte)97, (byte)114, (byte)116, (byte)115, (byte)84, (byte)97, (byte)98, (byte)108, (byte)101, (byte)46, (byte)102, (byte)115, (byte)0, (byte)128, (byte)217, (byte)5, (byte)0, (byte)33, (byte)1, (byte)1, (byte)2, (byte)0, (byte)1, (byte)1, (byte)1, (byte)2, (byte)2, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)3, (byte)1, (byte)1, (byte)1, (byte)2, (byte)4, (byte)1, (byte)0, (byte)0, (byte)0, (byte)0, (byte)1, (byte)2, (byte)5, (byte)1, (byte)2, (byte)2, (byte)1, (byte)0, (byte)0, (byte)0, (byte)4, (byte)2, (byte)1, (byte)6, (byte)0, (byte)1, (byte)1, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)8, (byte)1, (byte)1, (byte)2, (byte)7, (byte)1, (byte)1, (byte)1, (byte)2, (byte)8, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)9, (byte)1, (byte)1, (byte)1, (byte)2, (byte)8, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)12, (byte)11, (byte)1, (byte)1, (byte)2, (byte)8, (byte)1, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)8, (byte)1, (byte)1, (byte)2, (byte)9, (byte)1, (byte)1, (byte)1, (byte)2, (byte)8, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)12, (byte)12, (byte)1, (byte)1, (byte)2, (byte)8, (byte)1, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)20, (byte)128, (byte)219, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)20, (byte)32, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)20, (byte)128, (byte)219, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)0, (byte)0, (byte)1, (byte)0, (byte)20, (byte)53, (byte)1, (byte)1, (byte)2, (byte)10, (byte)1, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0})));
    property = new Fun.Blazor.AttrRenderFragment(new global::LanriNor.Client.Components.Part.PartsTable.MainArcPropertyBinding(expression).Invoke)
    ;
    // Header text comes from i18n by key, with no format arguments.
    string title = i18n.tran("WT.DXSearch.Part.CMainArc", new object[0]);
    titled = new Fun.Blazor.AttrRenderFragment(new global::LanriNor.Client.Components.Part.PartsTable.MainArcTitleFragment(property, title).Invoke)
    ;
    // Runs the Property-then-Title chain from attrIndex and receives the number that CellTemplate
    // will use.
    int cellIndex = titled.Invoke(comp, builder, attrIndex);
    Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;
    int templateIndex = cellIndex;
    string templateName = "CellTemplate";
    global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> owner = Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
    // Each render creates a new MainArcCellTemplate that holds the current component as owner; it
    // is invoked once per row.
    target.AddAttribute(templateIndex, templateName, new global::Microsoft.AspNetCore.Components.RenderFragment<global::MudBlazor.CellContext<global::LanriNor.Share.Tool.PartBrief>>(new global::LanriNor.Client.Components.Part.PartsTable.MainArcCellTemplate(owner).Invoke))
    ;
    next = cellIndex + 1;
    builder.CloseComponent();
    // The returned number is one past CellTemplate, so a caller rendering further columns can
    // continue numbering from here.
    return next;
}
}
}

/*
 * Builds MudBlazor PropertyColumn entries for a data grid of LocationPlaceDuplo rows, using small
 * closure objects that write to a RenderTreeBuilder. Most of their Invoke methods take a sequence
 * number and return the next free one. A column renderer opens the PropertyColumn component and
 * runs a title wrapper. That wrapper first runs a property writer, which adds the Property
 * expression, and then adds a translated Title; the renderer then adds a CellTemplate. The
 * CellTemplate is a factory called for each row that returns a RenderFragment writing the tool
 * value formatted with the invariant culture, or an empty string when there is no value.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.FSharp.Core;
using Fun.Blazor;
using LanriNor.Share.Tool;
using LanriNor.Share;
using MudBlazor;
namespace ToolDuploColumns;
internal static partial class ColumnFragments2{
internal sealed partial class ArcColumnRenderer{
/// <summary>
/// Opens the column at index and hands index+1 to the title wrapper, which writes Property and then
/// Title; CellTemplate takes the number it returns. For index 5: component 5, Property 6, Title 7,
/// CellTemplate 8, and 9 is returned for the caller's next frame.
/// </summary>
internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index){
builder.OpenComponent<PropertyColumn<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, float?>>(index);
int openElementIndex;
int nextIndex = index + 1;
// The grid reads each row's CArc value through this expression tree, reached via
// ToolDuploOrDefault.
Expression<Func<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, float?>> propertyExpression = place => place.ToolDuploOrDefault.toolNrNavigation.CArc;
var renderFragment = new AttrRenderFragment(new MainArcPropertyWriter(propertyExpression).Invoke);
// The Title text is looked up with the "WT.Tool.cmtCArc" key each time this column renders.
var renderFragment2 = new AttrRenderFragment(new MainArcTitledRenderer(renderFragment, Translator.tran("WT.Tool.cmtCArc", Array.Empty<Object>())).Invoke);
int num = renderFragment2.Invoke(comp, builder, nextIndex);
// The component is wrapped in Some so cell fragments get this component back when they invoke
// their inner fragments.
builder.AddAttribute(num, "CellTemplate", new Microsoft.AspNetCore.Components.RenderFragment<CellContext<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>(new ArcCellRenderer(FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke));
openElementIndex = num + 1;
// Closes the PropertyColumn opened at the start, so every attribute above lands on that component.
builder.CloseComponent();
return openElementIndex;
}
}
[CompilationMapping(SourceConstructFlags.Closure)]
[Serializable]
internal sealed class ArcPropertyAttributeWriter{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public Expression<Func<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, float?>> PropertyExpression;
public ArcPropertyAttributeWriter(Expression<Func<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, float?>> propertyExpression){
this.PropertyExpression = propertyExpression;
}
/// <summary>
/// Adds the stored expression as the Property attribute at exactly the given sequence number and
/// reserves one number.
/// </summary>
internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index){
builder.AddAttribute(index, "Property", PropertyExpression);
return index + 1;
}
}
[CompilationMapping(SourceConstructFlags.Closure)]
[Serializable]
internal sealed class TitledFragmentRenderer{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public AttrRenderFragment render;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public string Title;
public TitledFragmentRenderer(AttrRenderFragment render,
string title){
this.render = render;
this.Title = title;
}
/// <summary>
/// Runs the wrapped writer first, so Title always follows whatever it wrote and gets the number it
/// returned.
/// </summary>
internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index){
int nextIndex = render.Invoke(comp, builder, index);
builder.AddAttribute(nextIndex, "Title", (object)Title);
return nextIndex + 1;
}
}
[CompilationMapping(SourceConstructFlags.Closure)]
[Serializable]
internal sealed class ContentRenderer{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public Object Content;
public ContentRenderer(Object content){
this.Content = content;
}
/// <summary>
/// The component argument is not used; only the stored content is written.
/// </summary>
internal int Invoke(Microsoft.AspNetCore.Components.IComponent _arg7, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index){
builder.AddContent(index, Content);
return index + 1;
}
}
[CompilationMapping(SourceConstructFlags.Closure)]
[Serializable]
internal sealed class NodeRenderer{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public NodeRenderFragment render;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
public NodeRenderer(NodeRenderFragment render,
FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp){
this.render = render;
this.comp = comp;
}
internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb){
// A RenderFragment has its own sequence numbering, so the inner fragment starts at 0. Its returned
// number is not needed after that. DefaultArg passes the captured component, or null when the
// option is None.
int root = render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null), tb, 0);
}
}
[CompilationMapping(SourceConstructFlags.Closure)]
[Serializable]
internal sealed class PCellTemplateFactory{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
public PCellTemplateFactory(FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp){
this.comp = comp;
}
internal Microsoft.AspNetCore.Components.RenderFragment Invoke(CellContext<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> ctx){
// P is a float?; a value such as 1.5 is written as "1.5" through the invariant culture even where
// the UI culture uses a comma. A null P boxes to null, misses the IFormattable arm, and
// Nullable.ToString gives "".
var x = ctx.Item.ToolDuploOrDefault.toolNrNavigation.P;
var renderFragment = new NodeRenderFragment(new ContentRenderer(((object)x) switch{
IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
_ => x.ToString()
} ?? "").Invoke);
// Builds a fresh fragment for this cell, so each row's text is fixed when the grid asks for its
// template.
return new Microsoft.AspNetCore.Components.RenderFragment(new NodeRenderer(renderFragment, FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null))).Invoke);
}
}
[CompilationMapping(SourceConstructFlags.Closure)]
[Serializable]
internal sealed class PColumnRenderer{
public Fun.Blazor.I18n.I18n Translator;
public PColumnRenderer(Fun.Blazor.I18n.I18n translator){
this.Translator = translator;
}
/// <summary>
/// Uses the same frame layout as the CArc column: component, Property, Title, CellTemplate, each
/// taking the number the previous step returned.
/// </summary>
internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index){
builder.OpenComponent<PropertyColumn<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, float?>>(index);
int openElementIndex;
int nextIndex = index + 1;
// Points the column at P, so sorting or filtering that uses Property works on the same value the
// cell template prints.
Expression<Func<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, float?>> propertyExpression = place => place.ToolDuploOrDefault.toolNrNavigation.P;
var renderFragment = new AttrRenderFragment(new ArcPropertyAttributeWriter(propertyExpression).Invoke);
var renderFragment2 = new AttrRenderFragment(new TitledFragmentRenderer(renderFragment, Translator.tran("WT.Tool.cmtP", Array.Empty<Object>())).Invoke);
int num = renderFragment2.Invoke(comp, builder, nextIndex);
builder.AddAttribute(num, "CellTemplate", new Microsoft.AspNetCore.Components.RenderFragment<CellContext<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>(new PCellTemplateFactory(FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke));
openElementIndex = num + 1;
builder.CloseComponent();
return openElementIndex;
}
}
[CompilationMapping(SourceConstructFlags.Closure)]
[Serializable]
internal sealed class PropertyAttributeWriter{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public Expression<Func<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, float?>> PropertyExpression;
public PropertyAttributeWriter(Expression<Func<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, float?>> propertyExpression){
this.PropertyExpression = propertyExpression;
}
/// <summary>
/// Writes Property at the given number and returns the next one, just like the other property
/// writer.
/// </summary>
internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index){
builder.AddAttribute(index, "Property", PropertyExpression);
return index + 1;
}
}
[CompilationMapping(SourceConstructFlags.Closure)]
[Serializable]
internal sealed class TitledArcFragmentRenderer{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public AttrRenderFragment render;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public string Title;
public TitledArcFragmentRenderer(AttrRenderFragment render,
string title){
this.render = render;
this.Title = title;
}
/// <summary>
/// Same order rule as the other title wrapper: inner frames first, Title after them.
/// </summary>
internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index){
int nextIndex = render.Invoke(comp, builder, index);
builder.AddAttribute(nextIndex, "Title", (object)Title);
return nextIndex + 1;
}
}
[CompilationMapping(SourceConstructFlags.Closure)]
[Serializable]
internal sealed class ToolLengthSpanRenderer{
/// <summary>
/// Holds the row context this fragment was created for; the fragment reads the row's tool when it
/// runs.
/// </summary>
public CellContext<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> ctx;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
public ToolLengthSpanRenderer(CellContext<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> ctx,
FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp){
this.ctx = ctx;
this.comp = comp;
}
internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb){
IElementBuilder spanBuilder = DslElements_generated.span;
// Uses fixed numbers 0 for the element and 1 for its text, because this fragment is rendered on
// its own.
tb.OpenElement(0, spanBuilder.Name);
string value;
var toolDuplo = ctx.Item.toolDuplo;
// A row without a toolDuplo gets an empty element instead of failing on toolNrNavigation.
if (toolDuplo == null)
{
value = "";
}
else
{
float? length = toolDuplo.Value.toolNrNavigation.Length;
// Length is formatted with the invariant culture; a null Length gives "" through
// Nullable.ToString.
value = ((object)length) switch{
IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
_ => length.ToString()
} ?? "";
}
tb.AddContent(1, value);
tb.CloseElement();
}
}
[CompilationMapping(SourceConstructFlags.Closure)]
[Serializable]
internal sealed class ToolLengthCellTemplateFactory{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
public ToolLengthCellTemplateFactory(FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp){
this.comp = comp;
}
internal Microsoft.AspNetCore.Components.RenderFragment Invoke(CellContext<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> ctx){
// Each cell gets its own span renderer bound to its row context.
return new Microsoft.AspNetCore.Components.RenderFragment(new ToolLengthSpanRenderer(ctx, FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null))).Invoke);
}
}
[CompilationMapping(SourceConstructFlags.Closure)]
[Serializable]
internal sealed partial class LengthColumnRenderer{
/// <summary>
/// Keeps the I18n translator passed at construction for later lookups.
/// </summary>
public Fun.Blazor.I18n.I18n Translator;
public LengthColumnRenderer(Fun.Blazor.I18n.I18n translator){
this.Translator = translator;
}
}
}

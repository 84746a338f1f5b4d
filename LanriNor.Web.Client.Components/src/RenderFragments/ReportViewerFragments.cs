/*
 * Builds the Blazor render tree for a report viewer dialog out of small delegate classes. Each
 * class follows the Fun.Blazor fragment contract: it takes a component, a builder and the next
 * free sequence number, and returns the number after the last slot it used.
 * ReportDialogHostRenderer and DIComponentHost each open a freshly keyed DI component. Its factory
 * either builds a report query and loader and hands them to ReportDialog.Create, or creates three
 * adaptive cells for the viewer. Those cells hold the cancel source, the viewer mode and the
 * report data, and the loader, embed, mode select and refresh button all read them. Mode changes
 * go through TransactionModule.transact so the adaptive views rebuild. The toolbar reaches the
 * MudDialog actions area through a SectionContent and SectionOutlet pair that share one name.
 */
namespace RenderFragments
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Blazored.LocalStorage;
    using FSharp.Data.Adaptive;
    using Fun.Blazor;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Sections;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using MudBlazor;
    using LanriNor.Client.Components;
    using LanriNor.Client.Components.Report;
    using LanriNor.Client.Share;
    using LanriNor.Share;
    using static LanriNor.Share.Reports;

    internal static partial class ReportViewerFragments
    {
        /// <summary>
        /// Attribute fragment that only sets a string key on the frame opened just before it.
        /// DIComponentHost calls it at once after OpenComponent, so the key lands on the DI
        /// component.
        /// </summary>
        internal sealed class KeyedRenderer
        {
            /// <summary>
            /// DIComponentHost builds this as a fixed prefix plus a new Guid on every render, so
            /// two renders never give the same key.
            /// </summary>
            public string Key;

            public KeyedRenderer(string key)
            {
                Key = key;
            }

            /// <summary>
            /// Takes the next free sequence number and returns it, as the AttrRenderFragment
            /// delegate it is wrapped in requires.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // SetKey consumes no sequence number, so the index is returned unchanged.
                builder.SetKey(Key);
                return index;
            }
        }

        /// <summary>
        /// Writes a fixed value into the cancel source cell when called with unit. It has the same
        /// unit-to-unit shape as PdfViewerTypeTransactionSetter, which is the body passed to
        /// TransactionModule.transact.
        /// </summary>
        internal sealed class CancelSourceSetter : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// Shared with the loader region, the refresh button and CancelOnDisposeHandler;
            /// ValueSome holds the source of the load in progress.
            /// </summary>
            public ChangeableValue<FSharpValueOption<CancellationTokenSource>> cts;
            /// <summary>
            /// Captured at construction and written unchanged on every Invoke, whether it is
            /// ValueNone or ValueSome.
            /// </summary>
            public FSharpValueOption<CancellationTokenSource> value;

            internal CancelSourceSetter(ChangeableValue<FSharpValueOption<CancellationTokenSource>> cts, FSharpValueOption<CancellationTokenSource> value)
            {
                this.cts = cts;
                this.value = value;
            }

            public override Unit Invoke(Unit unit)
            {
                // Assigning Value on a ChangeableValue marks its adaptive dependents out of date,
                // so the loader and refresh button bindings over this cell re-run.
                cts.Value = value;
                // Null is F#'s unit value, which these setters return.
                return null;
            }
        }

        /// <summary>
        /// Writes a captured report option into the report data cell. PdfViewerTypeBinder and the
        /// download binding in ReportViewerLayoutRenderer both depend on that cell.
        /// </summary>
        internal sealed class ReportDataSetter : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// The cell the PDF embed and download area are bound on; it starts as None in
            /// ReportDialogFactory.
            /// </summary>
            public ChangeableValue<FSharpOption<ReportData>> reportData;
            /// <summary>
            /// The option written on Invoke; None and Some both replace whatever the cell held.
            /// </summary>
            public FSharpOption<ReportData> value;

            internal ReportDataSetter(ChangeableValue<FSharpOption<ReportData>> reportData, FSharpOption<ReportData> value)
            {
                this.reportData = reportData;
                this.value = value;
            }

            public override Unit Invoke(Unit unit)
            {
                // Replacing the option makes both bindings over this cell produce new fragments on
                // the next render.
                reportData.Value = value;
                return null;
            }
        }

        /// <summary>
        /// Writes its captured option into the cancel source cell. Writing ValueNone empties the
        /// loader region and re-enables the refresh button, since both test IsSome.
        /// </summary>
        internal sealed class CancelSourceClearer : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// The same cell CancelSourceSetter and CancelOnDisposeHandler work on.
            /// </summary>
            public ChangeableValue<FSharpValueOption<CancellationTokenSource>> cts;
            /// <summary>
            /// Captured at construction; any value given here is stored as is.
            /// </summary>
            public FSharpValueOption<CancellationTokenSource> value;

            internal CancelSourceClearer(ChangeableValue<FSharpValueOption<CancellationTokenSource>> cts, FSharpValueOption<CancellationTokenSource> value)
            {
                this.cts = cts;
                this.value = value;
            }

            public override Unit Invoke(Unit unit)
            {
                // The loader region and refresh button are rebuilt by the binding in
                // ReportViewerLayoutRenderer after this write.
                cts.Value = value;
                return null;
            }
        }

        /// <summary>
        /// Writes a captured viewer mode into the mode cell. PdfViewerTypeBinder and the mode
        /// select in ReportContainerRenderer both rebuild from that cell.
        /// </summary>
        internal sealed class PdfViewerTypeSetter : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// The mode cell, which ReportDialogFactory starts at BrowserDefault.
            /// </summary>
            public ChangeableValue<PdfViewerType> pdfViewerType;
            /// <summary>
            /// The mode written on Invoke.
            /// </summary>
            public PdfViewerType result;

            internal PdfViewerTypeSetter(ChangeableValue<PdfViewerType> pdfViewerType, PdfViewerType result)
            {
                this.pdfViewerType = pdfViewerType;
                this.result = result;
            }

            public override Unit Invoke(Unit unit)
            {
                // Changing the mode discards the binding over report data made for the old mode
                // and makes a new one in PdfViewerTypeBinder.
                pdfViewerType.Value = result;
                return null;
            }
        }

        internal sealed partial class ReportFirstRenderTask : FSharpFunc<Unit, Task>
        {
            /// <summary>
            /// Loader that takes a cancellation token and yields None or Some report data. It is
            /// the same function RefreshClickHandler later passes to LoadReport.
            /// </summary>
            public FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport;
            /// <summary>
            /// The same storage service PdfViewerTypeStorageSetter writes the "pdf-viewer-type"
            /// entry to.
            /// </summary>
            public ILocalStorageService localStorage;
            /// <summary>
            /// Shared cancel source cell; holding the cell rather than its value lets later writes
            /// reach every renderer built on it.
            /// </summary>
            public ChangeableValue<FSharpValueOption<CancellationTokenSource>> cts;
            /// <summary>
            /// Shared viewer mode cell, also read by PdfViewerTypeBinder and the mode select.
            /// </summary>
            public ChangeableValue<PdfViewerType> pdfViewerType;
            /// <summary>
            /// Shared report data cell, the one the embed and download area are bound on.
            /// </summary>
            public ChangeableValue<FSharpOption<ReportData>> reportData;

            /// <summary>
            /// Stores references to the three cells, not snapshots, so writes made after the first
            /// render are seen everywhere.
            /// </summary>
            internal ReportFirstRenderTask(
                FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport,
                ILocalStorageService localStorage,
                ChangeableValue<FSharpValueOption<CancellationTokenSource>> cts,
                ChangeableValue<PdfViewerType> pdfViewerType,
                ChangeableValue<FSharpOption<ReportData>> reportData)
            {
                this.loadReport = loadReport;
                this.localStorage = localStorage;
                this.cts = cts;
                this.pdfViewerType = pdfViewerType;
                this.reportData = reportData;
            }
        }

        /// <summary>
        /// Added to the hook's OnDispose observable by ReportDialogFactory, so it runs once when
        /// the DI component instance is torn down.
        /// </summary>
        internal sealed class CancelOnDisposeHandler : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// The cell is read at dispose time, so it sees whichever source the last write left in
            /// it.
            /// </summary>
            public ChangeableValue<FSharpValueOption<CancellationTokenSource>> cts;

            internal CancelOnDisposeHandler(ChangeableValue<FSharpValueOption<CancellationTokenSource>> cts)
            {
                this.cts = cts;
            }

            /// <summary>
            /// Cancels before disposing: reversing the order would call Cancel on a disposed source
            /// and throw.
            /// </summary>
            public override Unit Invoke(Unit unit)
            {
                // Reads the cell outside a transaction; this runs on dispose, when nothing should
                // still be writing it.
                FSharpValueOption<CancellationTokenSource> current = cts.Value;
                if (current.IsSome)
                {
                    // Only a ValueSome cell reaches this point, so Value is always present here.
                    CancellationTokenSource source = current.Value;
                    // A ValueNone cell means no load is running, so nothing is cancelled and
                    // dispose is a no-op.
                    source.Cancel();
                    source.Dispose();
                }
                return null;
            }
        }

        /// <summary>
        /// Attribute fragment that keys the embed element on a mode and report pair. Tuple equality
        /// compares both items with their own Equals, so the key matches across renders only while
        /// both compare equal.
        /// </summary>
        internal sealed class KeyedTupleRenderer
        {
            /// <summary>
            /// Built fresh in each PdfEmbedRenderer call from that renderer's mode and data.
            /// </summary>
            public Tuple<PdfViewerType, ReportData> Key;

            public KeyedTupleRenderer(Tuple<PdfViewerType, ReportData> key)
            {
                Key = key;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Consumes no sequence number; the key only tells Blazor when to replace the
                // element.
                builder.SetKey(Key);
                return index;
            }
        }

        /// <summary>
        /// Chains a style attribute after another attribute fragment. For example, with index 11
        /// the wrapped key renderer returns 11, the style goes to slot 11, and 12 is returned.
        /// </summary>
        internal sealed class ViewportStyleWrapper
        {
            /// <summary>
            /// The inner fragment, here the KeyedTupleRenderer, which runs before the style is
            /// added.
            /// </summary>
            public AttrRenderFragment render;

            public ViewportStyleWrapper(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The wrapped fragment runs first and its returned number is where the style
                // attribute goes, so the two never share a slot.
                int next = render.Invoke(comp, builder, index);
                // Absolute at top 0 with full size and z-index 9000 places the embed over the
                // loader layer in the container.
                builder.AddAttribute(next, "style", "top: 0px; height: 100%; width: 100%; z-index: 9000; position: absolute; ");
                return next + 1;
            }
        }

        /// <summary>
        /// Renders one embed element for a fixed mode and report. PdfViewerTypeFragmentMapper gets
        /// its mode from PdfViewerTypeBinder, so a new instance follows each change of either
        /// value.
        /// </summary>
        internal sealed class PdfEmbedRenderer
        {
            /// <summary>
            /// Selects between the two pdf.js viewer pages and the plain browser embed.
            /// </summary>
            public PdfViewerType pdfViewerType;
            /// <summary>
            /// Supplies reportUrl, used either as the file parameter or as the src itself.
            /// </summary>
            public ReportData reportData;

            public PdfEmbedRenderer(PdfViewerType pdfViewerType, ReportData reportData)
            {
                this.pdfViewerType = pdfViewerType;
                this.reportData = reportData;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Opens the element at the caller's index; every later slot in this method is
                // counted from index + 1.
                builder.OpenElement(index, "embed");
                // The key combines mode and data, so changing either replaces the embed element
                // instead of patching its src; browsers tend not to reload an embed when only src
                // changes.
                var key = new Tuple<PdfViewerType, ReportData>(pdfViewerType, reportData);
                // The key fragment uses no sequence number, so the style wrapper starts at the
                // same number it was given.
                var keyed = new AttrRenderFragment(new KeyedTupleRenderer(key).Invoke);
                // The key renderer is nested inside the style wrapper, so the key is set on the
                // embed before the style attribute is added.
                var attributes = new AttrRenderFragment(new ViewportStyleWrapper(keyed).Invoke);

                // Assigned on every branch; a mode that is neither pdf.js value falls to the
                // direct address.
                string url;
                // The pdf.js viewers take the report address through the file query parameter; the
                // browser mode embeds the address directly.
                if (pdfViewerType.IsPdfJsFull)
                {
                    // reportUrl is appended without encoding, so a report address with its own
                    // query string or ampersands would be split up by the viewer's query parsing.
                    url = "/pdfjs-4.7.76-dist/web/viewer.html?file=" + reportData.reportUrl;
                }
                else if (pdfViewerType.IsPdfJsSimple)
                {
                    // The simple viewer page takes the same file parameter as the full one, so
                    // only the page path differs.
                    url = "/pdfjs-4.7.76-dist/web/viewer-simple.html?file=" + reportData.reportUrl;
                }
                else
                {
                    // Browser default mode: the report address is the src itself, and the
                    // browser's own PDF handling displays it.
                    url = reportData.reportUrl;
                }

                // Attributes start at index + 1 because index was used by OpenElement.
                int next = attributes.Invoke(comp, builder, index + 1);
                // Traced with index 10: the embed opens at 10, the key takes none, the style takes
                // 11, the src takes 12, and 13 is returned.
                builder.AddAttribute(next, "src", url);
                // Closes the embed, so nothing rendered after this fragment becomes its child.
                builder.CloseElement();
                return next + 1;
            }
        }

        /// <summary>
        /// Renders nothing and returns its index unchanged, so it uses no sequence numbers where a
        /// fragment is required but nothing should appear.
        /// </summary>
        internal static class EmptyFragmentInvoker
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class PdfViewerTypeFragmentMapper : FSharpFunc<FSharpOption<ReportData>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// The mode fixed by PdfViewerTypeBinder for this binding; every fragment the mapper
            /// produces for report data uses it.
            /// </summary>
            public PdfViewerType pdfViewerType;

            /// <summary>
            /// Built once for each mode value that flows through PdfViewerTypeBinder.
            /// </summary>
            internal PdfViewerTypeFragmentMapper(PdfViewerType pdfViewerType)
            {
                this.pdfViewerType = pdfViewerType;
            }
        }

        /// <summary>
        /// Outer step of a two-level binding, first on the mode cell and then on the report data
        /// cell, so the embed depends on both values.
        /// </summary>
        internal sealed class PdfViewerTypeBinder : FSharpFunc<PdfViewerType, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Captured once; every inner binding made by Invoke reads this same cell.
            /// </summary>
            public ChangeableValue<FSharpOption<ReportData>> reportData;

            internal PdfViewerTypeBinder(ChangeableValue<FSharpOption<ReportData>> reportData)
            {
                this.reportData = reportData;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(PdfViewerType pdfViewerType)
            {
                // A new binding on the report data is made for each mode, so changing the mode
                // discards the previous inner binding.
                return AValModule.bind<FSharpOption<ReportData>, NodeRenderFragment>(new PdfViewerTypeFragmentMapper(pdfViewerType), reportData);
            }
        }

        /// <summary>
        /// Sets the SectionName parameter of the SectionContent in ReportContainerRenderer.
        /// DialogActionsSectionRenderer sets the same parameter on the SectionOutlet, and Blazor
        /// pairs the two by equal names.
        /// </summary>
        internal sealed class SectionNameRenderer
        {
            /// <summary>
            /// Comes from the viewer's caller; ReportDialogRenderer uses the same string for the
            /// outlet.
            /// </summary>
            public string actionsSectionName;

            public SectionNameRenderer(string actionsSectionName)
            {
                this.actionsSectionName = actionsSectionName;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Uses one slot, so the caller's next attribute goes at index + 1.
                builder.AddAttribute(index, "SectionName", (object)actionsSectionName);
                return index + 1;
            }
        }

        /// <summary>
        /// Adds a fixed flex-grow 0 style in one slot, which stops the element from growing inside
        /// a flex container.
        /// </summary>
        internal static class FlexGrowStyleRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "style", "flex-grow: 0; ");
                return index + 1;
            }
        }

        /// <summary>
        /// Sets the Value parameter of the browser default item in PdfViewerOptionsRenderer.
        /// </summary>
        internal sealed class PdfViewerValueRenderer
        {
            /// <summary>
            /// The mode the item stands for; MudSelect compares it with the select's own Value to
            /// mark the chosen item.
            /// </summary>
            public PdfViewerType Value;

            public PdfViewerValueRenderer(PdfViewerType value)
            {
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The mode is boxed as object, one slot used.
                builder.AddAttribute(index, "Value", (object)Value);
                return index + 1;
            }
        }

        /// <summary>
        /// Adds a text node with the browser default label in one slot.
        /// </summary>
        internal sealed class TextContentRenderer
        {
            public string Text;

            public TextContentRenderer(string text)
            {
                Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // AddContent with a string renders it as text, so markup in the label is not
                // interpreted.
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a fragment to a Blazor RenderFragment so it can be passed as ChildContent,
        /// supplying the captured component.
        /// </summary>
        internal sealed class ComponentContentRenderer
        {
            public NodeRenderFragment content;
            /// <summary>
            /// The component the fragment was built under, so event callbacks inside it keep the
            /// same receiver.
            /// </summary>
            public IComponent comp;

            public ComponentContentRenderer(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                // Child content is a separate RenderFragment, so its numbering restarts at 0 and
                // the returned number is not needed.
                content.Invoke(comp, builder, 0);
            }
        }

        /// <summary>
        /// One MudSelectItem&lt;PdfViewerType&gt; with caller attributes and label content. Traced
        /// from index 0: the component takes 0, the value attribute 1, ChildContent 2, and 3 is
        /// returned.
        /// </summary>
        internal sealed class SelectItemRenderer
        {
            public AttrRenderFragment attributes;
            public NodeRenderFragment content;

            public SelectItemRenderer(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Generic over PdfViewerType, matching the MudSelect<PdfViewerType> the items are
                // placed in.
                builder.OpenComponent<MudSelectItem<PdfViewerType>>(index);
                // The caller's attributes start after the component slot.
                int next = attributes.Invoke(comp, builder, index + 1);
                // ChildContent comes last, at the number the attributes returned.
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentContentRenderer(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Sets the Value parameter for the full pdf.js item in PdfViewerOptionsRenderer, using one
        /// slot.
        /// </summary>
        internal sealed class PdfViewerValueAttributeRenderer
        {
            /// <summary>
            /// The item's mode, compared with the select's Value by MudSelect.
            /// </summary>
            public PdfViewerType Value;

            public PdfViewerValueAttributeRenderer(PdfViewerType value)
            {
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (object)Value);
                return index + 1;
            }
        }

        /// <summary>
        /// Adds the full pdf.js label as a text node in one slot.
        /// </summary>
        internal sealed class LabelContentRenderer
        {
            public string Text;

            public LabelContentRenderer(string text)
            {
                Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Wraps the full pdf.js label as ChildContent, restarting numbering at 0 inside it.
        /// </summary>
        internal sealed class ComponentChildContentRenderer
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public ComponentChildContentRenderer(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                content.Invoke(comp, builder, 0);
            }
        }

        /// <summary>
        /// Renders the full pdf.js MudSelectItem, using the same slot layout as SelectItemRenderer:
        /// component, attributes, then ChildContent.
        /// </summary>
        internal sealed class SelectItemWithChildRenderer
        {
            public AttrRenderFragment attributes;
            public NodeRenderFragment content;

            public SelectItemWithChildRenderer(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudSelectItem<PdfViewerType>>(index);
                // Attributes begin right after the component slot, at index + 1.
                int next = attributes.Invoke(comp, builder, index + 1);
                // ChildContent takes the number the attributes returned.
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentChildContentRenderer(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Sets the Value parameter for the simple pdf.js item, which PdfViewerOptionsRenderer
        /// opens inline.
        /// </summary>
        internal sealed class PdfViewerItemValueRenderer
        {
            public PdfViewerType Value;

            public PdfViewerItemValueRenderer(PdfViewerType value)
            {
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (object)Value);
                return index + 1;
            }
        }

        /// <summary>
        /// Adds the simple pdf.js label as a text node.
        /// </summary>
        internal sealed class ItemLabelContentRenderer
        {
            public string Text;

            public ItemLabelContentRenderer(string text)
            {
                Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Child content for the inline simple pdf.js item; note that the component comes first
        /// among its constructor arguments.
        /// </summary>
        internal sealed class SelectItemChildRenderer
        {
            public IComponent comp;
            public NodeRenderFragment content;

            public SelectItemChildRenderer(IComponent comp, NodeRenderFragment content)
            {
                this.comp = comp;
                this.content = content;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                content.Invoke(comp, builder, 0);
            }
        }

        /// <summary>
        /// Renders the three option items inside the mode select, using nine sequence numbers in
        /// all.
        /// </summary>
        internal sealed class PdfViewerOptionsRenderer
        {
            /// <summary>
            /// Read for each label on every build, so the labels follow whichever i18n value was
            /// passed in.
            /// </summary>
            public Fun.Blazor.I18n.I18n i18n;

            public PdfViewerOptionsRenderer(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }

            /// <summary>
            /// Each item uses three slots, so the numbers for the three items never overlap.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Three items in fixed order: browser default, full pdf.js, simple pdf.js; each
                // label is looked up through i18n.
                var defaultValue = new AttrRenderFragment(new PdfViewerValueRenderer(PdfViewerType.BrowserDefault).Invoke);
                var defaultLabel = new NodeRenderFragment(new TextContentRenderer(i18n.tran("Common.PdfViewerType.Default", Array.Empty<object>())).Invoke);
                var defaultItem = new NodeRenderFragment(new SelectItemRenderer(defaultValue, defaultLabel).Invoke);
                // Traced from index 0: the default item uses 0 to 2 and returns 3.
                int next = defaultItem.Invoke(comp, builder, index);

                var fullValue = new AttrRenderFragment(new PdfViewerValueAttributeRenderer(PdfViewerType.PdfJsFull).Invoke);
                var fullLabel = new NodeRenderFragment(new LabelContentRenderer(i18n.tran("Common.PdfViewerType.PdfJsFull", Array.Empty<object>())).Invoke);
                var fullItem = new NodeRenderFragment(new SelectItemWithChildRenderer(fullValue, fullLabel).Invoke);
                // The full pdf.js item starts where the default item ended, using 3 to 5 and
                // returning 6.
                next = fullItem.Invoke(comp, builder, next);

                var simpleValue = new AttrRenderFragment(new PdfViewerItemValueRenderer(PdfViewerType.PdfJsSimple).Invoke);
                var simpleLabel = new NodeRenderFragment(new ItemLabelContentRenderer(i18n.tran("Common.PdfViewerType.PdfJsSimple", Array.Empty<object>())).Invoke);
                // The third item is opened inline instead of through a wrapper, but consumes the
                // same slots: one for the component, the value attribute, and ChildContent.
                builder.OpenComponent<MudSelectItem<PdfViewerType>>(next);
                // The simple item opens at 6 and its value attribute takes 7, so this returns 8.
                int last = simpleValue.Invoke(comp, builder, next + 1);
                builder.AddAttribute(last, "ChildContent", new RenderFragment(new SelectItemChildRenderer(comp, simpleLabel).Invoke));
                builder.CloseComponent();
                // ChildContent took 8, so 9 is returned: three items of three slots each after the
                // starting index.
                return last + 1;
            }
        }

        /// <summary>
        /// Handler behind the select's ValueChanged callback: it updates the mode cell, then writes
        /// the chosen mode to local storage.
        /// </summary>
        internal sealed class PdfViewerTypeStorageSetter
        {
            /// <summary>
            /// The storage service the chosen mode is saved through under the "pdf-viewer-type"
            /// key.
            /// </summary>
            public ILocalStorageService localStorage;
            /// <summary>
            /// In ReportContainerRenderer this is a PdfViewerTypeSetAction, so the write runs
            /// inside a transaction.
            /// </summary>
            public FSharpFunc<PdfViewerType, Unit> setViewerType;

            public PdfViewerTypeStorageSetter(ILocalStorageService localStorage, FSharpFunc<PdfViewerType, Unit> setViewerType)
            {
                this.localStorage = localStorage;
                this.setViewerType = setViewerType;
            }

            internal void Invoke(PdfViewerType viewerType)
            {
                // Updates the live cell before persisting, so the view changes even if the stored
                // value is never written.
                setViewerType.Invoke(viewerType);
                // Storage is written fire-and-forget after the cell is set, so the UI switches at
                // once and a storage failure does not block or surface here.
                _ = localStorage.SetItemAsync("pdf-viewer-type", viewerType, default(CancellationToken));
            }
        }

        /// <summary>
        /// Attributes for the mode select: the caller's attributes, then Value, ValueChanged,
        /// Variant and Margin.
        /// </summary>
        internal sealed class PdfViewerSelectRenderer
        {
            public ILocalStorageService localStorage;
            /// <summary>
            /// The mode current when the select was built; the select shows it as its chosen value.
            /// </summary>
            public PdfViewerType ViewerType;
            /// <summary>
            /// Passed on to PdfViewerTypeStorageSetter, which calls it first when the user picks a
            /// mode.
            /// </summary>
            public FSharpFunc<PdfViewerType, Unit> setViewerType;
            /// <summary>
            /// Caller attributes placed before the fixed ones.
            /// </summary>
            public AttrRenderFragment Attributes;

            public PdfViewerSelectRenderer(ILocalStorageService localStorage, PdfViewerType viewerType, FSharpFunc<PdfViewerType, Unit> setViewerType, AttrRenderFragment attributes)
            {
                this.localStorage = localStorage;
                ViewerType = viewerType;
                this.setViewerType = setViewerType;
                Attributes = attributes;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The fixed attributes below are placed from the number returned here.
                int next = Attributes.Invoke(comp, builder, index);
                // Value and the callbacks take fixed offsets after the caller's attributes, which
                // is why four slots are returned.
                builder.AddAttribute(next, "Value", (object)ViewerType);
                // Binding the callback to comp makes Blazor re-render that component after the
                // handler runs, so the new mode shows at once. A new handler is made on each
                // build.
                builder.AddAttribute(next + 1, "ValueChanged", EventCallback.Factory.Create<PdfViewerType>(comp, new Action<PdfViewerType>(new PdfViewerTypeStorageSetter(localStorage, setViewerType).Invoke)));
                // Fixed MudBlazor look for the select.
                builder.AddAttribute(next + 2, "Variant", Variant.Outlined);
                builder.AddAttribute(next + 3, "Margin", Margin.Dense);
                // Traced: if the caller's attributes return 5, the attributes use 5 to 8 and 9 is
                // returned.
                return next + 4;
            }
        }

        /// <summary>
        /// Wraps the option items as the select's ChildContent, numbering from 0.
        /// </summary>
        internal sealed class SelectChildContentRenderer
        {
            public NodeRenderFragment Content;
            public IComponent comp;

            public SelectChildContentRenderer(NodeRenderFragment content, IComponent comp)
            {
                Content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                Content.Invoke(comp, builder, 0);
            }
        }

        /// <summary>
        /// Opens a MudSelect&lt;PdfViewerType&gt; with caller attributes and option items as
        /// ChildContent; the whole select uses one component slot plus its attributes.
        /// </summary>
        internal sealed class SelectComponentRenderer
        {
            public NodeRenderFragment Content;
            public AttrRenderFragment attributes;

            public SelectComponentRenderer(NodeRenderFragment content, AttrRenderFragment attributes)
            {
                Content = content;
                this.attributes = attributes;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Its generic type must match the MudSelectItem<PdfViewerType> items, or the
                // items' values would not bind to it.
                builder.OpenComponent<MudSelect<PdfViewerType>>(index);
                // Attributes follow the component slot, at index + 1.
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new SelectChildContentRenderer(Content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed partial class PdfViewerTypeStoreMapper : FSharpFunc<Tuple<PdfViewerType, FSharpFunc<PdfViewerType, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Storage service handed on to the select's change handler.
            /// </summary>
            public ILocalStorageService localStorage;
            /// <summary>
            /// Source of the select's labels; it is fixed for the life of the dialog instance.
            /// </summary>
            public Fun.Blazor.I18n.I18n i18n;

            internal PdfViewerTypeStoreMapper(ILocalStorageService localStorage, Fun.Blazor.I18n.I18n i18n)
            {
                this.localStorage = localStorage;
                this.i18n = i18n;
            }
        }

        /// <summary>
        /// Transaction body that writes one mode into the mode cell; PdfViewerTypeSetAction creates
        /// one for each change.
        /// </summary>
        internal sealed class PdfViewerTypeTransactionSetter : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// The mode cell shared with PdfViewerTypeBinder and the select binding.
            /// </summary>
            public ChangeableValue<PdfViewerType> pdfViewerType;
            /// <summary>
            /// The newly chosen mode.
            /// </summary>
            public PdfViewerType value;

            internal PdfViewerTypeTransactionSetter(ChangeableValue<PdfViewerType> pdfViewerType, PdfViewerType value)
            {
                this.pdfViewerType = pdfViewerType;
                this.value = value;
            }

            public override Unit Invoke(Unit unit)
            {
                // Runs inside TransactionModule.transact, so dependents are marked out of date and
                // re-evaluated once the transaction ends.
                pdfViewerType.Value = value;
                return null;
            }
        }

        /// <summary>
        /// Setter passed to the mode select; it wraps each write in a transaction.
        /// </summary>
        internal sealed class PdfViewerTypeSetAction : FSharpFunc<PdfViewerType, Unit>
        {
            /// <summary>
            /// Captured once per container render and shared by every setter call from that render.
            /// </summary>
            public ChangeableValue<PdfViewerType> pdfViewerType;

            internal PdfViewerTypeSetAction(ChangeableValue<PdfViewerType> pdfViewerType)
            {
                this.pdfViewerType = pdfViewerType;
            }

            public override Unit Invoke(PdfViewerType value)
            {
                // Runs inside a transaction so adaptive dependents of the mode cell are marked and
                // re-evaluated.
                return TransactionModule.transact<Unit>(new PdfViewerTypeTransactionSetter(pdfViewerType, value));
            }
        }

        /// <summary>
        /// Maps each mode value to a pair of the mode and a fixed setter for the select binding in
        /// ReportContainerRenderer.
        /// </summary>
        internal sealed class PdfViewerTypeTupleMapper : FSharpFunc<PdfViewerType, Tuple<PdfViewerType, FSharpFunc<PdfViewerType, Unit>>>
        {
            /// <summary>
            /// The same PdfViewerTypeSetAction instance is paired with every mode value.
            /// </summary>
            public FSharpFunc<PdfViewerType, Unit> setValue;

            internal PdfViewerTypeTupleMapper(FSharpFunc<PdfViewerType, Unit> setValue)
            {
                this.setValue = setValue;
            }

            public override Tuple<PdfViewerType, FSharpFunc<PdfViewerType, Unit>> Invoke(PdfViewerType value)
            {
                // Pairs the current mode with the same setter on every change, so the select
                // always sees the latest value.
                return new Tuple<PdfViewerType, FSharpFunc<PdfViewerType, Unit>>(value, setValue);
            }
        }

        /// <summary>
        /// Sets an Href parameter from a string, using one slot.
        /// </summary>
        internal sealed class HrefAttributeRenderer
        {
            /// <summary>
            /// Passed as is; no encoding is applied here.
            /// </summary>
            public string href;

            public HrefAttributeRenderer(string href)
            {
                this.href = href;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Href", (object)href);
                return index + 1;
            }
        }

        /// <summary>
        /// Appends a Target parameter of "_blank" after the wrapped attributes. In HTML that value
        /// opens the link in a new browsing context.
        /// </summary>
        internal sealed class TargetBlankRenderer
        {
            public AttrRenderFragment render;

            public TargetBlankRenderer(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The wrapped attributes come first, and the Target goes at the number they
                // return.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Target", (object)"_blank");
                return next + 1;
            }
        }

        /// <summary>
        /// Appends an Underline parameter set to Always after the wrapped attributes.
        /// </summary>
        internal sealed class UnderlineRenderer
        {
            public AttrRenderFragment render;

            public UnderlineRenderer(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // As in TargetBlankRenderer, the wrapped fragment decides where this attribute
                // goes.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Underline", Underline.Always);
                return next + 1;
            }
        }

        /// <summary>
        /// Adds a captured string as a text node in one slot.
        /// </summary>
        internal sealed class ContentTextRenderer
        {
            public string Text;

            public ContentTextRenderer(string text)
            {
                Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Wraps link content as ChildContent, numbering from 0.
        /// </summary>
        internal sealed class LinkChildContentRenderer
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public LinkChildContentRenderer(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                content.Invoke(comp, builder, 0);
            }
        }

        /// <summary>
        /// Opens a MudLink with caller attributes and child content: one component slot, the
        /// attributes, then ChildContent.
        /// </summary>
        internal sealed class LinkComponentRenderer
        {
            public AttrRenderFragment attributes;
            public NodeRenderFragment content;

            public LinkComponentRenderer(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The component slot is the caller's index; attributes start at index + 1.
                builder.OpenComponent<MudLink>(index);
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new LinkChildContentRenderer(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Renders nothing and returns the index unchanged.
        /// </summary>
        internal static class IndexPassthroughRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class ReportMapAdaptiveFactory : FSharpFunc<FSharpOption<ReportData>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Optional string-to-string mapping passed down from the dialog's caller.
            /// ReportDialogComponentFactory always passes None.
            /// </summary>
            public FSharpOption<FSharpFunc<string, string>> mapDownloadUrl;
            /// <summary>
            /// Labels for the download area come from this i18n value.
            /// </summary>
            public Fun.Blazor.I18n.I18n i18n;

            internal ReportMapAdaptiveFactory(FSharpOption<FSharpFunc<string, string>> mapDownloadUrl, Fun.Blazor.I18n.I18n i18n)
            {
                this.mapDownloadUrl = mapDownloadUrl;
                this.i18n = i18n;
            }
        }

        /// <summary>
        /// Renders the circular loader in its own region while the snapshot of the cancel source
        /// holds a source.
        /// </summary>
        internal sealed class LoadingRegionRenderer
        {
            /// <summary>
            /// A snapshot taken when ReportAdaptiveFactory ran, not the cell; a new renderer is
            /// made each time the cell changes.
            /// </summary>
            public FSharpValueOption<CancellationTokenSource> cts;

            public LoadingRegionRenderer(FSharpValueOption<CancellationTokenSource> cts)
            {
                this.cts = cts;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                // A region restarts sequence numbers at 0 inside, so the loader can use fixed
                // numbers without clashing with the caller's.
                builder.OpenRegion(sequence);
                // The circular loader is drawn only while a load holds a cancel source; once the
                // cell returns to ValueNone the region renders empty.
                if (cts.IsSome)
                {
                    // Numbered from 0 inside the region, which keeps its sequence apart from the
                    // caller's.
                    Loader.circularLoader.Invoke(comp, builder, 0);
                }
                builder.CloseRegion();
                // The whole region counts as one outer slot, whatever the loader renders inside
                // it.
                return sequence + 1;
            }
        }

        /// <summary>
        /// Click handler for the refresh button. It starts a new load through LoadReport with the
        /// same loader and cells as the first load.
        /// </summary>
        internal sealed class RefreshClickHandler
        {
            /// <summary>
            /// The same loader captured by the dialog factory, so a refresh sends the same report
            /// query.
            /// </summary>
            public FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport;
            public ChangeableValue<FSharpValueOption<CancellationTokenSource>> cts;
            public ChangeableValue<FSharpOption<ReportData>> reportData;

            public RefreshClickHandler(
                FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport,
                ChangeableValue<FSharpValueOption<CancellationTokenSource>> cts,
                ChangeableValue<FSharpOption<ReportData>> reportData)
            {
                this.loadReport = loadReport;
                this.cts = cts;
                this.reportData = reportData;
            }

            /// <summary>
            /// Returning the Task lets Blazor await the load and re-render comp after it completes.
            /// </summary>
            internal Task Invoke(MouseEventArgs args)
            {
                // The refresh reuses the same cts and reportData cells as the first load, so the
                // overlay and PDF view update through them.
                return LoadReport(loadReport, cts, reportData, null);
            }
        }

        /// <summary>
        /// Attributes for the refresh button: click handler, filled variant, primary colour, and a
        /// disabled flag.
        /// </summary>
        internal sealed class RefreshButtonAttributesRenderer
        {
            public FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport;
            public ChangeableValue<FSharpValueOption<CancellationTokenSource>> cts;
            public ChangeableValue<FSharpOption<ReportData>> reportData;
            /// <summary>
            /// Taken from currentCts.IsSome when the button is built, so it changes only through a
            /// rebuild.
            /// </summary>
            public bool IsDisabled;

            public RefreshButtonAttributesRenderer(
                FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport,
                ChangeableValue<FSharpValueOption<CancellationTokenSource>> cts,
                ChangeableValue<FSharpOption<ReportData>> reportData,
                bool isDisabled)
            {
                this.loadReport = loadReport;
                this.cts = cts;
                this.reportData = reportData;
                IsDisabled = isDisabled;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Made through EventCallback.Factory with comp as the receiver, so comp re-renders
                // after the returned Task completes.
                builder.AddAttribute(index, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(new RefreshClickHandler(loadReport, cts, reportData).Invoke)));
                builder.AddAttribute(index + 1, "Variant", Variant.Filled);
                builder.AddAttribute(index + 2, "Color", Color.Primary);
                builder.AddAttribute(index + 3, "Disabled", IsDisabled);
                // Traced from index 1: OnClick takes 1, Variant 2, Color 3, Disabled 4, and 5 is
                // returned.
                return index + 4;
            }
        }

        /// <summary>
        /// Adds the refresh label as a text node in one slot.
        /// </summary>
        internal sealed class RefreshLabelContentRenderer
        {
            public string Text;

            public RefreshLabelContentRenderer(string text)
            {
                // The label is fixed when the button is built, so it follows i18n only through a
                // rebuild.
                Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Wraps the button label as ChildContent, numbering from 0.
        /// </summary>
        internal sealed class ButtonChildContentRenderer
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public ButtonChildContentRenderer(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                content.Invoke(comp, builder, 0);
            }
        }

        /// <summary>
        /// Opens a MudButton with the given attributes and label.
        /// </summary>
        internal sealed class RefreshButtonRenderer
        {
            public AttrRenderFragment Attributes;
            public NodeRenderFragment content;

            public RefreshButtonRenderer(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                Attributes = attributes;
                this.content = content;
            }

            /// <summary>
            /// Traced from index 0: the button takes 0, the four attributes 1 to 4, ChildContent 5,
            /// and 6 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudButton>(index);
                int next = Attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ButtonChildContentRenderer(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Renders two fragments one after the other as a single fragment.
        /// </summary>
        internal sealed class SequentialFragmentRenderer
        {
            public NodeRenderFragment render1;
            public NodeRenderFragment render2;

            public SequentialFragmentRenderer(NodeRenderFragment render1, NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Runs render1 first and feeds its returned index to render2, so the two fragments
                // take consecutive sequence numbers.
                return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Curried composition: it holds the first fragment and, given a second, returns one
        /// fragment that renders both in that order.
        /// </summary>
        internal sealed class FragmentComposer : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
        {
            /// <summary>
            /// The fragment rendered first, here the loader region.
            /// </summary>
            public NodeRenderFragment render1;

            internal FragmentComposer(NodeRenderFragment render1)
            {
                this.render1 = render1;
            }

            public override NodeRenderFragment Invoke(NodeRenderFragment render2)
            {
                // A new composed fragment is made for each second fragment, so no state is shared
                // between compositions.
                return new NodeRenderFragment(new SequentialFragmentRenderer(render1, render2).Invoke);
            }
        }

        /// <summary>
        /// Binding step that turns the loader fragment into an adaptive value of loader followed by
        /// the refresh button.
        /// </summary>
        internal sealed class FragmentAdaptiveMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// The constant refresh button value that is mapped over.
            /// </summary>
            public IAdaptiveValue<NodeRenderFragment> Adaptive;

            internal FragmentAdaptiveMapper(IAdaptiveValue<NodeRenderFragment> adaptive)
            {
                Adaptive = adaptive;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
            {
                // Mapping over a constant yields a value that changes only if the inner fragment
                // changes.
                return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new FragmentComposer(render1), Adaptive);
            }
        }

        /// <summary>
        /// Builds the loader and refresh button for one cancel source value.
        /// ReportViewerLayoutRenderer binds it on the cts cell, so it runs again on every change of
        /// that cell.
        /// </summary>
        internal sealed class ReportAdaptiveFactory : FSharpFunc<FSharpValueOption<CancellationTokenSource>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Handed to the refresh button so a click can start a new load.
            /// </summary>
            public FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<FSharpValueOption<CancellationTokenSource>> cts;
            /// <summary>
            /// Passed through to the click handler, which writes the loaded report into it.
            /// </summary>
            public ChangeableValue<FSharpOption<ReportData>> reportData;

            internal ReportAdaptiveFactory(
                FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport,
                Fun.Blazor.I18n.I18n i18n,
                ChangeableValue<FSharpValueOption<CancellationTokenSource>> cts,
                ChangeableValue<FSharpOption<ReportData>> reportData)
            {
                this.loadReport = loadReport;
                this.i18n = i18n;
                this.cts = cts;
                this.reportData = reportData;
            }

            /// <summary>
            /// currentCts is the cell's current value; the cell itself is still passed to the
            /// button so a click can write it.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpValueOption<CancellationTokenSource> currentCts)
            {
                // Loader built from the snapshot; ValueNone gives an empty region.
                IAdaptiveValue<NodeRenderFragment> loading = AValModule.constant(new NodeRenderFragment(new LoadingRegionRenderer(currentCts).Invoke));
                // Disabled is currentCts.IsSome: a second refresh cannot be clicked while one load
                // is still pending.
                var buttonAttributes = new AttrRenderFragment(new RefreshButtonAttributesRenderer(loadReport, cts, reportData, currentCts.IsSome).Invoke);
                // The label is looked up on each rebuild, so it uses the i18n value captured by
                // ReportDialogFactory.
                var buttonLabel = new NodeRenderFragment(new RefreshLabelContentRenderer(i18n.tran("Common.BtnRefresh", Array.Empty<object>())).Invoke);
                // Wrapping in a constant lets the button be combined with the loader through bind
                // and map.
                IAdaptiveValue<NodeRenderFragment> refreshButton = AValModule.constant(new NodeRenderFragment(new RefreshButtonRenderer(buttonAttributes, buttonLabel).Invoke));
                // Composes loader then button in that order; both inputs are constants, so the
                // result only changes when the outer cts binding produces a new currentCts.
                return AValModule.bind<NodeRenderFragment, NodeRenderFragment>(new FragmentAdaptiveMapper(refreshButton), loading);
            }
        }

        /// <summary>
        /// Lays out the toolbar in order: mode select, spacer, download area, spacer, then loader
        /// and refresh button. Each part starts where the previous one ended.
        /// </summary>
        internal sealed class ReportViewerLayoutRenderer
        {
            public FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport;
            public FSharpOption<FSharpFunc<string, string>> mapDownloadUrl;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<FSharpValueOption<CancellationTokenSource>> cts;
            public ChangeableValue<FSharpOption<ReportData>> reportData;
            /// <summary>
            /// The adaptive mode select built by ReportContainerRenderer.
            /// </summary>
            public NodeRenderFragment toolPanel;

            public ReportViewerLayoutRenderer(
                FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport,
                FSharpOption<FSharpFunc<string, string>> mapDownloadUrl,
                Fun.Blazor.I18n.I18n i18n,
                ChangeableValue<FSharpValueOption<CancellationTokenSource>> cts,
                ChangeableValue<FSharpOption<ReportData>> reportData,
                NodeRenderFragment toolPanel)
            {
                this.loadReport = loadReport;
                this.mapDownloadUrl = mapDownloadUrl;
                this.i18n = i18n;
                this.cts = cts;
                this.reportData = reportData;
                this.toolPanel = toolPanel;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The mode select comes first; every later part starts from its returned number.
                int next = toolPanel.Invoke(comp, builder, index);
                // BasicControls.spaceH4 is placed between the toolbar parts.
                next = BasicControls.spaceH4.Invoke(comp, builder, next);
                // Rebuilt whenever the report data changes, so the download area follows each
                // completed load.
                NodeRenderFragment download = DslAdaptive.adapt.Run(AValModule.bind<FSharpOption<ReportData>, NodeRenderFragment>(new ReportMapAdaptiveFactory(mapDownloadUrl, i18n), reportData));
                // The download fragment is numbered after the first spacer.
                next = download.Invoke(comp, builder, next);
                next = BasicControls.spaceH4.Invoke(comp, builder, next);
                // Bound on the cancel source cell so the loader and refresh button rebuild when a
                // load starts or ends; the button is disabled while a source is present.
                NodeRenderFragment refresh = DslAdaptive.adapt.Run(AValModule.bind<FSharpValueOption<CancellationTokenSource>, NodeRenderFragment>(new ReportAdaptiveFactory(loadReport, i18n, cts, reportData), cts));
                // The loader and refresh button come last, and their returned number is returned
                // to the caller.
                return refresh.Invoke(comp, builder, next);
            }
        }

        /// <summary>
        /// Wraps the toolbar layout as the SectionContent's ChildContent, numbering from 0.
        /// </summary>
        internal sealed class ComponentBodyRenderer
        {
            public IComponent comp;
            public NodeRenderFragment content;

            public ComponentBodyRenderer(IComponent comp, NodeRenderFragment content)
            {
                this.comp = comp;
                this.content = content;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                content.Invoke(comp, builder, 0);
            }
        }

        /// <summary>
        /// Renders the viewer body: a loader layer, the adaptive PDF embed, and the toolbar sent to
        /// the dialog's actions area. All three share the dialog's cells.
        /// </summary>
        internal sealed class ReportContainerRenderer
        {
            public FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport;
            public string actionsSectionName;
            public FSharpOption<FSharpFunc<string, string>> mapDownloadUrl;
            /// <summary>
            /// Passed to the mode select so a chosen mode is saved.
            /// </summary>
            public ILocalStorageService localStorage;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<FSharpValueOption<CancellationTokenSource>> cts;
            /// <summary>
            /// Drives both the embed binding and the mode select binding.
            /// </summary>
            public ChangeableValue<PdfViewerType> pdfViewerType;
            public ChangeableValue<FSharpOption<ReportData>> reportData;

            public ReportContainerRenderer(
                FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport,
                string actionsSectionName,
                FSharpOption<FSharpFunc<string, string>> mapDownloadUrl,
                ILocalStorageService localStorage,
                Fun.Blazor.I18n.I18n i18n,
                ChangeableValue<FSharpValueOption<CancellationTokenSource>> cts,
                ChangeableValue<PdfViewerType> pdfViewerType,
                ChangeableValue<FSharpOption<ReportData>> reportData)
            {
                this.loadReport = loadReport;
                this.actionsSectionName = actionsSectionName;
                this.mapDownloadUrl = mapDownloadUrl;
                this.localStorage = localStorage;
                this.i18n = i18n;
                this.cts = cts;
                this.pdfViewerType = pdfViewerType;
                this.reportData = reportData;
            }

            /// <summary>
            /// Traced from index 0: outer div 0, its style 1, inner div 2, its style 3, and the
            /// loader starts at 4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The outer div is relative so the absolutely placed embed covers the loader layer
                // below it.
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "width: 100%; height: 100%; position: relative; ");
                builder.OpenElement(index + 2, "div");
                // z-index 8000 sits below the embed's 9000, so the static loader shows only where
                // the embed has not yet painted.
                builder.AddAttribute(index + 3, "style", "height: 100%; width: 100%; display: flex; flex-direction: column; align-items: center; justify-content: center; height: 100%; width: 100%; z-index: 8000; ");
                // The plain loader is always drawn under the embed, giving a visible placeholder
                // while the PDF itself loads.
                int next = Loader.pureLoader.Invoke(comp, builder, index + 4);
                // Closes only the inner loader div; the embed and the section content stay inside
                // the outer div.
                builder.CloseElement();

                // Wrapped in an adaptive view so the embed is rebuilt when either the viewer mode
                // or the report data changes.
                NodeRenderFragment pdfView = new DslAdaptive.AdaptiviewBuilder(null, FSharpOption<bool>.Some(true), null)
                    .Run(AValModule.bind<PdfViewerType, NodeRenderFragment>(new PdfViewerTypeBinder(reportData), pdfViewerType));
                // The embed is numbered after the loader, so it comes later in the tree than the
                // loader layer.
                next = pdfView.Invoke(comp, builder, next);

                var sectionName = new AttrRenderFragment(new SectionNameRenderer(actionsSectionName).Invoke);
                // Created on each render of the container and paired with every mode by
                // PdfViewerTypeTupleMapper.
                FSharpFunc<PdfViewerType, Unit> setViewerType = new PdfViewerTypeSetAction(pdfViewerType);
                // The mode select is rebuilt whenever the mode changes, receiving the current mode
                // together with the setter that writes it back.
                NodeRenderFragment toolPanel = DslAdaptive.adapt.Run(
                    AValModule.bind<Tuple<PdfViewerType, FSharpFunc<PdfViewerType, Unit>>, NodeRenderFragment>(
                        new PdfViewerTypeStoreMapper(localStorage, i18n),
                        AValModule.map<PdfViewerType, Tuple<PdfViewerType, FSharpFunc<PdfViewerType, Unit>>>(new PdfViewerTypeTupleMapper(setViewerType), pdfViewerType)));
                // The layout captures the cells and the toolbar, so its parts update through their
                // own bindings rather than through this renderer.
                var layout = new NodeRenderFragment(new ReportViewerLayoutRenderer(loadReport, mapDownloadUrl, i18n, cts, reportData, toolPanel).Invoke);

                // Sent through SectionContent so the toolbar renders in the dialog's actions area,
                // where a SectionOutlet with the same name is placed.
                builder.OpenComponent<SectionContent>(next);
                // SectionName takes the slot after the component, and ChildContent goes at the
                // number it returns.
                int last = sectionName.Invoke(comp, builder, next + 1);
                builder.AddAttribute(last, "ChildContent", new RenderFragment(new ComponentBodyRenderer(comp, layout).Invoke));
                builder.CloseComponent();
                // Closes the outer div after the SectionContent, so the SectionContent sits inside
                // it in the tree even though its content appears at the outlet.
                builder.CloseElement();
                // One past the ChildContent slot.
                return last + 1;
            }
        }

        /// <summary>
        /// RenderFn for the viewer's DI component. It receives the share store, the component hook
        /// and local storage, creates the three cells, and registers the first-render and dispose
        /// work.
        /// </summary>
        internal sealed class ReportDialogFactory : FSharpFunc<Tuple<IShareStore, IComponentHook, ILocalStorageService>, Task<NodeRenderFragment>>
        {
            /// <summary>
            /// The loader handed to the first render task, the refresh button and the container.
            /// </summary>
            public FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport;
            /// <summary>
            /// Forwarded to the container's SectionContent; it must equal the outlet name in
            /// ReportDialogRenderer.
            /// </summary>
            public string actionsSectionName;
            /// <summary>
            /// Forwarded unchanged to the download area factory.
            /// </summary>
            public FSharpOption<FSharpFunc<string, string>> mapDownloadUrl;

            internal ReportDialogFactory(
                FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport,
                string actionsSectionName,
                FSharpOption<FSharpFunc<string, string>> mapDownloadUrl)
            {
                this.loadReport = loadReport;
                this.actionsSectionName = actionsSectionName;
                this.mapDownloadUrl = mapDownloadUrl;
            }

            /// <summary>
            /// Runs once per DI component instance, so each new instance starts with fresh cells.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(Tuple<IShareStore, IComponentHook, ILocalStorageService> services)
            {
                IShareStore shareStore = services.Item1;
                IComponentHook hook = services.Item2;
                ILocalStorageService localStorage = services.Item3;
                // Reads the current i18n value once; labels built from it do not follow a later
                // language change while this instance lives.
                Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(shareStore).Value;
                // The cancel source cell is ValueNone while no load is running; the loader overlay
                // and the disabled refresh button both key off whether it holds a source.
                var cts = new ChangeableValue<FSharpValueOption<CancellationTokenSource>>(FSharpValueOption<CancellationTokenSource>.ValueNone);
                // Starts at BrowserDefault; the stored choice is applied only after the first
                // render task reads local storage, so the first frame always uses the browser
                // viewer.
                var pdfViewerType = new ChangeableValue<PdfViewerType>(PdfViewerType.BrowserDefault);
                // None until the first load completes, and the PDF view renders nothing while it
                // stays None.
                var reportData = new ChangeableValue<FSharpOption<ReportData>>(FSharpOption<ReportData>.None);
                // Loading is deferred to after the first render, so the dialog shell and loader
                // appear before any report request is made.
                hook.AddFirstAfterRenderTask(new ReportFirstRenderTask(loadReport, localStorage, cts, pdfViewerType, reportData));
                // On dispose, any running load is cancelled and its source disposed, so a closed
                // dialog does not keep waiting on the report request.
                CommonExtensions.AddToObservable(hook.OnDispose, new CancelOnDisposeHandler(cts));
                // Returns an already completed task, because nothing here needs awaiting; loading
                // starts later in the first render task.
                return Task.FromResult(new NodeRenderFragment(new ReportContainerRenderer(loadReport, actionsSectionName, mapDownloadUrl, localStorage, i18n, cts, pdfViewerType, reportData).Invoke));
            }
        }

        /// <summary>
        /// Renders the DI component that hosts the viewer, with a fresh key and ReportDialogFactory
        /// as its render function.
        /// </summary>
        internal sealed class DIComponentHost
        {
            public FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport;
            public string actionsSectionName;
            public FSharpOption<FSharpFunc<string, string>> mapDownloadUrl;

            public DIComponentHost(
                FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport,
                string actionsSectionName,
                FSharpOption<FSharpFunc<string, string>> mapDownloadUrl)
            {
                this.loadReport = loadReport;
                this.actionsSectionName = actionsSectionName;
                this.mapDownloadUrl = mapDownloadUrl;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The DI component's generic argument is the service tuple ReportDialogFactory
                // expects.
                builder.OpenComponent<DIComponent<Tuple<IShareStore, IComponentHook, ILocalStorageService>>>(index);
                // A new Guid is generated on every render, so the key never matches the previous
                // one and Blazor tears down and recreates the DI component instead of diffing it;
                // the load task, the cancel source and the viewer mode all restart with it.
                var key = new AttrRenderFragment(new KeyedRenderer("DIComponent-" + Guid.NewGuid().ToString()).Invoke);
                // The key uses no slot, so RenderFn goes at index + 1.
                int next = key.Invoke(comp, builder, index + 1);
                // The factory is built once per render of this host, but the fresh key above means
                // each render also replaces the DI component, so the factory's state cells start
                // empty again every time.
                builder.AddAttribute(next, "RenderFn", new ReportDialogFactory(loadReport, actionsSectionName, mapDownloadUrl));
                builder.AddAttribute(next + 1, "IsStatic", false);
                builder.CloseComponent();
                // Traced from index 0: the component takes 0, RenderFn 1, IsStatic 2, and 3 is
                // returned.
                return next + 2;
            }
        }

        /// <summary>
        /// Click handler that calls the close callback and ignores the mouse event arguments.
        /// </summary>
        internal sealed class CloseClickHandler
        {
            public FSharpFunc<Unit, Unit> onClose;

            public CloseClickHandler(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            /// <summary>
            /// The args are unused; only the fact of the click matters.
            /// </summary>
            internal void Invoke(MouseEventArgs args)
            {
                // Passes null as F# unit to the close callback.
                onClose.Invoke(null);
            }
        }

        /// <summary>
        /// A MudIconButton pinned to the top right that calls onClose, used when the dialog has no
        /// title.
        /// </summary>
        internal sealed class CloseIconButtonRenderer
        {
            public FSharpFunc<Unit, Unit> onClose;

            public CloseIconButtonRenderer(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIconButton>(index);
                // Pinned to the top right with the palette background so it stays readable over
                // the content below.
                builder.AddAttribute(index + 1, "style", "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ");
                // The same icon markup string as the one in DialogTitleBarRenderer, passed as the
                // Icon parameter.
                builder.AddAttribute(index + 2, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
                // Bound to comp, so comp re-renders after the close callback runs.
                builder.AddAttribute(index + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseClickHandler(onClose).Invoke)));
                builder.CloseComponent();
                // Traced from index 0: the button takes 0, style 1, Icon 2, OnClick 3, and 4 is
                // returned.
                return index + 4;
            }
        }

        /// <summary>
        /// Wraps the close button as the dialog's TitleContent, numbering from 0.
        /// </summary>
        internal sealed class TitleFragmentRenderer
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public TitleFragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                // DefaultArg turns a missing component into null; callers here always pass Some.
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null), builder, 0);
            }
        }

        /// <summary>
        /// Sets MudDialog's TitleContent to a fragment holding only the close button.
        /// </summary>
        internal sealed class DialogTitleRenderer
        {
            public NodeRenderFragment fragment;

            public DialogTitleRenderer(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // One slot for the TitleContent parameter.
                builder.AddAttribute(index, "TitleContent", new RenderFragment(new TitleFragmentRenderer(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Forwards to the wrapped attribute fragment without change, so each title branch ends in
        /// an AttrRenderFragment of the same shape.
        /// </summary>
        internal sealed class PassThroughRenderer
        {
            public AttrRenderFragment render2;

            public PassThroughRenderer(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Adds the title as a content node; the value is typed as object, so the object overload
        /// of AddContent is used.
        /// </summary>
        internal sealed class TextFragmentRenderer
        {
            public object Value;

            public TextFragmentRenderer(object value)
            {
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Value);
                return index + 1;
            }
        }

        /// <summary>
        /// Click handler for the titled layout's close button; it calls onClose with F# unit.
        /// </summary>
        internal sealed class DialogCloseClickHandler
        {
            public FSharpFunc<Unit, Unit> onClose;

            public DialogCloseClickHandler(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            internal void Invoke(MouseEventArgs args)
            {
                onClose.Invoke(null);
            }
        }

        /// <summary>
        /// Title bar for a titled dialog: a div with the dialog-title class holding the text, and a
        /// close button after the div.
        /// </summary>
        internal sealed class DialogTitleBarRenderer
        {
            public FSharpFunc<Unit, Unit> onClose;
            public NodeRenderFragment title;

            public DialogTitleBarRenderer(FSharpFunc<Unit, Unit> onClose, NodeRenderFragment title)
            {
                this.onClose = onClose;
                this.title = title;
            }

            /// <summary>
            /// Uses one outer number whatever the title fragment needs inside.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                // The region lets the inner elements use fixed sequence numbers 0, 1, 2 regardless
                // of the sequence passed in; only one outer number is consumed.
                builder.OpenRegion(sequence);
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "dialog-title");
                // Here the title is a TextFragmentRenderer, which takes slot 2 and returns 3.
                int next = title.Invoke(comp, builder, 2);
                builder.CloseElement();
                // The button opens at the title's returned number, 3 in the trace, then takes 4 to
                // 6 for its attributes.
                builder.OpenComponent<MudIconButton>(next);
                builder.AddAttribute(next + 1, "style", "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ");
                builder.AddAttribute(next + 2, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
                builder.AddAttribute(next + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new DialogCloseClickHandler(onClose).Invoke)));
                builder.CloseComponent();
                builder.CloseRegion();
                // The region counts as one slot, so sequence + 1 is returned.
                return sequence + 1;
            }
        }

        /// <summary>
        /// Wraps the title bar as TitleContent for the titled branch, numbering from 0.
        /// </summary>
        internal sealed class DialogTitleFragmentRenderer
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public DialogTitleFragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                // comp is always Some here, because TitleContentRenderer wraps the component it is
                // given.
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null), builder, 0);
            }
        }

        /// <summary>
        /// Sets TitleContent to the title bar in one slot.
        /// </summary>
        internal sealed class TitleContentRenderer
        {
            public NodeRenderFragment fragment;

            public TitleContentRenderer(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "TitleContent", new RenderFragment(new DialogTitleFragmentRenderer(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Forwards to the titled branch's TitleContent fragment, unchanged.
        /// </summary>
        internal sealed class DialogPassThroughRenderer
        {
            public AttrRenderFragment render2;

            public DialogPassThroughRenderer(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Wraps the viewer as the dialog's DialogContent, numbering from 0.
        /// </summary>
        internal sealed class DialogFragmentRenderer
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public DialogFragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null), builder, 0);
            }
        }

        /// <summary>
        /// Renders the title attribute first, then DialogContent at the number it returns.
        /// </summary>
        internal sealed class DialogContentRenderer
        {
            public AttrRenderFragment render;
            public NodeRenderFragment fragment;

            public DialogContentRenderer(AttrRenderFragment render, NodeRenderFragment fragment)
            {
                this.render = render;
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // In either branch the title uses one slot, so DialogContent follows at index + 1
                // of where this was called.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "DialogContent", new RenderFragment(new DialogFragmentRenderer(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                return next + 1;
            }
        }

        /// <summary>
        /// Places a SectionOutlet in the dialog's actions area. Whatever SectionContent carries the
        /// same name renders there.
        /// </summary>
        internal sealed class DialogActionsSectionRenderer
        {
            public string actionsSectionName;

            public DialogActionsSectionRenderer(string actionsSectionName)
            {
                this.actionsSectionName = actionsSectionName;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Outlet and content pair up by name; both ends here receive the same
                // actionsSectionName string.
                builder.OpenComponent<SectionOutlet>(index);
                builder.AddAttribute(index + 1, "SectionName", (object)actionsSectionName);
                builder.CloseComponent();
                // The outlet and its SectionName use two slots.
                return index + 2;
            }
        }

        /// <summary>
        /// Wraps the actions outlet as the dialog's DialogActions, numbering from 0.
        /// </summary>
        internal sealed class DialogActionsFragmentRenderer
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public DialogActionsFragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null), builder, 0);
            }
        }

        /// <summary>
        /// Renders the report dialog as a MudDialog with a title slot, the viewer as content, and
        /// an actions outlet for the viewer's toolbar.
        /// </summary>
        internal sealed class ReportDialogRenderer
        {
            public FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport;
            public FSharpFunc<Unit, Unit> onClose;
            /// <summary>
            /// Optional title; ReportDialogComponentFactory always passes Some template.
            /// </summary>
            public FSharpOption<string> dialogTitle;
            public FSharpOption<FSharpFunc<string, string>> mapDownloadUrl;
            /// <summary>
            /// Used twice below, once for the viewer's section content and once for the outlet, so
            /// the two always match.
            /// </summary>
            public string actionsSectionName;

            public ReportDialogRenderer(
                FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport,
                FSharpFunc<Unit, Unit> onClose,
                FSharpOption<string> dialogTitle,
                FSharpOption<FSharpFunc<string, string>> mapDownloadUrl,
                string actionsSectionName)
            {
                this.loadReport = loadReport;
                this.onClose = onClose;
                this.dialogTitle = dialogTitle;
                this.mapDownloadUrl = mapDownloadUrl;
                this.actionsSectionName = actionsSectionName;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // MudDialog takes the caller's index; everything else is numbered after it.
                builder.OpenComponent<MudDialog>(index);
                // A missing title is treated the same as an empty one, giving a bare close button
                // without a title bar.
                string title = Microsoft.FSharp.Core.Operators.DefaultArg(dialogTitle, "");

                AttrRenderFragment titleContent;
                // Without a title, only a floating close button goes into the title slot; with
                // one, a title div plus close button are rendered.
                if (string.IsNullOrEmpty(title))
                {
                    // The close button alone goes into the title slot, drawn over the content by
                    // its absolute style.
                    var closeButton = new NodeRenderFragment(new CloseIconButtonRenderer(onClose).Invoke);
                    var titleAttribute = new AttrRenderFragment(new DialogTitleRenderer(closeButton).Invoke);
                    titleContent = new AttrRenderFragment(new PassThroughRenderer(titleAttribute).Invoke);
                }
                else
                {
                    // The title string becomes a text node inside the title bar div.
                    var titleText = new NodeRenderFragment(new TextFragmentRenderer(title).Invoke);
                    var titleBar = new NodeRenderFragment(new DialogTitleBarRenderer(onClose, titleText).Invoke);
                    var titleAttribute = new AttrRenderFragment(new TitleContentRenderer(titleBar).Invoke);
                    titleContent = new AttrRenderFragment(new DialogPassThroughRenderer(titleAttribute).Invoke);
                }

                // The actions section name given to the viewer must match the outlet name below,
                // or the viewer's toolbar has nowhere to appear.
                NodeRenderFragment viewer = ReportDialog.Viewer(loadReport, actionsSectionName, mapDownloadUrl);
                // The title attribute runs before DialogContent, so DialogContent goes where the
                // title ends.
                var content = new AttrRenderFragment(new DialogContentRenderer(titleContent, viewer).Invoke);
                // Created once per render with the same name the viewer receives.
                var actions = new NodeRenderFragment(new DialogActionsSectionRenderer(actionsSectionName).Invoke);
                // Content starts at index + 1 because index was used to open MudDialog.
                int next = content.Invoke(comp, builder, index + 1);
                // The actions area holds only a SectionOutlet; its content comes from the viewer
                // through SectionContent.
                builder.AddAttribute(next, "DialogActions", new RenderFragment(new DialogActionsFragmentRenderer(actions, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                // Traced from index 0: MudDialog 0, TitleContent 1, DialogContent 2, DialogActions
                // 3, and 4 is returned.
                return next + 1;
            }
        }

        /// <summary>
        /// Sets a string key on the DI component opened just before it, using no sequence number.
        /// </summary>
        internal sealed class KeyedDIRenderer
        {
            public string Key;

            public KeyedDIRenderer(string key)
            {
                Key = key;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        internal sealed partial class ReportFetchFunc : FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>>
        {
            /// <summary>
            /// The report type, also placed in the ReportQuery built alongside this loader.
            /// </summary>
            public string reportType;
            /// <summary>
            /// The template name, also used in the query and as the dialog title.
            /// </summary>
            public string template;
            /// <summary>
            /// The API service taken from the DI component's services.
            /// </summary>
            public ReportApi reportApi;
            /// <summary>
            /// The query built once in ReportDialogComponentFactory; every call of this loader, the
            /// first load and each refresh, uses it.
            /// </summary>
            public ReportQuery reportQuery;

            internal ReportFetchFunc(string reportType, string template, ReportApi reportApi, ReportQuery reportQuery)
            {
                this.reportType = reportType;
                this.template = template;
                this.reportApi = reportApi;
                this.reportQuery = reportQuery;
            }
        }

        /// <summary>
        /// RenderFn for the outer DI component. It builds a ReportQuery from the selected site, the
        /// current user, the template, the type and the ids, then returns the dialog from
        /// ReportDialog.Create.
        /// </summary>
        internal sealed class ReportDialogComponentFactory : FSharpFunc<Tuple<IShareStore, ReportApi>, Task<NodeRenderFragment>>
        {
            public string reportType;
            public string template;
            /// <summary>
            /// Ids of the items the report covers, copied to an array for the query.
            /// </summary>
            public FSharpList<int> ids;
            /// <summary>
            /// Optional Guid passed into the query unchanged.
            /// </summary>
            public FSharpOption<Guid> guid;
            /// <summary>
            /// Close callback passed through to the dialog's close buttons.
            /// </summary>
            public FSharpFunc<Unit, Unit> onClose;

            internal ReportDialogComponentFactory(string reportType, string template, FSharpList<int> ids, FSharpOption<Guid> guid, FSharpFunc<Unit, Unit> onClose)
            {
                this.reportType = reportType;
                this.template = template;
                this.ids = ids;
                this.guid = guid;
                this.onClose = onClose;
            }

            /// <summary>
            /// Runs once per DI component instance, so the query reflects the store values at that
            /// moment.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(Tuple<IShareStore, ReportApi> services)
            {
                IShareStore shareStore = services.Item1;
                ReportApi reportApi = services.Item2;
                // The F# list is copied to an array for the query; an empty list gives an empty
                // array.
                int[] selectedIds = ListModule.ToArray(ids);
                // Reads the selected site through .Value.Value, so if no site is selected the
                // option is None and building the query throws.
                var reportQuery = new ReportQuery(
                    shareStore.CreateCVal<FSharpOption<SiteBrief>>("SelectedSite", FSharpOption<SiteBrief>.None).Value.Value.SiteId,
                    template,
                    Stores.GetCurrentUser(shareStore).Id,
                    reportType,
                    selectedIds,
                    guid);
                // Wraps the API, query, type and template as the loader that ReportDialog.Create
                // receives.
                FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport = new ReportFetchFunc(reportType, template, reportApi, reportQuery);
                // The template string doubles as the dialog title; an empty template gives the
                // title-less layout with a bare close button.
                return Task.FromResult(ReportDialog.Create(loadReport, onClose, FSharpOption<string>.Some(template), FSharpOption<FSharpFunc<string, string>>.None));
            }
        }

        /// <summary>
        /// Renders the outer DI component for a report dialog with a fresh key and
        /// ReportDialogComponentFactory as its render function.
        /// </summary>
        internal sealed class ReportDialogHostRenderer
        {
            public string reportType;
            public string template;
            public FSharpList<int> ids;
            public FSharpOption<Guid> guid;
            public FSharpFunc<Unit, Unit> onClose;

            public ReportDialogHostRenderer(string reportType, string template, FSharpList<int> ids, FSharpOption<Guid> guid, FSharpFunc<Unit, Unit> onClose)
            {
                this.reportType = reportType;
                this.template = template;
                this.ids = ids;
                this.guid = guid;
                this.onClose = onClose;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The generic argument is the service tuple ReportDialogComponentFactory expects.
                builder.OpenComponent<DIComponent<Tuple<IShareStore, ReportApi>>>(index);
                // A fresh Guid per render gives the DI component a new key each time, so any
                // re-render of this host disposes the old dialog content and builds a new one with
                // a new report query.
                var key = new AttrRenderFragment(new KeyedDIRenderer("DIComponent-" + Guid.NewGuid().ToString()).Invoke);
                int next = key.Invoke(comp, builder, index + 1);
                // A new factory is made on each render with the current type, template, ids, Guid
                // and close callback.
                builder.AddAttribute(next, "RenderFn", new ReportDialogComponentFactory(reportType, template, ids, guid, onClose));
                builder.AddAttribute(next + 1, "IsStatic", false);
                builder.CloseComponent();
                // Traced from index 0: the component takes 0, RenderFn 1, IsStatic 2, and 3 is
                // returned.
                return next + 2;
            }
        }
    }
}

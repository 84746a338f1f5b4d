/*
 * Renders the entries of an NC file list and a dialog header for a Blazor UI, and ties the list's
 * selection to adaptive values. Each small sealed class captures the values that one render step
 * or function needs. The render steps are NodeRenderFragment or AttrRenderFragment delegates that
 * pass the builder sequence number along: each takes a starting index and returns the next free
 * one. FileItemRenderer draws an icon and a "[position/count] name" label, while
 * SequencedNodeRenderer, NodeFragmentComposer and AdaptiveNodeMapper chain fragments and put a
 * fixed fragment in front of an adaptive one. SelectedFileBinder re-binds the list render whenever
 * the changeable selected file changes, and the predicate, finder and setter classes choose and
 * store that selection.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.CNC.CNCArchiveManager
{
    public static partial class NCFileExplorer
    {
        /// <summary>
        /// Adds a Width attribute after whatever attributes an inner attribute fragment adds, which
        /// gives a chain such as source then width.
        /// </summary>
        internal sealed class WidthAttributeRenderer
        {
            public AttrRenderFragment render;
            public int? Width;

            public WidthAttributeRenderer(AttrRenderFragment render, int? width)
            {
                this.render = render;
                this.Width = width;
            }

            /// <summary>
            /// The inner fragment runs first and returns its next free sequence number. Width takes
            /// that number, and the method returns one past it so a caller can keep chaining.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Width", (object)Width);
                return next + 1;
            }
        }

        internal sealed class StringFuncWrapper : FSharpFunc<string, string>
        {
            public FSharpFunc<string, string> Inner;

            internal StringFuncWrapper(FSharpFunc<string, string> inner)
            {
                this.Inner = inner;
            }

            public override string Invoke(string text)
            {
                return Inner.Invoke(text);
            }
        }

        /// <summary>
        /// Middle layer: it takes the count argument and wraps the string layer that results.
        /// </summary>
        internal sealed class IntToStringFuncWrapper : FSharpFunc<int, FSharpFunc<string, string>>
        {
            public FSharpFunc<int, FSharpFunc<string, string>> Inner;

            internal IntToStringFuncWrapper(FSharpFunc<int, FSharpFunc<string, string>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<string, string> Invoke(int value)
            {
                return new StringFuncWrapper(Inner.Invoke(value));
            }
        }

        /// <summary>
        /// Outer layer, taking the position argument, so
        /// Invoke(position).Invoke(count).Invoke(name) gives the label.
        /// </summary>
        internal sealed class TwoIntFormatWrapper : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>>
        {
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>> Inner;

            internal TwoIntFormatWrapper(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<int, FSharpFunc<string, string>> Invoke(int value)
            {
                return new IntToStringFuncWrapper(Inner.Invoke(value));
            }
        }

        /// <summary>
        /// Matches a list entry to Target through the F# generic equality comparer, so equality is
        /// whatever that type defines. It is used to find a file's position in its list.
        /// </summary>
        internal sealed class FileEqualityPredicate : FSharpFunc<NCFolderObjectFile, bool>
        {
            public NCFolderObjectFile Target;

            internal FileEqualityPredicate(NCFolderObjectFile target)
            {
                this.Target = target;
            }

            public override bool Invoke(NCFolderObjectFile y)
            {
                return Target.Equals(y, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Renders one entry of a file list as a 20 by 20 type icon followed by a text label with
        /// the file's position and the length of the list.
        /// </summary>
        internal sealed class FileItemRenderer
        {
            /// <summary>
            /// The whole list the entry belongs to; only its length and the entry's index in it are
            /// read.
            /// </summary>
            public FSharpList<NCFolderObjectFile> files;
            public NCFolderObjectFile File;

            public FileItemRenderer(FSharpList<NCFolderObjectFile> files, NCFolderObjectFile file)
            {
                this.files = files;
                this.File = file;
            }

            /// <summary>
            /// Sequence numbers run from index: the image opens at index and its attributes start
            /// at index + 1. Height gets the number the attribute chain returns, the label gets the
            /// one after, and the return value is one past the label.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudImage>(index);
                // The icon URL is keyed on the number of the file's object type, and
                // SYS.cacheByAppVersion is appended as the query string.
                string imageUrl = $"/api/v1/NCFileType/{File.NcobjectsFilesNrNavigation.NcobjectTypeNrNavigation.Nr}/Image?{SYS.cacheByAppVersion}";
                AttrRenderFragment sourceAttr = new AttrRenderFragment(new SourceAttributeRenderer(imageUrl).Invoke);
                // Chains source and then width, so both attributes get consecutive sequence
                // numbers from one call.
                AttrRenderFragment widthAttr = new AttrRenderFragment(new WidthAttributeRenderer(sourceAttr, 20).Invoke);
                int next = widthAttr.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "Height", (object)(int?)20);
                builder.CloseComponent();
                int contentIndex = next + 1;

                // Builds the curried F# formatter, and wrapping it in TwoIntFormatWrapper lets the
                // label be built by applying one argument per Invoke.
                FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>> format =
                    PrintfModule.PrintFormatToStringThen<FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>>>(
                        new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>>, Unit, string, string, Tuple<int, int, string>>("[%d/%d] %s"));
                TwoIntFormatWrapper formatter = new TwoIntFormatWrapper(format);

                FSharpOption<int> found = ListModule.TryFindIndex(new FileEqualityPredicate(File), files);
                // The position shown is 1-based, and a file not found in the list shows 0. For
                // example, the third of five entries gives 3 with a count of 5.
                int indexInTypeFile = found != null ? found.Value + 1 : 0;
                int fileCountInTypeFile = files.Length;

                // The displayed name is the tool list's Ident when present, otherwise the name
                // from the folder-as-object navigation, otherwise the file name.
                FSharpOption<ToolListBiref> ident = File.NcobjectsFilesNrNavigation.ToolListNrNavigation;
                FSharpOption<NcfolderAsObjectNavigation> navigation = File.NcobjectsFilesNrNavigation.NcfolderAsObjectNavigation;
                string fileDisplayName;
                if (ident != null)
                {
                    fileDisplayName = ident.Value.Ident;
                }
                else if (navigation != null)
                {
                    fileDisplayName = navigation.Value.Name;
                }
                else
                {
                    fileDisplayName = File.NcobjectsFilesNrNavigation.FileName;
                }

                // For example, position 3, count 5 and the display name "T1" give "[3/5] T1".
                string label = formatter.Invoke(indexInTypeFile).Invoke(fileCountInTypeFile).Invoke(fileDisplayName);
                builder.AddContent(contentIndex, label);
                return contentIndex + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to a one-argument render delegate over a RenderTreeBuilder.
        /// It always starts at sequence 0 with the captured component and drops the index that is
        /// returned.
        /// </summary>
        internal sealed class NodeFragmentInvoker
        {
            public NodeRenderFragment Fragment;
            public IComponent comp;

            public NodeFragmentInvoker(NodeRenderFragment fragment, IComponent comp)
            {
                this.Fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                Fragment.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Holds an attribute fragment and a node fragment together; nothing here reads them.
        /// </summary>
        internal sealed class AttrNodeFragmentPair
        {
            public AttrRenderFragment Attributes;
            public NodeRenderFragment Fragment;

            public AttrNodeFragmentPair(AttrRenderFragment attributes, NodeRenderFragment fragment)
            {
                this.Attributes = attributes;
                this.Fragment = fragment;
            }
        }

        internal sealed class SequencedNodeRenderer
        {
            public NodeRenderFragment render1;
            public NodeRenderFragment render2;

            public SequencedNodeRenderer(NodeRenderFragment render1, NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }

            /// <summary>
            /// render2 starts at the sequence number that render1 returns, so the pair renders as
            /// one fragment without reusing any number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Curried form of SequencedNodeRenderer: fixing render1 first gives a function that places
        /// any later fragment after it.
        /// </summary>
        internal sealed class NodeFragmentComposer : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
        {
            public NodeRenderFragment render1;

            internal NodeFragmentComposer(NodeRenderFragment render1)
            {
                this.render1 = render1;
            }

            public override NodeRenderFragment Invoke(NodeRenderFragment render2)
            {
                return new NodeRenderFragment(new SequencedNodeRenderer(render1, render2).Invoke);
            }
        }

        internal sealed class AdaptiveNodeMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
        {
            public IAdaptiveValue<NodeRenderFragment> SourceValue;

            internal AdaptiveNodeMapper(IAdaptiveValue<NodeRenderFragment> sourceValue)
            {
                this.SourceValue = sourceValue;
            }

            /// <summary>
            /// Each time SourceValue changes, the mapped value yields a fragment that renders
            /// render1 before the new fragment. render1 stays fixed for the life of this mapped
            /// value.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
            {
                return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new NodeFragmentComposer(render1), SourceValue);
            }
        }

        internal sealed partial class FileListRenderBinder : FSharpFunc<FSharpValueOption<NCFolderObjectFile>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// The list captured for the bind, used when rendering each new selection.
            /// </summary>
            public FSharpList<NCFolderObjectFile> files;

            internal FileListRenderBinder(FSharpList<NCFolderObjectFile> files)
            {
                this.files = files;
            }
        }

        internal sealed class SelectedFileBinder : FSharpFunc<FSharpList<NCFolderObjectFile>, IAdaptiveValue<NodeRenderFragment>>
        {
            public ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile;

            internal SelectedFileBinder(ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile)
            {
                this.selectedFile = selectedFile;
            }

            /// <summary>
            /// The bound value is rebuilt whenever selectedFile changes, always with this same
            /// files list, so a new list needs a new call.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<NCFolderObjectFile> files)
            {
                return AValModule.bind<FSharpValueOption<NCFolderObjectFile>, NodeRenderFragment>(
                    new FileListRenderBinder(files),
                    selectedFile);
            }
        }

        /// <summary>
        /// Matches a list entry against a default file by its number rather than by full equality.
        /// </summary>
        internal sealed class DefaultSelectionPredicate : FSharpFunc<NCFolderObjectFile, bool>
        {
            public NCObjectFile defaultSelectedFile;

            internal DefaultSelectionPredicate(NCObjectFile defaultSelectedFile)
            {
                this.defaultSelectedFile = defaultSelectedFile;
            }

            public override bool Invoke(NCFolderObjectFile x)
            {
                // Compares the entry's file with the default file by its number, so the file stays
                // selected after a save has changed its revision and dates.
                return x.NcobjectsFilesNrNavigation.Nr == defaultSelectedFile.Nr;
            }
        }

        /// <summary>
        /// Returns the first entry, in list order, for which the predicate holds. It returns None
        /// when the list is empty or nothing matches.
        /// </summary>
        internal sealed class FirstMatchFinder : FSharpFunc<FSharpList<NCFolderObjectFile>, FSharpOption<NCFolderObjectFile>>
        {
            public FSharpFunc<NCFolderObjectFile, bool> predicate;

            internal FirstMatchFinder(FSharpFunc<NCFolderObjectFile, bool> predicate)
            {
                this.predicate = predicate;
            }

            public override FSharpOption<NCFolderObjectFile> Invoke(FSharpList<NCFolderObjectFile> source)
            {
                return SeqModule.TryFind(predicate, source);
            }
        }

        /// <summary>
        /// Runs the finder and passes its option through NCFileExplorer.aql, which gives the
        /// value-option form that selectedFile holds.
        /// </summary>
        internal sealed class FileOptionToValueOption : FSharpFunc<FSharpList<NCFolderObjectFile>, FSharpValueOption<NCFolderObjectFile>>
        {
            public FSharpFunc<FSharpList<NCFolderObjectFile>, FSharpOption<NCFolderObjectFile>> func1;

            internal FileOptionToValueOption(FSharpFunc<FSharpList<NCFolderObjectFile>, FSharpOption<NCFolderObjectFile>> func1)
            {
                this.func1 = func1;
            }

            public override FSharpValueOption<NCFolderObjectFile> Invoke(FSharpList<NCFolderObjectFile> x)
            {
                return NCFileExplorer.aql(func1.Invoke(x));
            }
        }

        /// <summary>
        /// Writes a fixed selection into selectedFile when invoked. Changing that value is what
        /// makes the bound render in SelectedFileBinder update.
        /// </summary>
        internal sealed class SelectionSetter : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile;
            public FSharpValueOption<NCFolderObjectFile> Selection;

            internal SelectionSetter(ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile, FSharpValueOption<NCFolderObjectFile> selection)
            {
                this.selectedFile = selectedFile;
                this.Selection = selection;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                selectedFile.Value = Selection;
                // Null is the F# unit value.
                return null;
            }
        }

        /// <summary>
        /// Derives the selection from a new list with func1, for example a first match passed
        /// through aql. It hands the result to SetSelectedFile instead of writing selectedFile
        /// directly.
        /// </summary>
        internal sealed class SelectionUpdater : FSharpFunc<FSharpList<NCFolderObjectFile>, Unit>
        {
            public ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile;
            public FSharpFunc<FSharpList<NCFolderObjectFile>, FSharpValueOption<NCFolderObjectFile>> func1;

            internal SelectionUpdater(ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile, FSharpFunc<FSharpList<NCFolderObjectFile>, FSharpValueOption<NCFolderObjectFile>> func1)
            {
                this.selectedFile = selectedFile;
                this.func1 = func1;
            }

            public override Unit Invoke(FSharpList<NCFolderObjectFile> x)
            {
                NCFileExplorer.SetSelectedFile(selectedFile, func1.Invoke(x));
                return null;
            }
        }

        /// <summary>
        /// Passes the list to the wrapped action unchanged.
        /// </summary>
        internal sealed class ListActionInvoker : FSharpFunc<FSharpList<NCFolderObjectFile>, Unit>
        {
            public FSharpFunc<FSharpList<NCFolderObjectFile>, Unit> action;

            internal ListActionInvoker(FSharpFunc<FSharpList<NCFolderObjectFile>, Unit> action)
            {
                this.action = action;
            }

            public override Unit Invoke(FSharpList<NCFolderObjectFile> x)
            {
                return action.Invoke(x);
            }
        }

        internal sealed class CloseClickHandler
        {
            public FSharpFunc<Unit, Unit> onClose;

            public CloseClickHandler(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            /// <summary>
            /// The mouse details are ignored, because the close callback takes only unit.
            /// </summary>
            internal void Invoke(MouseEventArgs args)
            {
                onClose.Invoke(null);
            }
        }

        /// <summary>
        /// Renders the dialog header: the title fragment inside a div with the class dialog-title,
        /// followed by a close icon button.
        /// </summary>
        internal sealed class DialogHeaderRenderer
        {
            public FSharpFunc<Unit, Unit> onClose;
            public NodeRenderFragment dialogTitle;

            public DialogHeaderRenderer(FSharpFunc<Unit, Unit> onClose, NodeRenderFragment dialogTitle)
            {
                this.onClose = onClose;
                this.dialogTitle = dialogTitle;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                // Sequence numbers restart at 0 inside the region, so the title and button numbers
                // cannot clash with the caller's. The region takes a single outer number, which is
                // why sequence + 1 is returned.
                builder.OpenRegion(sequence);
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "dialog-title");
                // The title fragment starts at 2, after the div's open and class attribute, and
                // the number it returns is where the button begins.
                int next = dialogTitle.Invoke(comp, builder, 2);
                builder.CloseElement();
                // The close button sits outside the title div, and the absolute style pins it to
                // the top right corner over the header; its z-index puts it over the text editor's
                // minimap and scrollbar too (z-index up to 11), which reach under its lower half.
                builder.OpenComponent<MudIconButton>(next);
                int styleIndex = next + 1;
                builder.AddAttribute(styleIndex, "style", "position: absolute; top: 0px; right: 0px; z-index: 12; background-color: var(--mud-palette-background); ");
                int iconIndex = styleIndex + 1;
                // The Icon value is raw SVG path markup passed to MudIconButton as a string.
                builder.AddAttribute(iconIndex, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
                int clickIndex = iconIndex + 1;
                // The callback's receiver is the component, so Blazor routes the click through
                // that component's event handling. The handler then calls onClose with unit.
                builder.AddAttribute<MouseEventArgs>(clickIndex, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object)comp, new Action<MouseEventArgs>(new CloseClickHandler(onClose).Invoke)));
                builder.CloseComponent();
                builder.CloseRegion();
                return sequence + 1;
            }
        }
    }
}

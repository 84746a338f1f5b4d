/*
 * Builds a photo editor for Blazor render trees, driven by FSharp.Data.Adaptive cells. PhotoEditor
 * binds to a shared cell holding an optional photo. While the cell is empty it shows either a file
 * upload panel or a camera capture view; once it is filled it shows the image and, optionally, a
 * validated title input. Handlers write back into the shared photo, photo type and title cells
 * inside transactions, which makes the adaptive binds re-run and swap the rendered view. Each
 * render helper takes the next sequence index and returns the next free one.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using MudBlazor;
using LanriNor.Client.Share;

namespace AutocompleteRendering
{
    internal static partial class ComponentFragments
    {
        internal static class FullHeightStyle
        {
            /// <summary>
            /// Emits a single style attribute at the given sequence index, so it uses exactly one
            /// index and returns index + 1.
            /// </summary>
            internal static int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "style", "height: 100%; display: flex; flex-direction: column; align-items: stretch; overflow: hidden; max-height: 600px; ");
                return index + 1;
            }
        }

        /// <summary>
        /// Transaction body that stores a captured string into the photo type cell; it is passed to
        /// transact so the change is committed as one adaptive transaction.
        /// </summary>
        internal sealed class PhotoTypeSetter : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<string> photoType;
            public string NewValue;

            internal PhotoTypeSetter(ChangeableValue<string> photoType, string newValue)
            {
                this.photoType = photoType;
                NewValue = newValue;
            }

            /// <summary>
            /// Returns null because F# represents the unit value as null.
            /// </summary>
            public override Unit Invoke(Unit unitVar)
            {
                photoType.Value = NewValue;
                return null;
            }
        }

        /// <summary>
        /// Transaction body that stores a captured optional byte array into the photo cell when
        /// transact runs it.
        /// </summary>
        internal sealed class PhotoSetter : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<byte[]>> photo;
            public FSharpOption<byte[]> NewPhoto;

            internal PhotoSetter(ChangeableValue<FSharpOption<byte[]>> photo, FSharpOption<byte[]> newPhoto)
            {
                this.photo = photo;
                NewPhoto = newPhoto;
            }

            public override Unit Invoke(Unit unitVar)
            {
                photo.Value = NewPhoto;
                return null;
            }
        }

        // local file picker
        internal sealed class FileSelectedHandler : FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>>
        {
            /// <summary>
            /// Shared cells that are also read by PhotoEditor and PhotoViewSelector; writing them
            /// here is what moves the UI from the picker to the editor view.
            /// </summary>
            public ChangeableValue<FSharpOption<byte[]>> photo;
            public ChangeableValue<string> photoType;

            internal FileSelectedHandler(ChangeableValue<FSharpOption<byte[]>> photo, ChangeableValue<string> photoType)
            {
                this.photo = photo;
                this.photoType = photoType;
            }

            /// <summary>
            /// Completes synchronously and always reports Ok, because nothing here can fail once
            /// the file data has arrived.
            /// </summary>
            public override Task<FSharpResult<Unit, string>> Invoke(InputFileData data)
            {
                // extract the extension name on filename
                string extension = System.IO.Path.GetExtension(data.fileName);
                // GetExtension keeps the leading dot, so "cat.jpg" gives ".jpg" and is stored as
                // "jpg"; a name with no extension gives "" and stores an empty type.
                string type_ = extension.StartsWith(".") ? extension.Substring(1) : extension;
                // The type is committed in its own transaction before the photo, so by the time
                // the photo change becomes visible, photoType already holds the matching
                // extension.
                TransactionModule.transact<Unit>(new PhotoTypeSetter(photoType, type_));

                byte[] photo_ = data.data;
                // Wrapping the bytes in Some makes PhotoViewSelector see a non-empty option and
                // switch to PhotoEditorView.
                TransactionModule.transact<Unit>(new PhotoSetter(photo, FSharpOption<byte[]>.Some(photo_)));
                return Task.FromResult(FSharpResult<Unit, string>.NewOk(null));
            }
        }

        internal sealed partial class UploadErrorHandler : FSharpFunc<Exception, Unit>
        {
            /// <summary>
            /// The notification is handed to the upload control's error callback, so failures
            /// surface through it rather than through the Result returned by FileSelectedHandler.
            /// </summary>
            public Notification notification;

            internal UploadErrorHandler(Notification notification)
            {
                this.notification = notification;
            }
        }

        /// <summary>
        /// Renders the file upload control centred inside a fixed-width div; it is used only while
        /// no photo is set and the file picker mode is on.
        /// </summary>
        internal sealed class UploadPanel
        {
            public FSharpOption<string> AcceptTypes;
            public Notification notification;
            public ChangeableValue<FSharpOption<byte[]>> photo;
            public ChangeableValue<string> photoType;

            public UploadPanel(FSharpOption<string> acceptTypes, Notification notification, ChangeableValue<FSharpOption<byte[]>> photo, ChangeableValue<string> photoType)
            {
                AcceptTypes = acceptTypes;
                this.notification = notification;
                this.photo = photo;
                this.photoType = photoType;
            }

            /// <summary>
            /// Numbering: the div takes index, its style takes index + 1, and the upload control
            /// starts at index + 2. The return value is whatever index the upload fragment reports
            /// after itself.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; justify-content: center; width: 350px; ");
                int next = LanriNor.Client.Share.InputFile.Upload(
                    Operators.DefaultArg<string>(AcceptTypes, "image/*"),
                    new FileSelectedHandler(photo, photoType),
                    null,
                    FSharpOption<string>.Some("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19.35 10.04C18.67 6.59 15.64 4 12 4 9.11 4 6.6 5.64 5.35 8.04 2.34 8.36 0 10.91 0 14c0 3.31 2.69 6 6 6h13c2.76 0 5-2.24 5-5 0-2.64-2.05-4.78-4.65-4.96zM14 13v4h-4v-4H7l5-5 5 5h-3z\"/>"),
                    FSharpOption<Size>.Some(Size.Large),
                    null,
                    null,
                    FSharpOption<FSharpFunc<Exception, Unit>>.Some(new UploadErrorHandler(notification)),
                    null,
                    null,
                    null,
                    null,
                    null).Invoke(comp, builder, index + 2);
                builder.CloseElement();
                return next;
            }
        }

        /// <summary>
        /// Transaction body that overwrites the photo cell with a stored value; storing None puts
        /// PhotoViewSelector back into the picker or camera state.
        /// </summary>
        internal sealed class PhotoResetter : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<byte[]>> photo;
            public FSharpOption<byte[]> PhotoValue;

            internal PhotoResetter(ChangeableValue<FSharpOption<byte[]>> photo, FSharpOption<byte[]> photoValue)
            {
                this.photo = photo;
                PhotoValue = photoValue;
            }

            public override Unit Invoke(Unit unitVar)
            {
                photo.Value = PhotoValue;
                return null;
            }
        }

        // web camera capture
        internal sealed class CameraCaptureHandler : FSharpFunc<byte[], Unit>
        {
            /// <summary>
            /// Same shared photo cell as the other handlers, so a capture here has the same effect
            /// as a file pick: the view switches to the editor.
            /// </summary>
            public ChangeableValue<FSharpOption<byte[]>> photo;

            internal CameraCaptureHandler(ChangeableValue<FSharpOption<byte[]>> photo)
            {
                this.photo = photo;
            }

            /// <summary>
            /// The captured bytes are wrapped in Some and passed with the shared cell to SetPhoto.
            /// </summary>
            public override Unit Invoke(byte[] photo_)
            {
                SetPhoto(photo, FSharpOption<byte[]>.Some(photo_));
                return null;
            }
        }

        /// <summary>
        /// Adapts the F# setter to an Action&lt;string&gt; so it can be wrapped in a Blazor
        /// EventCallback.
        /// </summary>
        internal sealed class TitleChangeHandler
        {
            public FSharpFunc<string, Unit> setTitleStr;

            public TitleChangeHandler(FSharpFunc<string, Unit> setTitleStr)
            {
                this.setTitleStr = setTitleStr;
            }

            internal void Invoke(string value)
            {
                setTitleStr.Invoke(value);
            }
        }

        /// <summary>
        /// Renders a MudInput bound to the current title, with changes sent back through the
        /// setter.
        /// </summary>
        internal sealed class TitleInputRenderer
        {
            public string titleStr;
            public FSharpFunc<string, Unit> setTitleStr;

            public TitleInputRenderer(string titleStr, FSharpFunc<string, Unit> setTitleStr)
            {
                this.titleStr = titleStr;
                this.setTitleStr = setTitleStr;
            }

            /// <summary>
            /// Uses six consecutive sequence indices, from index to index + 5, and returns index +
            /// 6.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudInput<string>>(index);
                builder.AddAttribute(index + 1, "style", "width: 100%; ");
                builder.AddAttribute(index + 2, "Value", (object)titleStr);
                // The EventCallback is created with comp as receiver, so Blazor re-renders that
                // component after each change.
                builder.AddAttribute<string>(index + 3, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(new TitleChangeHandler(setTitleStr).Invoke)));
                builder.AddAttribute(index + 4, "FullWidth", true);
                // Immediate makes the input raise ValueChanged on each keystroke instead of on
                // blur, so validation runs as the user types.
                builder.AddAttribute(index + 5, "Immediate", true);
                builder.CloseComponent();
                return index + 6;
            }
        }

        internal sealed partial class NodeListHolder
        {
            /// <summary>
            /// Node list handed to NodeRenderFragment through the Invoke method of this holder.
            /// </summary>
            public IEnumerable<NodeRenderFragment> nodes;

            public NodeListHolder(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }
        }

        /// <summary>
        /// Maps a (title, setter) pair to the title input plus an error view when the title fails
        /// validation.
        /// </summary>
        internal sealed class TitleValidationView : FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpFunc<string, Tuple<bool, string>> isTitleValid;

            internal TitleValidationView(FSharpFunc<string, Tuple<bool, string>> isTitleValid)
            {
                this.isTitleValid = isTitleValid;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<string, FSharpFunc<string, Unit>> titleAndSetter)
            {
                string titleStr = titleAndSetter.Item1;
                FSharpFunc<string, Unit> setValue = titleAndSetter.Item2;
                // isTitleValid returns (isValid, message); for example, (false, "Title required")
                // adds an error view below the input, while (true, "") adds only the input, and
                // its message is never shown.
                Tuple<bool, string> validation = isTitleValid.Invoke(titleStr);
                string errorMsg = validation.Item2;
                bool isValid = validation.Item1;

                var collector = default(ListCollector<NodeRenderFragment>);
                collector.Add(new NodeRenderFragment(new TitleInputRenderer(titleStr, setValue).Invoke));
                if (!isValid)
                {
                    // The single message is wrapped in a one-element F# list, because errorView
                    // takes a list of messages.
                    collector.Add(BasicControls.errorView(FSharpList<string>.Cons(errorMsg, FSharpList<string>.Empty)));
                }
                IEnumerable<NodeRenderFragment> nodes = collector.Close();
                // A constant is enough here: the enclosing bind calls this again with a new pair
                // whenever titleStr changes.
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new NodeListHolder(nodes).Invoke));
            }
        }

        /// <summary>
        /// Transaction body that writes a captured title into the title cell.
        /// </summary>
        internal sealed class TitleSetter : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<string> titleStr;
            public string NewTitle;

            internal TitleSetter(ChangeableValue<string> titleStr, string newTitle)
            {
                this.titleStr = titleStr;
                NewTitle = newTitle;
            }

            public override Unit Invoke(Unit unitVar)
            {
                titleStr.Value = NewTitle;
                return null;
            }
        }

        /// <summary>
        /// Setter given to the title input; each call commits the new title in its own transaction,
        /// which triggers the map and bind that render the input.
        /// </summary>
        internal sealed class TitleUpdater : FSharpFunc<string, Unit>
        {
            public ChangeableValue<string> titleStr;

            internal TitleUpdater(ChangeableValue<string> titleStr)
            {
                this.titleStr = titleStr;
            }

            public override Unit Invoke(string newTitle)
            {
                return TransactionModule.transact<Unit>(new TitleSetter(titleStr, newTitle));
            }
        }

        /// <summary>
        /// Pairs each title value with the same setter, so the adaptive chain carries both into
        /// TitleValidationView.
        /// </summary>
        internal sealed class TitleTupleFactory : FSharpFunc<string, Tuple<string, FSharpFunc<string, Unit>>>
        {
            public FSharpFunc<string, Unit> setValue;

            internal TitleTupleFactory(FSharpFunc<string, Unit> setValue)
            {
                this.setValue = setValue;
            }

            public override Tuple<string, FSharpFunc<string, Unit>> Invoke(string title)
            {
                return new Tuple<string, FSharpFunc<string, Unit>>(title, setValue);
            }
        }

        /// <summary>
        /// Renders the captured photo in a scrollable, flex-filling div, followed by the title
        /// input unless ignoreTitleInput is set.
        /// </summary>
        internal sealed class PhotoEditorView
        {
            public ChangeableValue<string> titleStr;
            public bool ignoreTitleInput;
            public FSharpFunc<string, Tuple<bool, string>> isTitleValid;
            public byte[] photo;

            public PhotoEditorView(ChangeableValue<string> titleStr, bool ignoreTitleInput, FSharpFunc<string, Tuple<bool, string>> isTitleValid, byte[] photo)
            {
                this.titleStr = titleStr;
                this.ignoreTitleInput = ignoreTitleInput;
                this.isTitleValid = isTitleValid;
                this.photo = photo;
            }

            /// <summary>
            /// Everything is placed inside a region, so numbering inside starts again at 0 and the
            /// region itself uses only the one sequence slot; that is why sequence + 1 is returned
            /// whatever is rendered inside.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                builder.OpenRegion(sequence);
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "style", "flex: 1; height: 100%; width: 100%; position: relative; overflow-x: hidden; overflow-y: auto; overflow-y: auto; ");
                int next = 2;
                // Photos of 5242880 bytes or more are not rendered: the div stays empty, and next
                // stays at 2 instead of moving to 5.
                if (photo.Length < 5242880)
                {
                    // The bytes are inlined as a base64 data URL with a generic image MIME type,
                    // so the browser works out the actual format.
                    string src = "data:image/*;base64," + Convert.ToBase64String(photo);
                    builder.OpenComponent<MudImage>(next);
                    builder.AddAttribute(next + 1, "Fluid", true);
                    builder.AddAttribute(next + 2, "Src", (object)src);
                    builder.CloseComponent();
                    next += 3;
                }
                builder.CloseElement();

                // The spacer and title input follow the div at the running index; their returned
                // indices are not needed, because the region closes right after.
                if (!ignoreTitleInput)
                {
                    next = BasicControls.spaceV3.Invoke(comp, builder, next);
                    FSharpFunc<string, Unit> setValue = new TitleUpdater(titleStr);
                    // titleStr is mapped to (title, setter) and bound to TitleValidationView, so
                    // each title change rebuilds the input and its error state.
                    DslAdaptive.adapt.Run(
                        AValModule.bind<Tuple<string, FSharpFunc<string, Unit>>, NodeRenderFragment>(
                            new TitleValidationView(isTitleValid),
                            AValModule.map<string, Tuple<string, FSharpFunc<string, Unit>>>(new TitleTupleFactory(setValue), titleStr)))
                        .Invoke(comp, builder, next);
                }

                builder.CloseRegion();
                return sequence + 1;
            }
        }

        /// <summary>
        /// Chooses the fragment for the current value of the photo cell: a picker or camera while
        /// it is empty, and the editor once it holds bytes.
        /// </summary>
        internal sealed class PhotoViewSelector : FSharpFunc<FSharpOption<byte[]>, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpOption<string> AcceptTypes;
            public Notification notification;
            public bool useFilePicker;
            public ChangeableValue<FSharpOption<byte[]>> photo;
            public ChangeableValue<string> titleStr;
            public ChangeableValue<string> photoType;
            public bool ignoreTitleInput;
            public FSharpFunc<string, Tuple<bool, string>> isTitleValid;

            internal PhotoViewSelector(FSharpOption<string> acceptTypes, Notification notification, bool useFilePicker, ChangeableValue<FSharpOption<byte[]>> photo, ChangeableValue<string> titleStr, ChangeableValue<string> photoType, bool ignoreTitleInput, FSharpFunc<string, Tuple<bool, string>> isTitleValid)
            {
                AcceptTypes = acceptTypes;
                this.notification = notification;
                this.useFilePicker = useFilePicker;
                this.photo = photo;
                this.titleStr = titleStr;
                this.photoType = photoType;
                this.ignoreTitleInput = ignoreTitleInput;
                this.isTitleValid = isTitleValid;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<byte[]> currentPhoto)
            {
                // An F# None option is represented as null, so this branch covers the state before
                // any photo has been chosen or captured.
                if (currentPhoto == null)
                {
                    if (useFilePicker)
                    {
                        // In file picker mode, the upload panel writes both the photo and the
                        // photo type.
                        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new UploadPanel(AcceptTypes, notification, photo, photoType).Invoke));
                    }
                    // Otherwise a 400px by 400px camera view is shown; its capture handler sets
                    // only the photo, so photoType is left unchanged.
                    return AValModule.constant<NodeRenderFragment>(LanriNor.Client.Share.Photo.Camera(new CameraCaptureHandler(photo), FSharpOption<string>.Some("400px"), FSharpOption<string>.Some("400px")));
                }
                byte[] photoBytes = currentPhoto.Value;
                // The bytes are copied out of the option before they are handed to
                // PhotoEditorView.
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new PhotoEditorView(titleStr, ignoreTitleInput, isTitleValid, photoBytes).Invoke));
            }
        }

        /// <summary>
        /// Entry point: holds every setting and shared cell, and passes them into the selector that
        /// runs on each change of the photo cell.
        /// </summary>
        internal sealed class PhotoEditor
        {
            public FSharpOption<string> AcceptTypes;
            public Notification notification;
            public bool useFilePicker;
            public ChangeableValue<FSharpOption<byte[]>> photo;
            public ChangeableValue<string> titleStr;
            public ChangeableValue<string> photoType;
            public bool ignoreTitleInput;
            public FSharpFunc<string, Tuple<bool, string>> isTitleValid;

            public PhotoEditor(FSharpOption<string> acceptTypes, Notification notification, bool useFilePicker, ChangeableValue<FSharpOption<byte[]>> photo, ChangeableValue<string> titleStr, ChangeableValue<string> photoType, bool ignoreTitleInput, FSharpFunc<string, Tuple<bool, string>> isTitleValid)
            {
                AcceptTypes = acceptTypes;
                this.notification = notification;
                this.useFilePicker = useFilePicker;
                this.photo = photo;
                this.titleStr = titleStr;
                this.photoType = photoType;
                this.ignoreTitleInput = ignoreTitleInput;
                this.isTitleValid = isTitleValid;
            }

            /// <summary>
            /// Binding on the photo cell makes any write to it, whether from a file pick, a camera
            /// capture or a reset, re-run PhotoViewSelector and replace the rendered fragment.
            /// adapt turns the adaptive fragment into render-tree output at the given index.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return DslAdaptive.adapt.Run(
                    AValModule.bind<FSharpOption<byte[]>, NodeRenderFragment>(
                        new PhotoViewSelector(AcceptTypes, notification, useFilePicker, photo, titleStr, photoType, ignoreTitleInput, isTitleValid),
                        photo))
                    .Invoke(comp, builder, index);
            }
        }
    }
}

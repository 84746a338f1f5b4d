/*
 * Builds the Blazor render fragments for two MudBlazor icon buttons in a photo dialog: one acts on
 * the current photo through a setter, and the other hands the photo to a selection callback. Each
 * attribute is a small class that wraps an inner AttrRenderFragment. It runs the inner fragment
 * first, writes its own attribute at the sequence number returned, and returns the next number, so
 * a nested chain writes its attributes innermost first with consecutive numbers. PhotoBinder and
 * TitleBinder rebuild the two-button list through adaptive binds when the photo binding or the
 * title changes. PhotoUpdater writes the photo value inside a transaction.
 */
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;
using System.Collections.Generic;
using LanriNor.Client.Share;

namespace AutocompleteRendering {
  internal static partial class ComponentFragments {
    /// <summary>
    /// Adds an OnClick attribute after the inner fragment's attributes. The click runs a
    /// ClearPhotoHandler built from setPhoto, and the event callback is created with the rendering
    /// component as its receiver.
    /// </summary>
    internal sealed class ClickablePhotoFragment {
      public FSharpFunc<FSharpOption<byte[]>, Unit> setPhoto;

      public AttrRenderFragment render;

      public ClickablePhotoFragment(FSharpFunc<FSharpOption<byte[]>, Unit> setPhoto, AttrRenderFragment render) {
        this.setPhoto = setPhoto;
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute<MouseEventArgs>(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ClearPhotoHandler(setPhoto).Invoke)));
        return next + 1;
      }
    }

    /// <summary>
    /// Adds the Icon attribute after the inner fragment's attributes and returns the number after
    /// it.
    /// </summary>
    internal sealed class CameraIconFragment {
      public AttrRenderFragment render;

      public CameraIconFragment(AttrRenderFragment render) {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M9.4 10.5l4.77-8.26C13.47 2.09 12.75 2 12 2c-2.4 0-4.6.85-6.32 2.25l3.66 6.35.06-.1zM21.54 9c-.92-2.92-3.15-5.26-6-6.34L11.88 9h9.66zm.26 1h-7.49l.29.5 4.76 8.25C21 16.97 22 14.61 22 12c0-.69-.07-1.35-.2-2zM8.54 12l-3.9-6.75C3.01 7.03 2 9.39 2 12c0 .69.07 1.35.2 2h7.49l-1.15-2zm-6.08 3c.92 2.920 3.15 5.26 6 6.34L12.12 15H2.46zm11.27 0l-3.9 6.76c.7.15 1.42.24 2.17.24 2.4 0 4.6-.85 6.32-2.25l-3.66-6.35-.93 1.6z\"/>".Replace("2.920", "2.92"));
        return next + 1;
      }
    }

    /// <summary>
    /// Adds Variant.Filled after the inner fragment's attributes. It matches VariantAltFragment,
    /// which the select button uses.
    /// </summary>
    internal sealed class VariantFragment {
      public AttrRenderFragment render;

      public VariantFragment(AttrRenderFragment render) {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Variant", (object)Variant.Filled);
        return next + 1;
      }
    }

    internal sealed class PhotoButtonFragment {
      public FSharpFunc<FSharpOption<byte[]>, Unit> setPhoto;

      public FSharpOption<byte[]> photo;

      public PhotoButtonFragment(FSharpFunc<FSharpOption<byte[]>, Unit> setPhoto, FSharpOption<byte[]> photo) {
        this.setPhoto = setPhoto;
        this.photo = photo;
      }

      /// <summary>
      /// Opens the button at index and starts the attribute chain at index + 1. The chain is built
      /// from the inside out, so the disabled attribute is written first, then OnClick, Icon and
      /// Variant, and Color goes at the number the chain returns. Returning next + 1 after closing
      /// gives the caller its next free sequence number.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<MudIconButton>(index);
        // F# represents None as null, so this is true when there is no photo, and the button is
        // then built disabled.
        bool noPhoto = photo == null;
        AttrRenderFragment disabled = new AttrRenderFragment(new DisabledAttributeBuilder(noPhoto).Invoke);
        AttrRenderFragment clickable = new AttrRenderFragment(new ClickablePhotoFragment(setPhoto, disabled).Invoke);
        AttrRenderFragment icon = new AttrRenderFragment(new CameraIconFragment(clickable).Invoke);
        AttrRenderFragment variant = new AttrRenderFragment(new VariantFragment(icon).Invoke);
        int next = variant.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "Color", (object)Color.Secondary);
        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// A leaf of a chain: it wraps no inner fragment and writes Disabled at the index it is given.
    /// Everything else in the chain therefore follows it.
    /// </summary>
    internal sealed class DisabledFragment {
      public bool x;

      public DisabledFragment(bool x) {
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index, "Disabled", x);
        return index + 1;
      }
    }

    internal sealed class VariantAltFragment {
      public AttrRenderFragment render;

      public VariantAltFragment(AttrRenderFragment render) {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Variant", (object)Variant.Filled);
        return next + 1;
      }
    }

    internal sealed class ColorFragment {
      public AttrRenderFragment render;

      public ColorFragment(AttrRenderFragment render) {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Color", (object)Color.Primary);
        return next + 1;
      }
    }

    internal sealed class GalleryIconFragment {
      public AttrRenderFragment render;

      public GalleryIconFragment(AttrRenderFragment render) {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17 3H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V7l-4-4zm-5 16c-1.66 0-3-1.34-3-3s1.34-3 3-3 3 1.34 3 3-1.34 3-3 3zm3-10H5V5h10v4z\"/>");
        return next + 1;
      }
    }

    /// <summary>
    /// Click handler for the select button. It captures the title and photo as they were at render
    /// time, but it reads photoType only when the click happens.
    /// </summary>
    internal sealed class PhotoSelectHandler {
      public FSharpFunc<PhotoTakenResult, Unit> onSelect;

      public ChangeableValue<string> photoType;

      public FSharpFunc<Unit, Unit> onClose;

      public FSharpOption<byte[]> photo;

      public string titleStr;

      public PhotoSelectHandler(FSharpFunc<PhotoTakenResult, Unit> onSelect, ChangeableValue<string> photoType, FSharpFunc<Unit, Unit> onClose, FSharpOption<byte[]> photo, string titleStr) {
        this.onSelect = onSelect;
        this.photoType = photoType;
        this.onClose = onClose;
        this.photo = photo;
        this.titleStr = titleStr;
      }

      internal void Invoke(MouseEventArgs args) {
        // onClose runs on every click, even when there is no photo to hand over.
        onClose.Invoke(null);
        if (photo == null) {
          return;
        }
        byte[] data = photo.Value;
        // The file name is the title, a dot and the current photo type. For example, a title of
        // "receipt" and a type of "jpg" give "receipt.jpg", which is paired with the photo bytes.
        onSelect.Invoke(new PhotoTakenResult(string.Concat(titleStr, ".", photoType.Value), data));
      }
    }

    internal sealed class SelectButtonFragment {
      public FSharpFunc<PhotoTakenResult, Unit> onSelect;

      public ChangeableValue<string> photoType;

      public FSharpFunc<Unit, Unit> onClose;

      public FSharpOption<byte[]> photo;

      public string titleStr;

      public bool isValid;

      public SelectButtonFragment(FSharpFunc<PhotoTakenResult, Unit> onSelect, ChangeableValue<string> photoType, FSharpFunc<Unit, Unit> onClose, FSharpOption<byte[]> photo, string titleStr, bool isValid) {
        this.onSelect = onSelect;
        this.photoType = photoType;
        this.onClose = onClose;
        this.photo = photo;
        this.titleStr = titleStr;
        this.isValid = isValid;
      }

      /// <summary>
      /// Trace with index 0: the button opens at 0. Disabled is written at 1, Variant at 2, Color
      /// at 3 and Icon at 4, with each step returning the next number. OnClick then goes at 5, and
      /// the method returns 6.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<MudIconButton>(index);
        // The select button is enabled only when a photo is present (not None/null) and the title
        // passed validation.
        bool isDisabled = photo == null || !isValid;
        AttrRenderFragment disabled = new AttrRenderFragment(new DisabledFragment(isDisabled).Invoke);
        AttrRenderFragment variant = new AttrRenderFragment(new VariantAltFragment(disabled).Invoke);
        AttrRenderFragment color = new AttrRenderFragment(new ColorFragment(variant).Invoke);
        AttrRenderFragment icon = new AttrRenderFragment(new GalleryIconFragment(color).Invoke);
        int next = icon.Invoke(comp, builder, index + 1);
        builder.AddAttribute<MouseEventArgs>(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new PhotoSelectHandler(onSelect, photoType, onClose, photo, titleStr).Invoke)));
        builder.CloseComponent();
        return next + 1;
      }
    }

    internal sealed partial class FragmentList2 {
      /// <summary>
      /// The fragments this list renders. TitleBinder builds it as a two-item F# list: the photo
      /// button and then the select button.
      /// </summary>
      public IEnumerable<NodeRenderFragment> nodes;

      public FragmentList2(IEnumerable<NodeRenderFragment> nodes) {
        this.nodes = nodes;
      }
    }

    /// <summary>
    /// Turns one title string into the two-button fragment. It is used as the bind function over
    /// the title, so it runs again each time the title changes, using the photo and setter it
    /// captured.
    /// </summary>
    internal sealed class TitleBinder : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>> {
      public FSharpFunc<PhotoTakenResult, Unit> onSelect;

      public ChangeableValue<string> photoType;

      public FSharpFunc<string, Tuple<bool, string>> isTitleValid;

      public FSharpFunc<Unit, Unit> onClose;

      public FSharpFunc<FSharpOption<byte[]>, Unit> setPhoto;

      public FSharpOption<byte[]> photo;

      internal TitleBinder(FSharpFunc<PhotoTakenResult, Unit> onSelect, ChangeableValue<string> photoType, FSharpFunc<string, Tuple<bool, string>> isTitleValid, FSharpFunc<Unit, Unit> onClose, FSharpFunc<FSharpOption<byte[]>, Unit> setPhoto, FSharpOption<byte[]> photo) {
        this.onSelect = onSelect;
        this.photoType = photoType;
        this.isTitleValid = isTitleValid;
        this.onClose = onClose;
        this.setPhoto = setPhoto;
        this.photo = photo;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(string titleStr) {
        // Only the boolean item of the validation result is used here. It decides whether the
        // select button is enabled, and the string item is ignored.
        bool isValid = isTitleValid.Invoke(titleStr).Item1;
        IEnumerable<NodeRenderFragment> nodes = FSharpList<NodeRenderFragment>.Cons(
          new NodeRenderFragment(new PhotoButtonFragment(setPhoto, photo).Invoke),
          FSharpList<NodeRenderFragment>.Cons(
            new NodeRenderFragment(new SelectButtonFragment(onSelect, photoType, onClose, photo, titleStr, isValid).Invoke),
            FSharpList<NodeRenderFragment>.Empty));
        // The inner value is constant because the enclosing bind on the title already supplies the
        // reactivity. A new title produces a new constant.
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new FragmentList2(nodes).Invoke));
      }
    }

    /// <summary>
    /// Takes the (photo, setter) pair and binds over the title, which nests the two adaptive
    /// sources. A change to the photo pair builds a new title bind, and a change to the title
    /// reruns only TitleBinder.
    /// </summary>
    internal sealed class PhotoBinder : FSharpFunc<Tuple<FSharpOption<byte[]>, FSharpFunc<FSharpOption<byte[]>, Unit>>, IAdaptiveValue<NodeRenderFragment>> {
      public FSharpFunc<PhotoTakenResult, Unit> onSelect;

      public ChangeableValue<string> titleStr;

      public ChangeableValue<string> photoType;

      public FSharpFunc<string, Tuple<bool, string>> isTitleValid;

      public FSharpFunc<Unit, Unit> onClose;

      internal PhotoBinder(FSharpFunc<PhotoTakenResult, Unit> onSelect, ChangeableValue<string> titleStr, ChangeableValue<string> photoType, FSharpFunc<string, Tuple<bool, string>> isTitleValid, FSharpFunc<Unit, Unit> onClose) {
        this.onSelect = onSelect;
        this.titleStr = titleStr;
        this.photoType = photoType;
        this.isTitleValid = isTitleValid;
        this.onClose = onClose;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<byte[]>, FSharpFunc<FSharpOption<byte[]>, Unit>> photoBinding) {
        // Item2 is the setter and Item1 is the photo, which is the order PhotoTupleFactory puts
        // them in.
        FSharpFunc<FSharpOption<byte[]>, Unit> setPhoto = photoBinding.Item2;
        FSharpOption<byte[]> photo = photoBinding.Item1;
        return AValModule.bind<string, NodeRenderFragment>(new TitleBinder(onSelect, photoType, isTitleValid, onClose, setPhoto, photo), titleStr);
      }
    }

    /// <summary>
    /// The body of a transaction. It assigns the captured option to the ChangeableValue, and None
    /// clears it.
    /// </summary>
    internal sealed class PhotoSetter2 : FSharpFunc<Unit, Unit> {
      public ChangeableValue<FSharpOption<byte[]>> photo;

      public FSharpOption<byte[]> x;

      internal PhotoSetter2(ChangeableValue<FSharpOption<byte[]>> photo, FSharpOption<byte[]> x) {
        this.photo = photo;
        this.x = x;
      }

      public override Unit Invoke(Unit unitVar) {
        photo.Value = x;
        // F# unit is represented as null.
        return null;
      }
    }

    /// <summary>
    /// A setter for the photo option. Each call opens its own transaction, so adaptive values that
    /// depend on the photo are marked out of date when it commits.
    /// </summary>
    internal sealed class PhotoUpdater : FSharpFunc<FSharpOption<byte[]>, Unit> {
      public ChangeableValue<FSharpOption<byte[]>> photo;

      internal PhotoUpdater(ChangeableValue<FSharpOption<byte[]>> photo) {
        this.photo = photo;
      }

      public override Unit Invoke(FSharpOption<byte[]> x) {
        return TransactionModule.transact<Unit>(new PhotoSetter2(photo, x));
      }
    }

    /// <summary>
    /// Pairs a photo option with one fixed setter, which gives the (photo, setter) tuple shape that
    /// PhotoBinder takes apart.
    /// </summary>
    internal sealed class PhotoTupleFactory : FSharpFunc<FSharpOption<byte[]>, Tuple<FSharpOption<byte[]>, FSharpFunc<FSharpOption<byte[]>, Unit>>> {
      public FSharpFunc<FSharpOption<byte[]>, Unit> setValue;

      internal PhotoTupleFactory(FSharpFunc<FSharpOption<byte[]>, Unit> setValue) {
        this.setValue = setValue;
      }

      public override Tuple<FSharpOption<byte[]>, FSharpFunc<FSharpOption<byte[]>, Unit>> Invoke(FSharpOption<byte[]> x) {
        return new Tuple<FSharpOption<byte[]>, FSharpFunc<FSharpOption<byte[]>, Unit>>(x, setValue);
      }
    }

    /// <summary>
    /// Holds a sequence of node fragments and has no behaviour of its own in this file.
    /// </summary>
    internal sealed class FragmentsHolder {
      public IEnumerable<NodeRenderFragment> fragments;

      public FragmentsHolder(IEnumerable<NodeRenderFragment> fragments) {
        this.fragments = fragments;
      }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment to a plain RenderTreeBuilder callback, always starting its
    /// sequence numbers at 0.
    /// </summary>
    internal sealed class ComponentRenderer {
      public NodeRenderFragment fragment;

      public FSharpOption<IComponent> comp;

      public ComponentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb) {
        // DefaultArg passes null as the component when comp is None. The fragments use this
        // component as the event-callback receiver.
        fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
      }
    }

    internal sealed partial class PhotoDialogState2 {
      public FSharpFunc<PhotoTakenResult, Unit> onSelect;

      /// <summary>
      /// Optional subtitle text. None means no subtitle is supplied.
      /// </summary>
      public FSharpOption<string> Subtitle;

      public Notification notification;

      public bool useFilePicker;

      /// <summary>
      /// The current photo as an option of bytes. It has the same type that PhotoUpdater writes
      /// within a transaction.
      /// </summary>
      public ChangeableValue<FSharpOption<byte[]>> photo;

      /// <summary>
      /// The title as an adaptive value. PhotoBinder binds over a value of this type to rebuild the
      /// buttons on each edit.
      /// </summary>
      public ChangeableValue<string> titleStr;

      /// <summary>
      /// The list of image type strings held with the dialog state.
      /// </summary>
      public FSharpList<string> availableNCFileImageTypes;

      /// <summary>
      /// The photo type whose current value becomes the extension after the dot in a selected
      /// file's name.
      /// </summary>
      public ChangeableValue<string> photoType;

      public bool ignoreTitleInput;

      /// <summary>
      /// Validates a title and returns a pair. In TitleBinder, only the boolean item controls the
      /// select button.
      /// </summary>
      public FSharpFunc<string, Tuple<bool, string>> isTitleValid;

      /// <summary>
      /// Called with unit when the select button is clicked, before the selection callback.
      /// </summary>
      public FSharpFunc<Unit, Unit> onClose;
    }
  }
}

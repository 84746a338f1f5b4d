/*
 * Builds reusable Blazor render fragments for a shared client UI: fixed-size spacer divs, an
 * avatar image, full-screen light and dark backgrounds, a brand wrapper, a popover, an icon
 * button, a bottom-labelled node and a label/value field. Each fragment is a delegate that takes
 * the component, the render tree builder and a starting sequence index, writes its frames and
 * returns the next free index, so a parent can chain fragments one after another. Several
 * factories store their arguments in small holder classes (BrandHolder, PopoverState,
 * LabelFieldState) and hand that holder's Invoke to a NodeRenderFragment as the render delegate.
 * Asset URLs carry SYS.cacheByAppVersion as a query string, so cached images are refetched when
 * that value changes.
 */
using System;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Fun.Blazor;
using Fun.Css.Internal;
using FSharp.Data.Adaptive;
using Unit = Microsoft.FSharp.Core.Unit;

#nullable enable

namespace LanriNor.Client.Share
{
    public static partial class BasicControls
    {
        /// <summary>
        /// Renders an empty div with a fixed height and flex-shrink 0, so a flex column cannot
        /// squeeze the gap. The interpolated {0} just writes the literal 0. The element and its
        /// style use two sequence numbers, so spaceV(20) at index 5 writes the div at 5, the style
        /// at 6 and returns 7.
        /// </summary>
        public static NodeRenderFragment spaceV(int x) => new(
            (comp, builder, index) =>
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", $"height: {x}px; flex-shrink: {0}; ");
                builder.CloseElement();
                return index + 2;
            });

        /// <summary>
        /// Presets of 10, 20, 30, 50 and 80 px; being property getters, each read builds a new
        /// fragment.
        /// </summary>
        public static NodeRenderFragment spaceV1 => spaceV(10);
        public static NodeRenderFragment spaceV2 => spaceV(20);
        public static NodeRenderFragment spaceV3 => spaceV(30);
        public static NodeRenderFragment spaceV4 => spaceV(50);
        public static NodeRenderFragment spaceV5 => spaceV(80);

        /// <summary>
        /// Horizontal counterpart of spaceV: the same two frames and the same index + 2 result, but
        /// setting width instead of height.
        /// </summary>
        public static NodeRenderFragment spaceH(int x) => new(
            (comp, builder, index) =>
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", $"width: {x}px; flex-shrink: {0}; ");
                builder.CloseElement();
                return index + 2;
            });

        public static NodeRenderFragment spaceH1 => spaceH(10);
        public static NodeRenderFragment spaceH2 => spaceH(20);
        public static NodeRenderFragment spaceH3 => spaceH(30);
        public static NodeRenderFragment spaceH4 => spaceH(50);
        public static NodeRenderFragment spaceH5 => spaceH(80);

        /// <summary>
        /// The BrandHolder keeps rightsNode, and its Invoke becomes the render delegate, so the
        /// brand layout is drawn around whatever node the caller passes.
        /// </summary>
        public static NodeRenderFragment brand(NodeRenderFragment rightsNode) =>
            new(new BrandHolder(rightsNode).Invoke);

        /// <summary>
        /// Renders a centered flex div holding a MudImage whose Src and Height are component
        /// parameters. Sequence use from index 0: div 0, class 1, component 2, Src 3 (via the
        /// AttrRenderFragment, which returns 4), Height 4, and the method returns 5.
        /// </summary>
        public static NodeRenderFragment avatar(int a) => new(
            (comp, builder, index) =>
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "class", "d-flex justify-center");
                builder.OpenComponent<MudBlazor.MudImage>(index + 2);
                // The app version in the query string makes the browser fetch the image again
                // after a version change instead of using a stale copy.
                var src = $"/_content/LanriNor.Web.Client.Share/assets/avatar.png?{SYS.cacheByAppVersion}";
                var next = new AttrRenderFragment((c, b, i) =>
                        {
                            b.AddAttribute(i, "Src", src);
                            return i + 1;
                        })
                    .Invoke(comp, builder, index + 3);
                // The height is cast to int? before boxing, so the attribute value is a nullable
                // int rather than a plain int.
                builder.AddAttribute(next, "Height", (int?)a);
                builder.CloseComponent();
                builder.CloseElement();
                return next + 1;
            });


        /// <summary>
        /// A fixed div covering the whole viewport at z-index -1, so it sits behind all page
        /// content; the surface palette colour shows while the image loads or where it does not
        /// cover.
        /// </summary>
        public static NodeRenderFragment lightBackground => new(
            (comp, builder, index) =>
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(
                    index + 1,
                    "style",
                    $"background-image: url('/_content/LanriNor.Web.Client.Share/assets/bg.jpg?{SYS.cacheByAppVersion}'); "
                    + "background-color: var(--mud-palette-surface); "
                    + "height: 100%; "
                    + "width: 100%; "
                    + "top: 0px; "
                    + "left: 0px; "
                    + "right: 0px; "
                    + "bottom: 0px; "
                    + "position: fixed; "
                    + "z-index: -1; ");
                builder.CloseElement();
                return index + 2;
            });

        /// <summary>
        /// Same full-screen, behind-content layout as lightBackground, but with the dark image, the
        /// background palette colour and a 90% invert filter applied to the div.
        /// </summary>
        public static NodeRenderFragment darkBackground => new(
            (comp, builder, index) =>
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(
                    index + 1,
                    "style",
                    $"filter: invert(90%); background-image: url('/_content/LanriNor.Web.Client.Share/assets/bg-dark.jpg?{SYS.cacheByAppVersion}'); "
                    + "background-color: var(--mud-palette-background); "
                    + "height: 100%; "
                    + "width: 100%; "
                    + "top: 0px; "
                    + "left: 0px; "
                    + "right: 0px; "
                    + "bottom: 0px; "
                    + "position: fixed; "
                    + "z-index: -1; ");
                builder.CloseElement();
                return index + 2;
            });

        /// <summary>
        /// Mutable holder for an F# async callback; callback and Fn read and write the same
        /// storage, so code that shares the CallbackRef sees a replaced callback.
        /// </summary>
        [Serializable]
        public sealed class CallbackRef<T>
        {
            public FSharpFunc<Unit, Task<T>> callback;

            public FSharpFunc<Unit, Task<T>> Fn
            {
                get => callback;
                set => callback = value;
            }

            public CallbackRef(FSharpFunc<Unit, Task<T>> fn)
            {
                callback = fn;
            }

            /// <summary>
            /// Formats the instance with F#'s "%+A" structured printer, which shows the members by
            /// name.
            /// </summary>
            public override string ToString() =>
                ExtraTopLevelOperators.PrintFormatToString(
                        new PrintfFormat<FSharpFunc<CallbackRef<T>, string>, Unit, string, string, CallbackRef<T>>("%+A"))
                    .Invoke(this);
        }

        internal sealed partial class BrandHolder
        {
            /// <summary>
            /// The node passed to brand, kept for the holder's Invoke to render.
            /// </summary>
            public NodeRenderFragment rightsNode;

            public BrandHolder(NodeRenderFragment rightsNode)
            {
                this.rightsNode = rightsNode;
            }
        }

        internal sealed partial class PopoverState
        {
            /// <summary>
            /// Captures the popover arguments together with the open flag, so the holder's Invoke
            /// can read all of them while it renders.
            /// </summary>
            public NodeRenderFragment triggerNode;
            public NodeRenderFragment popNode;
            public FSharpOption<AttrRenderFragment>? containerAttr;
            /// <summary>
            /// Adaptive flag that the render function creates with false, so a newly built popover
            /// state starts closed.
            /// </summary>
            public ChangeableValue<bool> isOpen;

            public PopoverState(
                NodeRenderFragment triggerNode,
                NodeRenderFragment popNode,
                FSharpOption<AttrRenderFragment>? containerAttr,
                ChangeableValue<bool> isOpen)
            {
                this.triggerNode = triggerNode;
                this.popNode = popNode;
                this.containerAttr = containerAttr;
                this.isOpen = isOpen;
            }
        }

        internal sealed partial class LabelFieldState
        {
            /// <summary>
            /// Holds the options of LabelField.Create after its defaults are applied, for the
            /// holder's Invoke to render from.
            /// </summary>
            public FSharpOption<string>? label;
            public FSharpOption<NodeRenderFragment>? labelNode;
            public FSharpOption<NodeRenderFragment>? valueNode;
            public FSharpOption<NodeRenderFragment>? editNode;
            public FSharpOption<CombineKeyValue>? containerStyle;
            public object? fieldValue;
            public bool readOnly;
            public string labelWidth;
            /// <summary>
            /// Filled from the width argument of LabelField.Create (default "100%"), not from
            /// labelWidth.
            /// </summary>
            public string labelWidthValue;
            public int minHeightValue;

            public LabelFieldState(
                FSharpOption<string>? label,
                FSharpOption<NodeRenderFragment>? labelNode,
                FSharpOption<NodeRenderFragment>? valueNode,
                FSharpOption<NodeRenderFragment>? editNode,
                FSharpOption<CombineKeyValue>? containerStyle,
                object? fieldValue,
                bool readOnly,
                string labelWidth,
                string labelWidthValue,
                int minHeightValue)
            {
                this.label = label;
                this.labelNode = labelNode;
                this.valueNode = valueNode;
                this.editNode = editNode;
                this.containerStyle = containerStyle;
                this.fieldValue = fieldValue;
                this.readOnly = readOnly;
                this.labelWidth = labelWidth;
                this.labelWidthValue = labelWidthValue;
                this.minHeightValue = minHeightValue;
            }
        }

        public class Popover
        {
            public static NodeRenderFragment Create(
                NodeRenderFragment triggerNode,
                NodeRenderFragment popNode,
                FSharpOption<AttrRenderFragment>? containerAttr = null
            )
            {
                // The Guid is made once per Create, so the key stays the same each time the
                // parent renders this fragment again and Blazor keeps the DIComponent, and with it
                // the open flag; a popover created anew (new content) gets a new key.
                var key = $"DIComponent-{Guid.NewGuid()}";
                return new NodeRenderFragment(
                    (comp, builder, index) =>
                    {
                        // The popover is rendered inside a DIComponent<Unit>. The key is set
                        // through an AttrRenderFragment that returns i unchanged, because SetKey
                        // uses no sequence number, so next equals index + 1.
                        builder.OpenComponent<DIComponent<Unit>>(index);
                        var next = new AttrRenderFragment(
                            (c, b, i) =>
                            {
                                b.SetKey(key);
                                return i;
                            }).Invoke(comp, builder, index + 1);
                        // RenderFn is an F# function returning a Task of the fragment; each time
                        // it is called it builds a new PopoverState with its own closed isOpen
                        // flag.
                        builder.AddAttribute(
                            next,
                            "RenderFn",
                            (object)FuncConvert.FromFunc<Unit, Task<NodeRenderFragment>>(
                                _ =>
                                {
                                    var isOpen = new ChangeableValue<bool>(false);

                                    return Task.FromResult(new NodeRenderFragment(
                                        new PopoverState(triggerNode, popNode, containerAttr, isOpen).Invoke));
                                }));
                        builder.AddAttribute(next + 1, "IsStatic", false);
                        builder.CloseComponent();
                        // Sequence use: component at index, RenderFn at index + 1, IsStatic at
                        // index + 2, so the method returns index + 3.
                        return next + 2;
                    });
            }
        }

        public partial class IconButton
        {
            /// <summary>
            /// Turns the plain options into the form Build expects: a text label becomes a content
            /// fragment, and disabled, noIcon and iconOnly become explicit Some(false) when absent.
            /// The two nulls fill Build's positional parameters in between.
            /// </summary>
            public static NodeRenderFragment Create(
                FSharpFunc<Unit, Unit> onOpen,
                FSharpOption<string>? label = null,
                FSharpOption<MudBlazor.Variant>? variant = null,
                FSharpOption<MudBlazor.Color>? color = null,
                FSharpOption<string>? icon = null,
                FSharpOption<MudBlazor.Size>? size = null,
                FSharpOption<bool>? vertical = null,
                FSharpOption<bool>? disabled = null,
                FSharpOption<bool>? noIcon = null,
                FSharpOption<bool>? iconOnly = null
            )
            {
                FSharpOption<NodeRenderFragment>? labelNode = null;
                // An F# None option is represented as null, so this test checks for Some.
                if (label != null)
                {
                    // The string is boxed once outside the lambda, and each render adds that same
                    // object as text content.
                    object content = label.Value;
                    labelNode = FSharpOption<NodeRenderFragment>.Some(new NodeRenderFragment(
                        (comp, builder, index) =>
                        {
                            builder.AddContent(index, content);
                            return index + 1;
                        }));
                }

                return Build(
                    onOpen,
                    labelNode,
                    variant,
                    color,
                    icon,
                    size,
                    vertical,
                    FSharpOption<bool>.Some(disabled?.Value ?? false),
                    null,
                    null,
                    FSharpOption<bool>.Some(noIcon?.Value ?? false),
                    FSharpOption<bool>.Some(iconOnly?.Value ?? false));
            }
        }

        public class BottomLabel
        {
            /// <summary>
            /// Lays node and label out in a centered flex column with a 5px gap; node is invoked
            /// first, so it appears above the label. Each child receives the index the previous
            /// step returned, and CloseElement takes no sequence number, so the label's result is
            /// returned unchanged.
            /// </summary>
            public static NodeRenderFragment Create(
                NodeRenderFragment label,
                NodeRenderFragment node
            ) =>
                new(
                    (comp, builder, index) =>
                    {
                        builder.OpenElement(index, "div");
                        builder.AddAttribute(
                            index + 1,
                            "style",
                            "display: flex; flex-direction: column; align-items: center; gap: 5px; ");
                        var next =
                            node(comp, builder, index + 2);

                        next =
                            label(comp, builder, next);
                        builder.CloseElement();
                        return next;
                    }
                );
        }

        public class Drawer : MudBlazor.MudDrawer, MudBlazor.Interfaces.INavigationEventReceiver
        {
            internal FSharpRef<Drawer>? @this;
            internal int pendingCount;
        }

        public class LabelField
        {
            /// <summary>
            /// Resolves each missing option to its default before building the state: readOnly
            /// true, labelWidth "120px", width "100%", minHeight 40. value None leaves fieldValue
            /// null. For example, Create(label: Some "Name") renders read-only with a 120px label,
            /// full width and a 40px minimum height.
            /// </summary>
            public static NodeRenderFragment Create(
                FSharpOption<string>? label = null,
                FSharpOption<NodeRenderFragment>? labelNode = null,
                FSharpOption<object>? value = null,
                FSharpOption<NodeRenderFragment>? valueNode = null,
                FSharpOption<NodeRenderFragment>? editNode = null,
                FSharpOption<bool>? readOnly = null,
                FSharpOption<string>? labelWidth = null,
                FSharpOption<string>? width = null,
                FSharpOption<int>? minHeight = null,
                FSharpOption<CombineKeyValue>? containerStyle = null
            )
            {
                var dvalue = value?.Value;
                var dReadOnly = readOnly?.Value ?? true;
                var dLabelWidth = labelWidth?.Value ?? "120px";
                var dWidth = width?.Value ?? "100%";
                var dMinHeight = minHeight?.Value ?? 40;

                return new NodeRenderFragment(
                    new LabelFieldState(
                        label,
                        labelNode,
                        valueNode,
                        editNode,
                        containerStyle,
                        dvalue,
                        dReadOnly,
                        dLabelWidth,
                        dWidth,
                        dMinHeight).Invoke);
            }
        }
    }
}

/*
 * Renders a MudButton for picking a machine. Its attributes are chained through small wrapper
 * fragments, and each wrapper adds one step after the one it wraps. Clicking the button shows the
 * machine dialog. Picking a machine in that dialog closes it and sends Some of the machine's Nr to
 * setMachine. When a machine is set, the button shows its name and a clear icon, and the clear
 * icon sends None to setMachine. setMachine is the only path by which the selection changes, and
 * the picking dialog, the clear icon and the button all share it.
 */
using System;
using System.Collections.Generic;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share.Machine;

namespace RenderFragments
{
    internal static partial class MachineRenderHelpers
    {
        /// <summary>
        /// Adds the start icon, color, size and variant at index through index + 3 and returns
        /// index + 4. The icon is given as SVG path markup in a string.
        /// </summary>
        internal sealed class StartIconAttributes
        {
            public MudBlazor.Size Size;
            public MudBlazor.Color Color;
            public MudBlazor.Variant Variant;

            public StartIconAttributes(MudBlazor.Size size, MudBlazor.Color color, MudBlazor.Variant variant)
            {
                Size = size;
                Color = color;
                Variant = variant;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "StartIcon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M18 2H6c-1.1 0-2 .9-2 2v16c0 1.1.9 2 2 2h12c1.1 0 2-.9 2-2V4c0-1.1-.9-2-2-2zM6 4h5v8l-2.5-1.5L6 12V4z\"/>");
                builder.AddAttribute(index + 1, "Color", (object)Color);
                builder.AddAttribute(index + 2, "Size", (object)Size);
                builder.AddAttribute(index + 3, "Variant", (object)Variant);
                return index + 4;
            }
        }

        /// <summary>
        /// Built for one open dialog and holds that dialog's props, so it can close that same
        /// dialog.
        /// </summary>
        internal sealed class MachineSelectedHandler : FSharpFunc<MachineBrief, Unit>
        {
            public FSharpFunc<FSharpOption<int>, Unit> setMachine;
            public LanriNor.Client.Share.Dialogs.FunDialogProps ctx;

            internal MachineSelectedHandler(FSharpFunc<FSharpOption<int>, Unit> setMachine, LanriNor.Client.Share.Dialogs.FunDialogProps ctx)
            {
                this.setMachine = setMachine;
                this.ctx = ctx;
            }

            public override Unit Invoke(MachineBrief selected)
            {
                // The dialog is closed before the new id is stored.
                ctx.Close.Invoke(null);
                // Only a picked machine sets a value; the dialog's close callback alone leaves the
                // selection unchanged.
                return setMachine.Invoke(FSharpOption<int>.Some(selected.Nr));
            }
        }

        /// <summary>
        /// Called with the props of the dialog being opened. It returns the dialog body wired to
        /// those props.
        /// </summary>
        internal sealed class MachineDialogFactory : FSharpFunc<LanriNor.Client.Share.Dialogs.FunDialogProps, NodeRenderFragment>
        {
            public FSharpOption<bool> autoSelect;
            public FSharpFunc<FSharpOption<int>, Unit> setMachine;
            public FSharpOption<MachineBrief> machine;

            internal MachineDialogFactory(FSharpOption<bool> autoSelect, FSharpFunc<FSharpOption<int>, Unit> setMachine, FSharpOption<MachineBrief> machine)
            {
                this.autoSelect = autoSelect;
                this.setMachine = setMachine;
                this.machine = machine;
            }

            public override NodeRenderFragment Invoke(LanriNor.Client.Share.Dialogs.FunDialogProps ctx)
            {
                // The current machine is passed in so the dialog can start from it; autoSelect is
                // forwarded as given.
                return LanriNor.Client.Components.Machine.MachineDialog.Create(machine, ctx.Close, new MachineSelectedHandler(setMachine, ctx), autoSelect);
            }
        }

        internal sealed class OpenDialogClickHandler
        {
            public FSharpOption<bool> autoSelect;
            public IComponentHook hook;
            public FSharpFunc<FSharpOption<int>, Unit> setMachine;
            public FSharpOption<MachineBrief> machine;

            public OpenDialogClickHandler(FSharpOption<bool> autoSelect, IComponentHook hook, FSharpFunc<FSharpOption<int>, Unit> setMachine, FSharpOption<MachineBrief> machine)
            {
                this.autoSelect = autoSelect;
                this.hook = hook;
                this.setMachine = setMachine;
                this.machine = machine;
            }

            internal void Invoke(MouseEventArgs args)
            {
                // Small max width with FullWidth makes the dialog fill that small width rather
                // than shrinking to its content.
                var options = new DialogOptions
                {
                    MaxWidth = MaxWidth.Small,
                    FullWidth = true
                };
                // Shows the dialog through the hook. Each click builds a new factory over the
                // current machine and setter.
                LanriNor.Client.Share.Dialogs.ShowDialog(hook, options, new MachineDialogFactory(autoSelect, setMachine, machine));
            }
        }

        internal sealed class OnClickAttributeFragment
        {
            public FSharpOption<bool> autoSelect;
            public IComponentHook hook;
            public FSharpFunc<FSharpOption<int>, Unit> setMachine;
            public FSharpOption<MachineBrief> machine;
            public AttrRenderFragment render;

            public OnClickAttributeFragment(FSharpOption<bool> autoSelect, IComponentHook hook, FSharpFunc<FSharpOption<int>, Unit> setMachine, FSharpOption<MachineBrief> machine, AttrRenderFragment render)
            {
                this.autoSelect = autoSelect;
                this.hook = hook;
                this.setMachine = setMachine;
                this.machine = machine;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The wrapped attributes are written first, and OnClick takes the index they
                // return. With the icon attributes at 1 through 4, next is 5, and 6 is returned.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute<MouseEventArgs>(next, "OnClick",
                    EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new OpenDialogClickHandler(autoSelect, hook, setMachine, machine).Invoke)));
                return next + 1;
            }
        }

        internal sealed class FullWidthFragment
        {
            public AttrRenderFragment render;
            public bool FullWidthValue;

            public FullWidthFragment(AttrRenderFragment render, bool fullWidthValue)
            {
                this.render = render;
                FullWidthValue = fullWidthValue;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Writes FullWidth at the index the inner chain returned and takes one more
                // number.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "FullWidth", FullWidthValue);
                return next + 1;
            }
        }

        internal sealed class DisabledFragment
        {
            public bool IsDisabled;
            public AttrRenderFragment render;

            public DisabledFragment(bool isDisabled, AttrRenderFragment render)
            {
                IsDisabled = isDisabled;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Disabled is the outermost step of the chain, so it takes the last attribute
                // number.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Disabled", IsDisabled);
                return next + 1;
            }
        }

        internal sealed class ObjectContentFragment
        {
            public object Content;

            public ObjectContentFragment(object content)
            {
                Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Writes the content as a single frame and uses one sequence number.
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        internal sealed class BoxedContentFragment
        {
            public object Content;

            public BoxedContentFragment(object content)
            {
                Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Behaves exactly like ObjectContentFragment: the content goes in at one sequence
                // number.
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        internal sealed class ClearMachineHandler
        {
            public FSharpFunc<FSharpOption<int>, Unit> setMachine;

            public ClearMachineHandler(FSharpFunc<FSharpOption<int>, Unit> setMachine)
            {
                this.setMachine = setMachine;
            }

            internal void Invoke(MouseEventArgs args)
            {
                // Sends None to setMachine, which clears the selection.
                setMachine.Invoke(null);
            }
        }

        internal sealed class ClearIconFragment
        {
            public FSharpFunc<FSharpOption<int>, Unit> setMachine;

            public ClearIconFragment(FSharpFunc<FSharpOption<int>, Unit> setMachine)
            {
                this.setMachine = setMachine;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The clear icon is its own MudIcon component inside the button's child content,
                // so it can carry its own click handling.
                builder.OpenComponent<MudIcon>(index);
                builder.AddAttribute(index + 1, "style", "margin-left: 10px; ");
                builder.AddAttribute(index + 2, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
                // Stop propagation keeps the click on the clear icon from reaching the surrounding
                // button, which would otherwise open the dialog as well.
                builder.AddEventStopPropagationAttribute(index + 3, "onclick", true);
                builder.AddEventPreventDefaultAttribute(index + 4, "onclick", true);
                // Clearing sets the selection to None, so the button goes back to the placeholder
                // label.
                builder.AddAttribute<MouseEventArgs>(index + 5, "onclick",
                    EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ClearMachineHandler(setMachine).Invoke)));
                builder.CloseComponent();
                // Six sequence numbers, index through index + 5, are used by the icon component
                // and its attributes.
                return index + 6;
            }
        }

        internal sealed partial class NodeListFragment
        {
            /// <summary>
            /// The list is enumerated on every render. An empty list returns the index unchanged.
            /// </summary>
            public IEnumerable<NodeRenderFragment> renders;

            public NodeListFragment(IEnumerable<NodeRenderFragment> renders)
            {
                this.renders = renders;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Each fragment starts where the one before it ended.
                int next = index;
                foreach (NodeRenderFragment node in renders)
                {
                    next = node.Invoke(comp, builder, next);
                }
                return next;
            }
        }

        internal sealed class OptionalComponentInvoker
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public OptionalComponentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // A None component passes null. The fragment starts at sequence number 0 because
                // it renders into the child content's own builder.
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        internal sealed class MachineButtonFragment
        {
            public FSharpOption<bool> autoSelect;
            public FSharpOption<bool> fullwidth;
            public FSharpOption<MudBlazor.Variant> variant;
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public bool IsDisabled;
            public MudBlazor.Size Size;
            public MudBlazor.Color Color;
            public FSharpFunc<FSharpOption<int>, Unit> setMachine;
            public FSharpOption<MachineBrief> machine;

            public MachineButtonFragment(FSharpOption<bool> autoSelect, FSharpOption<bool> fullwidth, FSharpOption<MudBlazor.Variant> variant, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, bool isDisabled, MudBlazor.Size size, MudBlazor.Color color, FSharpFunc<FSharpOption<int>, Unit> setMachine, FSharpOption<MachineBrief> machine)
            {
                this.autoSelect = autoSelect;
                this.fullwidth = fullwidth;
                this.variant = variant;
                this.hook = hook;
                this.i18n = i18n;
                IsDisabled = isDisabled;
                Size = size;
                Color = color;
                this.setMachine = setMachine;
                this.machine = machine;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudButton>(index);

                // Without a variant the button uses Variant.Text.
                MudBlazor.Variant buttonVariant = Operators.DefaultArg(variant, MudBlazor.Variant.Text);
                var iconAttributes = new AttrRenderFragment(new StartIconAttributes(Size, Color, buttonVariant).Invoke);
                var clickAttributes = new AttrRenderFragment(new OnClickAttributeFragment(autoSelect, hook, setMachine, machine, iconAttributes).Invoke);
                // If fullwidth is not given, the button keeps its natural width.
                bool isFullWidth = Operators.DefaultArg(fullwidth, false);
                var fullWidthAttributes = new AttrRenderFragment(new FullWidthFragment(clickAttributes, isFullWidth).Invoke);
                // The attribute chain runs inside out: icon, colour, size and variant first, then
                // OnClick, FullWidth and Disabled, each taking the next index.
                var attributes = new AttrRenderFragment(new DisabledFragment(IsDisabled, fullWidthAttributes).Invoke);

                var content = new List<NodeRenderFragment>();
                // With no machine resolved the localized placeholder is shown and there is no
                // clear icon, because there is nothing to clear.
                if (machine == null)
                {
                    // The placeholder uses the same translation key as the machine editor's title.
                    object label = i18n.tran("WTT.frmRoleRights.lblMachines", Array.Empty<object>());
                    content.Add(new NodeRenderFragment(new ObjectContentFragment(label).Invoke));
                }
                else
                {
                    // The name is boxed to object so that AddContent writes it as text.
                    object name = machine.Value.Name;
                    content.Add(new NodeRenderFragment(new BoxedContentFragment(name).Invoke));
                    content.Add(new NodeRenderFragment(new ClearIconFragment(setMachine).Invoke));
                }
                var childContent = new NodeRenderFragment(new NodeListFragment(content).Invoke);

                // With index 0 the button opens at 0 and the attributes fill 1 through 7: icon
                // attributes at 1 to 4, OnClick at 5, FullWidth at 6 and Disabled at 7. next is 8,
                // ChildContent goes at 8, and 9 is returned.
                int next = attributes.Invoke(comp, builder, index + 1);
                // The component is passed in so the clear icon's event callback is bound to it and
                // triggers its re-render.
                builder.AddAttribute(next, "ChildContent", (object)new RenderFragment(new OptionalComponentInvoker(childContent, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }
    }
}

/*
 * Builds Blazor render fragments for three MudSwitch<bool> toggles and for an int value binding,
 * all as small closure classes whose Invoke writes into a RenderTreeBuilder. Every attribute
 * fragment takes the next free sequence number and returns the number after the ones it used, so
 * fragments can be nested or chained and each attribute still gets its own number. Each switch
 * class opens a MudSwitch<bool>, runs a chain of label, colour and value-binding fragments, then
 * adds Disabled and closes the component. The factory classes are F# functions that turn a
 * (current value, change handler) pair into a constant adaptive render node. Toggles flow back out
 * through EventCallbacks that call the captured F# handler.
 */
using MudBlazor;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using LanriNor.Client.Logistics.SmartBooker;
using LanriNor.Client.Components;
using LanriNor.Share.Logistics;
using Fun.Blazor.Operators;
using static Microsoft.FSharp.Core.FSharpOption<object>;

namespace LanriNor.Client.Logistics.SmartBooker;

public static partial class GeneralConfigView
{
    /// <summary>
    /// Binds the one-assembly switch: the current bool goes out as Value, and user toggles come
    /// back through ChangeHandler, which is wrapped in NoSoundSetter before it becomes the
    /// ValueChanged callback.
    /// </summary>
    internal sealed class OneAssemblySwitchBinding
    {
        public bool value;
        public FSharpFunc<bool, Unit> ChangeHandler;

        public OneAssemblySwitchBinding(bool value, FSharpFunc<bool, Unit> changeHandler)
        {
            this.value = value;
            ChangeHandler = changeHandler;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // "Value" and "ValueChanged" are written at consecutive numbers and the method
            // returns index + 2. A caller that adds anything after this must start at the returned
            // number, or two attributes would share a sequence number.
            builder.AddAttribute(index, "Value", value);
            // The callback is created with comp as its receiver, so Blazor runs the toggle through
            // that component's event handling, which for a ComponentBase re-renders it after the
            // handler runs.
            builder.AddAttribute(index + 1, "ValueChanged", EventCallback.Factory.Create<bool>(comp, new Action<bool>(new NoSoundSetter(ChangeHandler).Invoke)));
            return index + 2;
        }
    }

    /// <summary>
    /// Runs two attribute fragments back to back and feeds the number returned by the first into
    /// the second, so their attributes get consecutive numbers that do not overlap; the result is
    /// whatever the second fragment returns.
    /// </summary>
    internal sealed class ChainedRenderFragment
    {
        public AttrRenderFragment render;
        public AttrRenderFragment render2;

        public ChainedRenderFragment(AttrRenderFragment render, AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            return render2.Invoke(comp, builder, next);
        }
    }

    /// <summary>
    /// Renders the one-assembly or tool-list toggle as a MudSwitch&lt;bool&gt;; isDisabled, i18n
    /// and the (value, handler) pair are captured when the factory builds it.
    /// </summary>
    internal sealed class OneAssemblySwitch
    {
        public bool isDisabled;
        public I18n i18n;
        public Tuple<bool, FSharpFunc<bool, Unit>> binding;

        public OneAssemblySwitch(bool isDisabled, I18n i18n, Tuple<bool, FSharpFunc<bool, Unit>> binding)
        {
            this.isDisabled = isDisabled;
            this.i18n = i18n;
            this.binding = binding;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The component takes index and its attributes start at index + 1; all attributes have
            // to be added before CloseComponent.
            builder.OpenComponent<MudSwitch<bool>>(index);
            // The label is translated inside Invoke, so the key is looked up each time this
            // fragment renders, not when the factory runs.
            var label = i18n.tran("Widgets.Logistics.EnableOneAssemblyOrToolListTransact", Array.Empty<object>());
            var labelAttr = new AttrRenderFragment(new LabelAttributeRenderer2(label).Invoke);
            var colorAttr = new AttrRenderFragment(new ColorAttributeRenderer2(labelAttr).Invoke);
            var checkedAttr = new AttrRenderFragment(new OneAssemblySwitchBinding(binding.Item1, binding.Item2).Invoke);
            // colorAttr already wraps labelAttr, so the chain writes the label-and-colour part
            // first and the value binding after it.
            var attrs = new AttrRenderFragment(new ChainedRenderFragment(colorAttr, checkedAttr).Invoke);
            var next = attrs.Invoke(comp, builder, index + 1);
            // Disabled is written last, at the number the whole chain hands back.
            builder.AddAttribute(next, "Disabled", isDisabled);
            builder.CloseComponent();
            // Returns one past Disabled, so anything rendered after this switch starts at a fresh
            // sequence number.
            return next + 1;
        }
    }

    /// <summary>
    /// F# function from a (current value, change handler) pair to an adaptive render node;
    /// isDisabled and i18n are fixed for each factory instance, so a change in either needs a new
    /// factory.
    /// </summary>
    internal sealed class OneAssemblySwitchFactory : FSharpFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public bool isDisabled;
        public I18n i18n;

        internal OneAssemblySwitchFactory(bool isDisabled, I18n i18n)
        {
            this.isDisabled = isDisabled;
            this.i18n = i18n;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Unit>> binding)
        {
            var node = new NodeRenderFragment(new OneAssemblySwitch(isDisabled, i18n, binding).Invoke);
            // AValModule.constant gives a value that never signals a change, so the switch only
            // shows a new value or handler when Invoke is called again with a new pair.
            return AValModule.constant(node);
        }
    }

    /// <summary>
    /// Writes the Label parameter at the given number and returns the next number.
    /// </summary>
    internal sealed class LabelAttribute
    {
        public string LabelText;

        public LabelAttribute(string labelText)
        {
            LabelText = labelText;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Label", LabelText);
            return index + 1;
        }
    }

    /// <summary>
    /// Decorator that runs the wrapped fragment first and then adds Color = Primary at the number
    /// it returned, so the colour always comes after whatever the inner fragment wrote.
    /// </summary>
    internal sealed class ColorAttribute
    {
        public AttrRenderFragment render;

        public ColorAttribute(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Color", Color.Primary);
            return next + 1;
        }
    }

    /// <summary>
    /// Adapts an F# bool -&gt; unit function to Action&lt;bool&gt; for EventCallback.Factory; the
    /// Unit result is discarded.
    /// </summary>
    internal sealed class BoolChangeForwarder
    {
        public FSharpFunc<bool, Unit> ChangeHandler;

        public BoolChangeForwarder(FSharpFunc<bool, Unit> changeHandler)
        {
            ChangeHandler = changeHandler;
        }

        internal void Invoke(bool value)
        {
            ChangeHandler.Invoke(value);
        }
    }

    /// <summary>
    /// Value and ValueChanged pair for the auto-increase switch; like the other bindings it uses
    /// two consecutive numbers and returns index + 2.
    /// </summary>
    internal sealed class AutoIncreaseSwitchBinding
    {
        public bool value;
        public FSharpFunc<bool, Unit> ChangeHandler;

        public AutoIncreaseSwitchBinding(bool value, FSharpFunc<bool, Unit> changeHandler)
        {
            this.value = value;
            ChangeHandler = changeHandler;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", value);
            builder.AddAttribute(index + 1, "ValueChanged", EventCallback.Factory.Create<bool>(comp, new Action<bool>(new BoolChangeForwarder(ChangeHandler).Invoke)));
            return index + 2;
        }
    }

    /// <summary>
    /// Same two-step chain as ChainedRenderFragment: the second fragment starts where the first one
    /// stopped.
    /// </summary>
    internal sealed class AutoIncreaseChain
    {
        public AttrRenderFragment render;
        public AttrRenderFragment render2;

        public AutoIncreaseChain(AttrRenderFragment render, AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            return render2.Invoke(comp, builder, next);
        }
    }

    /// <summary>
    /// Auto-increase toggle. Traced from index 0: OpenComponent at 0, then Label at 1, Color at 2,
    /// Value at 3, ValueChanged at 4, Disabled at 5, and the method returns 6.
    /// </summary>
    internal sealed class AutoIncreaseSwitch
    {
        public bool isDisabled;
        public I18n i18n;
        public Tuple<bool, FSharpFunc<bool, Unit>> binding;

        public AutoIncreaseSwitch(bool isDisabled, I18n i18n, Tuple<bool, FSharpFunc<bool, Unit>> binding)
        {
            this.isDisabled = isDisabled;
            this.i18n = i18n;
            this.binding = binding;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudSwitch<bool>>(index);
            var label = i18n.tran("Widgets.Logistics.EnableAllowAutoIncrease", Array.Empty<object>());
            var labelAttr = new AttrRenderFragment(new LabelAttribute(label).Invoke);
            var colorAttr = new AttrRenderFragment(new ColorAttribute(labelAttr).Invoke);
            var checkedAttr = new AttrRenderFragment(new AutoIncreaseSwitchBinding(binding.Item1, binding.Item2).Invoke);
            var attrs = new AttrRenderFragment(new AutoIncreaseChain(colorAttr, checkedAttr).Invoke);
            // Starts at index + 1 because index itself is already taken by OpenComponent.
            var next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Disabled", isDisabled);
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Factory for the auto-increase switch, with the same contract as OneAssemblySwitchFactory: a
    /// constant node for each (value, handler) pair.
    /// </summary>
    internal sealed class AutoIncreaseSwitchFactory : FSharpFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public bool isDisabled;
        public I18n i18n;

        internal AutoIncreaseSwitchFactory(bool isDisabled, I18n i18n)
        {
            this.isDisabled = isDisabled;
            this.i18n = i18n;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Unit>> binding)
        {
            var node = new NodeRenderFragment(new AutoIncreaseSwitch(isDisabled, i18n, binding).Invoke);
            return AValModule.constant(node);
        }
    }

    /// <summary>
    /// Label fragment used by RequireUserSwitch; it writes one attribute and returns index + 1.
    /// </summary>
    internal sealed class AutoIncreaseLabelAttribute
    {
        public string LabelText;

        public AutoIncreaseLabelAttribute(string labelText)
        {
            LabelText = labelText;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Label", LabelText);
            return index + 1;
        }
    }

    /// <summary>
    /// Colour decorator that RequireUserSwitch wraps around its label fragment, adding Color after
    /// the label's number.
    /// </summary>
    internal sealed class AutoIncreaseColorAttribute
    {
        public AttrRenderFragment render;

        public AutoIncreaseColorAttribute(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Color", Color.Primary);
            return next + 1;
        }
    }

    /// <summary>
    /// Forwards a toggle to the F# handler; RequireUserSwitchBinding uses it to build its
    /// ValueChanged callback.
    /// </summary>
    internal sealed class AutoIncreaseChangeForwarder
    {
        public FSharpFunc<bool, Unit> ChangeHandler;

        public AutoIncreaseChangeForwarder(FSharpFunc<bool, Unit> changeHandler)
        {
            ChangeHandler = changeHandler;
        }

        internal void Invoke(bool value)
        {
            ChangeHandler.Invoke(value);
        }
    }

    /// <summary>
    /// Value and ValueChanged pair for the require-user switch, numbered at index and index + 1.
    /// </summary>
    internal sealed class RequireUserSwitchBinding
    {
        public bool value;
        public FSharpFunc<bool, Unit> ChangeHandler;

        public RequireUserSwitchBinding(bool value, FSharpFunc<bool, Unit> changeHandler)
        {
            this.value = value;
            ChangeHandler = changeHandler;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", value);
            builder.AddAttribute(index + 1, "ValueChanged", EventCallback.Factory.Create<bool>(comp, new Action<bool>(new AutoIncreaseChangeForwarder(ChangeHandler).Invoke)));
            return index + 2;
        }
    }

    /// <summary>
    /// Chains the label-and-colour fragment with the binding, passing the number along between
    /// them.
    /// </summary>
    internal sealed class RequireUserChain
    {
        public AttrRenderFragment render;
        public AttrRenderFragment render2;

        public RequireUserChain(AttrRenderFragment render, AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            return render2.Invoke(comp, builder, next);
        }
    }

    /// <summary>
    /// Toggle for the RequireSelectUser setting; it is numbered like AutoIncreaseSwitch and uses
    /// the six numbers from index to index + 5.
    /// </summary>
    internal sealed class RequireUserSwitch
    {
        public bool isDisabled;
        public I18n i18n;
        public Tuple<bool, FSharpFunc<bool, Unit>> binding;

        public RequireUserSwitch(bool isDisabled, I18n i18n, Tuple<bool, FSharpFunc<bool, Unit>> binding)
        {
            this.isDisabled = isDisabled;
            this.i18n = i18n;
            this.binding = binding;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudSwitch<bool>>(index);
            var label = i18n.tran("Widgets.Logistics.RequireSelectUser", Array.Empty<object>());
            var labelAttr = new AttrRenderFragment(new AutoIncreaseLabelAttribute(label).Invoke);
            var colorAttr = new AttrRenderFragment(new AutoIncreaseColorAttribute(labelAttr).Invoke);
            var checkedAttr = new AttrRenderFragment(new RequireUserSwitchBinding(binding.Item1, binding.Item2).Invoke);
            var attrs = new AttrRenderFragment(new RequireUserChain(colorAttr, checkedAttr).Invoke);
            var next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Disabled", isDisabled);
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Factory for the require-user switch; each call wraps a new RequireUserSwitch in a constant
    /// adaptive value.
    /// </summary>
    internal sealed class RequireUserSwitchFactory : FSharpFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public bool isDisabled;
        public I18n i18n;

        internal RequireUserSwitchFactory(bool isDisabled, I18n i18n)
        {
            this.isDisabled = isDisabled;
            this.i18n = i18n;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Unit>> binding)
        {
            var node = new NodeRenderFragment(new RequireUserSwitch(isDisabled, i18n, binding).Invoke);
            return AValModule.constant(node);
        }
    }

    /// <summary>
    /// Label fragment with the same shape as LabelAttribute: one attribute, then it returns index +
    /// 1.
    /// </summary>
    internal sealed class TextLabelAttribute
    {
        public string LabelText;

        public TextLabelAttribute(string labelText)
        {
            LabelText = labelText;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Label", LabelText);
            return index + 1;
        }
    }

    /// <summary>
    /// Decorator that adds FullWidth = true after the inner fragment's attributes; wrapping a label
    /// fragment from index 0 writes Label at 0 and FullWidth at 1, and returns 2.
    /// </summary>
    internal sealed class FullWidthAttribute
    {
        public AttrRenderFragment render;

        public FullWidthAttribute(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "FullWidth", true);
            return next + 1;
        }
    }

    /// <summary>
    /// int counterpart of BoolChangeForwarder, adapting an F# int -&gt; unit function to
    /// Action&lt;int&gt;.
    /// </summary>
    internal sealed class IntChangeForwarder
    {
        public FSharpFunc<int, Unit> ChangeHandler;

        public IntChangeForwarder(FSharpFunc<int, Unit> changeHandler)
        {
            ChangeHandler = changeHandler;
        }

        internal void Invoke(int value)
        {
            ChangeHandler.Invoke(value);
        }
    }

    /// <summary>
    /// int counterpart of the bool bindings: Value at index, an EventCallback&lt;int&gt;
    /// ValueChanged at index + 1, and it returns index + 2 so a following fragment starts after
    /// both.
    /// </summary>
    internal sealed class IntValueBinding
    {
        public int value;
        public FSharpFunc<int, Unit> ChangeHandler;

        public IntValueBinding(int value, FSharpFunc<int, Unit> changeHandler)
        {
            this.value = value;
            ChangeHandler = changeHandler;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", value);
            builder.AddAttribute(index + 1, "ValueChanged", EventCallback.Factory.Create<int>(comp, new Action<int>(new IntChangeForwarder(ChangeHandler).Invoke)));
            return index + 2;
        }
    }
}

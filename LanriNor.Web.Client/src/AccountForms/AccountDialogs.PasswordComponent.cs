/*
 * Renders a MudBlazor text field for re-entering a new password, made of small attribute-writing
 * pieces. Each piece runs the piece it wraps, then adds one attribute at the sequence number that
 * piece returned and passes on the next free number. PasswordFieldComponent opens the component
 * and chains label, Disabled, InputType, Adornment, AdornmentIcon and AdornmentColor. It then adds
 * Value/ValueChanged, followed by Error and ErrorText from the current error list, and closes the
 * component. The returned number is where the caller's next render step may continue.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Fun.Blazor;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace AccountForms;

internal static partial class AccountDialogs
{
    /// <summary>
    /// Appends Disabled after whatever the wrapped fragment wrote, following the chain pattern that
    /// the other wrapping fragments here also use.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class DisabledAttributeFragment
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment render;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool Disabled;

        public DisabledAttributeFragment(Fun.Blazor.AttrRenderFragment render, bool disabled)
        {
            this.render = render;
            this.Disabled = disabled;
        }

        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // The wrapped fragment runs first and returns the next free sequence number, which
            // this attribute then takes.
            int a = render.Invoke(comp, builder, index);
            builder.AddAttribute(a, "Disabled", Disabled);
            // Advancing by one keeps sequence numbers unique for the fragment that wraps this one.
            return a + 1;
        }
    }

    /// <summary>
    /// Forces password input, so the browser masks the typed characters.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class InputTypeAttributeFragment
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment render;

        public InputTypeAttributeFragment(Fun.Blazor.AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            int a = render.Invoke(comp, builder, index);
            builder.AddAttribute(a, "InputType", MudBlazor.InputType.Password);
            return a + 1;
        }
    }

    /// <summary>
    /// Places the field's adornment at the end position.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class AdornmentAttributeFragment
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment render;

        public AdornmentAttributeFragment(Fun.Blazor.AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            int a = render.Invoke(comp, builder, index);
            builder.AddAttribute(a, "Adornment", MudBlazor.Adornment.End);
            return a + 1;
        }
    }

    /// <summary>
    /// Supplies the adornment icon as inline SVG markup rather than a named icon constant.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class AdornmentIconFragment
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment render;

        public AdornmentIconFragment(Fun.Blazor.AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            int a = render.Invoke(comp, builder, index);
            builder.AddAttribute(a, "AdornmentIcon", "<g><path d=\"M0,0h24v24H0V0z\" fill=\"none\"/></g><g><g><path d=\"M2,17h20v2H2V17z M3.15,12.95L4,11.47l0.85,1.48l1.3-0.75L5.3,10.72H7v-1.5H5.3l0.85-1.47L4.85,7L4,8.47L3.15,7l-1.3,0.75 L2.7,9.22H1v1.5h1.7L1.85,12.2L3.15,12.95z M9.85,12.2l1.3,0.75L12,11.47l0.85,1.48l1.3-0.75l-0.85-1.48H15v-1.5h-1.7l0.85-1.47 L12.85,7L12,8.47L11.15,7l-1.3,0.75l0.85,1.47H9v1.5h1.7L9.85,12.2z M23,9.22h-1.7l0.85-1.47L20.85,7L20,8.47L19.15,7l-1.3,0.75 l0.85,1.47H17v1.5h1.7l-0.85,1.48l1.3,0.75L20,11.47l0.85,1.48l1.3-0.75l-0.85-1.48H23V9.22z\"/></g></g>");
            return a + 1;
        }
    }

    /// <summary>
    /// Colours the end adornment with the Warning colour.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class AdornmentColorFragment
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment render;

        public AdornmentColorFragment(Fun.Blazor.AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            int a = render.Invoke(comp, builder, index);
            builder.AddAttribute(a, "AdornmentColor", MudBlazor.Color.Warning);
            return a + 1;
        }
    }

    /// <summary>
    /// Adapts an F# string-to-unit function into a plain method, so it can back an
    /// Action&lt;string&gt; for the event callback.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class StringCallbackAdapter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Unit> Callback;

        public StringCallbackAdapter(FSharpFunc<string, Unit> callback)
        {
            this.Callback = callback;
        }

        internal void Invoke(string value)
        {
            Callback.Invoke(value);
        }
    }

    /// <summary>
    /// Writes the two-way binding pair, the current value plus a change callback, using two
    /// consecutive sequence numbers.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ValueChangedFragment
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string value;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Unit> OnChange;

        public ValueChangedFragment(string value, FSharpFunc<string, Unit> onChange)
        {
            this.value = value;
            this.OnChange = onChange;
        }

        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // Starts at the given index without a wrapped fragment; SequenceFragment2 places it
            // after the other attributes.
            builder.AddAttribute(index, "Value", value);
            // Passing comp as the receiver makes the callback dispatch through that component.
            // Each typed change goes to the binding's setter through the adapter.
            builder.AddAttribute<string>(index + 1, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(comp, new Action<string>(new StringCallbackAdapter(OnChange).Invoke)));
            // Two attributes were written, so the next free number is index + 2; for example, 5
            // yields Value at 5, ValueChanged at 6 and a return of 7.
            return index + 2;
        }
    }

    /// <summary>
    /// Runs two fragments in order, feeding the first one's returned sequence number to the second
    /// as its start.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class SequenceFragment2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment render;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment render2;

        public SequenceFragment2(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // With render returning 9, render2 starts at 9, and its result becomes the overall
            // result.
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Starts an attribute chain by writing Error at the given index.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ErrorFlagFragment
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool HasError;

        public ErrorFlagFragment(bool hasError)
        {
            this.HasError = hasError;
        }

        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Error", HasError);
            return index + 1;
        }
    }

    /// <summary>
    /// Runs the wrapped fragment, expected here to be the error flag, then appends ErrorText at the
    /// next number.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ErrorTextFragment2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Fun.Blazor.AttrRenderFragment render;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string ErrorText;

        public ErrorTextFragment2(Fun.Blazor.AttrRenderFragment render, string errorText)
        {
            this.render = render;
            this.ErrorText = errorText;
        }

        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            int a = render.Invoke(comp, builder, index);
            builder.AddAttribute(a, "ErrorText", ErrorText);
            return a + 1;
        }
    }

    /// <summary>
    /// Holds everything needed to render one field instance: translation, permission flags, the
    /// value binding and the error list captured at creation.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class PasswordFieldComponent
    {
        public Fun.Blazor.I18n.I18n Localizer;

        public bool forMyProfile;

        public bool hasAdminRights;

        public Tuple<string, FSharpFunc<string, Unit>> binding;

        public FSharpList<string> errors;

        public PasswordFieldComponent(Fun.Blazor.I18n.I18n localizer, bool forMyProfile, bool hasAdminRights, Tuple<string, FSharpFunc<string, Unit>> binding, FSharpList<string> errors)
        {
            this.Localizer = localizer;
            this.forMyProfile = forMyProfile;
            this.hasAdminRights = hasAdminRights;
            this.binding = binding;
            this.errors = errors;
        }

        /// <summary>
        /// Opens the component at index and writes its attributes from index + 1 onward. Returns
        /// the number after the last attribute, after closing the component.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudBlazor.MudTextField<string>>(index);
            // The label text is looked up through the localizer on every render, so it follows the
            // current translation.
            string label = Localizer.tran("Settings.Profile.ReenterNewPassword", Array.Empty<object>());
            AttrRenderFragment labelFragment = new AttrRenderFragment(new LabelTextFragment(label).Invoke);
            // The field is editable when it is the user's own profile or the user has admin
            // rights; only forMyProfile = false with hasAdminRights = false disables it.
            bool disabled = !forMyProfile && !hasAdminRights;
            // Each line wraps the previous fragment, so attributes are written in the order label,
            // Disabled, InputType, Adornment, AdornmentIcon, AdornmentColor.
            AttrRenderFragment disabledFragment = new AttrRenderFragment(new DisabledAttributeFragment(labelFragment, disabled).Invoke);
            AttrRenderFragment inputTypeFragment = new AttrRenderFragment(new InputTypeAttributeFragment(disabledFragment).Invoke);
            AttrRenderFragment adornmentFragment = new AttrRenderFragment(new AdornmentAttributeFragment(inputTypeFragment).Invoke);
            AttrRenderFragment iconFragment = new AttrRenderFragment(new AdornmentIconFragment(adornmentFragment).Invoke);
            AttrRenderFragment colorFragment = new AttrRenderFragment(new AdornmentColorFragment(iconFragment).Invoke);
            AttrRenderFragment valueFragment = new AttrRenderFragment(new ValueChangedFragment(binding.Item1, binding.Item2).Invoke);
            // The value binding is appended after the styling chain, continuing from the number it
            // returns.
            AttrRenderFragment attributes = new AttrRenderFragment(new SequenceFragment2(colorFragment, valueFragment).Invoke);
            IEnumerable<string> errorList = errors;
            // Error is true whenever at least one message exists; an empty list gives false.
            AttrRenderFragment errorFlagFragment = new AttrRenderFragment(new ErrorFlagFragment(!SeqModule.IsEmpty<string>(errorList)).Invoke);
            // Messages are joined with ", ", so ["Too short", "No match"] becomes "Too short, No
            // match", and an empty list gives an empty string.
            string errorText = StringModule.Concat(", ", errorList);
            Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper errorWrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new ErrorTextFragment2(errorFlagFragment, errorText).Invoke));
            // The error attributes start from the number returned by the main attribute chain,
            // which keeps all sequence numbers inside the component distinct and increasing.
            int next = errorWrapper.Item.Invoke(comp, builder, attributes.Invoke(comp, builder, index + 1));
            // CloseComponent pairs with the OpenComponent above; the returned number lies beyond
            // every attribute written here.
            builder.CloseComponent();
            return next;
        }
    }
}

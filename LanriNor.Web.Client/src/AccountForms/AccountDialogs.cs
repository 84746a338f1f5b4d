/*
 * Builds the MudBlazor text fields of an account dialog: a profile name field, a password field
 * and a new-password field, each written into a Blazor RenderTreeBuilder. Small fragment classes
 * each write one or two component attributes at a given sequence number and return the next free
 * number. Wrapper fragments run an inner fragment first and write after it, so attribute order and
 * sequence numbers follow the nesting. Each field class opens a MudTextField, runs its fragment
 * chain from one past the component's own number, and closes the component. The factory classes
 * take a (value, setter) binding, plus an error list for the name field, and return a newly built
 * field wrapped in a constant adaptive value.
 */
namespace AccountForms
{
  internal static partial class AccountDialogs
  {
    internal sealed partial class CallbackHolder
    {
      /// <summary>
      /// Stores the function that Invoke forwards each new text value to. Invoke exists as a method
      /// group so an Action&lt;string&gt; can wrap it, which is how ValueBinding builds its
      /// ValueChanged callback.
      /// </summary>
      public CallbackHolder(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> fn)
      {
        this.Callback = fn;
      }

      internal void Invoke(string delegateArg0)
      {
        // The Unit result of the F# function is discarded, which is what lets this method fit
        // Action<string>.
        this.Callback.Invoke(delegateArg0);
      }
    }

    /// <summary>
    /// Writes the two-way binding pair for a text field: the current text under Value, and under
    /// ValueChanged a callback that passes each edited string to the stored handler. It uses the
    /// sequence numbers index and index + 1 and returns index + 2. For example, called at 3, it
    /// writes at 3 and 4 and returns 5.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ValueBinding
    {
      /// <summary>
      /// Current text shown by the field, fixed when this object is built, so a new value reaches
      /// the field only through a newly built ValueBinding.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string value;
      /// <summary>
      /// Called with every string the field reports through ValueChanged.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> ChangeHandler;
      public ValueBinding(string value, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> fn)
      {
        this.value = value;
        this.ChangeHandler = fn;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Value", (object)this.value);
        // Joining Value and Changed gives the ValueChanged parameter name that Blazor pairs with
        // Value for two-way binding. The callback is created with comp as receiver, so the event
        // is dispatched to that component. A new CallbackHolder is made on every render.
        builder.AddAttribute<string>(index + 1, "Value" + "Changed", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)comp, new global::System.Action<string>((new global::AccountForms.AccountDialogs.CallbackHolder(this.ChangeHandler)).Invoke)));
        // One slot for each of the two attributes written above.
        return index + 1 + 1;
      }
    }

    /// <summary>
    /// Runs two attribute fragments in order, feeding the index returned by the first into the
    /// second, and returns what the second returns. If render writes at 1 and returns 2, render2
    /// starts at 2, so the pair fills one unbroken run of sequence numbers.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ChainedFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render2;
      public ChainedFragment(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
      {
        this.render = render;
        this.render2 = render2;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The inner call runs first, so render's attributes always come before render2's in the
        // render tree.
        return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
      }
    }

    /// <summary>
    /// Runs the wrapped fragment, then writes ReadOnly at the index it returned, using one more
    /// sequence number.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ReadOnlyFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render;
      /// <summary>
      /// ProfileNameField sets this to true when forMyProfile is true or hasAdminRights is false.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsReadOnly;
      public ReadOnlyFragment(global::Fun.Blazor.AttrRenderFragment render, bool x)
      {
        this.render = render;
        this.IsReadOnly = x;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int index2 = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(index2, "ReadOnly", this.IsReadOnly);
        return index2 + 1;
      }
    }

    /// <summary>
    /// Writes only the Error flag at index and returns index + 1. It wraps no other fragment, so it
    /// begins a fresh chain that ErrorTextFragment extends.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ErrorFragment
    {
      /// <summary>
      /// True when the name has at least one validation message, as worked out in ProfileNameField.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool HasError;
      public ErrorFragment(bool x)
      {
        this.HasError = x;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Error", this.HasError);
        return index + 1;
      }
    }

    /// <summary>
    /// Runs the wrapped fragment, here an ErrorFragment, then writes ErrorText after it, so the
    /// flag and the message sit on consecutive sequence numbers.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ErrorTextFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render;
      /// <summary>
      /// Validation messages joined with a comma and a space; an empty string when there are none.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string ErrorText;
      public ErrorTextFragment(global::Fun.Blazor.AttrRenderFragment render, string x)
      {
        this.render = render;
        this.ErrorText = x;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int index2 = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(index2, "ErrorText", (object)this.ErrorText);
        return index2 + 1;
      }
    }

    /// <summary>
    /// Same sequencing as ChainedFragment: render runs from index, render2 from render's returned
    /// index, and render2's result is returned. ProfileNameField uses it to place the error
    /// attributes after the label, value and read-only attributes.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class SequenceFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render2;
      public SequenceFragment(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
      {
        this.render = render;
        this.render2 = render2;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
      }
    }

    /// <summary>
    /// Marks the field as required and supplies the message for an empty value. It uses two
    /// sequence numbers, Required at index and RequiredError at index + 1, and returns index + 2.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class RequiredFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string RequiredError;
      public RequiredFragment(string x)
      {
        this.RequiredError = x;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Required", true);
        int index2 = index + 1;
        builder.AddAttribute(index2, "RequiredError", (object)this.RequiredError);
        return index2 + 1;
      }
    }

    /// <summary>
    /// Renders the profile name text field. The MudTextField takes sequence number index, and every
    /// attribute follows from index + 1 in this order: label, Value and ValueChanged, ReadOnly,
    /// Error, ErrorText, Required, RequiredError.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ProfileNameField
    {
      /// <summary>
      /// Translator used for the label and for the required-field message.
      /// </summary>
      public global::Fun.Blazor.I18n.I18n i18n;
      /// <summary>
      /// Combined with hasAdminRights to decide ReadOnly; see Invoke.
      /// </summary>
      public bool forMyProfile;
      public bool hasAdminRights;
      /// <summary>
      /// Validation messages for the name. An empty list sets Error to false and ErrorText to an
      /// empty string.
      /// </summary>
      public global::Microsoft.FSharp.Collections.FSharpList<string> errors;
      /// <summary>
      /// Item1 is the current name, and Item2 receives every edited value.
      /// </summary>
      public global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> binding;
      public ProfileNameField(global::Fun.Blazor.I18n.I18n i18n, bool forMyProfile, bool hasAdminRights, global::Microsoft.FSharp.Collections.FSharpList<string> errors, global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> binding)
      {
        this.i18n = i18n;
        this.forMyProfile = forMyProfile;
        this.hasAdminRights = hasAdminRights;
        this.errors = errors;
        this.binding = binding;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The component takes number index itself, so its attributes must use later numbers; that
        // is why the chain starts at index2.
        builder.OpenComponent<global::MudBlazor.MudTextField<string>>(index);
        int _result;
        int index2 = index + 1;
        global::Fun.Blazor.AttrRenderFragment render2;
        global::Fun.Blazor.AttrRenderFragment render3;
        global::Fun.Blazor.AttrRenderFragment render4;
        string label = this.i18n.tran("Settings.Profile.Name", new object[0]);
        // Label fragment built from the translated text. ChainedFragment below starts ValueBinding
        // at whatever index it returns.
        render4 = new global::Fun.Blazor.AttrRenderFragment((new global::AccountForms.AccountDialogs.LabelAttributeWriter(label)).Invoke);
        string value = this.binding.Item1;
        global::Fun.Blazor.AttrRenderFragment render5;
        global::Fun.Blazor.AttrRenderFragment render6;
        render6 = new global::Fun.Blazor.AttrRenderFragment((new global::AccountForms.AccountDialogs.ValueBinding(value, this.binding.Item2)).Invoke);
        render5 = new global::Fun.Blazor.AttrRenderFragment((new global::AccountForms.AccountDialogs.ChainedFragment(render4, render6)).Invoke);
        // ReadOnly is true when the user edits their own profile, or when admin rights are
        // missing. It is false only for forMyProfile = false with hasAdminRights = true, that is,
        // an admin editing another user's name. With forMyProfile = true the field is read-only
        // even for an admin.
        render3 = new global::Fun.Blazor.AttrRenderFragment((new global::AccountForms.AccountDialogs.ReadOnlyFragment(render5, this.forMyProfile ? true : !this.hasAdminRights)).Invoke);
        System.Collections.Generic.IEnumerable<string> ItemError = this.errors;
        global::MudBlazor.DslCE.DslComputation<object> builder2 = new global::MudBlazor.DslCE.DslComputation<object>();
        // Error is raised when the list has any element at all; an empty list gives false.
        bool x = !global::Microsoft.FSharp.Collections.SeqModule.IsEmpty<string>(ItemError);
        // Reusing render4 here does not disturb the chain built above, because ChainedFragment
        // already stored the label fragment in its own field. This assignment only starts the new
        // error chain.
        render4 = new global::Fun.Blazor.AttrRenderFragment((new global::AccountForms.AccountDialogs.ErrorFragment(x)).Invoke);
        // For the messages "Too short" and "Taken" this gives "Too short, Taken"; for an empty
        // list it gives an empty string.
        string x2 = global::Microsoft.FSharp.Core.StringModule.Concat(", ", ItemError);
        Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper _tmp1 = global::Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new global::Fun.Blazor.AttrRenderFragment((new global::AccountForms.AccountDialogs.ErrorTextFragment(render4, x2)).Invoke));
        render5 = _tmp1.Item;
        // The read-only part runs first and the error pair second, so the error attributes follow
        // ReadOnly in sequence order.
        render2 = new global::Fun.Blazor.AttrRenderFragment((new global::AccountForms.AccountDialogs.SequenceFragment(render3, render5)).Invoke);
        global::MudBlazor.DslCE.DslComputation<object> builder2_2 = new global::MudBlazor.DslCE.DslComputation<object>();
        string msg = this.i18n.tran("Validation.Required", new object[0]);
        Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper methodCall = global::Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new global::Fun.Blazor.AttrRenderFragment((new global::AccountForms.AccountDialogs.RequiredFragment(msg)).Invoke));
        // The required pair is written last, starting at the index the rest of the chain returned.
        // Its returned index is the method's result, handed back after the component is closed.
        _result = methodCall.Item.Invoke(comp, builder, render2.Invoke(comp, builder, index2));
        // Every attribute above is written between OpenComponent and CloseComponent, which is
        // where Blazor expects a component's attributes.
        builder.CloseComponent();
        return _result;
      }
    }

    /// <summary>
    /// F# function from a ((value, setter), errors) pair to an adaptive render fragment for the
    /// name field. It keeps the translator and the two permission flags. Each call builds a new
    /// ProfileNameField and wraps it with AVal.constant, so the returned value never changes, and
    /// new input needs a new call.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ProfileNameFieldFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>, global::Microsoft.FSharp.Collections.FSharpList<string>>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
    {
      public global::Fun.Blazor.I18n.I18n i18n;
      public bool forMyProfile;
      public bool hasAdminRights;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ProfileNameFieldFactory(global::Fun.Blazor.I18n.I18n i18n, bool forMyProfile, bool hasAdminRights)
      {
        this.i18n = i18n;
        this.forMyProfile = forMyProfile;
        this.hasAdminRights = hasAdminRights;
      }

      public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::System.Tuple<global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>, global::Microsoft.FSharp.Collections.FSharpList<string>> _arg6)
      {
        // The incoming tuple is split into the error list and the (value, setter) binding that
        // ProfileNameField takes separately.
        global::Microsoft.FSharp.Collections.FSharpList<string> errors = _arg6.Item2;
        global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> binding = _arg6.Item1;
        global::Fun.Blazor.NodeRenderFragment controls;
        global::MudBlazor.DslCE.DslComputation<string> builder = new global::MudBlazor.DslCE.DslComputation<string>();
        controls = new global::Fun.Blazor.NodeRenderFragment((new global::AccountForms.AccountDialogs.ProfileNameField(this.i18n, this.forMyProfile, this.hasAdminRights, errors, binding)).Invoke);
        // A constant adaptive value holds this one fragment for as long as it lives.
        global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> x = global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(controls);
        return x;
      }
    }

    /// <summary>
    /// Writes Label at index and returns index + 1. PasswordField puts it first in its chain.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class PasswordLabelFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Caption;
      public PasswordLabelFragment(string x)
      {
        this.Caption = x;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Label", (object)this.Caption);
        return index + 1;
      }
    }

    /// <summary>
    /// Runs the wrapped fragment, then sets InputType to Password after it, so the field renders as
    /// a password input.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class InputTypeFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render;
      public InputTypeFragment(global::Fun.Blazor.AttrRenderFragment render)
      {
        this.render = render;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int index2 = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(index2, "InputType", (object)global::MudBlazor.InputType.Password);
        return index2 + 1;
      }
    }

    /// <summary>
    /// Same adapter as CallbackHolder. PasswordField uses it to turn the binding's setter into the
    /// Action&lt;string&gt; behind ValueChanged.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class StringCallbackHandler
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Handler;
      public StringCallbackHandler(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> fn)
      {
        this.Handler = fn;
      }

      internal void Invoke(string delegateArg0)
      {
        this.Handler.Invoke(delegateArg0);
      }
    }

    /// <summary>
    /// Renders a password text field whose label depends on isNewUser. It writes Label and
    /// InputType through fragments, then Value and ValueChanged directly, with no read-only,
    /// disabled or validation attributes.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class PasswordField
    {
      public global::Fun.Blazor.I18n.I18n i18n;
      /// <summary>
      /// True selects the new-password label key, false the old-password key.
      /// </summary>
      public bool isNewUser;
      /// <summary>
      /// Item1 is the current password text, and Item2 receives every edited value.
      /// </summary>
      public global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> binding;
      public PasswordField(global::Fun.Blazor.I18n.I18n i18n, bool isNewUser, global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> binding)
      {
        this.i18n = i18n;
        this.isNewUser = isNewUser;
        this.binding = binding;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::MudBlazor.MudTextField<string>>(index);
        int _result;
        int index2 = index + 1;
        string label = this.isNewUser ? this.i18n.tran("Settings.Profile.NewPassword", new object[0]) : this.i18n.tran("Settings.Profile.OldPassword", new object[0]);
        global::Fun.Blazor.AttrRenderFragment render;
        global::Fun.Blazor.AttrRenderFragment render2;
        render2 = new global::Fun.Blazor.AttrRenderFragment((new global::AccountForms.AccountDialogs.PasswordLabelFragment(label)).Invoke);
        render = new global::Fun.Blazor.AttrRenderFragment((new global::AccountForms.AccountDialogs.InputTypeFragment(render2)).Invoke);
        string label2 = this.binding.Item1;
        // Trace with index = 0: component at 0, Label at 1, InputType at 2, so index3 = 3. Value
        // then goes at 3 and ValueChanged at 4, and the method returns 5.
        int index3 = render.Invoke(comp, builder, index2);
        builder.AddAttribute(index3, "Value", (object)label2);
        // Same pairing as ValueBinding, written inline. The receiver is comp, and the setter is
        // wrapped anew on every render.
        builder.AddAttribute<string>(index3 + 1, "Value" + "Changed", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)comp, new global::System.Action<string>((new global::AccountForms.AccountDialogs.StringCallbackHandler(this.binding.Item2)).Invoke)));
        _result = index3 + 1 + 1;
        builder.CloseComponent();
        return _result;
      }
    }

    /// <summary>
    /// Turns a (value, setter) binding into a constant adaptive fragment holding a new
    /// PasswordField. Unlike the name field, it takes no error list and no permission flags, only
    /// the translator and isNewUser.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PasswordFieldFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
    {
      public global::Fun.Blazor.I18n.I18n i18n;
      public bool isNewUser;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PasswordFieldFactory(global::Fun.Blazor.I18n.I18n i18n, bool isNewUser)
      {
        this.i18n = i18n;
        this.isNewUser = isNewUser;
      }

      public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> binding)
      {
        global::Fun.Blazor.NodeRenderFragment controls;
        global::MudBlazor.DslCE.DslComputation<string> builder = new global::MudBlazor.DslCE.DslComputation<string>();
        controls = new global::Fun.Blazor.NodeRenderFragment((new global::AccountForms.AccountDialogs.PasswordField(this.i18n, this.isNewUser, binding)).Invoke);
        global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> x = global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(controls);
        return x;
      }
    }

    /// <summary>
    /// Writes Label at index and returns index + 1. It behaves like PasswordLabelFragment and
    /// starts NewPasswordField's chain.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class NewPasswordLabelFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Caption;
      public NewPasswordLabelFragment(string x)
      {
        this.Caption = x;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Label", (object)this.Caption);
        return index + 1;
      }
    }

    /// <summary>
    /// Runs the wrapped fragment, then sets InputType to Password, using one sequence number after
    /// it.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class PasswordInputTypeFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render;
      public PasswordInputTypeFragment(global::Fun.Blazor.AttrRenderFragment render)
      {
        this.render = render;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int index2 = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(index2, "InputType", (object)global::MudBlazor.InputType.Password);
        return index2 + 1;
      }
    }

    /// <summary>
    /// Runs the wrapped fragment, then writes Disabled at the index it returned.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DisabledFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render;
      /// <summary>
      /// NewPasswordField sets this from the permission flags; true blocks input.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsDisabled;
      public DisabledFragment(global::Fun.Blazor.AttrRenderFragment render, bool x)
      {
        this.render = render;
        this.IsDisabled = x;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int index2 = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(index2, "Disabled", this.IsDisabled);
        return index2 + 1;
      }
    }

    /// <summary>
    /// Adapter from the binding's F# setter to the Action&lt;string&gt; used for NewPasswordField's
    /// ValueChanged.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class PasswordChangeHandler
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Handler;
      public PasswordChangeHandler(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> fn)
      {
        this.Handler = fn;
      }

      internal void Invoke(string delegateArg0)
      {
        this.Handler.Invoke(delegateArg0);
      }
    }

    /// <summary>
    /// Renders the new-password field: a password-type MudTextField with a translated label, a
    /// Disabled flag taken from the permission flags, and two-way binding to the supplied value and
    /// setter.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class NewPasswordField
    {
      public global::Fun.Blazor.I18n.I18n i18n;
      /// <summary>
      /// Combined with hasAdminRights into Disabled; see Invoke.
      /// </summary>
      public bool forMyProfile;
      public bool hasAdminRights;
      public global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> binding;
      public NewPasswordField(global::Fun.Blazor.I18n.I18n i18n, bool forMyProfile, bool hasAdminRights, global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> binding)
      {
        this.i18n = i18n;
        this.forMyProfile = forMyProfile;
        this.hasAdminRights = hasAdminRights;
        this.binding = binding;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::MudBlazor.MudTextField<string>>(index);
        int _result;
        int index2 = index + 1;
        string label = this.i18n.tran("Settings.Profile.NewPassword", new object[0]);
        global::Fun.Blazor.AttrRenderFragment render;
        global::Fun.Blazor.AttrRenderFragment render2;
        render2 = new global::Fun.Blazor.AttrRenderFragment((new global::AccountForms.AccountDialogs.NewPasswordLabelFragment(label)).Invoke);
        render = new global::Fun.Blazor.AttrRenderFragment((new global::AccountForms.AccountDialogs.PasswordInputTypeFragment(render2)).Invoke);
        global::Fun.Blazor.AttrRenderFragment render3;
        // Disabled is false whenever forMyProfile is true. For another user's profile, it equals
        // !hasAdminRights, so forMyProfile = false with hasAdminRights = false gives true. The
        // name field's ReadOnly rule instead locks the field for one's own profile.
        render3 = new global::Fun.Blazor.AttrRenderFragment((new global::AccountForms.AccountDialogs.DisabledFragment(render, this.forMyProfile ? false : !this.hasAdminRights)).Invoke);
        string value = this.binding.Item1;
        // Trace with index = 0: component at 0, Label at 1, InputType at 2, Disabled at 3, so
        // index3 = 4. Value goes at 4 and ValueChanged at 5, and the method returns 6.
        int index3 = render3.Invoke(comp, builder, index2);
        builder.AddAttribute(index3, "Value", (object)value);
        builder.AddAttribute<string>(index3 + 1, "Value" + "Changed", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)comp, new global::System.Action<string>((new global::AccountForms.AccountDialogs.PasswordChangeHandler(this.binding.Item2)).Invoke)));
        _result = index3 + 1 + 1;
        builder.CloseComponent();
        return _result;
      }
    }

    /// <summary>
    /// Keeps the translator and the permission flags. Each call builds a new NewPasswordField for
    /// the given binding and wraps it in a constant adaptive value.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NewPasswordFieldFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
    {
      public global::Fun.Blazor.I18n.I18n i18n;
      public bool forMyProfile;
      public bool hasAdminRights;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal NewPasswordFieldFactory(global::Fun.Blazor.I18n.I18n i18n, bool forMyProfile, bool hasAdminRights)
      {
        this.i18n = i18n;
        this.forMyProfile = forMyProfile;
        this.hasAdminRights = hasAdminRights;
      }

      public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> binding)
      {
        global::Fun.Blazor.NodeRenderFragment controls;
        global::MudBlazor.DslCE.DslComputation<string> builder = new global::MudBlazor.DslCE.DslComputation<string>();
        controls = new global::Fun.Blazor.NodeRenderFragment((new global::AccountForms.AccountDialogs.NewPasswordField(this.i18n, this.forMyProfile, this.hasAdminRights, binding)).Invoke);
        global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> x = global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(controls);
        return x;
      }
    }

    /// <summary>
    /// Writes a Label attribute with the stored caption at index and returns index + 1, the same
    /// one-slot pattern as the other label fragments.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class LabelTextFragment
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Caption;
      public LabelTextFragment(string x)
      {
        this.Caption = x;
      }

      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Label", (object)this.Caption);
        return index + 1;
      }
    }
  }
}

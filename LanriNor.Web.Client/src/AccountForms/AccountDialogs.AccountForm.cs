/*
 * Builds the save control of an account dialog and the small function objects that carry state
 * around it. A function from "is the user form valid" returns a constant adaptive fragment that
 * pairs a layered set of attributes with a translated save label. The layers are, from innermost
 * to outermost: disabled state, click handling bound to the form, API, close callback and profile
 * flag, then variant, then color. The other types are holders: a predicate for empty string lists,
 * a fragment sequence, a fragment with an optional component, the form's shared state, and a
 * renderer function that captures the user, the close callback and optional flags.
 */
namespace AccountForms;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using FSharp.Data.Adaptive;
using Fun.Result;
using Fun.Blazor;
using Fun.Blazor.Operators;
using Fun.Css;
using LanriNor.Client.Components;
using MudBlazor;
using LanriNor.Share.Account;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using Fun.OData.Query;
using static Microsoft.FSharp.Core.ByRefKinds;
using static Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicOperators;
using static Microsoft.FSharp.Core.Operators;
using static Microsoft.FSharp.Core.Operators.Checked;

internal static partial class AccountDialogs {
  internal sealed partial class AdaptiveFormFactory : global::Microsoft.FSharp.Core.FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>> 
  {
    /// <summary>
    /// Captures everything the click handler needs, so each call to Invoke can rebuild the
    /// attribute chain without looking anything up again.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal AdaptiveFormFactory(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose, IComponentHook hook, global::LanriNor.Client.Components.AccountApi accountApi, global::Fun.Blazor.I18n.I18n i18n, bool forMyProfile, AdaptiveForm<UpsertUserDto, string> userForm) : base()
    {
      this.onClose = onClose;this.hook = hook;this.accountApi = accountApi;this.i18n = i18n;this.forMyProfile = forMyProfile;this.userForm = userForm;
    }
  
    /// <summary>
    /// Gets a fresh fragment for each validity value. Because the result is wrapped as a constant,
    /// it never changes by itself; a new validity has to come through a new call.
    /// </summary>
    public
    override
    IAdaptiveValue<NodeRenderFragment> Invoke(bool isValid)
    {
      global::Fun.Blazor.AttrRenderFragment colorAttr;
      global::Fun.Blazor.AttrRenderFragment variantAttr;
      global::Fun.Blazor.AttrRenderFragment clickableAttr;
      global::Fun.Blazor.AttrRenderFragment disabledAttr;
      // The disabled flag is the inverse of validity, so an invalid form (false) gives a disabled
      // save control (true).
      global::System.Boolean isDisabled = !isValid;
      disabledAttr = new global::Fun.Blazor.AttrRenderFragment((new global::AccountForms.AccountDialogs.DisabledAttributeWriter(isDisabled)).Invoke);
      // The click writer takes the disabled writer as its inner attribute, so the two are emitted
      // together; leaving it out would drop the disabled state from the final attributes.
      clickableAttr = new global::Fun.Blazor.AttrRenderFragment((new global::AccountForms.AccountDialogs.ClickableRenderer(onClose, hook, accountApi, forMyProfile, userForm, disabledAttr)).Invoke);
      // Each writer wraps the one built before it, so the chain has to be built from the inside
      // out. The final order is color, then variant, then click, then disabled.
      variantAttr = new global::Fun.Blazor.AttrRenderFragment((new global::AccountForms.AccountDialogs.VariantAttributeWriter(clickableAttr)).Invoke);
      colorAttr = new global::Fun.Blazor.AttrRenderFragment((new global::AccountForms.AccountDialogs.ColorAttributeWriter(variantAttr)).Invoke);
      NodeRenderFragment textContent;
      // The label comes from the translation key with no format arguments, so it follows the
      // current language of i18n.
      global::System.String saveText = i18n.tran("Common.BtnSave", global::System.Array.Empty<global::System.Object>());
      textContent = new global::Fun.Blazor.NodeRenderFragment((new global::AccountForms.AccountDialogs.TextContentWriter(saveText)).Invoke);
      // Joins the outermost attribute writer with the label content into one node fragment.
      return global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment((new global::AccountForms.AccountDialogs.FragmentPair(colorAttr, textContent)).Invoke));
    }
  }

  /// <summary>
  /// Returns true when the given string list has no elements; an empty list therefore counts as
  /// true.
  /// </summary>
  [global::System.Serializable]
  internal sealed class EmptyListCheck : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::System.String>, global::System.Boolean> 
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal EmptyListCheck() : base()
    {
    }
  
    public
    override
    global::System.Boolean Invoke(global::Microsoft.FSharp.Collections.FSharpList<global::System.String> source)
    {
      return global::Microsoft.FSharp.Collections.SeqModule.IsEmpty<global::System.String>(source);
    }
  
    /// <summary>
    /// A single shared instance is enough because the check holds no state.
    /// </summary>
    internal static readonly global::AccountForms.AccountDialogs.EmptyListCheck Instance = new global::AccountForms.AccountDialogs.EmptyListCheck();
  }

  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName]
  internal sealed class FragmentSequence
  {
    /// <summary>
    /// The fragments are kept as a lazy sequence, so any enumeration happens only when a consumer
    /// walks it.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::System.Collections.Generic.IEnumerable<NodeRenderFragment> fragments;
    public FragmentSequence(global::System.Collections.Generic.IEnumerable<NodeRenderFragment> fragments)
    {
      this.fragments = fragments;
    }
  }

  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName]
  internal sealed class FragmentRenderer
  {
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public NodeRenderFragment fragment;
    /// <summary>
    /// This is optional: None means there is no owning component.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
    public FragmentRenderer(NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
    {
      this.fragment = fragment;this.comp = comp;
    }
  
    internal
    void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
    {
      // When comp is None, null is passed as the component. Rendering starts at sequence 0, and
      // the next sequence number it returns is not used, so this fragment has to be the only one
      // written into tb from this call.
      global::System.Int32 nextSequence = fragment(global::Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
    }
  }

  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Runtime.CompilerServices.SpecialName]
  internal sealed partial class AccountFormState
  {
    /// <summary>
    /// None here means there is no existing user to load into the form.
    /// </summary>
    public global::Microsoft.FSharp.Core.FSharpOption<AppUser> user;
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose;
    public IComponentHook hook;
    public global::LanriNor.Client.Components.AccountApi accountApi;
    public global::Fun.Blazor.I18n.I18n i18n;
    /// <summary>
    /// Unlike the renderer's optional flags, these three flags are plain booleans, so any None has
    /// already been turned into a concrete value before this state is built.
    /// </summary>
    public bool isDeleting;
    public bool forMyProfile;
    public bool hasAdminRights;
    public AdaptiveForm<UpsertUserDto, string> userForm;
    /// <summary>
    /// The rendered form content, stored beside the form so that later steps can reuse it without
    /// rebuilding it.
    /// </summary>
    public NodeRenderFragment formView;
    public AccountFormState(global::Microsoft.FSharp.Core.FSharpOption<AppUser> user, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose, IComponentHook hook, global::LanriNor.Client.Components.AccountApi accountApi, global::Fun.Blazor.I18n.I18n i18n, bool isDeleting, bool forMyProfile, bool hasAdminRights, AdaptiveForm<UpsertUserDto, string> userForm, NodeRenderFragment formView)
    {
      this.user = user;this.onClose = onClose;this.hook = hook;this.accountApi = accountApi;this.i18n = i18n;this.isDeleting = isDeleting;this.forMyProfile = forMyProfile;this.hasAdminRights = hasAdminRights;this.userForm = userForm;this.formView = formView;
    }
  }

  [global::System.Serializable]
  internal sealed partial class AccountFormRenderer : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<IComponentHook, IShareStore, global::LanriNor.Client.Components.AccountApi>, global::System.Threading.Tasks.Task<NodeRenderFragment>> 
  {
    /// <summary>
    /// None means no user is passed in.
    /// </summary>
    public FSharpOption<AppUser> user;
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose;
    /// <summary>
    /// Both flags are optional here, so a caller may leave either one unset, and None must be
    /// turned into a bool before the state is filled.
    /// </summary>
    public FSharpOption<bool> isDeleting;
    public FSharpOption<bool> forMyProfile;
    /// <summary>
    /// Takes only the per-dialog inputs. The hook, share store and account API arrive later as one
    /// tuple argument, and the result is produced asynchronously as a Task of a node fragment.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal AccountFormRenderer(global::Microsoft.FSharp.Core.FSharpOption<AppUser> user, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose, FSharpOption<bool> isDeleting, FSharpOption<bool> forMyProfile) : base()
    {
      this.user = user;this.onClose = onClose;this.isDeleting = isDeleting;this.forMyProfile = forMyProfile;
    }
  }
}

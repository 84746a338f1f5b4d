/*
 * Builds the Blazor render fragments for a role list and for the icon buttons that open an add,
 * edit or delete role dialog, using MudBlazor components and FSharp.Data.Adaptive cells. roleList
 * and roleCRUDDialogBtn are the entry points: each renders a DIComponent whose RenderFn receives
 * injected services and returns the real fragment, so the button path runs DIComponentRenderer,
 * then DeferredRoleRenderer, then RoleIconButtonRenderer, whose click calls OpenRoleDialog and
 * EditRoleFormFunc. The selected-role cell is shared state, and the code writes it only inside
 * transact so adaptive dependents see the change. Most renderer classes take a starting sequence
 * number and return the next free one. The attribute wrappers call their inner fragment first and
 * then append their own attribute, which fixes the attribute order.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share;
using LanriNor.Share.Account;
using FunI18n = Fun.Blazor.I18n.I18n;

namespace LanriNor.Client.Permission;

public static partial class RoleList
{
    /// <summary>
    /// Passed as the Icon attribute of the close buttons drawn by CloseIconRenderer and
    /// DialogTitleRenderer.
    /// </summary>
    private const string CloseIconSvg =
        "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";

    // The z-index keeps the close button over the role name field, which reaches under it.
    private const string CloseButtonStyle =
        "position: absolute; top: 0px; right: 0px; z-index: 1; background-color: var(--mud-palette-background); ";

    /// <summary>
    /// Passed as the Icon attribute of the small MudIcon drawn by ChevronIconRenderer.
    /// </summary>
    private const string ChevronIconSvg =
        "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M8.59 16.59L13.17 12 8.59 7.41 10 6l6 6-6 6-1.41-1.41z\"/>";

    /// <summary>
    /// Opens the role form in a MudBlazor dialog. isDeleting and editingRole pass unchanged to
    /// EditRoleFormFunc, which builds the form content when the dialog renders it. A None role
    /// starts the form with an empty name.
    /// </summary>
    internal static void OpenRoleDialog(
        bool isDeleting,
        FSharpOption<Role> editingRole,
        IComponentHook hook,
        IDialogService dialog,
        IShareStore store,
        AccountApi accountApi,
        Unit unit)
    {
        // The translator is read once here and captured by the form, so the form's labels use the
        // value current when the dialog opens.
        var i18n = ShareStore.GetI18n(store).Value;
        // No title bar: the role form draws its own title with its close button.
        Dialogs.ShowFunDialog(
            dialog,
            new DialogOptions { NoHeader = true },
            new EditRoleFormFunc(isDeleting, editingRole, hook, accountApi, i18n));
    }

    /// <summary>
    /// Returns the fragment for one icon button that opens the role dialog. icon, size and color
    /// style the button, and isDeleting and editingRole are carried through to OpenRoleDialog on
    /// click. The dialog service, store and account API are not passed in; DIComponentRenderer
    /// obtains them by injection.
    /// </summary>
    internal static NodeRenderFragment roleCRUDDialogBtn(
        string icon,
        Size btnSize,
        Color btnColor,
        bool isDeleting,
        FSharpOption<Role> editingRole)
    {
        return new NodeRenderFragment(new DIComponentRenderer(icon, btnSize, btnColor, isDeleting, editingRole).Invoke);
    }

    /// <summary>
    /// Reports whether any element of roles matches role according to IsSameRole, scanning from the
    /// head and stopping at the first match.
    /// </summary>
    internal static bool ContainsRole<T>(Role role, T state, FSharpList<Role> roles)
    {
        // The empty node at the end of an F# list has a null tail, so the loop visits every
        // element and stops there; an empty list returns false without any comparison.
        for (var rest = roles; rest.TailOrNull != null; rest = rest.TailOrNull)
        {
            if (IsSameRole(role, rest.HeadOrDefault))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Writes the selected role inside a transaction so adaptive values built on selectedRole, such
    /// as RoleMatchFactory's per-item flags, are marked changed. Passing null, which is F# None,
    /// clears the selection.
    /// </summary>
    internal static void SetSelectedRole(ChangeableValue<FSharpOption<Role>> selectedRole, FSharpOption<Role> role)
    {
        TransactionModule.transact<Unit>(new SetSelectedAction(selectedRole, role));
    }

    /// <summary>
    /// Public entry point for the role list. The whole list is rendered through a DIComponent keyed
    /// by selectedRole, as RoleListRenderer shows.
    /// </summary>
    public static NodeRenderFragment roleList(ChangeableValue<FSharpOption<Role>> selectedRole)
    {
        return new NodeRenderFragment(new RoleListRenderer(selectedRole).Invoke);
    }

    /// <summary>
    /// Attribute fragment that only sets the Blazor key of the component currently open in the
    /// builder.
    /// </summary>
    internal sealed class ComponentKeyRenderer
    {
        public string Key;

        public ComponentKeyRenderer(string key)
        {
            Key = key;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // SetKey uses no sequence number, so the incoming index is returned unchanged for the
            // next attribute.
            builder.SetKey(Key);
            return index;
        }
    }

    /// <summary>
    /// Validity test for the role name, mapped over the name cell in EditRoleFormFunc. For example,
    /// null and "" give false, while " " gives true because only emptiness is checked.
    /// </summary>
    internal sealed class NonEmptyPredicate : FSharpFunc<string, bool>
    {
        internal static readonly NonEmptyPredicate Instance = new NonEmptyPredicate();

        internal NonEmptyPredicate()
        {
        }

        public override bool Invoke(string x)
        {
            return !string.IsNullOrEmpty(x);
        }
    }

    /// <summary>
    /// Click callback for CloseIconRenderer's button; it ignores the mouse event and calls the
    /// captured close function with unit.
    /// </summary>
    internal sealed class CloseClickHandler
    {
        public FSharpFunc<Unit, Unit> close;

        public CloseClickHandler(FSharpFunc<Unit, Unit> close)
        {
            this.close = close;
        }

        internal void Invoke(MouseEventArgs args)
        {
            close.Invoke(null);
        }
    }

    internal sealed class CloseIconRenderer
    {
        public FSharpFunc<Unit, Unit> close;

        public CloseIconRenderer(FSharpFunc<Unit, Unit> close)
        {
            this.close = close;
        }

        /// <summary>
        /// Emits a MudIconButton pinned to the top right by CloseButtonStyle and wired to close. It
        /// uses four sequence numbers: the component at index and three attributes at index+1 to
        /// index+3, then returns index+4.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIconButton>(index);
            builder.AddAttribute(index + 1, "style", (object)CloseButtonStyle);
            builder.AddAttribute(index + 2, "Icon", (object)CloseIconSvg);
            builder.AddAttribute(index + 3, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseClickHandler(close).Invoke)));
            builder.CloseComponent();
            return index + 4;
        }
    }

    /// <summary>
    /// Adapts a Fun.Blazor node fragment to a plain RenderTreeBuilder callback that always starts
    /// numbering at 0.
    /// </summary>
    internal sealed class FragmentRenderer
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public FragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // An F# None option is represented as null, so a missing component is passed on as
            // null rather than unwrapped.
            fragment.Invoke(comp != null ? comp.Value : null, tb, 0);
        }
    }

    internal sealed partial class FragmentHolder
    {
        public NodeRenderFragment fragment;

        public FragmentHolder(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }
    }

    /// <summary>
    /// Exposes an attribute fragment through a method of the node-fragment shape; it forwards the
    /// component, builder and index and returns the inner result.
    /// </summary>
    internal sealed class RenderDelegateHolder
    {
        public AttrRenderFragment render2;

        public RenderDelegateHolder(AttrRenderFragment render2)
        {
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, index);
        }
    }

    /// <summary>
    /// Adds arbitrary content at one sequence number and returns the next.
    /// </summary>
    internal sealed class ContentRenderer
    {
        public object Content;

        public ContentRenderer(object content)
        {
            Content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    /// <summary>
    /// Click callback for the close button in DialogTitleRenderer; the mouse event is ignored.
    /// </summary>
    internal sealed class DialogCloseHandler
    {
        public FSharpFunc<Unit, Unit> close;

        public DialogCloseHandler(FSharpFunc<Unit, Unit> close)
        {
            this.close = close;
        }

        internal void Invoke(MouseEventArgs args)
        {
            close.Invoke(null);
        }
    }

    /// <summary>
    /// Renders a dialog title row: the given title inside a "dialog-title" div, followed by a close
    /// button that calls close.
    /// </summary>
    internal sealed class DialogTitleRenderer
    {
        public FSharpFunc<Unit, Unit> close;
        public NodeRenderFragment title;

        public DialogTitleRenderer(FSharpFunc<Unit, Unit> close, NodeRenderFragment title)
        {
            this.close = close;
            this.title = title;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
        {
            // The region gives its contents their own sequence numbering, so the fixed numbers 0,
            // 1 and 2 below cannot clash with the caller's numbers.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "dialog-title");
            // Numbering starts at 2 because 0 and 1 are used by the div and its class. Whatever
            // number the title returns is where the close button continues.
            var next = title.Invoke(comp, builder, 2);
            builder.CloseElement();
            builder.OpenComponent<MudIconButton>(next);
            builder.AddAttribute(next + 1, "style", (object)CloseButtonStyle);
            builder.AddAttribute(next + 2, "Icon", (object)CloseIconSvg);
            builder.AddAttribute(next + 3, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new DialogCloseHandler(close).Invoke)));
            builder.CloseComponent();
            builder.CloseRegion();
            // In the parent, the whole region takes up only the one sequence number it was opened
            // with, so sequence+1 is the next free number.
            return sequence + 1;
        }
    }

    internal sealed class DefaultFragmentRenderer
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public DefaultFragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(comp != null ? comp.Value : null, tb, 0);
        }
    }

    internal sealed partial class FragmentOnlyHolder
    {
        public NodeRenderFragment fragment;

        public FragmentOnlyHolder(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }
    }

    /// <summary>
    /// Forwards to an attribute fragment with the same component, builder and index and returns its
    /// result.
    /// </summary>
    internal sealed class AttrDelegateHolder
    {
        public AttrRenderFragment render2;

        public AttrDelegateHolder(AttrRenderFragment render2)
        {
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, index);
        }
    }

    /// <summary>
    /// Sets the MudBlazor Label parameter at one sequence number.
    /// </summary>
    internal sealed class LabelRenderer
    {
        public string Label;

        public LabelRenderer(string label)
        {
            Label = label;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Label", (object)Label);
            return index + 1;
        }
    }

    /// <summary>
    /// Bridges Blazor's ValueChanged callback to the F# setter, which writes the name cell inside a
    /// transaction.
    /// </summary>
    internal sealed class ValueChangedHandler
    {
        public FSharpFunc<string, Unit> Callback;

        public ValueChangedHandler(FSharpFunc<string, Unit> callback)
        {
            Callback = callback;
        }

        internal void Invoke(string value)
        {
            Callback.Invoke(value);
        }
    }

    /// <summary>
    /// Renders the role name MudTextField from a (current value, setter) pair. For example,
    /// starting at index 10: the component takes 10, Label 11, Value 12 and ValueChanged 13, and 14
    /// is returned.
    /// </summary>
    internal sealed class TextFieldRenderer
    {
        public FunI18n i18n;
        public Tuple<string, FSharpFunc<string, Unit>> binding;

        public TextFieldRenderer(FunI18n i18n, Tuple<string, FSharpFunc<string, Unit>> binding)
        {
            this.i18n = i18n;
            this.binding = binding;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTextField<string>>(index);
            // The label text is looked up again on every render of this fragment.
            var label = i18n.tran("Settings.Users.RoleName", Array.Empty<object>());
            var labelAttr = new AttrRenderFragment(new LabelRenderer(label).Invoke);
            var value = binding.Item1;
            var setValue = binding.Item2;
            var next = labelAttr.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Value", (object)value);
            builder.AddAttribute(next + 1, "ValueChanged",
                EventCallback.Factory.Create<string>(comp, new Action<string>(new ValueChangedHandler(setValue).Invoke)));
            builder.CloseComponent();
            return next + 2;
        }
    }

    /// <summary>
    /// Turns each (value, setter) pair into a text field fragment. It returns a constant because
    /// the pair already holds the current value; AValModule.bind re-runs this function whenever the
    /// name changes.
    /// </summary>
    internal sealed class LabelBindingFunc : FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public FunI18n i18n;

        internal LabelBindingFunc(FunI18n i18n)
        {
            this.i18n = i18n;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<string, FSharpFunc<string, Unit>> binding)
        {
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new TextFieldRenderer(i18n, binding).Invoke));
        }
    }

    /// <summary>
    /// Transaction body that stores the typed text into the role name cell.
    /// </summary>
    internal sealed class SetRoleNameAction : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<string> roleName;
        public string Value;

        internal SetRoleNameAction(ChangeableValue<string> roleName, string value)
        {
            this.roleName = roleName;
            Value = value;
        }

        /// <summary>
        /// Returns null because F#'s unit is null when seen from C#.
        /// </summary>
        public override Unit Invoke(Unit unit)
        {
            roleName.Value = Value;
            return null;
        }
    }

    /// <summary>
    /// Setter handed to the text field. Each keystroke write goes through transact so the mapped
    /// validity value and the bound field fragment are marked out of date.
    /// </summary>
    internal sealed class RoleNameSetter : FSharpFunc<string, Unit>
    {
        public ChangeableValue<string> roleName;

        internal RoleNameSetter(ChangeableValue<string> roleName)
        {
            this.roleName = roleName;
        }

        public override Unit Invoke(string x)
        {
            return TransactionModule.transact<Unit>(new SetRoleNameAction(roleName, x));
        }
    }

    /// <summary>
    /// Pairs whatever name value the cell currently holds with the fixed setter. The text field
    /// then receives value and setter together, and each cell change produces a new pair.
    /// </summary>
    internal sealed class BindingTupleFactory : FSharpFunc<string, Tuple<string, FSharpFunc<string, Unit>>>
    {
        public FSharpFunc<string, Unit> setValue;

        internal BindingTupleFactory(FSharpFunc<string, Unit> setValue)
        {
            this.setValue = setValue;
        }

        public override Tuple<string, FSharpFunc<string, Unit>> Invoke(string x)
        {
            return new Tuple<string, FSharpFunc<string, Unit>>(x, setValue);
        }
    }

    /// <summary>
    /// Renders the role name input inside a div, rebuilt adaptively from the roleName cell.
    /// </summary>
    internal sealed class RoleNameInputRenderer
    {
        public FunI18n i18n;
        public ChangeableValue<string> roleName;

        public RoleNameInputRenderer(FunI18n i18n, ChangeableValue<string> roleName)
        {
            this.i18n = i18n;
            this.roleName = roleName;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            FSharpFunc<string, Unit> setRoleName = new RoleNameSetter(roleName);
            // Mapping the cell to (value, setter) means every change to roleName yields a new
            // pair, which the bind below turns into a fresh text field fragment.
            var bindings = AValModule.map<string, Tuple<string, FSharpFunc<string, Unit>>>(
                new BindingTupleFactory(setRoleName),
                roleName);
            var content = AValModule.bind<Tuple<string, FSharpFunc<string, Unit>>, NodeRenderFragment>(
                new LabelBindingFunc(i18n),
                bindings);
            // adapt turns the adaptive fragment into a node fragment that re-renders when roleName
            // changes; the number it returns is passed on as this renderer's result.
            var next = DslAdaptive.adapt.Run(content).Invoke(comp, builder, index + 1);
            builder.CloseElement();
            return next;
        }
    }

    internal sealed class ContentFragmentRenderer
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public ContentFragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(comp != null ? comp.Value : null, tb, 0);
        }
    }

    internal sealed partial class RenderFragmentPair
    {
        public AttrRenderFragment render;
        public NodeRenderFragment fragment;

        public RenderFragmentPair(AttrRenderFragment render, NodeRenderFragment fragment)
        {
            this.render = render;
            this.fragment = fragment;
        }
    }

    /// <summary>
    /// Asynchronous action that runs DeleteRole for the captured role with the hook, API and dialog
    /// context. IgnoreResult discards its value, so callers receive only a unit task.
    /// </summary>
    internal sealed class SaveRoleFunc : FSharpFunc<Unit, Task<Unit>>
    {
        public FSharpOption<Role> Role;
        public IComponentHook hook;
        public AccountApi accountApi;
        public Dialogs.FunDialogProps ctx;

        internal SaveRoleFunc(FSharpOption<Role> role, IComponentHook hook, AccountApi accountApi, Dialogs.FunDialogProps ctx)
        {
            Role = role;
            this.hook = hook;
            this.accountApi = accountApi;
            this.ctx = ctx;
        }

        public override Task<Unit> Invoke(Unit x)
        {
            return IgnoreResult(DeleteRole(Role, hook, accountApi, ctx, x));
        }
    }

    /// <summary>
    /// Sets the MudBlazor Disabled parameter at one sequence number.
    /// </summary>
    internal sealed class DisabledAttrRenderer
    {
        public bool IsDisabled;

        public DisabledAttrRenderer(bool isDisabled)
        {
            IsDisabled = isDisabled;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Disabled", IsDisabled);
            return index + 1;
        }
    }

    /// <summary>
    /// Save button click callback. It captures the role name cell rather than its text, so
    /// SubmitRole can read the latest name when the click happens.
    /// </summary>
    internal sealed class SaveClickHandler
    {
        public FSharpOption<Role> Role;
        public IComponentHook hook;
        public AccountApi accountApi;
        public Dialogs.FunDialogProps ctx;
        public ChangeableValue<string> roleName;

        public SaveClickHandler(FSharpOption<Role> role, IComponentHook hook, AccountApi accountApi, Dialogs.FunDialogProps ctx, ChangeableValue<string> roleName)
        {
            Role = role;
            this.hook = hook;
            this.accountApi = accountApi;
            this.ctx = ctx;
            this.roleName = roleName;
        }

        internal void Invoke(MouseEventArgs args)
        {
            // The task from SubmitRole is not awaited, so the click handler returns at once.
            _ = SubmitRole(Role, hook, accountApi, ctx, roleName, null);
        }
    }

    /// <summary>
    /// Attribute wrapper that emits the inner attributes first and then the save button's OnClick
    /// at the number they return.
    /// </summary>
    internal sealed class SaveButtonRenderer
    {
        public FSharpOption<Role> Role;
        public IComponentHook hook;
        public AccountApi accountApi;
        public Dialogs.FunDialogProps ctx;
        public ChangeableValue<string> roleName;
        public AttrRenderFragment render;

        public SaveButtonRenderer(FSharpOption<Role> role, IComponentHook hook, AccountApi accountApi, Dialogs.FunDialogProps ctx, ChangeableValue<string> roleName, AttrRenderFragment render)
        {
            Role = role;
            this.hook = hook;
            this.accountApi = accountApi;
            this.ctx = ctx;
            this.roleName = roleName;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new SaveClickHandler(Role, hook, accountApi, ctx, roleName).Invoke)));
            return next + 1;
        }
    }

    /// <summary>
    /// Appends Variant.Filled after the inner attributes.
    /// </summary>
    internal sealed class VariantRenderer
    {
        public AttrRenderFragment render;

        public VariantRenderer(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Variant", (object)Variant.Filled);
            return next + 1;
        }
    }

    /// <summary>
    /// Appends Color.Primary after the inner attributes.
    /// </summary>
    internal sealed class ColorRenderer
    {
        public AttrRenderFragment render;

        public ColorRenderer(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Color", (object)Color.Primary);
            return next + 1;
        }
    }

    /// <summary>
    /// Adds a text node at one sequence number.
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
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    /// <summary>
    /// Adapts a node fragment to a RenderTreeBuilder callback for a known component, starting
    /// numbering at 0.
    /// </summary>
    internal sealed class ComponentFragmentRenderer
    {
        public NodeRenderFragment Fragment;
        public IComponent comp;

        public ComponentFragmentRenderer(NodeRenderFragment fragment, IComponent comp)
        {
            Fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            Fragment.Invoke(comp, tb, 0);
        }
    }

    internal sealed partial class ValidityFragmentPair
    {
        public AttrRenderFragment Attrs;
        public NodeRenderFragment Fragment;

        public ValidityFragmentPair(AttrRenderFragment attrs, NodeRenderFragment fragment)
        {
            Attrs = attrs;
            Fragment = fragment;
        }
    }

    /// <summary>
    /// Builds the save button fragment for one validity value. Callers can bind it over the
    /// name-validity value so the button changes with the name.
    /// </summary>
    internal sealed class ValidityToFragmentFunc : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        public FSharpOption<Role> Role;
        public IComponentHook hook;
        public AccountApi accountApi;
        public FunI18n i18n;
        public Dialogs.FunDialogProps ctx;
        public ChangeableValue<string> roleName;

        internal ValidityToFragmentFunc(FSharpOption<Role> role, IComponentHook hook, AccountApi accountApi, FunI18n i18n, Dialogs.FunDialogProps ctx, ChangeableValue<string> roleName)
        {
            Role = role;
            this.hook = hook;
            this.accountApi = accountApi;
            this.i18n = i18n;
            this.ctx = ctx;
            this.roleName = roleName;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isValid)
        {
            // The wrappers nest inward, but each one emits its inner attributes first. From index
            // i the order is therefore Disabled at i, OnClick at i+1, Variant at i+2 and Color at
            // i+3, returning i+4. An invalid, empty name gives Disabled = true.
            var disabledAttr = new AttrRenderFragment(new DisabledAttrRenderer(!isValid).Invoke);
            var clickAttr = new AttrRenderFragment(new SaveButtonRenderer(Role, hook, accountApi, ctx, roleName, disabledAttr).Invoke);
            var variantAttr = new AttrRenderFragment(new VariantRenderer(clickAttr).Invoke);
            var colorAttr = new AttrRenderFragment(new ColorRenderer(variantAttr).Invoke);
            var saveText = i18n.tran("Common.BtnSave", Array.Empty<object>());
            var textFragment = new NodeRenderFragment(new TextContentRenderer(saveText).Invoke);
            // The result is constant because isValid is already fixed for this call; a new
            // validity value gives a new call.
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ValidityFragmentPair(colorAttr, textFragment).Invoke));
        }
    }

    internal sealed partial class FragmentList
    {
        public IEnumerable<NodeRenderFragment> fragments;

        public FragmentList(IEnumerable<NodeRenderFragment> fragments)
        {
            this.fragments = fragments;
        }
    }

    internal sealed class OptionalFragmentRenderer
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public OptionalFragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(comp != null ? comp.Value : null, tb, 0);
        }
    }

    internal sealed partial class RoleFormState
    {
        public bool isDeleting;
        public FSharpOption<Role> Role;
        public IComponentHook hook;
        public AccountApi accountApi;
        public FunI18n i18n;
        public Dialogs.FunDialogProps ctx;
        public ChangeableValue<string> roleName;
        public IAdaptiveValue<bool> isRoleNameValid;

        public RoleFormState(bool isDeleting, FSharpOption<Role> role, IComponentHook hook, AccountApi accountApi, FunI18n i18n, Dialogs.FunDialogProps ctx, ChangeableValue<string> roleName, IAdaptiveValue<bool> isRoleNameValid)
        {
            this.isDeleting = isDeleting;
            Role = role;
            this.hook = hook;
            this.accountApi = accountApi;
            this.i18n = i18n;
            this.ctx = ctx;
            this.roleName = roleName;
            this.isRoleNameValid = isRoleNameValid;
        }
    }

    /// <summary>
    /// Content function for the dialog. It is called with the dialog's props, and each call gets
    /// its own name cell, so edits in one dialog do not reach another.
    /// </summary>
    internal sealed class EditRoleFormFunc : FSharpFunc<Dialogs.FunDialogProps, NodeRenderFragment>
    {
        public bool isDeleting;
        public FSharpOption<Role> Role;
        public IComponentHook hook;
        public AccountApi accountApi;
        public FunI18n i18n;

        internal EditRoleFormFunc(bool isDeleting, FSharpOption<Role> role, IComponentHook hook, AccountApi accountApi, FunI18n i18n)
        {
            this.isDeleting = isDeleting;
            Role = role;
            this.hook = hook;
            this.accountApi = accountApi;
            this.i18n = i18n;
        }

        public override NodeRenderFragment Invoke(Dialogs.FunDialogProps ctx)
        {
            // An existing role prefills the field with its UserRole, while None starts empty. The
            // empty start makes the name invalid until the user types something.
            var initialName = Role != null ? Role.Value.UserRole : "";
            var roleName = new ChangeableValue<string>(initialName);
            // Validity is derived, not stored: it follows roleName through NonEmptyPredicate on
            // every change.
            var isRoleNameValid = AValModule.map<string, bool>(NonEmptyPredicate.Instance, roleName);
            return new NodeRenderFragment(new RoleFormState(isDeleting, Role, hook, accountApi, i18n, ctx, roleName, isRoleNameValid).Invoke);
        }
    }

    /// <summary>
    /// Click callback for the role icon button; it ignores the mouse event and opens the dialog
    /// with the captured flag, role and services.
    /// </summary>
    internal sealed class RoleButtonClickHandler
    {
        public bool isDeleting;
        public FSharpOption<Role> Role;
        public IComponentHook hook;
        public IDialogService dialog;
        public IShareStore store;
        public AccountApi accountApi;

        public RoleButtonClickHandler(bool isDeleting, FSharpOption<Role> role, IComponentHook hook, IDialogService dialog, IShareStore store, AccountApi accountApi)
        {
            this.isDeleting = isDeleting;
            Role = role;
            this.hook = hook;
            this.dialog = dialog;
            this.store = store;
            this.accountApi = accountApi;
        }

        internal void Invoke(MouseEventArgs args)
        {
            OpenRoleDialog(isDeleting, Role, hook, dialog, store, accountApi, null);
        }
    }

    /// <summary>
    /// Emits OnClick at index and Disabled at index+1, and returns index+2. The click handler is
    /// attached even when IsDisabled is true.
    /// </summary>
    internal sealed class DisabledButtonRenderer
    {
        public bool isDeleting;
        public FSharpOption<Role> Role;
        public IComponentHook hook;
        public IDialogService dialog;
        public IShareStore store;
        public AccountApi accountApi;
        public bool IsDisabled;

        public DisabledButtonRenderer(bool isDeleting, FSharpOption<Role> role, IComponentHook hook, IDialogService dialog, IShareStore store, AccountApi accountApi, bool isDisabled)
        {
            this.isDeleting = isDeleting;
            Role = role;
            this.hook = hook;
            this.dialog = dialog;
            this.store = store;
            this.accountApi = accountApi;
            IsDisabled = isDisabled;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new RoleButtonClickHandler(isDeleting, Role, hook, dialog, store, accountApi).Invoke)));
            builder.AddAttribute(index + 1, "Disabled", IsDisabled);
            return index + 2;
        }
    }

    /// <summary>
    /// Appends the Icon parameter, taken from the Text field, after the inner attributes.
    /// </summary>
    internal sealed class IconRenderer
    {
        public string Icon;
        public AttrRenderFragment render;

        public IconRenderer(string icon, AttrRenderFragment render)
        {
            Icon = icon;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Icon", (object)Icon);
            return next + 1;
        }
    }

    /// <summary>
    /// Appends the Size parameter after the inner attributes.
    /// </summary>
    internal sealed class SizeRenderer
    {
        public Size Size;
        public AttrRenderFragment render;

        public SizeRenderer(Size size, AttrRenderFragment render)
        {
            Size = size;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Size", (object)Size);
            return next + 1;
        }
    }

    /// <summary>
    /// Renders one role action button. Whether it is enabled is decided on each render from the
    /// store's rights and the role's name.
    /// </summary>
    internal sealed class RoleIconButtonRenderer
    {
        public string Text;
        public Size Size;
        public Color Color;
        public bool isDeleting;
        public FSharpOption<Role> Role;
        public IComponentHook hook;
        public IDialogService dialog;
        public IShareStore store;
        public AccountApi accountApi;

        public RoleIconButtonRenderer(string text, Size size, Color color, bool isDeleting, FSharpOption<Role> role, IComponentHook hook, IDialogService dialog, IShareStore store, AccountApi accountApi)
        {
            Text = text;
            Size = size;
            Color = color;
            this.isDeleting = isDeleting;
            Role = role;
            this.hook = hook;
            this.dialog = dialog;
            this.store = store;
            this.accountApi = accountApi;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIconButton>(index);

            bool isDisabled;
            // Only users with the Admin right get an enabled button, and even then a role named
            // "admins" in any letter case stays disabled. For example, an admin editing "Admins"
            // gets a disabled button, while an admin with a None role, a new role, gets an enabled
            // one.
            if (Stores.HasRights(store, new[] { SystemRight.Admin }))
            {
                isDisabled = Role != null
                             && Role.Value.UserRole.Equals("admins", StringComparison.OrdinalIgnoreCase);
            }
            else
            {
                isDisabled = true;
            }

            // Attributes are emitted inner-first: OnClick at index+1, Disabled at index+2, Icon at
            // index+3, Size at index+4 and then Color at index+5, so index+6 is returned.
            var clickAttr = new AttrRenderFragment(new DisabledButtonRenderer(isDeleting, Role, hook, dialog, store, accountApi, isDisabled).Invoke);
            var iconAttr = new AttrRenderFragment(new IconRenderer(Text, clickAttr).Invoke);
            var sizeAttr = new AttrRenderFragment(new SizeRenderer(Size, iconAttr).Invoke);
            var next = sizeAttr.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Color", (object)Color);
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// RenderFn for the button's DIComponent. It receives the injected (hook, dialog service,
    /// store, account API) tuple and returns the button fragment built with them.
    /// </summary>
    internal sealed class DeferredRoleRenderer : FSharpFunc<Tuple<IComponentHook, IDialogService, IShareStore, AccountApi>, Task<NodeRenderFragment>>
    {
        public string Text;
        public Size Size;
        public Color Color;
        public bool isDeleting;
        public FSharpOption<Role> Role;

        internal DeferredRoleRenderer(string text, Size size, Color color, bool isDeleting, FSharpOption<Role> role)
        {
            Text = text;
            Size = size;
            Color = color;
            this.isDeleting = isDeleting;
            Role = role;
        }

        public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IDialogService, IShareStore, AccountApi> x)
        {
            var hook = x.Item1;
            var dialog = x.Item2;
            var store = x.Item3;
            var accountApi = x.Item4;
            // Nothing here waits, so an already completed task is returned.
            return Task.FromResult(new NodeRenderFragment(
                new RoleIconButtonRenderer(Text, Size, Color, isDeleting, Role, hook, dialog, store, accountApi).Invoke));
        }
    }

    /// <summary>
    /// Opens the DIComponent that supplies services to DeferredRoleRenderer. Numbering: the
    /// component at index, no number for the key, RenderFn at index+1 and IsStatic at index+2,
    /// returning index+3.
    /// </summary>
    internal sealed class DIComponentRenderer
    {
        public string Text;
        public Size Size;
        public Color Color;
        public bool isDeleting;
        public FSharpOption<Role> Role;

        public DIComponentRenderer(string text, Size size, Color color, bool isDeleting, FSharpOption<Role> role)
        {
            Text = text;
            Size = size;
            Color = color;
            this.isDeleting = isDeleting;
            Role = role;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, IDialogService, IShareStore, AccountApi>>>(index);
            // A new GUID key on every render means Blazor treats the component as new each time,
            // replacing the previous instance instead of reusing it.
            var key = "DIComponent-" + Guid.NewGuid().ToString();
            var keyAttr = new AttrRenderFragment(new ComponentKeyRenderer(key).Invoke);
            var next = keyAttr.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "RenderFn", (object)new DeferredRoleRenderer(Text, Size, Color, isDeleting, Role));
            builder.AddAttribute(next + 1, "IsStatic", (object)false);
            builder.CloseComponent();
            return next + 2;
        }
    }

    /// <summary>
    /// Adds arbitrary content at one sequence number and returns the next.
    /// </summary>
    internal sealed class RawContentRenderer
    {
        public object Content;

        public RawContentRenderer(object content)
        {
            Content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    internal sealed partial class FragmentEnumerable
    {
        public IEnumerable<NodeRenderFragment> nodes;

        public FragmentEnumerable(IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }
    }

    /// <summary>
    /// Transaction body that assigns the selected role cell.
    /// </summary>
    internal sealed class SelectRoleAction : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpOption<Role>> selectedRole;
        public FSharpOption<Role> Role;

        internal SelectRoleAction(ChangeableValue<FSharpOption<Role>> selectedRole, FSharpOption<Role> role)
        {
            this.selectedRole = selectedRole;
            Role = role;
        }

        public override Unit Invoke(Unit unit)
        {
            selectedRole.Value = Role;
            return null;
        }
    }

    /// <summary>
    /// Called with the current role list. It clears the selection when the selected role is no
    /// longer in the list, for example after the role has been deleted. An empty selection, or one
    /// still present, leaves the cell unchanged.
    /// </summary>
    internal sealed class RoleSelectionHandler : FSharpFunc<FSharpList<Role>, Unit>
    {
        public ChangeableValue<FSharpOption<Role>> selectedRole;

        internal RoleSelectionHandler(ChangeableValue<FSharpOption<Role>> selectedRole)
        {
            this.selectedRole = selectedRole;
        }

        public override Unit Invoke(FSharpList<Role> roles)
        {
            var current = selectedRole.Value;
            // The role is passed twice because ContainsRole takes a generic state argument.
            // Clearing is done inside transact so dependents such as the per-item selected flags
            // update.
            if (current != null && !ContainsRole<Role>(current.Value, current.Value, roles))
            {
                return TransactionModule.transact<Unit>(new SelectRoleAction(selectedRole, null));
            }

            return null;
        }
    }

    /// <summary>
    /// Filter used to search roles. An empty or null query matches every role. Otherwise it is a
    /// case-insensitive substring match on UserRole, so "adm" matches "Admins".
    /// </summary>
    internal sealed class RoleSearchPredicate : OptimizedClosures.FSharpFunc<string, Role, bool>
    {
        internal static readonly RoleSearchPredicate Instance = new RoleSearchPredicate();

        internal RoleSearchPredicate()
        {
        }

        public override bool Invoke(string q, Role item)
        {
            if (string.IsNullOrEmpty(q))
            {
                return true;
            }

            return item.UserRole.Contains(q, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Adds an inline bold style attribute at one sequence number.
    /// </summary>
    internal static class BoldStyleRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "style", (object)"font-weight: bold; ");
            return index + 1;
        }
    }

    /// <summary>
    /// Writes the role's UserRole as a text node at one sequence number.
    /// </summary>
    internal sealed class RoleTextRenderer
    {
        public Role item;

        public RoleTextRenderer(Role item)
        {
            this.item = item;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, item.UserRole);
            return index + 1;
        }
    }

    /// <summary>
    /// Appends Color.Error after the inner attributes.
    /// </summary>
    internal sealed class ErrorColorRenderer
    {
        public AttrRenderFragment Render;

        public ErrorColorRenderer(AttrRenderFragment render)
        {
            Render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Color", (object)Color.Error);
            return next + 1;
        }
    }

    /// <summary>
    /// Adapts a node fragment to a RenderTreeBuilder callback for a known component, starting
    /// numbering at 0.
    /// </summary>
    internal sealed class ComponentFragmentHolder
    {
        public NodeRenderFragment Fragment;
        public IComponent comp;

        public ComponentFragmentHolder(NodeRenderFragment fragment, IComponent comp)
        {
            Fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            Fragment.Invoke(comp, tb, 0);
        }
    }

    internal sealed partial class FragmentAttrPair
    {
        public NodeRenderFragment Fragment;
        public AttrRenderFragment Attrs;

        public FragmentAttrPair(NodeRenderFragment fragment, AttrRenderFragment attrs)
        {
            Fragment = fragment;
            Attrs = attrs;
        }
    }

    /// <summary>
    /// Adds arbitrary content at one sequence number and returns the next.
    /// </summary>
    internal sealed class ObjectContentRenderer
    {
        public object Content;

        public ObjectContentRenderer(object content)
        {
            Content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    internal sealed partial class RoleRenderFunc : FSharpFunc<Role, NodeRenderFragment>
    {
        /// <summary>
        /// One shared instance, since the class keeps no per-use state.
        /// </summary>
        internal static readonly RoleRenderFunc Instance = new RoleRenderFunc();

        internal RoleRenderFunc()
        {
        }
    }

    /// <summary>
    /// Decides whether a given list item is the selected role. None gives false, and Some is
    /// compared with F# structural equality, so a role with the same field values counts as
    /// selected even when it is a different object.
    /// </summary>
    internal sealed class RoleMatchFunc : FSharpFunc<FSharpOption<Role>, IAdaptiveValue<bool>>
    {
        public Role item;

        internal RoleMatchFunc(Role item)
        {
            this.item = item;
        }

        public override IAdaptiveValue<bool> Invoke(FSharpOption<Role> selected)
        {
            if (selected != null)
            {
                return AValModule.constant<bool>(selected.Value.Equals(item, LanguagePrimitives.GenericEqualityComparer));
            }

            return AValModule.constant<bool>(false);
        }
    }

    /// <summary>
    /// Builds, for each list item, a boolean that follows selectedRole through AValModule.bind, so
    /// that item's selected state updates whenever the selection changes.
    /// </summary>
    internal sealed class RoleMatchFactory : FSharpFunc<Role, IAdaptiveValue<bool>>
    {
        public ChangeableValue<FSharpOption<Role>> selectedRole;

        internal RoleMatchFactory(ChangeableValue<FSharpOption<Role>> selectedRole)
        {
            this.selectedRole = selectedRole;
        }

        public override IAdaptiveValue<bool> Invoke(Role item)
        {
            return AValModule.bind<FSharpOption<Role>, bool>(new RoleMatchFunc(item), selectedRole);
        }
    }

    internal sealed partial class RoleItemFunc : FSharpFunc<Unit, Task<Unit>>
    {
        public IComponentHook hook;
        public AccountApi accountApi;
        public Role item;

        internal RoleItemFunc(IComponentHook hook, AccountApi accountApi, Role item)
        {
            this.hook = hook;
            this.accountApi = accountApi;
            this.item = item;
        }
    }

    internal static class ChevronIconRenderer
    {
        /// <summary>
        /// Draws a small chevron MudIcon in the inherited color, using four sequence numbers from
        /// index and returning index+4.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIcon>(index);
            builder.AddAttribute(index + 1, "Size", (object)Size.Small);
            builder.AddAttribute(index + 2, "Icon", (object)ChevronIconSvg);
            builder.AddAttribute(index + 3, "Color", (object)Color.Inherit);
            builder.CloseComponent();
            return index + 4;
        }
    }

    internal sealed partial class NodesHolder
    {
        public IEnumerable<NodeRenderFragment> nodes;

        public NodesHolder(IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }
    }

    internal sealed partial class RoleNodeRenderFactory : FSharpFunc<Role, NodeRenderFragment>
    {
        public IComponentHook hook;
        public IShareStore store;
        public AccountApi accountApi;

        internal RoleNodeRenderFactory(IComponentHook hook, IShareStore store, AccountApi accountApi)
        {
            this.hook = hook;
            this.store = store;
            this.accountApi = accountApi;
        }
    }

    internal static class SpacerRenderer
    {
        /// <summary>
        /// Emits an empty div used as vertical spacing; the interpolation produces "height: 5px; ".
        /// It uses two sequence numbers.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "style", (object)$"height: {5}px; ");
            builder.CloseElement();
            return index + 2;
        }
    }

    /// <summary>
    /// Transaction body used by SetSelectedRole to assign the selection.
    /// </summary>
    internal sealed class SetSelectedAction : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpOption<Role>> selectedRole;
        public FSharpOption<Role> Role;

        internal SetSelectedAction(ChangeableValue<FSharpOption<Role>> selectedRole, FSharpOption<Role> role)
        {
            this.selectedRole = selectedRole;
            Role = role;
        }

        public override Unit Invoke(Unit unit)
        {
            selectedRole.Value = Role;
            return null;
        }
    }

    /// <summary>
    /// Selection callback: wraps the chosen role in Some and stores it through SetSelectedRole.
    /// </summary>
    internal sealed class RoleSelectedHandler : FSharpFunc<Role, Unit>
    {
        public ChangeableValue<FSharpOption<Role>> selectedRole;

        internal RoleSelectedHandler(ChangeableValue<FSharpOption<Role>> selectedRole)
        {
            this.selectedRole = selectedRole;
        }

        public override Unit Invoke(Role x)
        {
            SetSelectedRole(selectedRole, FSharpOption<Role>.Some(x));
            return null;
        }
    }

    internal sealed partial class RoleListFactory : FSharpFunc<Tuple<IComponentHook, IShareStore, AccountApi>, Task<NodeRenderFragment>>
    {
        public ChangeableValue<FSharpOption<Role>> selectedRole;

        internal RoleListFactory(ChangeableValue<FSharpOption<Role>> selectedRole)
        {
            this.selectedRole = selectedRole;
        }
    }

    /// <summary>
    /// Renders the DIComponent that hosts the role list. Numbering: the component at index, no
    /// number for the key, RenderFn at index+1 and IsStatic at index+2, returning index+3.
    /// </summary>
    internal sealed class RoleListRenderer
    {
        public ChangeableValue<FSharpOption<Role>> selectedRole;

        public RoleListRenderer(ChangeableValue<FSharpOption<Role>> selectedRole)
        {
            this.selectedRole = selectedRole;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, AccountApi>>>(index);
            // Keyed by the selection cell itself, so re-renders with the same cell keep the same
            // instance, while a different cell object creates a new one.
            builder.SetKey(selectedRole);
            builder.AddAttribute(index + 1, "RenderFn", (object)new RoleListFactory(selectedRole));
            builder.AddAttribute(index + 2, "IsStatic", (object)true);
            builder.CloseComponent();
            return index + 3;
        }
    }
}

/*
 * Loads the labels for a set of user fields from the shared config, using a key made from the
 * set's name, and reads each field's label with a fallback to its name. Each handler mounts a
 * DIComponent through WithHook so that the hook it needs exists inside the render tree. The
 * settings handler reads the loaded labels when the button is clicked, copies them into a
 * dictionary that the dialog's text fields edit, and posts that dictionary as definitions when
 * Save is pressed. The form handler binds the adaptive labels to the adaptive values and renders
 * one row of text fields; every edit is handed back as a new map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace RenderFragments;

/// <summary>
/// The user fields' renderers (missing from the first commit; UserFields.SettingsBtn and Form open
/// them): the labels of a set of user fields are a shared config "UserFields-&lt;name&gt;" (a field
/// without one shows its own name); the settings button edits the labels, the form edits the
/// values, one text field per user field.
/// </summary>
internal static class UserFieldFragments
{
    /// <summary>
    /// The same key is used for loading and for saving, e.g. "Tools" gives "UserFields-Tools", so
    /// labels saved by the dialog reach every form of that set.
    /// </summary>
    internal static string ConfigKey(string userFieldsName) => string.Concat("UserFields-", userFieldsName);

    /// <summary>
    /// The reload flag is always passed as Some; every caller in this file passes false.
    /// </summary>
    static IAdaptiveValue<LoadingState<UserFieldDefinitions>> UseLabels(IComponentHook hook, string userFieldsName, bool reload) =>
        Hooks_Config.UseSharedConfig<UserFieldDefinitions>(hook, ConfigKey(userFieldsName), FSharpOption<bool>.Some(reload), null, null);

    /// <summary>The label saved for the field, else the field's name.</summary>
    internal static string LabelOf(LoadingState<UserFieldDefinitions> labels, string field)
    {
        // Only Loaded and Reloading carry definitions; any other state gives null, so every field
        // then shows its own name.
        UserFieldDefinitions defs = labels is LoadingState<UserFieldDefinitions>.Loaded l ? l.Item : labels is LoadingState<UserFieldDefinitions>.Reloading r ? r.Item : null;
        // The first definition whose Name matches wins, and a null Definitions list is treated as
        // no match.
        UserFieldDefinition def = defs?.Definitions?.FirstOrDefault(d => d.Name == field);
        // An empty label counts as missing, so the field name is shown instead.
        return string.IsNullOrEmpty(def?.Label) ? field : def.Label;
    }

    /// <summary>A text field: label, value, its setter (None: read only).</summary>
    static NodeRenderFragment TextField(string label, string value, FSharpOption<FSharpFunc<string, Unit>> setValue) => (comp, builder, index) =>
    {
        // Uses index through index + 4 and always returns index + 5, even when ValueChanged is
        // skipped, so the numbers that follow do not depend on whether the field is editable.
        builder.OpenComponent<MudTextField<string>>(index);
        builder.AddAttribute(index + 1, "Label", label);
        builder.AddAttribute(index + 2, "Value", value);
        // A None option is null here, so the field is read only exactly when no setter was given.
        builder.AddAttribute(index + 3, "ReadOnly", setValue == null);
        if (setValue != null)
            builder.AddAttribute(index + 4, "ValueChanged", EventCallback.Factory.Create<string>(comp, v => setValue.Value.Invoke(v)));
        builder.CloseComponent();
        return index + 5;
    };

    static NodeRenderFragment Row(IEnumerable<NodeRenderFragment> fields) => (comp, builder, index) =>
    {
        builder.OpenComponent<MudStack>(index);
        // The child content has its own builder, so numbering restarts at 0 there, and fields is
        // enumerated again each time the content renders.
        builder.AddAttribute(index + 1, "ChildContent", (RenderFragment)(tb => FragmentSequencing.RenderAll(fields, comp, tb, 0)));
        builder.CloseComponent();
        return index + 2;
    };

    static NodeRenderFragment WithHook(object key, FSharpFunc<IComponentHook, Task<NodeRenderFragment>> renderFn) => (comp, builder, index) =>
    {
        builder.OpenComponent<DIComponent<IComponentHook>>(index);
        // The key ties the hosted component to its identity: a new key gives a new component with
        // a new hook instead of reusing the old one.
        builder.SetKey(key);
        builder.AddAttribute(index + 1, "RenderFn", renderFn);
        builder.AddAttribute(index + 2, "IsStatic", false);
        builder.CloseComponent();
        return index + 3;
    };

    /// <summary>The dialog editing the labels; Save stores them.</summary>
    static NodeRenderFragment SettingsDialog(IComponentHook hook, string userFieldsName, IEnumerable<string> fields, Dictionary<string, string> labels, FSharpFunc<Unit, Unit> onClose)
    {
        // The translator is read once when the dialog is built, and both buttons use it.
        var i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
        async Task Save()
        {
            // Each field is looked up in the dictionary built from the same fields, and the
            // definitions are stored in the order of fields.
            var defs = new UserFieldDefinitions(ListModule.OfSeq(fields.Select(f => new UserFieldDefinition(f, labels[f]))));
            var saved = await Hooks_Config.PostConfig(hook, ConfigKey(userFieldsName), defs, null, null, null);
            // saved, the store holds the new labels (PostConfig sets them) for every form
            if (saved.IsOk)
                onClose.Invoke(null);
        }
        // Edits are written straight into the shared labels dictionary; nothing is stored until
        // Save, and Cancel simply closes the dialog.
        var content = Row(fields.Select(f => TextField(f, labels[f], FSharpOption<FSharpFunc<string, Unit>>.Some(FuncConvert.FromAction<string>(v => labels[f] = v)))));
        return (comp, builder, index) =>
        {
            builder.OpenComponent<MudDialog>(index);
            builder.AddAttribute(index + 1, "DialogContent", (RenderFragment)(tb => content.Invoke(comp, tb, 0)));
            builder.AddAttribute(index + 2, "DialogActions", (RenderFragment)(tb =>
            {
                // Cancel uses sequence numbers 0–2 and Save uses 3–6 within the actions fragment's
                // own numbering.
                tb.OpenComponent<MudButton>(0);
                tb.AddAttribute(1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, _ => onClose.Invoke(null)));
                tb.AddAttribute(2, "ChildContent", (RenderFragment)(b => b.AddContent(0, i18n.tran("Common.BtnCancel"))));
                tb.CloseComponent();
                tb.OpenComponent<MudButton>(3);
                tb.AddAttribute(4, "Color", Color.Primary);
                tb.AddAttribute(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, Save));
                tb.AddAttribute(6, "ChildContent", (RenderFragment)(b => b.AddContent(0, i18n.tran("Common.BtnSave"))));
                tb.CloseComponent();
            }));
            builder.CloseComponent();
            // The dialog uses index through index + 2, so the next free number is index + 3.
            return index + 3;
        };
    }

    /// <summary>
    /// Renders the settings icon for one set of user fields; WithHook is keyed by the set's name so
    /// that each set gets its own hook.
    /// </summary>
    internal sealed class UserFieldSettingsHandler
    {
        public string userFieldsName;
        public IEnumerable<string> fields;

        public UserFieldSettingsHandler(string userFieldsName, IEnumerable<string> fields)
        {
            this.userFieldsName = userFieldsName;
            this.fields = fields;
        }

        /// <summary>A settings icon button opening the labels dialog.</summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
            WithHook(userFieldsName, FuncConvert.FromFunc<IComponentHook, Task<NodeRenderFragment>>(hook =>
            {
                // the saved labels are loaded with the button, so the dialog opens on them
                UseLabels(hook, userFieldsName, false);
                // The render function completes at once, and the button itself uses numbers i
                // through i + 3.
                return Task.FromResult<NodeRenderFragment>((c, b, i) =>
                {
                    b.OpenComponent<MudIconButton>(i);
                    b.AddAttribute(i + 1, "Icon", Icons.Material.Filled.Settings);
                    b.AddAttribute(i + 2, "Size", Size.Small);
                    b.AddAttribute(i + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(c, _ =>
                    {
                        // the labels as loaded, edited in the dialog until it is saved
                        var loaded = UseLabels(hook, userFieldsName, false).GetValue(AdaptiveToken.Top);
                        // A new dictionary is made on every click, so edits from a cancelled
                        // dialog do not carry over. A field whose labels are not loaded yet starts
                        // with its own name.
                        var labels = fields.ToDictionary(f => f, f => LabelOf(loaded, f));
                        // The dialog is shown small and full width, and its Close is the onClose
                        // that both buttons and a successful Save call.
                        LanriNor.Client.Share.Dialogs.ShowDialog(hook, new DialogOptions { MaxWidth = MaxWidth.Small, FullWidth = true },
                            FuncConvert.FromFunc<LanriNor.Client.Share.Dialogs.FunDialogProps, NodeRenderFragment>(ctx => SettingsDialog(hook, userFieldsName, fields, labels, ctx.Close)));
                    }));
                    b.CloseComponent();
                    return i + 4;
                });
            }))(comp, builder, index);
    }

    /// <summary>
    /// Renders the value form for one set of user fields. The form is keyed by componentKey, and
    /// its labels and values are both adaptive, so a change in either one rebuilds the row.
    /// </summary>
    internal sealed class UserFieldFormHandler
    {
        public string userFieldsName;
        public IEnumerable<string> fields;
        /// <summary>
        /// Holds the current optional map of field name to value, paired with the setter that takes
        /// the next map.
        /// </summary>
        public IAdaptiveValue<Tuple<FSharpOption<FSharpMap<string, string>>, FSharpFunc<FSharpOption<FSharpMap<string, string>>, Unit>>> values;
        /// <summary>
        /// None counts as editable; only Some false makes the fields read only.
        /// </summary>
        public FSharpOption<bool> isEditable;
        public Tuple<string, FSharpOption<bool>> componentKey;

        public UserFieldFormHandler(string userFieldsName, IEnumerable<string> fields, IAdaptiveValue<Tuple<FSharpOption<FSharpMap<string, string>>, FSharpFunc<FSharpOption<FSharpMap<string, string>>, Unit>>> values, FSharpOption<bool> isEditable, Tuple<string, FSharpOption<bool>> componentKey)
        {
            this.userFieldsName = userFieldsName;
            this.fields = fields;
            this.values = values;
            this.isEditable = isEditable;
            this.componentKey = componentKey;
        }

        /// <summary>
        /// One text field per user field under its label, showing the value the map holds for it;
        /// editable unless isEditable is false, each change handing on the map with that value set.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
            WithHook(componentKey, FuncConvert.FromFunc<IComponentHook, Task<NodeRenderFragment>>(hook =>
                Task.FromResult(DslAdaptive.adapt.Run(AValModule.bind(FuncConvert.FromFunc<LoadingState<UserFieldDefinitions>, IAdaptiveValue<NodeRenderFragment>>(labels => values.Map(value =>
                {
                    // A None map is treated as empty, so TryFind finds nothing and every field
                    // starts with a null value.
                    FSharpMap<string, string> map = value.Item1 == null ? MapModule.Empty<string, string>() : value.Item1.Value;
                    bool editable = isEditable == null || isEditable.Value;
                    // Example: with fields a and b and the map {a: "1"}, typing "x" into b calls
                    // the setter with Some {a: "1", b: "x"}. The map is immutable, so Add builds
                    // the new map from the one this render saw.
                    return Row(fields.Select(f => TextField(LabelOf(labels, f), map.TryFind(f)?.Value,
                        editable ? FSharpOption<FSharpFunc<string, Unit>>.Some(FuncConvert.FromAction<string>(v => value.Item2.Invoke(FSharpOption<FSharpMap<string, string>>.Some(map.Add(f, v))))) : null)));
                })), UseLabels(hook, userFieldsName, false))))))(comp, builder, index);
    }
}

using System;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Share;

/// <summary>
/// The dialog module (missing from the first commit; written from its callers in every client
/// part): a dialog is a function from FunDialogProps to the fragment it shows, opened through
/// MudBlazor's IDialogService, either directly or from a component hook.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class Dialogs
{
    /// <summary>What an open dialog gets: its id and the function that closes it.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class FunDialogProps : IEquatable<FunDialogProps>
    {
        internal Guid id;
        internal FSharpFunc<Unit, Unit> close;

        public FunDialogProps(Guid id, FSharpFunc<Unit, Unit> close)
        {
            this.id = id;
            this.close = close;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Guid Id => id;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpFunc<Unit, Unit> Close => close;

        public bool Equals(FunDialogProps obj) => obj != null && id == obj.id;

        public override bool Equals(object obj) => Equals(obj as FunDialogProps);

        public override int GetHashCode() => id.GetHashCode();
    }

    /// <summary>
    /// The component MudBlazor shows as the dialog: it renders RenderFn's fragment (usually a
    /// MudDialog) with the props of its own dialog instance, inside a focus trap that takes the
    /// focus on open as a MudDialog does (the dialog instance hears Escape only from inside it).
    /// </summary>
    public class FunDialogHost : ComponentBase
    {
        [CascadingParameter]
        public MudDialogInstance MudDialog { get; set; }

        [Parameter]
        public FSharpFunc<FunDialogProps, NodeRenderFragment> RenderFn { get; set; }

        readonly Guid id = Guid.NewGuid();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            var props = new FunDialogProps(id, FuncConvert.FromAction(() => MudDialog?.Close()));
            builder.OpenComponent<MudFocusTrap>(0);
            builder.AddAttribute(1, "DefaultFocus", DefaultFocus.Element);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(b => RenderFn.Invoke(props).Invoke(this, b, 0)));
            builder.CloseComponent();
        }
    }

    /// <summary>Opens fn as a dialog; null options take the dialog provider's defaults.</summary>
    public static void ShowFunDialog(IDialogService dialog, DialogOptions options, FSharpFunc<FunDialogProps, NodeRenderFragment> fn)
    {
        var parameters = new DialogParameters { { nameof(FunDialogHost.RenderFn), fn } };
        _ = dialog.ShowAsync(typeof(FunDialogHost), "", parameters, options);
    }

    /// <summary>Opens fn as a dialog through the IDialogService of the hook's component.</summary>
    public static void ShowDialog(IComponentHook hook, DialogOptions options, FSharpFunc<FunDialogProps, NodeRenderFragment> fn)
    {
        ShowFunDialog(hook.ServiceProvider.GetRequiredService<IDialogService>(), options, fn);
    }

    /// <summary>
    /// Opens fn inside a MudDialog titled title (no title bar when it is empty); the dialog's
    /// content sees the given service provider as its scoped services (the opener's scope).
    /// </summary>
    public static void dialogByTemplate(IDialogService dialog, string title, FSharpFunc<FunDialogProps, NodeRenderFragment> fn, FSharpOption<DialogOptions> options, FSharpOption<IServiceProvider> serviceProvider)
    {
        // MudBlazor 7 draws an empty title bar for an empty title unless the options leave it out.
        var opts = options?.Value;
        if (string.IsNullOrEmpty(title)) (opts ??= new DialogOptions()).NoHeader = true;
        ShowFunDialog(dialog, opts, FuncConvert.FromFunc<FunDialogProps, NodeRenderFragment>(props => (comp, builder, index) =>
        {
            builder.OpenComponent<MudDialog>(index);
            if (!string.IsNullOrEmpty(title))
                builder.AddAttribute(index + 1, "TitleContent", (RenderFragment)(tb => tb.AddContent(0, title)));
            builder.AddAttribute(index + 2, "DialogContent", (RenderFragment)(tb =>
            {
                if (serviceProvider == null) { fn.Invoke(props).Invoke(comp, tb, 0); return; }
                tb.OpenComponent<CascadingValue<IServiceProvider>>(0);
                tb.AddAttribute(1, "Name", "fun-blazor-scoped-services");
                tb.AddAttribute(2, "IsFixed", true);
                tb.AddAttribute(3, "Value", serviceProvider.Value);
                tb.AddAttribute(4, "ChildContent", (RenderFragment)(cb => fn.Invoke(props).Invoke(comp, cb, 0)));
                tb.CloseComponent();
            }));
            builder.CloseComponent();
            return index + 3;
        }));
    }

    /// <summary>A message with an OK button; the severity (Normal by default) colours the text.</summary>
    public static void ShowMessage(IDialogService dialog, string title, string msg, FSharpOption<Severity> severity)
    {
        var sev = Operators.DefaultArg(severity, Severity.Normal);
        ShowFunDialog(dialog, new DialogOptions { CloseOnEscapeKey = true }, FuncConvert.FromFunc<FunDialogProps, NodeRenderFragment>(props => (comp, builder, index) =>
        {
            builder.OpenComponent<MudDialog>(index);
            builder.AddAttribute(index + 1, "TitleContent", (RenderFragment)(tb => tb.AddContent(0, title)));
            builder.AddAttribute(index + 2, "DialogContent", (RenderFragment)(tb =>
            {
                tb.OpenComponent<MudAlert>(0);
                tb.AddAttribute(1, "Severity", sev);
                tb.AddAttribute(2, "ChildContent", (RenderFragment)(cb => cb.AddContent(0, msg)));
                tb.CloseComponent();
            }));
            builder.AddAttribute(index + 3, "DialogActions", (RenderFragment)(tb =>
            {
                tb.OpenComponent<MudButton>(0);
                tb.AddAttribute(1, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, _ => props.Close.Invoke(null)));
                tb.AddAttribute(2, "ChildContent", (RenderFragment)(cb => cb.AddContent(0, "OK")));
                tb.CloseComponent();
            }));
            builder.CloseComponent();
            return index + 4;
        }));
    }

    /// <summary>
    /// Asks yes or no; onOk runs on yes, onCancel (if given) on no or when the box is dismissed.
    /// </summary>
    public static async Task<Unit> ShowMessageBox(IDialogService dialog, string title, string msg, string yesText, string noText, FSharpFunc<Unit, Task<Unit>> onOk, FSharpOption<FSharpFunc<Unit, Unit>> onCancel, FSharpOption<Severity> severity)
    {
        var answer = await dialog.ShowMessageBox(title, msg, yesText, noText);
        if (answer == true)
            await onOk.Invoke(null);
        else if (onCancel != null)
            onCancel.Value.Invoke(null);
        return null;
    }
}

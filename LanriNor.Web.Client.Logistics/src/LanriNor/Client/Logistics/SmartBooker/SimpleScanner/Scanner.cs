/*
 * Builds the Blazor render-tree pieces for a QR-code scanner panel that opens an article editor.
 * DIComponentRenderer emits a DIComponent whose RenderFn, DialogRenderFactory, receives the
 * injected hook and dialog service and wraps them in HookDialogHolder's render fragment.
 * QrcodeScannerRenderer places a QrcodeScanner component; each extracted code goes to
 * QrcodeHandler, which gives the code and an ArticleDialogOpener to the hook's lookup. The opener
 * shows a full-screen dialog that renders the UpdateArticle editor. The fragment classes take the
 * builder and the next sequence index and return the next free index, and the style helpers append
 * CSS declarations to a shared StringBuilder.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.Extensions.DependencyInjection;
using Fun.Blazor;
using MudBlazor;
using LanriNor.Client.Share;
using static LanriNor.Client.Share.Dialogs;

namespace LanriNor.Client.Logistics.SmartBooker.SimpleScanner
{
    [AutoOpen]
    public static partial class Scanner
    {
        /// <summary>
        /// Public entry point; the fragment itself is built in the LanriNor2 assembly.
        /// </summary>
        public static NodeRenderFragment scanner =>
            d.l.Client.Logistics.SmartBooker.SimpleScanner.Scanner.ScannerFragment;

        /// <summary>
        /// Builder for the dependency-injected scanner dialog component, resolved from the same
        /// class path as scanner.
        /// </summary>
        internal static ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IDialogService>>> DIComponentBuilder =>
            d.l.Client.Logistics.SmartBooker.SimpleScanner.Scanner.ScannerDialogComponent;

        internal sealed class KeyBuilder
        {
            public string Key;

            public KeyBuilder(string key)
            {
                Key = key;
            }

            /// <summary>
            /// SetKey uses no sequence number, so index is returned unchanged and the caller's next
            /// attribute reuses it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        internal static class ImportantBorderStyle
        {
            internal static StringBuilder Invoke(StringBuilder x)
            {
                // Appends "border: none !important; " and returns the same builder, so further
                // declarations can be chained onto it.
                return x.Append("border").Append(": ").Append("none !important").Append("; ");
            }
        }

        internal sealed class MarkupText
        {
            public string Text;

            public MarkupText(string text)
            {
                Text = text;
            }

            /// <summary>
            /// Markup content takes one sequence slot, hence index + 1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddMarkupContent(index, Text);
                return index + 1;
            }
        }

        internal static class DisplayNoneStyle
        {
            internal static StringBuilder Invoke(StringBuilder x)
            {
                // Appends "display: none; " in the same chainable form as ImportantBorderStyle.
                return x.Append("display").Append(": ").Append("none").Append("; ");
            }
        }

        internal sealed class MarkupFragment
        {
            public string Markup;

            public MarkupFragment(string markup)
            {
                Markup = markup;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddMarkupContent(index, Markup);
                return index + 1;
            }
        }

        internal sealed class ArticleDialogRenderer : FSharpFunc<FunDialogProps, NodeRenderFragment>
        {
            public Article article;

            internal ArticleDialogRenderer(Article article)
            {
                this.article = article;
            }

            /// <summary>
            /// Adapts a dialog template callback: the article is captured at construction and
            /// paired with the props of the dialog being shown.
            /// </summary>
            public override NodeRenderFragment Invoke(FunDialogProps props)
            {
                // The editor receives props.Close so it can close its own dialog.
                return UpdateArticle.create(article, props.Close);
            }
        }

        internal sealed class ArticleDialogOpener : FSharpFunc<Article, Unit>
        {
            public IComponentHook hook;
            public IDialogService dialog;

            internal ArticleDialogOpener(IComponentHook hook, IDialogService dialog)
            {
                this.hook = hook;
                this.dialog = dialog;
            }

            /// <summary>
            /// The dialog field is not read here; the service comes from hook.ServiceProvider
            /// instead.
            /// </summary>
            public override Unit Invoke(Article article)
            {
                var options = new DialogOptions();
                options.FullScreen = true;
                // The title is an empty string and only the article editor is rendered as content.
                // Passing the hook's scoped provider lets the dialog resolve the same scoped
                // services as the scanner panel. The dialog goes through the app's dialog service,
                // whose provider the layout renders: the scanner's own scope holds another one.
                dialogByTemplate(
                    hook.ServiceProvider.GetRequiredService<IDialogService>(),
                    "",
                    new ArticleDialogRenderer(article),
                    FSharpOption<DialogOptions>.Some(options),
                    FSharpOption<IServiceProvider>.Some(hook.ScopedServiceProvider));
                // F# represents unit as null, so null is the Unit result.
                return null;
            }
        }

        internal sealed class QrcodeHandler : FSharpFunc<string, Unit>
        {
            public IComponentHook hook;
            public IDialogService dialog;

            internal QrcodeHandler(IComponentHook hook, IDialogService dialog)
            {
                this.hook = hook;
                this.dialog = dialog;
            }

            public override Unit Invoke(string code)
            {
                // Passes the scanned code to the hook's lookup together with an opener bound to
                // the same hook and dialog service.
                Hooks.tryUpdateArticleByQrcodeHandler(hook, code, new ArticleDialogOpener(hook, dialog));
                return null;
            }
        }

        internal sealed class QrcodeScannerRenderer
        {
            public IComponentHook hook;
            public IDialogService dialog;

            public QrcodeScannerRenderer(IComponentHook hook, IDialogService dialog)
            {
                this.hook = hook;
                this.dialog = dialog;
            }

            /// <summary>
            /// Example: with index 3 the component opens at 3, the callback attribute takes 4, and
            /// 5 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<QrcodeScanner>(index);
                int next = index + 1;
                FSharpFunc<string, Unit> onExtracted = new QrcodeHandler(hook, dialog);
                // The handler is attached as an F# function object under the parameter name
                // OnQrcodeExtracted.
                builder.AddAttribute(next, "OnQrcodeExtracted", (object)onExtracted);
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed partial class HookDialogHolder
        {
            public IComponentHook hook;
            public IDialogService dialog;

            public HookDialogHolder(IComponentHook hook, IDialogService dialog)
            {
                this.hook = hook;
                this.dialog = dialog;
            }
        }

        internal sealed class DialogRenderFactory : FSharpFunc<Tuple<IComponentHook, IDialogService>, Task<NodeRenderFragment>>
        {
            /// <summary>
            /// The factory holds no state, so one shared instance serves as RenderFn on every
            /// render.
            /// </summary>
            internal static readonly DialogRenderFactory Instance = new DialogRenderFactory();

            internal DialogRenderFactory()
            {
            }

            /// <summary>
            /// Nothing is awaited; Task.FromResult returns an already completed task carrying the
            /// fragment.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IDialogService> services)
            {
                IComponentHook hook = services.Item1;
                IDialogService dialog = services.Item2;
                // The pair is unpacked from the tuple and bound into a holder whose Invoke becomes
                // the rendered content.
                return Task.FromResult(new NodeRenderFragment(new HookDialogHolder(hook, dialog).Invoke));
            }
        }

        internal static class DIComponentRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IDialogService>>>(index);
                int next = index + 1;
                // A new GUID on every render means the key never matches the previous render's, so
                // the renderer replaces this component instead of reusing it.
                string key = "DIComponent-" + Guid.NewGuid().ToString();
                var keyFragment = new AttrRenderFragment(new KeyBuilder(key).Invoke);
                // Because the key uses no sequence number, afterKey equals next.
                int afterKey = keyFragment.Invoke(comp, builder, next);
                builder.AddAttribute(afterKey, "RenderFn", (object)DialogRenderFactory.Instance);
                int afterRenderFn = afterKey + 1;
                // IsStatic is passed as false to the DIComponent.
                builder.AddAttribute(afterRenderFn, "IsStatic", (object)false);
                builder.CloseComponent();
                // Example: with index 5 the component opens at 5, the key is set, RenderFn takes
                // 6, IsStatic takes 7, and 8 is returned.
                return afterRenderFn + 1;
            }
        }
    }
}

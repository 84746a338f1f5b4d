/*
 * Builds a MudBlazor footer from Fun.Blazor render fragments, each taking a component, a
 * RenderTreeBuilder and a starting sequence number and returning the next free one, so they can be
 * chained. DIComponentSection places a keyed DIComponent whose render function, FooterHookHandler,
 * creates a version cell holding "..." for each call and registers a first-after-render callback
 * that reads the active version and writes it inside an adaptive transaction. The handler binds
 * the shared store's adaptive I18n into a fragment built by FooterState, which also holds that
 * cell, so a change of I18n rebuilds the fragment. The MudText helpers come in two colour
 * variants.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using MudBlazor;
using LanriNor.Client.Share;
using LanriNor.Server.StarterUtils;

namespace LanriNor.Server.Starter.UI
{
    [AutoOpen]
    public static partial class Footer
    {
        /// <summary>
        /// Exposes Footer.FooterFragment unchanged as the public entry point.
        /// </summary>
        public static NodeRenderFragment footerSection => Footer.FooterFragment;

        internal static ComponentWithChildBuilder<DIComponent<IComponentHook>> DIComponentBuilder => Footer.FooterBuilder;

        internal sealed class KeySetterFragment
        {
            public string Key;

            public KeySetterFragment(string key)
            {
                Key = key;
            }

            /// <summary>
            /// Sets the diff key on the component currently open; SetKey takes no sequence number,
            /// so the index comes back unchanged, e.g. 1 in gives 1 out.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        internal sealed class SetVersionAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<string> wtVersion;
            public string Version;

            internal SetVersionAction(ChangeableValue<string> wtVersion, string version)
            {
                this.wtVersion = wtVersion;
                Version = version;
            }

            /// <summary>
            /// Runs inside TransactionModule.transact, so dependents of the cell are marked out of
            /// date when the transaction commits.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                wtVersion.Value = Version;
                // null is how F# represents the unit value.
                return null;
            }
        }

        internal sealed class ApplyActiveVersion : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<string> wtVersion;

            internal ApplyActiveVersion(ChangeableValue<string> wtVersion)
            {
                this.wtVersion = wtVersion;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // An F# None arrives as null, in which case the cell keeps its placeholder text.
                FSharpOption<string> activeVersion = ServerUtils.getActiveLanriNorVersion();
                if (activeVersion == null)
                {
                    return null;
                }
                return TransactionModule.transact<Unit>(new SetVersionAction(wtVersion, activeVersion.Value));
            }
        }

        internal static class TypoColorAttributes
        {
            /// <summary>
            /// Fills two consecutive sequence numbers: called with 1, it writes Typo at 1 and Color
            /// at 2 and returns 3.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Typo", Typo.button);
                int next = index + 1;
                builder.AddAttribute(next, "Color", Color.Info);
                return next + 1;
            }
        }

        internal sealed class PlainTextContent
        {
            public string Text;

            public PlainTextContent(string text)
            {
                Text = text;
            }

            /// <summary>
            /// Writes one text node and consumes one sequence number; TextContent below behaves the
            /// same.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        internal sealed class FragmentRenderer
        {
            public NodeRenderFragment Child;
            public IComponent comp;

            public FragmentRenderer(NodeRenderFragment child, IComponent comp)
            {
                Child = child;
                this.comp = comp;
            }

            /// <summary>
            /// Adapts a NodeRenderFragment to Blazor's RenderFragment; the child starts at sequence
            /// 0 because ChildContent renders as a separate fragment with its own numbering.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                Child(comp, tb, 0);
            }
        }

        internal sealed class MudTextWithChild
        {
            public AttrRenderFragment Attributes;
            public NodeRenderFragment Child;

            public MudTextWithChild(AttrRenderFragment attributes, NodeRenderFragment child)
            {
                Attributes = attributes;
                Child = child;
            }

            /// <summary>
            /// Opens MudText at index, lets Attributes fill from index + 1, then puts ChildContent
            /// at the number they return. With index 0 and TypoColorAttributes: open at 0,
            /// attributes at 1 and 2, ChildContent at 3, returns 4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudText>(index);
                int next = Attributes(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new FragmentRenderer(Child, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal static class TypoAltColorAttributes
        {
            /// <summary>
            /// Same as TypoColorAttributes except the colour is Color.Primary.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Typo", Typo.button);
                int next = index + 1;
                builder.AddAttribute(next, "Color", Color.Primary);
                return next + 1;
            }
        }

        internal sealed class TextContent
        {
            public string Text;

            public TextContent(string text)
            {
                Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        internal sealed class FragmentRendererAlt
        {
            public NodeRenderFragment Child;
            public IComponent comp;

            public FragmentRendererAlt(NodeRenderFragment child, IComponent comp)
            {
                Child = child;
                this.comp = comp;
            }

            /// <summary>
            /// Same as FragmentRenderer; used by MudTextWithChildAlt.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                Child(comp, tb, 0);
            }
        }

        internal sealed class MudTextWithChildAlt
        {
            public AttrRenderFragment Attributes;
            public NodeRenderFragment Child;

            public MudTextWithChildAlt(AttrRenderFragment attributes, NodeRenderFragment child)
            {
                Attributes = attributes;
                Child = child;
            }

            /// <summary>
            /// Same layout and numbering as MudTextWithChild, wrapping the child through
            /// FragmentRendererAlt.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudText>(index);
                int next = Attributes(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new FragmentRendererAlt(Child, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed partial class I18nLookup : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
        {
            public I18n i18n;

            internal I18nLookup(I18n i18n)
            {
                this.i18n = i18n;
            }
        }

        internal sealed partial class FooterState
        {
            /// <summary>
            /// Holds the version cell itself, not its current string, so the fragment built from
            /// this object can read later updates of the cell.
            /// </summary>
            public ChangeableValue<string> wtVersion;
            public I18n i18n;

            public FooterState(ChangeableValue<string> wtVersion, I18n i18n)
            {
                this.wtVersion = wtVersion;
                this.i18n = i18n;
            }
        }

        internal sealed class FooterFragmentFactory : FSharpFunc<I18n, IAdaptiveValue<NodeRenderFragment>>
        {
            public ChangeableValue<string> wtVersion;

            internal FooterFragmentFactory(ChangeableValue<string> wtVersion)
            {
                this.wtVersion = wtVersion;
            }

            /// <summary>
            /// Called by AValModule.bind each time the I18n value changes; each call wraps a new
            /// FooterState in a constant, so a language change replaces the fragment rather than
            /// mutating the old one.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(I18n i18n)
            {
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new FooterState(wtVersion, i18n).Invoke));
            }
        }

        internal sealed class FooterHookHandler : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            internal FooterHookHandler()
            {
            }

            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                // Each invocation gets its own cell, so components do not share a version; "..."
                // shows until the lookup runs.
                ChangeableValue<string> wtVersion = new ChangeableValue<string>("...");
                // The version lookup is deferred to the first after-render, so the first render
                // shows "..." and the real version appears once the transaction updates the cell.
                CommonExtensions.AddToObservable<Unit>(hook.OnFirstAfterRender, new ApplyActiveVersion(wtVersion));
                IAdaptiveValue<I18n> i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook));
                // Nothing is awaited, so the returned task is already complete.
                return Task.FromResult(DslAdaptive.adapt.Run(AValModule.bind<I18n, NodeRenderFragment>(new FooterFragmentFactory(wtVersion), i18n)));
            }

            /// <summary>
            /// The handler keeps no fields, so one instance is shared by every DIComponentSection
            /// render.
            /// </summary>
            internal static readonly FooterHookHandler Instance = new FooterHookHandler();
        }

        internal static class DIComponentSection
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                // A fresh Guid on every call means the key never matches the previous render's, so
                // the diff treats the DIComponent as a new component each time this runs.
                string key = "DIComponent-" + Guid.NewGuid().ToString();
                AttrRenderFragment keySetter = new AttrRenderFragment(new KeySetterFragment(key).Invoke);
                // Called with 0: the component opens at 0, the key uses no number, RenderFn goes
                // at 1, IsStatic at 2, and 3 is returned.
                int next = keySetter(comp, builder, index + 1);
                builder.AddAttribute(next, "RenderFn", (object)FooterHookHandler.Instance);
                builder.AddAttribute(next + 1, "IsStatic", false);
                builder.CloseComponent();
                return next + 2;
            }
        }
    }
}

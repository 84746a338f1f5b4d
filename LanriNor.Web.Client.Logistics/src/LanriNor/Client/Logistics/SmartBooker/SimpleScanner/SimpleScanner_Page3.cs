/*
 * Builds a Blazor scanner page out of small render closures, each of which writes frames into a
 * RenderTreeBuilder and returns the next free sequence number, so they can be chained one after
 * another. A DIComponent is opened with a GUID-based key and given a render function. That
 * function reads the shared store's I18n value and a boolean flag stored under
 * smart-booker-IsTransacting, and binds both adaptively. While the flag is true, the progress
 * closure draws a linear bar and the button closure disables the button. Clicking the button
 * resets the scanner through the hook. A flex div fills its container and hosts the transaction
 * log view.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Numerics;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Fun.Css;
using Fun.Blazor;
using MudBlazor;
using App.Ordering;
using Fun.Blazor.I18n;
using LanriNor.Client.Share;
using static d.l.Client.Logistics.SmartBooker.SimpleScanner.SimpleScanner_Page3;
namespace LanriNor.Client.Logistics.SmartBooker.SimpleScanner {
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class SimpleScanner_Page3 {
        /// <summary>
        /// Each read returns whatever PageFragment holds; no new fragment is built here.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static NodeRenderFragment PageView {
            get {
                return PageFragment;
            }
        }
        /// <summary>
        /// Hands out PageHookComponent as a builder for a DIComponent over IComponentHook.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        internal static ComponentWithChildBuilder<DIComponent<IComponentHook>> DiComponentBuilder {
            get {
                return PageHookComponent;
            }
        }
        /// <summary>
        /// SetKey writes no numbered frame, so Invoke returns the index unchanged. With index 1 it
        /// returns 1, and the following attribute also uses 1.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class KeyedRenderer {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Key;
            public KeyedRenderer(string key) {
                this.Key = key;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.SetKey(Key);
                return index;
            }
        }
        /// <summary>
        /// With index 0, the div takes 0, its style takes 1 and the log view starts at 2. The log's
        /// returned index becomes this fragment's result.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class FlexDivLayout {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
                int next;
                int styleIndex = index + 1;
                int childIndex;
                // The pooled builder goes back in the finally block even if AddAttribute throws.
                // ToString runs before that, so the style string no longer depends on the builder.
                var sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try {
                    // The style fills the flex parent at full height and width, hides horizontal
                    // overflow and scrolls vertically.
                    builder.AddAttribute(styleIndex, "style", sb.Append("flex").Append(": ").Append("1").Append("; ").Append("height").Append(": ").Append("100%").Append("; ").Append("width").Append(": ").Append("100%").Append("; ").Append("position").Append(": ").Append("relative").Append("; ").Append("overflow-x").Append(": ").Append("hidden").Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; ").ToString());
                }
                finally {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                childIndex = styleIndex + 1;
                next = TransactLogs.Create(FSharpOption<bool>.Some(false)).Invoke(comp, builder, childIndex);
                // Closed only after the log view has written its frames, so those frames become
                // the div's children.
                builder.CloseElement();
                return next;
            }
        }
        /// <summary>
        /// The region restarts frame numbering at 0 inside itself wherever it sits. Outside, it
        /// costs exactly one number, so sequence 4 returns 5 whether or not the bar is drawn.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ProgressRegion {
            public bool isTransacting;
            public ProgressRegion(bool isTransacting) {
                this.isTransacting = isTransacting;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence) {
                builder.OpenRegion(sequence);
                // When the flag is false the region is left empty, but the region frame itself is
                // still emitted, keeping the outer frame layout the same between renders.
                if(isTransacting) {
                    builder.OpenComponent<MudProgressLinear>(0);
                    builder.CloseComponent();
                }
                builder.CloseRegion();
                return sequence + 1;
            }
        }
        /// <summary>
        /// Writes three MudButton parameters in a row. With index 5, Variant takes 5, Size 6 and
        /// Color 7, and 8 is returned.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class ButtonStyleAttributes {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Variant", Variant.Filled);
                int colorIndex;
                int sizeIndex = index + 1;
                builder.AddAttribute(sizeIndex, "Size", Size.Large);
                colorIndex = sizeIndex + 1;
                builder.AddAttribute(colorIndex, "Color", Color.Primary);
                return colorIndex + 1;
            }
        }
        /// <summary>
        /// Keeps the hook so the click resets the scanner of the component this handler was built
        /// for. The mouse arguments are not read.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ClickHandler {
            public IComponentHook hook;
            public ClickHandler(IComponentHook hook) {
                this.hook = hook;
            }
            internal void Invoke(MouseEventArgs args) {
                Hooks.ResetScanner(hook);
            }
        }
        /// <summary>
        /// Disabled mirrors the captured flag, so the button cannot be clicked while it is true.
        /// Two attributes are written, so index 4 returns 6.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ToggleButtonAttributes {
            public IComponentHook hook;
            public bool isTransacting;
            public ToggleButtonAttributes(IComponentHook hook, bool isTransacting) {
                this.hook = hook;
                this.isTransacting = isTransacting;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Disabled", isTransacting);
                int clickIndex = index + 1;
                // A new ClickHandler is built on each Invoke. Passing comp as receiver makes
                // Blazor dispatch the event through that component.
                builder.AddAttribute(clickIndex, "OnClick", EventCallback.Factory.Create(comp, new Action<MouseEventArgs>(new ClickHandler(hook).Invoke)));
                return clickIndex + 1;
            }
        }
        /// <summary>
        /// Adds one text frame and uses one sequence number.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TextContent {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Text;
            public TextContent(string text) {
                this.Text = text;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }
        /// <summary>
        /// Adapts a NodeRenderFragment to Blazor's RenderFragment. Numbering starts at 0 because
        /// child content gets its own frame numbering, and the returned index is dropped.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ChildContentInvoker {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment content;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;
            public ChildContentInvoker(NodeRenderFragment content, IComponent comp) {
                this.content = content;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb) {
                content.Invoke(comp, tb, 0);
            }
        }
        /// <summary>
        /// With index 3 and toggle attributes, MudButton opens at 3, Disabled takes 4 and OnClick
        /// 5. ChildContent then takes 6, and 7 is returned.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ButtonComponentBuilder {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrs;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment content;
            public ButtonComponentBuilder(AttrRenderFragment attrs, NodeRenderFragment content) {
                this.attrs = attrs;
                this.content = content;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudButton>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                // The cast to MulticastDelegate only selects the object-valued AddAttribute
                // overload. The delegate passed is the RenderFragment itself.
                builder.AddAttribute(next, "ChildContent", (MulticastDelegate)new RenderFragment(new ChildContentInvoker(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }
        /// <summary>
        /// Same shape as ChildContentInvoker: it renders the captured content starting at 0 for the
        /// captured component.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ComponentFragmentHolder {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment content;
            public ComponentFragmentHolder(IComponent comp, NodeRenderFragment content) {
                this.comp = comp;
                this.content = content;
            }
            internal void Invoke(RenderTreeBuilder tb) {
                content.Invoke(comp, tb, 0);
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class ButtonState {
            /// <summary>
            /// Keeps the hook, the I18n value and the transacting flag together so one object can
            /// supply all three.
            /// </summary>
            public IComponentHook hook;
            public I18n I18n;
            public bool isTransacting;
            public ButtonState(IComponentHook hook, I18n i18n, bool isTransacting) {
                this.hook = hook;
                this.I18n = i18n;
                this.isTransacting = isTransacting;
            }
        }
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class NodeListHolder {
            /// <summary>
            /// Holds the child node fragments as an IEnumerable without copying them.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<NodeRenderFragment> nodes;
            public NodeListHolder(IEnumerable<NodeRenderFragment> nodes) {
                this.nodes = nodes;
            }
        }
        [Serializable]
        internal sealed partial class TransactingValueFunc : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>> {
            /// <summary>
            /// Built by I18nValueFunc once per I18n value and passed to bind over the transacting
            /// flag. It captures the hook and that I18n value so both are at hand when the flag
            /// changes.
            /// </summary>
            public IComponentHook hook;
            public I18n I18n;
            [DebuggerNonUserCode]
            internal TransactingValueFunc(IComponentHook hook, I18n i18n): base() {
                this.hook = hook;
                this.I18n = i18n;
            }
        }
        /// <summary>
        /// Maps each I18n value to an adaptive fragment. It nests a second bind over the
        /// transacting flag inside the I18n bind.
        /// </summary>
        [Serializable]
        internal sealed class I18nValueFunc : FSharpFunc<I18n, IAdaptiveValue<NodeRenderFragment>> {
            public IComponentHook hook;
            [DebuggerNonUserCode]
            internal I18nValueFunc(IComponentHook hook): base() {
                this.hook = hook;
            }
            public override sealed IAdaptiveValue<NodeRenderFragment> Invoke(I18n i18n) {
                // The store value is named smart-booker-IsTransacting and starts as false.
                // Whenever it changes, bind calls TransactingValueFunc again with the new flag.
                return AValModule.bind<bool, NodeRenderFragment>(new TransactingValueFunc(hook, i18n), (IAdaptiveValue<bool>)((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<bool>(string.Concat("smart-booker-", "IsTransacting"), false));
            }
        }
        /// <summary>
        /// Holds no state, so one shared Instance serves every DIComponent that uses it.
        /// </summary>
        [Serializable]
        internal sealed class RenderTaskFunc : FSharpFunc<IComponentHook, Task<NodeRenderFragment>> {
            internal static readonly RenderTaskFunc Instance = new RenderTaskFunc();
            [DebuggerNonUserCode]
            internal RenderTaskFunc() {
            }
            public override sealed Task<NodeRenderFragment> Invoke(IComponentHook hook) {
                // The I18n value is bound on the outside and the transacting flag on the inside,
                // so a change to either yields a new fragment. adapt.Run turns the adaptive value
                // into a node fragment, and Task.FromResult returns it as an already completed
                // task.
                return Task.FromResult<NodeRenderFragment>(DslAdaptive.adapt.Run(AValModule.bind<I18n, NodeRenderFragment>(new I18nValueFunc(hook), (IAdaptiveValue<I18n>)ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)))));
            }
        }
        /// <summary>
        /// With index 0, the component opens at 0 and the key attribute is handed 1 and returns 1.
        /// RenderFn then takes 1 and IsStatic 2, and 3 is returned.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class DiComponentBuilder2 {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                // Each Invoke builds its key from a new GUID, so no two invocations produce the
                // same key.
                string key = new StringBuilder().Append("DIComponent-").Append(Guid.NewGuid().ToString()).ToString();
                AttrRenderFragment attrRenderFragment = new AttrRenderFragment(new KeyedRenderer(key).Invoke);
                int next;
                int keyIndex = index + 1;
                int renderFnIndex = attrRenderFragment.Invoke(comp, builder, keyIndex);
                builder.AddAttribute(renderFnIndex, "RenderFn", (object)RenderTaskFunc.Instance);
                int isStaticIndex = renderFnIndex + 1;
                // False is passed explicitly rather than left to the component's default.
                builder.AddAttribute(isStaticIndex, "IsStatic", (object)false);
                next = isStaticIndex + 1;
                builder.CloseComponent();
                return next;
            }
        }
    }
}

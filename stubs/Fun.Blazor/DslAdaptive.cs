// Stand-in for Fun.Blazor's adaptive DSL (DslAdaptive: adapt / AdaptiviewBuilder, AddLazyCallback):
// the bridge from FSharp.Data.Adaptive values to rendering.
using System;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace Fun.Blazor
{
    public static class DslAdaptive
    {
        /// <summary>
        /// Builds a view that follows an adaptive fragment. key: the render-tree key of the view;
        /// isStatic (default true): the view keeps following the value it first got, whatever its
        /// parent passes later; when false a new value from the parent replaces it.
        /// </summary>
        [Serializable]
        public sealed class AdaptiviewBuilder
        {
            private readonly FSharpOption<object> key;
            private readonly bool isStatic;

            public AdaptiviewBuilder(FSharpOption<object> key, FSharpOption<bool> isStatic, FSharpOption<bool> third) // third: None at every call site
            {
                this.key = key;
                this.isStatic = isStatic == null || isStatic.Value;
            }

            public NodeRenderFragment Run(IAdaptiveValue<NodeRenderFragment> view)
            {
                return (comp, builder, index) =>
                {
                    builder.OpenComponent<AdaptiveView>(index);
                    if (key != null) builder.SetKey(key.Value);
                    builder.AddAttribute(index + 1, "Fragment", view);
                    builder.AddAttribute(index + 2, "IsStatic", isStatic);
                    builder.CloseComponent();
                    return index + 3;
                };
            }
        }

        public static AdaptiviewBuilder adapt { get; } = new AdaptiviewBuilder(null, null, null);

        public static class Extensions
        {
            /// <summary>Calls callback with each later value (not with the current one).</summary>
            public static IDisposable AddLazyCallback<T>(IAdaptiveValue<T> value, FSharpFunc<T, Unit> callback)
            {
                bool first = true;
                return EvaluationCallbackExtensions.AddCallback(value, FuncConvert.FromAction<T>(v =>
                {
                    if (first) first = false;
                    else callback.Invoke(v);
                }));
            }
        }
    }

    /// <summary>Renders the current value of an adaptive fragment and renders again when it changes.</summary>
    internal sealed class AdaptiveView : ComponentBase, IDisposable
    {
        private IAdaptiveValue<NodeRenderFragment> followed;
        private IDisposable subscription;
        private NodeRenderFragment current;

        [Parameter] public IAdaptiveValue<NodeRenderFragment> Fragment { get; set; }
        [Parameter] public bool IsStatic { get; set; }

        protected override void OnParametersSet()
        {
            if (followed != null && (IsStatic || ReferenceEquals(followed, Fragment))) return;
            subscription?.Dispose();
            followed = Fragment;
            bool initial = true;
            subscription = EvaluationCallbackExtensions.AddCallback(followed, FuncConvert.FromAction<NodeRenderFragment>(node =>
            {
                current = node;
                if (!initial) InvokeAsync(StateHasChanged);
            }));
            initial = false;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            current?.Invoke(this, builder, 0);
        }

        public void Dispose()
        {
            subscription?.Dispose();
        }
    }
}

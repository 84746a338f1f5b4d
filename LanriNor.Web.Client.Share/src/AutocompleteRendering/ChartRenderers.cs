/*
 * Renders a chart through a Blazor component. ChartComponentFragment opens a DI component whose
 * render function receives the component hook and JS runtime. That function mints a fresh GUID
 * key, queues an after-render task carrying the chart config, runtime and key, and returns a
 * fragment that draws a canvas whose id is that key. The shared key is what ties the queued task
 * to its canvas element.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;

namespace AutocompleteRendering
{
    internal static partial class ChartRenderers
    {
        [Serializable]
        internal sealed partial class AfterRenderChartTask : FSharpFunc<bool, Task>
        {
            public string chartConfig;

            public IJSRuntime jsRuntime;

            public string chartKey;

            /// <summary>
            /// Holds the values the after-render step needs; the same chartKey is the one
            /// CanvasFragment writes as the canvas id.
            /// </summary>
            [DebuggerNonUserCode]
            internal AfterRenderChartTask(string chartConfig, IJSRuntime jsRuntime, string chartKey)
            {
                this.chartConfig = chartConfig;
                this.jsRuntime = jsRuntime;
                this.chartKey = chartKey;
            }
        }

        [Serializable]
        internal sealed class CanvasFragment
        {
            public string chartKey;

            public CanvasFragment(string chartKey)
            {
                this.chartKey = chartKey;
            }

            /// <summary>
            /// Emits one canvas element and returns the next free sequence number: with index 4 the
            /// element opens at 4, id is set at 5, and 6 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.canvas).Name);
                int result;
                int num = index + 1;
                string text;
                // A null key yields an empty id attribute, while SetKey below still receives the
                // original key.
                if (!string.Equals(chartKey, null))
                {
                    text = chartKey;
                }
                else
                {
                    text = "";
                }
                string value = text;
                builder.SetKey(chartKey);
                int num2 = num;
                builder.AddAttribute(num2, "id", value);
                result = num2 + 1;
                builder.CloseElement();
                return result;
            }
        }

        [Serializable]
        internal sealed class ChartRenderFunction : FSharpFunc<Tuple<IComponentHook, IJSRuntime>, Task<NodeRenderFragment>>
        {
            public string chartConfig;

            [DebuggerNonUserCode]
            internal ChartRenderFunction(string chartConfig)
            {
                this.chartConfig = chartConfig;
            }

            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IJSRuntime> x)
            {
                IComponentHook hook = x.Item1;
                IJSRuntime jsRuntime = x.Item2;
                // A new GUID on each call gives every rendered canvas its own id, so separate
                // charts on one page never share an element.
                Guid guid = Guid.NewGuid();
                string chartKey = guid.ToString();
                // The task and the returned fragment are built from the same key, linking the
                // after-render work to this canvas.
                hook.AddAfterRenderTask(new AfterRenderChartTask(chartConfig, jsRuntime, chartKey));
                return Task.FromResult(new NodeRenderFragment(new CanvasFragment(chartKey).Invoke));
            }
        }

        [Serializable]
        internal sealed class ChartComponentFragment
        {
            public string chartConfig;

            public ChartComponentFragment(string chartConfig)
            {
                this.chartConfig = chartConfig;
            }

            /// <summary>
            /// Sequence numbers run index, index+1 and index+2; with index 0 the attributes land at
            /// 1 and 2, and 3 is returned for the caller's next node.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IJSRuntime>>>(index);
                int result;
                int num = index + 1;
                // Keying on the config string makes the renderer treat a changed config as a
                // different component rather than reusing the existing one.
                builder.SetKey(chartConfig);
                int num2 = num;
                builder.AddAttribute(num2, "RenderFn", (object)new ChartRenderFunction(chartConfig));
                int num3 = num2 + 1;
                builder.AddAttribute(num3, "IsStatic", true);
                result = num3 + 1;
                builder.CloseComponent();
                return result;
            }
        }
    }
}

using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace ToolDuploColumns
{
    internal static partial class LocationDetailComponents
    {
        internal sealed partial class LoadingFlag : FSharpFunc<Unit, Unit>
        {
            public override Unit Invoke(Unit unitVar0)
            {
                isLoading.Value = false;
                return null;
            }
        }

        [Serializable]
        internal sealed class LoadingOnCapture : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<bool> isLoading;

            internal LoadingOnCapture(ChangeableValue<bool> isLoading)
            {
                this.isLoading = isLoading;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                isLoading.Value = true;
                return null;
            }
        }

        [Serializable]
        internal sealed class LoadingOffCapture : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<bool> isLoading;

            internal LoadingOffCapture(ChangeableValue<bool> isLoading)
            {
                this.isLoading = isLoading;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                isLoading.Value = false;
                return null;
            }
        }

        [Serializable]
        internal sealed class LoadingOnClosure : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<bool> isLoading;

            internal LoadingOnClosure(ChangeableValue<bool> isLoading)
            {
                this.isLoading = isLoading;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                isLoading.Value = true;
                return null;
            }
        }

        [Serializable]
        internal sealed class LoadingOffSetter : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<bool> isLoading;

            internal LoadingOffSetter(ChangeableValue<bool> isLoading)
            {
                this.isLoading = isLoading;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                isLoading.Value = false;
                return null;
            }
        }

        [Serializable]
        internal sealed class InitializeForm : FSharpFunc<Unit, Unit>
        {
            public LanriNor.Client.Components.ProcessApi processApi;
            public FSharpOption<int> locationId;
            public ChangeableValue<bool> isLoading;
            public AdaptiveForm<LanriNor.Share.Process.LocationCuo, string> locationForm;

            internal InitializeForm(LanriNor.Client.Components.ProcessApi processApi, FSharpOption<int> locationId, ChangeableValue<bool> isLoading, AdaptiveForm<LanriNor.Share.Process.LocationCuo, string> locationForm)
            {
                this.processApi = processApi;
                this.locationId = locationId;
                this.isLoading = isLoading;
                this.locationForm = locationForm;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                if (locationId == null)
                {
                    return null;
                }
                Task<Unit> loading = LoadLocation(processApi, isLoading, locationForm, locationId.Value);
                return null;
            }
        }

        [Serializable]
        internal sealed class ContentRenderer
        {
            public object content;

            public ContentRenderer(object content)
            {
                this.content = content;
            }

            internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, content);
                return index + 1;
            }
        }

        [Serializable]
        internal sealed class LocationFieldRenderers : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
        {
            internal LocationFieldRenderers()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(string locationName)
            {
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ContentRenderer(locationName).Invoke));
            }

            internal static readonly LocationFieldRenderers Instance = new LocationFieldRenderers();
        }

        [Serializable]
        internal sealed class CloseClickHandler
        {
            public FSharpFunc<Unit, Unit> onClose;

            public CloseClickHandler(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            internal void Invoke(MouseEventArgs args)
            {
                onClose.Invoke(null);
            }
        }

        [Serializable]
        internal sealed class DialogContentRenderer
        {
            private const string CloseButtonStyle = "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ";

            private const string CloseIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";

            public FSharpFunc<Unit, Unit> onClose;
            public NodeRenderFragment title;

            public DialogContentRenderer(FSharpFunc<Unit, Unit> onClose, NodeRenderFragment title)
            {
                this.onClose = onClose;
                this.title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                builder.OpenRegion(sequence);

                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "dialog-title");
                int next = title.Invoke(comp, builder, 2);
                builder.CloseElement();

                builder.OpenComponent<MudIconButton>(next);
                builder.AddAttribute(next + 1, "style", CloseButtonStyle);
                builder.AddAttribute(next + 2, "Icon", CloseIcon);
                builder.AddAttribute<MouseEventArgs>(next + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseClickHandler(onClose).Invoke)));
                builder.CloseComponent();

                builder.CloseRegion();
                return sequence + 1;
            }
        }

        [Serializable]
        internal sealed class FragmentRenderer2
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public FragmentRenderer2(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }
    }
}

using System;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using IComponent = Microsoft.AspNetCore.Components.IComponent;

namespace RenderFragments
{
    // The presetting button's pieces whose bodies were lost from the first commit: the popover
    // with the presetting files (the tool or tool-list presettings the server offers, narrowed by
    // the filter field) and the sending of the chosen file for each tool or tool list.
    internal static partial class RenderFragments3
    {
        internal sealed partial class FragmentList
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderFragments.FragmentSequencing.RenderAll(renders, comp, builder, index);
        }

        internal sealed partial class FileListHolder
        {
            /// <summary>The files as a list; a click picks one and closes the popover.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var items = files.Select(file => new NodeRenderFragment(new ListItemFragment(onClick, isOpen, file).Invoke)).ToArray();
                builder.OpenComponent<MudList<string>>(index);
                builder.AddAttribute(index + 1, "Dense", true);
                builder.AddAttribute(index + 2, "ChildContent", new RenderFragment(new FragmentRenderer(new NodeRenderFragment(new FragmentList(items).Invoke), FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return index + 3;
            }
        }

        internal sealed partial class PresetPanelState
        {
            /// <summary>
            /// While open: the popover with the filter field and the files (none until they are
            /// loaded), and the overlay that closes it on a click outside.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpList<string>> presets)
            {
                FSharpList<string> files = presets is LoadingState<FSharpList<string>>.Loaded loaded ? loaded.Item : FSharpList<string>.Empty;
                NodeRenderFragment list = DslAdaptive.adapt.Run(AValModule.bind(new PresetListBuilder(onClick, i18n, isOpen, files), AValModule.map(new PairWithSetter(new FilterSetter(filter)), filter)));
                AttrRenderFragment paperAttrs = (comp, builder, index) =>
                {
                    builder.AddAttribute(index, "style", "max-height: 400px; overflow-y: auto; padding: 8px; ");
                    return index + 1;
                };
                NodeRenderFragment paper = new PaperFragment(paperAttrs, list).Invoke;
                NodeRenderFragment popover = new PopoverFragment(new OpenFragment(isOpen0).Invoke, paper).Invoke;
                NodeRenderFragment overlay = new OverlayFragment(setIsOpen, isOpen0).Invoke;
                return AValModule.constant<NodeRenderFragment>(new ComposedFragment(popover, overlay).Invoke);
            }
        }

        internal sealed partial class PresetPanelBuilder
        {
            /// <summary>The presetting files of the kind, loaded once, shown while the panel is open.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Unit>> open)
            {
                if (!open.Item1)
                    return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(NoOpFragment.Invoke));
                var presets = Kind.IsTool ? Hooks_AppBasic.ToolPresettingsHook(hook, null) : Hooks_AppBasic.ToolListPresettingsHook(hook, null);
                return AValModule.bind(new PresetPanelState(onClick, i18n, isOpen, filter, open.Item2, open.Item1), presets);
            }
        }

        /// <summary>
        /// Sends the presetting file for each number (route "Assembly" for tools, "ToolList" for
        /// tool lists) and tells the outcome of each in the snackbar.
        /// </summary>
        internal static async Task SendPresetting(string target, FSharpList<int> numbers, string file, ToolApi toolApi, ISnackbar snack, Fun.Blazor.I18n.I18n i18n)
        {
            string title = i18n.tran("Domain.Presetting.SendPresetting", Array.Empty<object>());
            foreach (int nr in numbers)
            {
                var sent = await toolApi.http.Post($"/api/v1/Tool/{target}/{nr}/Presettings/{Uri.EscapeDataString(file)}", FSharpFunc<System.Net.Http.HttpRequestMessage, Unit>.FromConverter(_ => null), null, null);
                if (sent.IsOk)
                    snack.Add($"{title}: {nr} {file}", Severity.Success, SnackbarDurationConfig.Invoke);
                else
                    snack.Add($"{title}: {nr} {file} {sent.ErrorValue}", Severity.Error, SnackbarDurationConfig.Invoke);
            }
        }

        internal sealed partial class ToolListCallback
        {
            public override Unit Invoke(string file)
            {
                _ = SendPresetting("Assembly", Numbers, file, toolApi, snack, i18n);
                return null;
            }
        }

        internal sealed partial class ToolListCallback2
        {
            public override Unit Invoke(string file)
            {
                _ = SendPresetting("ToolList", Numbers, file, toolApi, snack, i18n);
                return null;
            }
        }
    }
}

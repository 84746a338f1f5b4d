/*
 * Builds dashboard UI fragments: a copy button that asks for a name in a dialog and reports it
 * back, and a creator that wraps the dashboard component with its settings.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;

namespace LanriNor.Client.Components.WTDashboard
{

	public class WTDashboardManager
	{

		public static NodeRenderFragment Copy(
						  string dashboardId,
						  FSharpFunc<string, Unit> onCopied,
						  FSharpOption<string> name = null,
						  FSharpOption<Variant> variant = null,
						  FSharpOption<Color> color = null,
						  FSharpOption<Size> size = null,
						  FSharpOption<bool> vertical = null) =>
			html.inject(FuncConvert.FromFunc<Tuple<WTDashboardApi, IDialogService, IShareStore>, NodeRenderFragment>(
				services =>
				{
					var dialogSrv = services.Item2;
					// On click, shows WTDashboardCopyDialog and awaits it; onCopied runs only when
					// the result's Data is the bool true, so a null result or any other value
					// skips it.
					Func<MouseEventArgs, Task> onClick = async _ =>
					{
						DialogOptions options = new DialogOptions()
						{
							CloseOnEscapeKey = true,
							FullWidth = true
						};
						// Without a name, an id containing '-' starts with an empty name and any
						// other id is reused as the name. For example, "a-1" gives "" and "Main"
						// gives "Main".
						var parameters = new DialogParameters
						{
							["Dashboard"] = dashboardId,
							["AskName"] = true,
							["Name"] = Microsoft.FSharp.Core.Operators.DefaultArg(name, dashboardId.Contains('-') ? "" : dashboardId),
							["Description"] = ""
						};
						var dlg = dialogSrv.Show<LanriNor.Client.Components.WTDashboard.WTDashboardCopyDialog>("WT.Dashboard.Copy", parameters, options);
						DialogResult result = await dlg.Result;
						if (result != null) {
							if (result.Data is bool resultOK && resultOK) {
								// The reported value is the Name entry read back from the same
								// parameters object after the dialog closes.
								var newGuid = parameters.Get<string>("Name");
								onCopied.Invoke(newGuid);
							}
						}
					};
					return LanriNor.Shared.CommonDisplayUtils.CommonBtn(
						LanriNor.Shared.CommonDisplayUtils.Human("Copy"),
						icon: Icons.Material.Filled.ContentCopy,
						variant: variant,
						color: color,
						size: size,
						vertical: vertical,
						onClick: onClick);
				}));


		/// <summary>
		/// Packs the three optional settings into a WTDashboardParam; the injected hook is not
		/// used.
		/// </summary>
		public static NodeRenderFragment Create(FSharpOption<bool> editable = null, FSharpOption<IAdaptiveValue<int>> refreshKey = null, FSharpOption<string> defaultDashboardId = null) =>
			html.inject(FuncConvert.FromFunc<IComponentHook, NodeRenderFragment>(hook =>
				LanriNor.Client.Components.WTDashboard.WTDashboardComponent.Create(new LanriNor.Client.Share.WTDashboardParam(editable, refreshKey, defaultDashboardId))));
	}
}

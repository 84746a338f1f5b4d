/*
 * Builds the report printer button for ISystemComponent by handing each argument straight to
 * Report.Printer.Create, except the optional subcategory, which is first passed through
 * SubCategoryFilter.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Share;
using static LanriNor.Share.Reports;
using MudBlazor;

namespace LanriNor.Client.Components
{

	/// <summary>
	/// Implements ISystemComponent by forwarding to the report printer component.
	/// </summary>
	public partial class VelsaNexComponent : ISystemComponent
	{
		/// <summary>
		/// Dialog service supplied by the constructor; internal, so other code in this assembly can
		/// read it.
		/// </summary>
		internal IDialogService dialog;
		public VelsaNexComponent(IDialogService dialog) => this.dialog = dialog;

		/// <summary>
		/// Explicit interface implementation, so it can be called only through an ISystemComponent
		/// reference, not through a VelsaNexComponent variable.
		/// </summary>
		NodeRenderFragment ISystemComponent.ReportPrinterBtn(
						  ReportsCategory category,
						  IAdaptiveValue<FSharpList<int>> ids,
						  FSharpOption<Guid> guid,
						  FSharpOption<ReportsSubCategory> subCategory,
						  FSharpOption<string> label,
						  FSharpOption<Variant> variant,
						  FSharpOption<Color> color,
						  FSharpOption<string> icon,
						  FSharpOption<Size> size,
						  FSharpOption<bool> vertical) =>
			LanriNor.Client.Components.Report.Printer.Create(
				category,
				ids,
				guid,
				SubCategoryFilter(subCategory),
				label,
				variant,
				color,
				icon,
				size,
				vertical);

	}
}

/*
 * Implements the ISystemComponent members by forwarding each call, mostly unchanged, to the
 * component module that renders it. Two members do work of their own. SubCategoryFilter builds a
 * curried depth-then-file predicate for the report printer's template tree. PrintReport fetches a
 * category's templates through ReportApi, picks the first one the filter accepts and opens it in a
 * full-screen dialog rendered through ReportDialog.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components.Machine;
using LanriNor.Client.Components.Report;
using LanriNor.Client.Share;
using LanriNor.Share;
using static LanriNor.Share.Reports;

namespace LanriNor.Client.Components
{
	/// <summary>
	/// The ISystemComponent members VelsaNexComponent lost: each hands on to the module that does
	/// the work (report dialog and printing, release-state selector and editor, STL/DXF viewers,
	/// machine selectors, rich documents).
	/// </summary>
	public partial class VelsaNexComponent
	{
		/// <summary>
		/// The printer's template filter for a subcategory: with one given, only the folder of that
		/// subcategory (first level below a tree's root) is offered.
		/// </summary>
		internal static FSharpFunc<int, FSharpFunc<FileData, bool>> SubCategoryFilter(FSharpOption<ReportsSubCategory> subCategory) =>
			FuncConvert.FromFunc<int, FSharpFunc<FileData, bool>>(depth => FuncConvert.FromFunc<FileData, bool>(file =>
				subCategory == null || depth != 1 || string.Equals(file.Name, subCategory.Value.PathSegment, StringComparison.OrdinalIgnoreCase)));

		/// <summary>
		/// A missing report type defaults to pdf; the guid and the close callback pass straight
		/// through.
		/// </summary>
		NodeRenderFragment ISystemComponent.ReportDialog(string template, FSharpList<int> ids, FSharpFunc<Unit, Unit> onClose, FSharpOption<Guid> guid, FSharpOption<string> reportType) =>
			Report.ReportDialog.Create(reportType == null ? "pdf" : reportType.Value, template, ids, guid, onClose);

		/// <summary>
		/// Opens the first of the category's templates that filter accepts for the ids, full screen;
		/// with none accepted nothing opens.
		/// </summary>
		async Task<Unit> ISystemComponent.PrintReport(IComponentHook hook, FSharpList<int> ids, ReportsCategory category, FSharpFunc<string, bool> filter)
		{
			// GetRequiredService throws if no ReportApi is registered, and the await means the
			// dialog opens only after the templates arrive.
			var templates = await hook.ServiceProvider.GetRequiredService<ReportApi>().GetTemplates(category);
			// An error result shows nothing and is not reported to the caller.
			if (templates.IsOk)
			{
				// TryFind returns the first match in the order the API listed the templates; None
				// comes back as null.
				var template = SeqModule.TryFind(filter, templates.ResultValue);
				if (template != null)
				{
					// Explicit interface members are reachable only through the interface, so this
					// is cast before calling ReportDialog.
					var self = (ISystemComponent)this;
					// The dialog's own Close is passed as onClose so the report can shut its
					// dialog; guid and report type are left None, which gives a pdf.
					Dialogs.ShowDialog(hook, new DialogOptions { FullScreen = true, CloseOnEscapeKey = true },
						FuncConvert.FromFunc<Dialogs.FunDialogProps, NodeRenderFragment>(ctx => self.ReportDialog(template.Value, ids, ctx.Close, null, null)));
				}
			}
			// Null is F#'s unit value, the only result this method has.
			return null;
		}

		NodeRenderFragment ISystemComponent.RCStateSelector(IAdaptiveValue<Tuple<FSharpOption<short>, FSharpFunc<FSharpOption<short>, Unit>>> binding, FSharpOption<Variant> variant, FSharpOption<bool> noLabel, FSharpOption<bool> clearable, FSharpOption<Margin> p4) =>
			Components.RCStateSelector.Create(binding, variant, noLabel, clearable, p4);

		/// <summary>
		/// Identifier draws the state's mark; RCStateStyle below gives the colour style for the
		/// same id.
		/// </summary>
		NodeRenderFragment ISystemComponent.RCStateIdentifier(short id) => RCStateViewUtils.Identifier(id);

		Fun.Css.Internal.CombineKeyValue ISystemComponent.RCStateStyle(short id) => RCStateViewUtils.GetRCColorStyle(id);

		NodeRenderFragment ISystemComponent.RCStateEditorDialog(RCStateTarget target, FSharpOption<Size> size, FSharpOption<Variant> variant, FSharpOption<bool> noLabel, FSharpOption<FSharpFunc<short, Unit>> onStateChanged) =>
			RCStateEditor.Dialog(target, size, variant, noLabel, onStateChanged);

		/// <summary>
		/// The extra trailing argument is passed as None; DxfDialogBtn does the same.
		/// </summary>
		NodeRenderFragment ISystemComponent.STLDialogBtn(string stlFile, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<Size> size, FSharpOption<string> title) =>
			STLDisplayer.Btn(stlFile, variant, color, size, title, null);

		NodeRenderFragment ISystemComponent.DxfDialogBtn(string dxfFile, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<Size> size, FSharpOption<string> title) =>
			DxfDisplayer.Btn(dxfFile, variant, color, size, title, null);

		/// <summary>
		/// MachineSelector and MachineSelectorBtn take the same (value, setter) binding, which is
		/// the shape the toolbar builds.
		/// </summary>
		NodeRenderFragment ISystemComponent.MachineSelector(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> binding, FSharpOption<Variant> variant, FSharpOption<Margin> margin) =>
			Machine.MachineSelector.Create(binding, variant, margin);

		NodeRenderFragment ISystemComponent.MachineSelectorBtn(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> binding, FSharpOption<bool> autoSelect, FSharpOption<bool> fullwidth, FSharpOption<Variant> variant, FSharpOption<bool> disabled, FSharpOption<Size> size, FSharpOption<Color> color) =>
			Machine.MachineSelector.Btn(binding, autoSelect, fullwidth, variant, disabled, size, color);

		/// <summary>
		/// The rich-document node and button forward every option unchanged.
		/// </summary>
		NodeRenderFragment ISystemComponent.RichDoc(FSharpOption<string> getApi, FSharpOption<string> setApi, FSharpOption<FSharpFunc<Unit, Unit>> onRichDocSaved, FSharpOption<FSharpFunc<string, Unit>> onRichDocSaveFailed, FSharpOption<string> method, FSharpOption<AttrRenderFragment> attrs) =>
			RenderFragments.RenderFragments4.RichDocNode(getApi, setApi, onRichDocSaved, onRichDocSaveFailed, method, attrs);

		NodeRenderFragment ISystemComponent.RichDocBtn(string title, FSharpOption<string> getApi, FSharpOption<FSharpFunc<string, string>> setApi, FSharpOption<bool> canEdit, FSharpOption<bool> canEditLabel, FSharpOption<string> method, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<string> label, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<Size> size, FSharpOption<string> icon, FSharpOption<bool> iconOnly) =>
			Components.RichDoc.Btn(title, getApi, setApi, canEdit, canEditLabel, method, onSaved, label, variant, color, size, icon, iconOnly);
	}
}

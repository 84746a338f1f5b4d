/*
 * Implements IToolComponent by returning NodeRenderFragment values for picking and viewing parts,
 * tools and tool lists. Each selector method wraps an explorer dialog so that a selection also
 * fires the close callback. The matching button methods render a MudButton; on click, the button
 * builds that selector, shows it through the stored IDialogService and closes it through the
 * returned dialog reference. Detail buttons instead take an IDialogService from html.inject and
 * open a detail dialog keyed by the given number. Translated labels come from the i18n value in
 * the store.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Share;
using MudBlazor;

namespace LanriNor.Client.Components
{

	/// <summary>
	/// Every member is an explicit interface implementation, so callers reach them only through
	/// IToolComponent. This is why the button methods cast this before calling the selector
	/// methods.
	/// </summary>
	public class ToolComponent : IToolComponent
	{
		/// <summary>
		/// Source of the i18n value that the button methods read each time they are called to
		/// translate their labels.
		/// </summary>
		internal IShareStore store;
		/// <summary>
		/// Used only by the three selector buttons to show their dialogs; the detail buttons take
		/// an IDialogService from html.inject instead.
		/// </summary>
		internal IDialogService dialog;
		// The F# self reference ("as this") the dialog closures (RenderFragments.DialogBuilders) reach the component through.
		internal FSharpRef<ToolComponent> @this = new FSharpRef<ToolComponent>(null);
		public ToolComponent(IShareStore store, IDialogService dialog) { this.store = store; this.dialog = dialog; @this.contents = this; }

		/// <summary>
		/// Passes everything unchanged to ToolTypeSelector.Btn; binding pairs an optional int with
		/// a callback that takes an optional int.
		/// </summary>
		NodeRenderFragment IToolComponent.TypeSelectorBtn(
						  IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> binding,
						  FSharpOption<bool> autoSelect,
						  FSharpOption<bool> disabled,
						  FSharpOption<Variant> variant,
						  FSharpOption<Color> color,
						  FSharpOption<Size> size) =>
			LanriNor.Client.Components.ToolType.ToolTypeSelector.Btn(binding, autoSelect, disabled, variant, color, size);

		NodeRenderFragment IToolComponent.PartSelectorDialog(FSharpFunc<int, Unit> onSelect, FSharpFunc<Unit, Unit> onClose, FSharpOption<bool> enableMutiSelect, FSharpOption<bool> autoSelect)
		{
			// Wraps onSelect so that every pick also invokes onClose; when the host closes the
			// dialog in onClose, one selection ends the dialog.
			var onSelect2 = FuncConvert.FromAction<int>(id =>
			{
				onSelect.Invoke(id);
				onClose.Invoke(null);
			});
			// Multi-select defaults to true here, while the tool and tool-list selectors default
			// it to false.
			var partExplorer = LanriNor.Client.Components.Part.ExplorerDialog.Create(onSelect2, onClose, Microsoft.FSharp.Core.Operators.DefaultArg(enableMutiSelect, true), autoSelect);
			// The explorer is built once, eagerly; the injected hook is ignored and the same
			// fragment is returned.
			var content = html.inject(FuncConvert.FromFunc<IComponentHook, NodeRenderFragment>(hook => partExplorer));

			return content;
		}

		NodeRenderFragment IToolComponent.PartSelectorDialogBtn(FSharpOption<FSharpFunc<int, Unit>> onSelect, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<Size> size, FSharpOption<bool> enableMutiSelect, FSharpOption<bool> autoSelect, FSharpOption<string> icon, FSharpOption<bool> fullwidth)
		{
			// The label is translated once here and captured by the render fragment built below.
			var i18n = ShareStore.GetI18n(store).Value;
			// Without an icon, a built-in SVG path markup string is used; the tool and tool-list
			// buttons repeat the same markup.
			var startIcon = Microsoft.FSharp.Core.Operators.DefaultArg(
					icon,
					"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>");
			// Unset options become Filled, Primary, Medium and not full width.
			var buttonVariant = Microsoft.FSharp.Core.Operators.DefaultArg(variant, Variant.Filled);
			var buttonColor = Microsoft.FSharp.Core.Operators.DefaultArg(color, Color.Primary);
			var buttonSize = Microsoft.FSharp.Core.Operators.DefaultArg(size, Size.Medium);
			var fullWidth = Microsoft.FSharp.Core.Operators.DefaultArg(fullwidth, false);
			var label = i18n.tran("WT.Menu.meParts");

			// Runs on each click, so every click builds a fresh selector and opens a new dialog.
			Action openSelector = () =>
			{
				// Declared before the close callback so the callback can capture it. It is
				// assigned only after Show returns, and the null-conditional turns a close call
				// made before then into a no-op.
				IDialogReference dlg = null;
				// Without onSelect a no-op callback is used, so a pick still closes the dialog
				// through onClose.
				var selector = ((IToolComponent)this).PartSelectorDialog(
					Microsoft.FSharp.Core.Operators.DefaultArg(onSelect, FuncConvert.FromAction<int>(_ => { })),
					FuncConvert.FromAction<Unit>(_ => dlg?.Close()),
					enableMutiSelect,
					autoSelect);
				// The dialog component gets the prebuilt selector through the RenderFn parameter,
				// wrapped in an already completed task.
				var parameters = new DialogParameters { ["RenderFn"] = FuncConvert.FromFunc<IComponentHook, Task<NodeRenderFragment>>(_ => Task.FromResult(selector)) };
				dlg = dialog.Show<DIComponent<IComponentHook>>("", parameters);
			};

			// The button uses sequence numbers index through index+7, and the fragment returns
			// index+8 as the next free number. For example, index 10 uses 10 to 17 and returns 18.
			// Adding an attribute means raising this return value as well.
			var content = new NodeRenderFragment((comp, builder, index) =>
			{
				builder.OpenComponent<MudButton>(index);
				builder.AddAttribute(index + 1, nameof(MudButton.StartIcon), startIcon);
				builder.AddAttribute(index + 2, nameof(MudButton.Variant), buttonVariant);
				builder.AddAttribute(index + 3, nameof(MudButton.Color), buttonColor);
				builder.AddAttribute(index + 4, nameof(MudButton.Size), buttonSize);
				builder.AddAttribute(index + 5, nameof(MudButton.FullWidth), fullWidth);
				// Binding the callback to comp, the rendering component, lets Blazor re-render
				// that component after the click.
				builder.AddAttribute(index + 6, nameof(MudButton.OnClick), EventCallback.Factory.Create<MouseEventArgs>(comp, openSelector));
				// The translated label is written as text at sequence 0 of the child builder.
				builder.AddAttribute(index + 7, nameof(MudButton.ChildContent), (RenderFragment)(child => child.AddContent(0, label)));
				builder.CloseComponent();
				return index + 8;
			});

			return content;
		}

		/// <summary>
		/// On click, opens PartDetailDialog with partId passed as PartId, closable with Escape and
		/// full width, and awaits its closing.
		/// </summary>
		NodeRenderFragment IToolComponent.PartDetailDialogBtn(FSharpOption<int> partId, FSharpOption<string> label, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<string> icon, FSharpOption<bool> noIcon, FSharpOption<Size> size, FSharpOption<bool> vertical) =>
			html.inject(FuncConvert.FromFunc<IDialogService, NodeRenderFragment>(
				dialogSrv =>
				{
					Func<MouseEventArgs, Task> onClick = async _ =>
					{
						DialogOptions options = new DialogOptions()
						{
							CloseOnEscapeKey = true,
							FullWidth = true
						};
						var parameters = new DialogParameters { ["PartId"] = partId };
						var dlg = dialogSrv.Show<LanriNor.Client.Components.Part.PartDetailDialog>("", parameters, options);
						var result = await dlg.Result;
					};
					// Unset options fall back to the WT.Menu.meParts translation, Outlined,
					// Default and Small. When noIcon is true the icon is dropped; otherwise icon
					// and the NoteAlt icon are passed to GetOrIcon.
					return LanriNor.Shared.CommonDisplayUtils.CommonBtn(
						Microsoft.FSharp.Core.Operators.DefaultArg(label, ShareStore.GetI18n(store).Value.tran("WT.Menu.meParts")),
						icon: Microsoft.FSharp.Core.Operators.DefaultArg(noIcon, false) ? null : LanriNor.Shared.CommonDisplayUtils.GetOrIcon(icon, Icons.Material.Filled.NoteAlt),
						variant: Microsoft.FSharp.Core.Operators.DefaultArg(variant, Variant.Outlined),
						color: Microsoft.FSharp.Core.Operators.DefaultArg(color, Color.Default),
						size: Microsoft.FSharp.Core.Operators.DefaultArg(size, Size.Small),
						vertical: vertical,
						onClick: onClick);
				}));


		/// <summary>
		/// Same pattern as PartSelectorDialog but over the tool explorer: a pick fires onSelect and
		/// then onClose, and multi-select stays off unless requested.
		/// </summary>
		NodeRenderFragment IToolComponent.ToolSelectorDialog(FSharpFunc<int, Unit> onSelect, FSharpFunc<Unit, Unit> onClose, FSharpOption<bool> enableMutiSelect, FSharpOption<bool> autoSelect)
		{
			var onSelect2 = FuncConvert.FromAction<int>(id =>
			{
				onSelect.Invoke(id);
				onClose.Invoke(null);
			});
			var toolExplorer = LanriNor.Client.Components.Tool.ExplorerDialog.Create(onSelect2, onClose, Microsoft.FSharp.Core.Operators.DefaultArg(enableMutiSelect, false), autoSelect);
			var content = html.inject(FuncConvert.FromFunc<IComponentHook, NodeRenderFragment>(hook => toolExplorer));

			return content;
		}

		/// <summary>
		/// Mirrors PartSelectorDialogBtn, opening ToolSelectorDialog with a label taken from the
		/// Widgets.Toolassembly.Title key.
		/// </summary>
		NodeRenderFragment IToolComponent.ToolSelectorDialogBtn(FSharpOption<FSharpFunc<int, Unit>> onSelect, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<Size> size, FSharpOption<bool> enableMutiSelect, FSharpOption<bool> autoSelect, FSharpOption<string> icon, FSharpOption<bool> fullwidth)
		{
			var i18n = ShareStore.GetI18n(store).Value;
			var startIcon = Microsoft.FSharp.Core.Operators.DefaultArg(
					icon,
					"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>");
			var buttonVariant = Microsoft.FSharp.Core.Operators.DefaultArg(variant, Variant.Filled);
			var buttonColor = Microsoft.FSharp.Core.Operators.DefaultArg(color, Color.Primary);
			var buttonSize = Microsoft.FSharp.Core.Operators.DefaultArg(size, Size.Medium);
			var fullWidth = Microsoft.FSharp.Core.Operators.DefaultArg(fullwidth, false);
			var label = i18n.tran("Widgets.Toolassembly.Title");

			// Each click builds a new selector; dlg is captured by the close callback and set once
			// Show returns.
			Action openSelector = () =>
			{
				IDialogReference dlg = null;
				var selector = ((IToolComponent)this).ToolSelectorDialog(
					Microsoft.FSharp.Core.Operators.DefaultArg(onSelect, FuncConvert.FromAction<int>(_ => { })),
					FuncConvert.FromAction<Unit>(_ => dlg?.Close()),
					enableMutiSelect,
					autoSelect);
				var parameters = new DialogParameters { ["RenderFn"] = FuncConvert.FromFunc<IComponentHook, Task<NodeRenderFragment>>(_ => Task.FromResult(selector)) };
				dlg = dialog.Show<DIComponent<IComponentHook>>("", parameters);
			};

			// Uses the same sequence layout as the parts button, occupying index to index+7 and
			// returning index+8.
			var content = new NodeRenderFragment((comp, builder, index) =>
			{
				builder.OpenComponent<MudButton>(index);
				builder.AddAttribute(index + 1, nameof(MudButton.StartIcon), startIcon);
				builder.AddAttribute(index + 2, nameof(MudButton.Variant), buttonVariant);
				builder.AddAttribute(index + 3, nameof(MudButton.Color), buttonColor);
				builder.AddAttribute(index + 4, nameof(MudButton.Size), buttonSize);
				builder.AddAttribute(index + 5, nameof(MudButton.FullWidth), fullWidth);
				builder.AddAttribute(index + 6, nameof(MudButton.OnClick), EventCallback.Factory.Create<MouseEventArgs>(comp, openSelector));
				builder.AddAttribute(index + 7, nameof(MudButton.ChildContent), (RenderFragment)(child => child.AddContent(0, label)));
				builder.CloseComponent();
				return index + 8;
			});

			return content;
		}

		/// <summary>
		/// Like PartDetailDialogBtn, but passes toolNr as ToolNr to ToolDetailDialog and uses the
		/// tool label key.
		/// </summary>
		NodeRenderFragment IToolComponent.ToolDetailDialogBtn(FSharpOption<int> toolNr, FSharpOption<string> label, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<string> icon, FSharpOption<bool> noIcon, FSharpOption<Size> size, FSharpOption<bool> vertical) =>
			html.inject(FuncConvert.FromFunc<IDialogService, NodeRenderFragment>(
				dialogSrv =>
				{
					Func<MouseEventArgs, Task> onClick = async _ =>
					{
						DialogOptions options = new DialogOptions()
						{
							CloseOnEscapeKey = true,
							FullWidth = true
						};
						var parameters = new DialogParameters { ["ToolNr"] = toolNr };
						var dlg = dialogSrv.Show<LanriNor.Client.Components.Tool.ToolDetailDialog>("", parameters, options);
						var result = await dlg.Result;
					};
					return LanriNor.Shared.CommonDisplayUtils.CommonBtn(
						Microsoft.FSharp.Core.Operators.DefaultArg(label, ShareStore.GetI18n(store).Value.tran("Widgets.Toolassembly.Title")),
						icon: Microsoft.FSharp.Core.Operators.DefaultArg(noIcon, false) ? null : LanriNor.Shared.CommonDisplayUtils.GetOrIcon(icon, Icons.Material.Filled.NoteAlt),
						variant: Microsoft.FSharp.Core.Operators.DefaultArg(variant, Variant.Outlined),
						color: Microsoft.FSharp.Core.Operators.DefaultArg(color, Color.Default),
						size: Microsoft.FSharp.Core.Operators.DefaultArg(size, Size.Small),
						vertical: vertical,
						onClick: onClick);
				}));


		/// <summary>
		/// Tool-list version of the selector: a pick from the explorer fires onSelect and then
		/// onClose, and multi-select defaults to false.
		/// </summary>
		NodeRenderFragment IToolComponent.ToolListSelectorDialog(FSharpFunc<int, Unit> onSelect, FSharpFunc<Unit, Unit> onClose, FSharpOption<bool> enableMutiSelect, FSharpOption<bool> autoSelect)
		{
			var onSelect2 = FuncConvert.FromAction<int>(id =>
			{
				onSelect.Invoke(id);
				onClose.Invoke(null);
			});
			var toolListExplorer = LanriNor.Client.Components.ToolList.ExplorerDialog.Create(onSelect2, onClose, Microsoft.FSharp.Core.Operators.DefaultArg(enableMutiSelect, false), autoSelect);
			var content = html.inject(FuncConvert.FromFunc<IComponentHook, NodeRenderFragment>(hook => toolListExplorer));

			return content;
		}

		/// <summary>
		/// Unlike the part and tool buttons, this one takes no fullwidth option, so it never sets
		/// FullWidth.
		/// </summary>
		NodeRenderFragment IToolComponent.ToolListSelectorDialogBtn(FSharpOption<FSharpFunc<int, Unit>> onSelect, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<Size> size, FSharpOption<string> icon, FSharpOption<bool> enableMutiSelect, FSharpOption<bool> autoSelect)
		{
			var i18n = ShareStore.GetI18n(store).Value;
			var startIcon = Microsoft.FSharp.Core.Operators.DefaultArg(
					icon,
					"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>");
			var buttonVariant = Microsoft.FSharp.Core.Operators.DefaultArg(variant, Variant.Filled);
			var buttonColor = Microsoft.FSharp.Core.Operators.DefaultArg(color, Color.Primary);
			var buttonSize = Microsoft.FSharp.Core.Operators.DefaultArg(size, Size.Medium);
			var label = i18n.tran("WT.Menu.meLists");

			Action openSelector = () =>
			{
				IDialogReference dlg = null;
				var selector = ((IToolComponent)this).ToolListSelectorDialog(
					Microsoft.FSharp.Core.Operators.DefaultArg(onSelect, FuncConvert.FromAction<int>(_ => { })),
					FuncConvert.FromAction<Unit>(_ => dlg?.Close()),
					enableMutiSelect,
					autoSelect);
				var parameters = new DialogParameters { ["RenderFn"] = FuncConvert.FromFunc<IComponentHook, Task<NodeRenderFragment>>(_ => Task.FromResult(selector)) };
				dlg = dialog.Show<DIComponent<IComponentHook>>("", parameters);
			};

			// Without FullWidth, the attributes occupy index+1 to index+6 and the fragment returns
			// index+7. For example, index 0 returns 7.
			var content = new NodeRenderFragment((comp, builder, index) =>
			{
				builder.OpenComponent<MudButton>(index);
				builder.AddAttribute(index + 1, nameof(MudButton.StartIcon), startIcon);
				builder.AddAttribute(index + 2, nameof(MudButton.Variant), buttonVariant);
				builder.AddAttribute(index + 3, nameof(MudButton.Color), buttonColor);
				builder.AddAttribute(index + 4, nameof(MudButton.Size), buttonSize);
				builder.AddAttribute(index + 5, nameof(MudButton.OnClick), EventCallback.Factory.Create<MouseEventArgs>(comp, openSelector));
				builder.AddAttribute(index + 6, nameof(MudButton.ChildContent), (RenderFragment)(child => child.AddContent(0, label)));
				builder.CloseComponent();
				return index + 7;
			});

			return content;
		}

		/// <summary>
		/// Passes all options unchanged to QuickSearch.Create.
		/// </summary>
		NodeRenderFragment IToolComponent.ToolListQuickSearch(FSharpOption<int> toolListNr, FSharpOption<FSharpFunc<int, Unit>> onSelect, FSharpOption<bool> disabled, FSharpOption<Variant> variant, FSharpOption<bool> fullwidth, FSharpOption<Margin> margin) =>
			LanriNor.Client.Components.ToolList.QuickSearch.Create(toolListNr, onSelect, disabled, variant, fullwidth, margin);

		/// <summary>
		/// Passes all options unchanged to ToolListDetail.Create; onSaved and onDelete are only
		/// handed through.
		/// </summary>
		NodeRenderFragment IToolComponent.ToolListDetail(FSharpOption<int> toolListNr, FSharpOption<string> actionsSectionName, FSharpOption<bool> showDeleteBtn, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<FSharpFunc<Unit, Unit>> onDelete) =>
			LanriNor.Client.Components.ToolList.ToolListDetail.Create(toolListNr, actionsSectionName, showDeleteBtn, onSaved, onDelete);

		/// <summary>
		/// Opens ToolListDetailDialog with toolListNr passed as ToolListNr. Defaults match the
		/// other detail buttons, with the label taken from WT.Menu.meLists.
		/// </summary>
		NodeRenderFragment IToolComponent.ToolListDetailDialogBtn(FSharpOption<int> toolListNr, FSharpOption<string> label, FSharpOption<Variant> variant, FSharpOption<Color> color, FSharpOption<string> icon, FSharpOption<bool> noIcon, FSharpOption<Size> size, FSharpOption<bool> vertical) =>
			html.inject(FuncConvert.FromFunc<IDialogService, NodeRenderFragment>(
				dialogSrv =>
				{
					Func<MouseEventArgs, Task> onClick = async _ =>
					{
						DialogOptions options = new DialogOptions()
						{
							CloseOnEscapeKey = true,
							FullWidth = true
						};
						var parameters = new DialogParameters { ["ToolListNr"] = toolListNr };
						var dlg = dialogSrv.Show<LanriNor.Client.Components.ToolList.ToolListDetailDialog>("", parameters, options);
						var result = await dlg.Result;
					};
					return LanriNor.Shared.CommonDisplayUtils.CommonBtn(
						Microsoft.FSharp.Core.Operators.DefaultArg(label, ShareStore.GetI18n(store).Value.tran("WT.Menu.meLists")),
						icon: Microsoft.FSharp.Core.Operators.DefaultArg(noIcon, false) ? null : LanriNor.Shared.CommonDisplayUtils.GetOrIcon(icon, Icons.Material.Filled.NoteAlt),
						variant: Microsoft.FSharp.Core.Operators.DefaultArg(variant, Variant.Outlined),
						color: Microsoft.FSharp.Core.Operators.DefaultArg(color, Color.Default),
						size: Microsoft.FSharp.Core.Operators.DefaultArg(size, Size.Small),
						vertical: vertical,
						onClick: onClick);
				}));

	}
}

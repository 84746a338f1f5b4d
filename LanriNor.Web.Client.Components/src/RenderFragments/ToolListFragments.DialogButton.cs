/*
 * Renders a MudBlazor icon button that either navigates to a tool list or opens a tool list detail
 * dialog. DIComponentRenderer2 opens a DIComponent keyed with a fresh GUID and hands it
 * IconButtonFactory as its render function. The factory receives the dialog service and component
 * hook, fills in defaults for icon, size, color and variant, and returns an IconButtonRenderer.
 * That renderer emits the MudIconButton, whose click goes to OpenDialogHandler; the handler either
 * navigates or shows a dialog whose content DialogRenderFunc builds. The options toolListNr,
 * onSaved and useNavigation are passed unchanged from each object to the next along this chain.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;

namespace RenderFragments
{
	internal static partial class ToolListFragments
	{
		internal sealed partial class ComponentKeyHolder
		{
			public ComponentKeyHolder(string k)
			{
				this.Key = k;
			}

			/// <summary>
			/// Sets the stored string as the key of the component currently open in builder. SetKey
			/// takes no sequence number, so index is returned unchanged for the next attribute to
			/// use.
			/// </summary>
			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				builder.SetKey((object)Key);
				return index;
			}
		}

		/// <summary>
		/// F# function from the dialog's props to its body; ctx.Close is handed to the detail
		/// dialog so it can close the dialog that hosts it.
		/// </summary>
		[Serializable]
		internal sealed class DialogRenderFunc : FSharpFunc<Dialogs.FunDialogProps, NodeRenderFragment>
		{
			public FSharpOption<int> toolListNr;
			public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

			internal DialogRenderFunc(FSharpOption<int> toolListNr, FSharpOption<FSharpFunc<Unit, Unit>> onSaved)
			{
				this.toolListNr = toolListNr;
				this.onSaved = onSaved;
			}

			public override NodeRenderFragment Invoke(Dialogs.FunDialogProps ctx)
			{
				// In F# None is represented as null, so this tests whether a number was given.
				// Both branches pass the same option value, Some nr or None, and onSaved is passed
				// as both of the last two arguments.
				if (toolListNr != null)
				{
					int nr = toolListNr.Value;
					return LanriNor.Client.Components.ToolList.ToolListDetail.Dialog(ctx.Close, FSharpOption<int>.Some(nr), onSaved, onSaved);
				}
				return LanriNor.Client.Components.ToolList.ToolListDetail.Dialog(ctx.Close, null, onSaved, onSaved);
			}
		}

		[Serializable]
		[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
		[SpecialName]
		[CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class OpenDialogHandler
		{
			public FSharpOption<int> toolListNr;
			public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
			public FSharpOption<bool> useNavigation;
			public IDialogService dialog;
			public IComponentHook hook;

			public OpenDialogHandler(FSharpOption<int> toolListNr, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<bool> useNavigation, IDialogService dialog, IComponentHook hook)
			{
				this.toolListNr = toolListNr;
				this.onSaved = onSaved;
				this.useNavigation = useNavigation;
				this.dialog = dialog;
				this.hook = hook;
			}

			internal void Invoke(MouseEventArgs args)
			{
				// Navigation happens only when a number is given and useNavigation is Some true. A
				// missing number, a missing flag or Some false all fall through to the dialog; for
				// example, useNavigation = Some true with toolListNr = None opens the dialog
				// without a number.
				if (toolListNr != null && useNavigation != null && useNavigation.Value)
				{
					int nr = toolListNr.Value;
					LanriNor.Client.Components.ToolList.Hooks.NavigateWithSelectedToolListNr(hook, FSharpOption<int>.Some(nr));
					return;
				}
				// Medium maximum width stretched to full width. BackdropClick false means clicking
				// outside the dialog does not close it.
				DialogOptions options = new DialogOptions();
				options.MaxWidth = MaxWidth.Medium;
				options.FullWidth = true;
				options.BackdropClick = false;
				Dialogs.ShowFunDialog(dialog, options, new DialogRenderFunc(toolListNr, onSaved));
			}
		}

		[Serializable]
		[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
		[SpecialName]
		[CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class IconButtonRenderer
		{
			public FSharpOption<int> toolListNr;
			public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
			public FSharpOption<bool> useNavigation;
			public IDialogService dialog;
			public IComponentHook hook;
			/// <summary>
			/// Display values already resolved by IconButtonFactory, so none of them is optional
			/// here.
			/// </summary>
			public string Icon;
			public Size Size;
			public Color Color;
			public Variant Variant;

			public IconButtonRenderer(FSharpOption<int> toolListNr, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<bool> useNavigation, IDialogService dialog, IComponentHook hook, string icon, Size size, Color color, Variant variant)
			{
				this.toolListNr = toolListNr;
				this.onSaved = onSaved;
				this.useNavigation = useNavigation;
				this.dialog = dialog;
				this.hook = hook;
				Icon = icon;
				Size = size;
				Color = color;
				Variant = variant;
			}

			/// <summary>
			/// Sequence numbers start at index and grow by one per frame. With index 0 the
			/// component takes 0, OnClick 1, Icon 2, Size 3, Color 4 and Variant 5, and 6 is
			/// returned as the next free number.
			/// </summary>
			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				builder.OpenComponent<MudIconButton>(index);
				int seq = index + 1;
				// A new OpenDialogHandler is built on each render, capturing the current options
				// and services, and the callback is bound to comp as its receiver.
				builder.AddAttribute(seq, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object)comp, new Action<MouseEventArgs>(new OpenDialogHandler(toolListNr, onSaved, useNavigation, dialog, hook).Invoke)));
				seq++;
				builder.AddAttribute(seq, "Icon", (object)Icon);
				seq++;
				builder.AddAttribute(seq, "Size", (object)Size);
				seq++;
				builder.AddAttribute(seq, "Color", (object)Color);
				seq++;
				builder.AddAttribute(seq, "Variant", (object)Variant);
				seq++;
				builder.CloseComponent();
				return seq;
			}
		}

		[Serializable]
		internal sealed class IconButtonFactory : FSharpFunc<Tuple<IDialogService, IComponentHook>, Task<NodeRenderFragment>>
		{
			public FSharpOption<int> toolListNr;
			public FSharpOption<string> icon;
			public FSharpOption<Size> size;
			public FSharpOption<Color> color;
			public FSharpOption<Variant> variant;
			public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
			public FSharpOption<bool> useNavigation;

			internal IconButtonFactory(FSharpOption<int> toolListNr, FSharpOption<string> icon, FSharpOption<Size> size, FSharpOption<Color> color, FSharpOption<Variant> variant, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<bool> useNavigation)
			{
				this.toolListNr = toolListNr;
				this.icon = icon;
				this.size = size;
				this.color = color;
				this.variant = variant;
				this.onSaved = onSaved;
				this.useNavigation = useNavigation;
			}

			/// <summary>
			/// The tuple type matches the type argument of the DIComponent opened by
			/// DIComponentRenderer2, which receives this function as RenderFn.
			/// </summary>
			public override Task<NodeRenderFragment> Invoke(Tuple<IDialogService, IComponentHook> x)
			{
				IDialogService dialog = x.Item1;
				IComponentHook hook = x.Item2;
				// Missing options take defaults: a built-in SVG markup string for the icon,
				// Size.Medium, Color.Default and Variant.Text. The fragment is wrapped in a
				// completed task because nothing here awaits.
				string iconValue = Operators.DefaultArg(icon, "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M22 13h-8v-2h8v2zm0-6h-8v2h8V7zm-8 10h8v-2h-8v2zm-2-8v6c0 1.1-.9 2-2 2H4c-1.1 0-2-.9-2-2V9c0-1.1.9-2 2-2h6c1.1 0 2 .9 2 2zm-1.5 6l-2.25-3-1.75 2.26-1.25-1.51L3.5 15h7z\"/>");
				Size sizeValue = Operators.DefaultArg(size, Size.Medium);
				Color colorValue = Operators.DefaultArg(color, Color.Default);
				Variant variantValue = Operators.DefaultArg(variant, Variant.Text);
				return Task.FromResult(new NodeRenderFragment(new IconButtonRenderer(toolListNr, onSaved, useNavigation, dialog, hook, iconValue, sizeValue, colorValue, variantValue).Invoke));
			}
		}

		/// <summary>
		/// Starting point of the chain. It carries the still-optional display values through to
		/// IconButtonFactory.
		/// </summary>
		[Serializable]
		[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
		[SpecialName]
		[CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class DIComponentRenderer2
		{
			public FSharpOption<int> toolListNr;
			public FSharpOption<string> icon;
			public FSharpOption<Size> size;
			public FSharpOption<Color> color;
			public FSharpOption<Variant> variant;
			public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
			public FSharpOption<bool> useNavigation;

			public DIComponentRenderer2(FSharpOption<int> toolListNr, FSharpOption<string> icon, FSharpOption<Size> size, FSharpOption<Color> color, FSharpOption<Variant> variant, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<bool> useNavigation)
			{
				this.toolListNr = toolListNr;
				this.icon = icon;
				this.size = size;
				this.color = color;
				this.variant = variant;
				this.onSaved = onSaved;
				this.useNavigation = useNavigation;
			}

			/// <summary>
			/// With index 0 the component takes 0 and the key uses no number. RenderFn then takes
			/// 1, IsStatic takes 2, and 3 is returned.
			/// </summary>
			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				builder.OpenComponent<DIComponent<Tuple<IDialogService, IComponentHook>>>(index);
				int seq = index + 1;
				// A new GUID is generated on every call, so the key differs on each render. Blazor
				// therefore treats the DIComponent as a new instance each time rather than reusing
				// the previous one.
				string name = "DIComponent-" + Guid.NewGuid().ToString();
				AttrRenderFragment keyAttr = new AttrRenderFragment(new ComponentKeyHolder(name).Invoke);
				seq = keyAttr.Invoke(comp, builder, seq);
				// The options are handed over unresolved; IconButtonFactory applies the defaults
				// only when it is invoked.
				builder.AddAttribute(seq, "RenderFn", (object)new IconButtonFactory(toolListNr, icon, size, color, variant, onSaved, useNavigation));
				seq++;
				builder.AddAttribute(seq, "IsStatic", (object)false);
				seq++;
				builder.CloseComponent();
				return seq;
			}
		}
	}
}

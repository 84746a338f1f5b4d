/*
 * Builds a small MudBlazor button that, when clicked, resets shared photo and title state and then
 * opens a photo dialog. DIComponentRenderer opens a DIComponent whose RenderFn is a
 * PhotoDialogFactory. When the factory gets a hook and a notification, it creates fresh changeable
 * values for the photo, the title and the photo type, fills in defaults for the options the caller
 * left out, and assembles the button from small attribute renderers. Each renderer calls the one
 * it wraps, then writes its own attribute at the next sequence number, so a single counter runs
 * through the whole chain. A click runs ResetPhotoAction inside a transaction, and DialogRenderer
 * builds the dialog through CreatePhotoDialog using the same changeable values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace AutocompleteRendering
{
	internal static partial class ComponentFragments
	{
		internal sealed partial class PhotoDialogState2
		{
			/// <summary>
			/// Stores the inputs for one photo dialog, including onClose. DialogRenderer carries
			/// the same inputs except onClose, because it takes the close callback from the dialog
			/// props when the dialog is built.
			/// </summary>
			public PhotoDialogState2(FSharpFunc<LanriNor.Client.Share.PhotoTakenResult, Unit> onSelect, FSharpOption<string> subtitle, LanriNor.Client.Share.Notification notification, bool useFilePicker, ChangeableValue<FSharpOption<Byte[]>> photo, ChangeableValue<string> titleStr, FSharpList<string> availableNCFileImageTypes, ChangeableValue<string> photoType, bool ignoreTitleInput, FSharpFunc<string, Tuple<bool, string>> isTitleValid, FSharpFunc<Unit, Unit> onClose)
			{
				this.onSelect = onSelect;
				this.Subtitle = subtitle;
				this.notification = notification;
				this.useFilePicker = useFilePicker;
				this.photo = photo;
				this.titleStr = titleStr;
				this.availableNCFileImageTypes = availableNCFileImageTypes;
				this.photoType = photoType;
				this.ignoreTitleInput = ignoreTitleInput;
				this.isTitleValid = isTitleValid;
				this.onClose = onClose;
			}
		}

		/// <summary>
		/// The innermost link of the button's attribute chain: it writes StartIcon itself and wraps
		/// no other renderer, so its attribute comes first.
		/// </summary>
		[Serializable, CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class StartIconRenderer
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public string Icon;

			public StartIconRenderer(string icon)
			{
				this.Icon = icon;
			}

			/// <summary>
			/// Returns index + 1 so the wrapping renderer gets the next free sequence number. For
			/// example, with index 5 StartIcon takes 5 and 6 is returned.
			/// </summary>
			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				builder.AddAttribute(index, "StartIcon", (object)this.Icon);
				return index + 1;
			}
		}

		/// <summary>
		/// Wraps another attribute renderer and adds Variant after it, so attributes appear in the
		/// order the renderers were wrapped.
		/// </summary>
		[Serializable, CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class VariantRenderer
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public AttrRenderFragment render;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public MudBlazor.Variant Variant;

			public VariantRenderer(AttrRenderFragment render, MudBlazor.Variant variant)
			{
				this.render = render;
				this.Variant = variant;
			}

			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				// The wrapped renderer runs first and returns the first free number. For a start
				// of 5 it returns 6, Variant takes 6, and 7 is returned.
				int next = this.render.Invoke(comp, builder, index);
				builder.AddAttribute(next, "Variant", (object)this.Variant);
				return next + 1;
			}
		}

		/// <summary>
		/// Works like VariantRenderer, but the value is fixed: Size is always Small, whatever the
		/// caller passed in.
		/// </summary>
		[Serializable, CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class SizeRenderer
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public AttrRenderFragment render;

			public SizeRenderer(AttrRenderFragment render)
			{
				this.render = render;
			}

			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				int next = this.render.Invoke(comp, builder, index);
				builder.AddAttribute(next, "Size", (object)MudBlazor.Size.Small);
				return next + 1;
			}
		}

		/// <summary>
		/// Turns the captured dialog inputs into the function shape that Dialogs.ShowDialog
		/// expects, a FunDialogProps mapped to a node.
		/// </summary>
		[Serializable]
		internal sealed class DialogRenderer : FSharpFunc<LanriNor.Client.Share.Dialogs.FunDialogProps, NodeRenderFragment>
		{
			public FSharpFunc<LanriNor.Client.Share.PhotoTakenResult, Unit> onSelect;

			public FSharpOption<string> Subtitle;

			public LanriNor.Client.Share.Notification notification;

			public bool useFilePicker;

			public ChangeableValue<FSharpOption<Byte[]>> photo;

			public ChangeableValue<string> titleStr;

			public FSharpList<string> availableNCFileImageTypes;

			public ChangeableValue<string> photoType;

			public bool ignoreTitleInput;

			public FSharpFunc<string, Tuple<bool, string>> isTitleValid;

			/// <summary>
			/// Takes neither the hook nor onClose. The hook is used only by the code that opens the
			/// dialog, and the close callback arrives through the props.
			/// </summary>
			[DebuggerNonUserCode]
			internal DialogRenderer(FSharpFunc<LanriNor.Client.Share.PhotoTakenResult, Unit> onSelect, FSharpOption<string> subtitle, LanriNor.Client.Share.Notification notification, bool useFilePicker, ChangeableValue<FSharpOption<Byte[]>> photo, ChangeableValue<string> titleStr, FSharpList<string> availableNCFileImageTypes, ChangeableValue<string> photoType, bool ignoreTitleInput, FSharpFunc<string, Tuple<bool, string>> isTitleValid)
			{
				this.onSelect = onSelect;
				this.Subtitle = subtitle;
				this.notification = notification;
				this.useFilePicker = useFilePicker;
				this.photo = photo;
				this.titleStr = titleStr;
				this.availableNCFileImageTypes = availableNCFileImageTypes;
				this.photoType = photoType;
				this.ignoreTitleInput = ignoreTitleInput;
				this.isTitleValid = isTitleValid;
			}

			/// <summary>
			/// ctx.Close goes in as the last argument, so the close callback comes from the dialog
			/// host when the content is built, not from a captured field.
			/// </summary>
			public override NodeRenderFragment Invoke(LanriNor.Client.Share.Dialogs.FunDialogProps ctx)
			{
				return ComponentFragments.CreatePhotoDialog(this.onSelect, this.Subtitle, this.notification, this.useFilePicker, this.photo, this.titleStr, this.availableNCFileImageTypes, this.photoType, this.ignoreTitleInput, this.isTitleValid, ctx.Close);
			}
		}

		/// <summary>
		/// Runs once per button click, inside the transaction started by ClickHandler. It resets
		/// the shared changeable values and then opens the dialog.
		/// </summary>
		[Serializable]
		internal sealed class ResetPhotoAction : FSharpFunc<Unit, Unit>
		{
			public FSharpFunc<LanriNor.Client.Share.PhotoTakenResult, Unit> onSelect;

			public FSharpOption<string> Subtitle;

			public IComponentHook hook;

			public LanriNor.Client.Share.Notification notification;

			public bool useFilePicker;

			public ChangeableValue<FSharpOption<Byte[]>> photo;

			public ChangeableValue<string> titleStr;

			public FSharpList<string> availableNCFileImageTypes;

			public ChangeableValue<string> photoType;

			public bool ignoreTitleInput;

			public FSharpFunc<string, Tuple<bool, string>> isTitleValid;

			/// <summary>
			/// Unlike DialogRenderer, it also keeps the hook, because Invoke passes it to
			/// Dialogs.ShowDialog.
			/// </summary>
			[DebuggerNonUserCode]
			internal ResetPhotoAction(FSharpFunc<LanriNor.Client.Share.PhotoTakenResult, Unit> onSelect, FSharpOption<string> subtitle, IComponentHook hook, LanriNor.Client.Share.Notification notification, bool useFilePicker, ChangeableValue<FSharpOption<Byte[]>> photo, ChangeableValue<string> titleStr, FSharpList<string> availableNCFileImageTypes, ChangeableValue<string> photoType, bool ignoreTitleInput, FSharpFunc<string, Tuple<bool, string>> isTitleValid)
			{
				this.onSelect = onSelect;
				this.Subtitle = subtitle;
				this.hook = hook;
				this.notification = notification;
				this.useFilePicker = useFilePicker;
				this.photo = photo;
				this.titleStr = titleStr;
				this.availableNCFileImageTypes = availableNCFileImageTypes;
				this.photoType = photoType;
				this.ignoreTitleInput = ignoreTitleInput;
				this.isTitleValid = isTitleValid;
			}

			public override Unit Invoke(Unit unit)
			{
				// Setting the photo to null stores the F# None value, so the dialog opens without
				// a photo left over from an earlier use.
				this.photo.Value = null;
				ChangeableValue<string> title = this.titleStr;
				DateTime now = DateTime.Now;
				// Replaces any title left from the previous dialog with the current local time.
				// The format is year-month-day, then hour-minute-second, with hyphens in both
				// parts.
				title.Value = now.ToString("yyyy-MM-dd HH-mm-ss");
				// Comes after the resets so the dialog is built against the cleared photo and the
				// new title. The same photo, title and photoType values are passed on, so changes
				// made inside the dialog land in the values this button owns.
				LanriNor.Client.Share.Dialogs.ShowDialog(this.hook, null, (FSharpFunc<LanriNor.Client.Share.Dialogs.FunDialogProps, NodeRenderFragment>)new ComponentFragments.DialogRenderer(this.onSelect, this.Subtitle, this.notification, this.useFilePicker, this.photo, this.titleStr, this.availableNCFileImageTypes, this.photoType, this.ignoreTitleInput, this.isTitleValid));
				// null is how the F# unit value is represented.
				return null;
			}
		}

		[Serializable, CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class ClickHandler
		{
			public FSharpFunc<LanriNor.Client.Share.PhotoTakenResult, Unit> onSelect;

			public FSharpOption<string> Subtitle;

			public IComponentHook hook;

			public LanriNor.Client.Share.Notification notification;

			public bool useFilePicker;

			public ChangeableValue<FSharpOption<Byte[]>> photo;

			public ChangeableValue<string> titleStr;

			public FSharpList<string> availableNCFileImageTypes;

			public ChangeableValue<string> photoType;

			public bool ignoreTitleInput;

			public FSharpFunc<string, Tuple<bool, string>> isTitleValid;

			public ClickHandler(FSharpFunc<LanriNor.Client.Share.PhotoTakenResult, Unit> onSelect, FSharpOption<string> subtitle, IComponentHook hook, LanriNor.Client.Share.Notification notification, bool useFilePicker, ChangeableValue<FSharpOption<Byte[]>> photo, ChangeableValue<string> titleStr, FSharpList<string> availableNCFileImageTypes, ChangeableValue<string> photoType, bool ignoreTitleInput, FSharpFunc<string, Tuple<bool, string>> isTitleValid)
			{
				this.onSelect = onSelect;
				this.Subtitle = subtitle;
				this.hook = hook;
				this.notification = notification;
				this.useFilePicker = useFilePicker;
				this.photo = photo;
				this.titleStr = titleStr;
				this.availableNCFileImageTypes = availableNCFileImageTypes;
				this.photoType = photoType;
				this.ignoreTitleInput = ignoreTitleInput;
				this.isTitleValid = isTitleValid;
			}

			internal void Invoke(MouseEventArgs args)
			{
				// Wraps the resets in transact so the adaptive library applies the photo and title
				// changes as one step. FSharp.Data.Adaptive expects changeable values to be set
				// inside a transaction.
				TransactionModule.transact<Unit>((FSharpFunc<Unit, Unit>)new ComponentFragments.ResetPhotoAction(this.onSelect, this.Subtitle, this.hook, this.notification, this.useFilePicker, this.photo, this.titleStr, this.availableNCFileImageTypes, this.photoType, this.ignoreTitleInput, this.isTitleValid));
			}
		}

		/// <summary>
		/// The outermost attribute link of the button: it writes every inner attribute first and
		/// OnClick last.
		/// </summary>
		[Serializable, CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class OnClickRenderer
		{
			public FSharpFunc<LanriNor.Client.Share.PhotoTakenResult, Unit> onSelect;

			public FSharpOption<string> Subtitle;

			public IComponentHook hook;

			public LanriNor.Client.Share.Notification notification;

			public bool useFilePicker;

			public ChangeableValue<FSharpOption<Byte[]>> photo;

			public ChangeableValue<string> titleStr;

			public FSharpList<string> availableNCFileImageTypes;

			public ChangeableValue<string> photoType;

			public bool ignoreTitleInput;

			public FSharpFunc<string, Tuple<bool, string>> isTitleValid;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public AttrRenderFragment render;

			public OnClickRenderer(FSharpFunc<LanriNor.Client.Share.PhotoTakenResult, Unit> onSelect, FSharpOption<string> subtitle, IComponentHook hook, LanriNor.Client.Share.Notification notification, bool useFilePicker, ChangeableValue<FSharpOption<Byte[]>> photo, ChangeableValue<string> titleStr, FSharpList<string> availableNCFileImageTypes, ChangeableValue<string> photoType, bool ignoreTitleInput, FSharpFunc<string, Tuple<bool, string>> isTitleValid, AttrRenderFragment render)
			{
				this.onSelect = onSelect;
				this.Subtitle = subtitle;
				this.hook = hook;
				this.notification = notification;
				this.useFilePicker = useFilePicker;
				this.photo = photo;
				this.titleStr = titleStr;
				this.availableNCFileImageTypes = availableNCFileImageTypes;
				this.photoType = photoType;
				this.ignoreTitleInput = ignoreTitleInput;
				this.isTitleValid = isTitleValid;
				this.render = render;
			}

			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				int next = this.render.Invoke(comp, builder, index);
				// comp is the receiver of the EventCallback, so Blazor sends the click through
				// that component and re-renders it afterwards. Every render builds a new
				// ClickHandler from the captured values.
				builder.AddAttribute<MouseEventArgs>(next, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>((object)comp, (Action<MouseEventArgs>)new ComponentFragments.ClickHandler(this.onSelect, this.Subtitle, this.hook, this.notification, this.useFilePicker, this.photo, this.titleStr, this.availableNCFileImageTypes, this.photoType, this.ignoreTitleInput, this.isTitleValid).Invoke));
				return next + 1;
			}
		}

		[Serializable, CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class LabelContentRenderer
		{
			public string label;

			public LabelContentRenderer(string label)
			{
				this.label = label;
			}

			/// <summary>
			/// Adds the label as plain text at index and returns index + 1. It fills the button's
			/// ChildContent.
			/// </summary>
			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				builder.AddContent(index, this.label);
				return index + 1;
			}
		}

		/// <summary>
		/// Adapts a NodeRenderFragment to the Blazor RenderFragment delegate that ChildContent
		/// expects, keeping the parent component for the call.
		/// </summary>
		[Serializable, CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class ChildContentRenderer
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public NodeRenderFragment content;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public IComponent comp;

			public ChildContentRenderer(NodeRenderFragment content, IComponent comp)
			{
				this.content = content;
				this.comp = comp;
			}

			internal void Invoke(RenderTreeBuilder tb)
			{
				// Starts at 0 because a child RenderFragment numbers its frames separately from
				// the parent builder. The number returned is not needed here.
				this.content.Invoke(this.comp, tb, 0);
			}
		}

		[Serializable, CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class MudButtonRenderer
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public AttrRenderFragment attrs;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public NodeRenderFragment content;

			public MudButtonRenderer(AttrRenderFragment attrs, NodeRenderFragment content)
			{
				this.attrs = attrs;
				this.content = content;
			}

			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				builder.OpenComponent<MudBlazor.MudButton>(index);
				// The component takes index and its attributes start at index + 1. Traced with the
				// factory's chain from 10: the button takes 10, StartIcon 11, Variant 12, Size 13,
				// OnClick 14, ChildContent 15, and 16 is returned.
				int next = this.attrs.Invoke(comp, builder, index + 1);
				builder.AddAttribute(next, "ChildContent", (MulticastDelegate)new Microsoft.AspNetCore.Components.RenderFragment(new ComponentFragments.ChildContentRenderer(this.content, comp).Invoke));
				// Blazor needs every attribute of a component to be added between its
				// OpenComponent and CloseComponent, so the close comes last.
				builder.CloseComponent();
				return next + 1;
			}
		}

		[Serializable, CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed partial class NodeCollection
		{
			/// <summary>
			/// The factory stores a one-element array here that holds only the button.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public IEnumerable<NodeRenderFragment> nodes;

			public NodeCollection(IEnumerable<NodeRenderFragment> nodes)
			{
				this.nodes = nodes;
			}
		}

		/// <summary>
		/// Runs when the DIComponent gives it a hook and a notification, and produces the button
		/// node. All per-dialog state is created on each call.
		/// </summary>
		[Serializable]
		internal sealed class PhotoDialogFactory : FSharpFunc<Tuple<IComponentHook, LanriNor.Client.Share.Notification>, Task<NodeRenderFragment>>
		{
			public string label;

			public FSharpFunc<LanriNor.Client.Share.PhotoTakenResult, Unit> onSelect;

			public FSharpOption<MudBlazor.Variant> variant;

			public FSharpOption<bool> useFilePicker;

			public FSharpOption<string> Subtitle;

			public FSharpOption<FSharpFunc<string, Tuple<bool, string>>> isTitleValid;

			public FSharpOption<bool> ignoreTitleInput;

			[DebuggerNonUserCode]
			internal PhotoDialogFactory(string label, FSharpFunc<LanriNor.Client.Share.PhotoTakenResult, Unit> onSelect, FSharpOption<MudBlazor.Variant> variant, FSharpOption<bool> useFilePicker, FSharpOption<string> subtitle, FSharpOption<FSharpFunc<string, Tuple<bool, string>>> isTitleValid, FSharpOption<bool> ignoreTitleInput)
			{
				this.label = label;
				this.onSelect = onSelect;
				this.variant = variant;
				this.useFilePicker = useFilePicker;
				this.Subtitle = subtitle;
				this.isTitleValid = isTitleValid;
				this.ignoreTitleInput = ignoreTitleInput;
			}

			public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, LanriNor.Client.Share.Notification> x)
			{
				var hook = x.Item1;
				var notification = x.Item2;
				// Options the caller left out get defaults: no file picker, title input not
				// ignored, AlwaysValid.Instance as the title check, and Text as the variant
				// further down.
				var useFilePicker = Operators.DefaultArg<bool>(this.useFilePicker, false);
				// These changeable values are new on each call. Every closure built below shares
				// them: the click handler, the reset and the dialog.
				var photo = new ChangeableValue<FSharpOption<Byte[]>>(null);
				DateTime now = DateTime.Now;
				var titleStr = new ChangeableValue<string>(now.ToString("yyyy-MM-dd HH-mm-ss"));
				// The list holds jpg, png and gif in that order, and photoType starts at element
				// 0, which is jpg.
				var availableNCFileImageTypes = FSharpList<string>.Cons("jpg", FSharpList<string>.Cons("png", FSharpList<string>.Cons("gif", FSharpList<string>.Empty)));
				var photoType = new ChangeableValue<string>(availableNCFileImageTypes[0]);
				var ignoreTitleInput = Operators.DefaultArg<bool>(this.ignoreTitleInput, false);
				var isTitleValid = Operators.DefaultArg<FSharpFunc<string, Tuple<bool, string>>>(this.isTitleValid, ComponentFragments.AlwaysValid.Instance);
				// The nested constructors build the attribute chain from the inside out:
				// StartIcon, then Variant, then Size, then OnClick. The chain and the label
				// content go to MudButtonRenderer. The icon is the first markup string when
				// useFilePicker is true and the second when it is false.
				var nodes = new NodeRenderFragment[]
				{
					new NodeRenderFragment(new ComponentFragments.MudButtonRenderer(
						new AttrRenderFragment(new ComponentFragments.OnClickRenderer(this.onSelect, this.Subtitle, hook, notification, useFilePicker, photo, titleStr, availableNCFileImageTypes, photoType, ignoreTitleInput, isTitleValid, new AttrRenderFragment(new ComponentFragments.SizeRenderer(new AttrRenderFragment(new ComponentFragments.VariantRenderer(new AttrRenderFragment(new ComponentFragments.StartIconRenderer((useFilePicker? "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M21 19V5c0-1.1-.9-2-2-2H5c-1.1 0-2 .9-2 2v14c0 1.1.9 2 2 2h14c1.1 0 2-.9 2-2zM8.5 13.5l2.5 3.01L14.5 12l4.5 6H5l3.5-4.5z\"/>": "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><circle cx=\"12\" cy=\"12\" r=\"3.2\"/><path d=\"M9 2L7.17 4H4c-1.1 0-2 .9-2 2v12c0 1.1.9 2 2 2h16c1.1 0 2-.9 2-2V6c0-1.1-.9-2-2-2h-3.17L15 2H9zm3 15c-2.76 0-5-2.24-5-5s2.24-5 5-5 5 2.24 5 5-2.24 5-5 5z\"/>")).Invoke), Operators.DefaultArg<MudBlazor.Variant>(this.variant, MudBlazor.Variant.Text)).Invoke)).Invoke)).Invoke),
						new NodeRenderFragment(new ComponentFragments.LabelContentRenderer(this.label).Invoke)).Invoke)
				};
				IEnumerable<NodeRenderFragment> value = nodes;
				// The node is already built, so Task.FromResult wraps it without doing any
				// asynchronous work.
				return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new ComponentFragments.NodeCollection(value).Invoke));
			}
		}

		/// <summary>
		/// Renders the DIComponent that hosts the photo button and holds only the caller's options,
		/// which are passed on to a new PhotoDialogFactory.
		/// </summary>
		[Serializable, CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class DIComponentRenderer
		{
			public string label;

			public FSharpFunc<LanriNor.Client.Share.PhotoTakenResult, Unit> onSelect;

			public FSharpOption<MudBlazor.Variant> variant;

			public FSharpOption<bool> useFilePicker;

			public FSharpOption<string> Subtitle;

			public FSharpOption<FSharpFunc<string, Tuple<bool, string>>> isTitleValid;

			public FSharpOption<bool> ignoreTitleInput;

			public DIComponentRenderer(string label, FSharpFunc<LanriNor.Client.Share.PhotoTakenResult, Unit> onSelect, FSharpOption<MudBlazor.Variant> variant, FSharpOption<bool> useFilePicker, FSharpOption<string> subtitle, FSharpOption<FSharpFunc<string, Tuple<bool, string>>> isTitleValid, FSharpOption<bool> ignoreTitleInput)
			{
				this.label = label;
				this.onSelect = onSelect;
				this.variant = variant;
				this.useFilePicker = useFilePicker;
				this.Subtitle = subtitle;
				this.isTitleValid = isTitleValid;
				this.ignoreTitleInput = ignoreTitleInput;
			}

			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				// The DIComponent is typed on the hook and notification pair, and the factory
				// given as RenderFn receives that pair.
				builder.OpenComponent<DIComponent<Tuple<IComponentHook, LanriNor.Client.Share.Notification>>>(index);
				int result;
				int next = index + 1;
				// The key string contains a new GUID on every call of this method, so each render
				// passes KeyedRenderer2 a different value.
				AttrRenderFragment keyAttr = new AttrRenderFragment(new ComponentFragments.KeyedRenderer2("DIComponent-" + Guid.NewGuid().ToString()).Invoke);
				int afterKey = keyAttr.Invoke(comp, builder, next);
				// A new PhotoDialogFactory is created on each render. It holds only options; the
				// photo, title and type state appear when the DIComponent invokes it.
				builder.AddAttribute(afterKey, "RenderFn", (object)new ComponentFragments.PhotoDialogFactory(this.label, this.onSelect, this.variant, this.useFilePicker, this.Subtitle, this.isTitleValid, this.ignoreTitleInput));
				int afterRenderFn = afterKey + 1;
				builder.AddAttribute(afterRenderFn, "IsStatic", (object)false);
				// Returns one past IsStatic. For example, with index 0 the component takes 0, and
				// if the key renderer returns 2, RenderFn takes 2, IsStatic takes 3, and 4 is
				// returned.
				result = afterRenderFn + 1;
				builder.CloseComponent();
				return result;
			}
		}
	}
}

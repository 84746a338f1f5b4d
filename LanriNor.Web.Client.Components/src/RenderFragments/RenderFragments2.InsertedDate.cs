/*
 * Builds Blazor render-tree fragments for a tool form's layout and for a line that shows an
 * inserted date next to a sign value. Each fragment takes the component, the builder and a
 * starting sequence number, writes frames at consecutive numbers and returns the next free one.
 * Callers chain fragments by passing each returned number to the next fragment. Container classes
 * open a MudGrid or MudItem, let an attribute fragment write its attributes, then add ChildContent
 * as a RenderFragment whose numbering restarts at zero. The date line is bound first to the form's
 * Gdate field and then to its Gsign field, so a change to either yields a fresh fragment showing
 * the date, a " / " separator and the sign.
 */
using System;
using System.Diagnostics;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using FSharp.Data.Adaptive;
using LanriNor.Client.Share;
using static LanriNor.Client.Share.BasicControls;
using LanriNor.Share.Tool;
using Fun.Result;
using Fun.Blazor;
using Fun.Blazor.I18n;
using System.Runtime.CompilerServices;
namespace RenderFragments
{
	internal static partial class RenderFragments2
	{
		internal sealed partial class ToolFormRenderer
		{
			/// <summary>
			/// Renders the header through render1, then four MudItem cells built over the same
			/// form, edit flag and I18n. Each call's returned number seeds the next call, so every
			/// frame under this parent gets a distinct sequence number; reordering the steps means
			/// rethreading these values.
			/// </summary>
			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				int afterHeader = render1.Invoke(comp, builder, index);
				NodeRenderFragment firstContent = new NodeRenderFragment(new ToolFormContext(toolForm, isEditable, I18n).Invoke);
				NodeRenderFragment firstItem = new NodeRenderFragment(new MudItemContainer2(mudItem4_3, firstContent).Invoke);
				int afterFirst = firstItem.Invoke(comp, builder, afterHeader);
				NodeRenderFragment secondContent = new NodeRenderFragment(new ToolFormHolder(toolForm, isEditable, I18n).Invoke);
				NodeRenderFragment secondItem = new NodeRenderFragment(new MudItemLayout(mudItem4_3, secondContent).Invoke);
				int afterSecond = secondItem.Invoke(comp, builder, afterFirst);
				NodeRenderFragment thirdContent = new NodeRenderFragment(new ToolFormCapture2(toolForm, isEditable, I18n).Invoke);
				NodeRenderFragment thirdItem = new NodeRenderFragment(new MudItemWrapper3(mudItem4_3, thirdContent).Invoke);
				int afterThird = thirdItem.Invoke(comp, builder, afterSecond);
				NodeRenderFragment lastContent = new NodeRenderFragment(new ToolFormBinding(toolForm, isEditable, I18n).Invoke);
				// The fourth cell is written inline rather than through a wrapper class. The
				// MudItem opens at afterThird, its attributes start at afterThird + 1, and
				// ChildContent takes the number the attributes return.
				builder.OpenComponent<MudItem>(afterThird);
				int index2 = mudItem4_3.Invoke(comp, builder, afterThird + 1);
				// ChildFragmentPair turns lastContent into the RenderFragment delegate that
				// MudItem expects as ChildContent.
				builder.AddAttribute(index2, "ChildContent", (RenderFragment)new ChildFragmentPair(comp, lastContent).Invoke);
				builder.CloseComponent();
				// index2 was used by ChildContent, so the next free number is index2 + 1.
				return index2 + 1;
			}
		}

		[Serializable]
		[CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class ContentBodyRenderer
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public NodeRenderFragment content;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public IComponent comp;

			public ContentBodyRenderer(NodeRenderFragment content, IComponent comp)
			{
				this.content = content;
				this.comp = comp;
			}

			/// <summary>
			/// Runs as the ChildContent delegate. Numbering starts at 0 because child content is
			/// built in its own frame sequence, separate from the outer numbering.
			/// </summary>
			internal void Invoke(RenderTreeBuilder tb)
			{
				content.Invoke(comp, tb, 0);
			}
		}

		[Serializable]
		[CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class GridRenderer
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public AttrRenderFragment attrs;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public NodeRenderFragment content;

			public GridRenderer(AttrRenderFragment attrs, NodeRenderFragment content)
			{
				this.attrs = attrs;
				this.content = content;
			}

			/// <summary>
			/// For example, with index 10 the grid opens at 10 and attrs start at 11. If attrs
			/// write two attributes they return 13, ChildContent takes 13, and 14 is returned.
			/// </summary>
			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				builder.OpenComponent<MudGrid>(index);
				RenderTreeBuilder obj = builder;
				int index2 = attrs.Invoke(comp, builder, index + 1);
				obj.AddAttribute(index2, "ChildContent", (RenderFragment)(new ContentBodyRenderer(content, comp)).Invoke);
				builder.CloseComponent();
				return index2 + 1;
			}
		}

		[Serializable]
		[CompilationMapping(SourceConstructFlags.Closure)]
		internal static class TextAreaAttributes
		{
			/// <summary>
			/// Writes Lines = 3 and the outlined variant at index and index + 1, returning index +
			/// 2; with index 4 it returns 6.
			/// </summary>
			internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				RenderTreeBuilder renderTreeBuilder = builder;
				renderTreeBuilder.AddAttribute(index, "Lines", 3);
				int num = index + 1;
				RenderTreeBuilder obj = builder;
				obj.AddAttribute(num, "Variant", Variant.Outlined);
				num++;
				return num;
			}
		}

		[Serializable]
		[CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class PlainTextRenderer
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public string text;

			public PlainTextRenderer(string text)
			{
				this.text = text;
			}

			/// <summary>
			/// Writes one text frame and returns the number after it.
			/// </summary>
			internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
			{
				RenderTreeBuilder obj = builder;
				obj.AddContent(index, text);
				int num = index + 1;
				return num;
			}
		}

		[Serializable]
		[CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class DateStatusRenderer
		{
			/// <summary>
			/// A null value is F# None, meaning no date is set.
			/// </summary>
			public FSharpOption<DateTime> date;

			public string sign;

			public DateStatusRenderer(FSharpOption<DateTime> date, string sign)
			{
				this.date = date;
				this.sign = sign;
			}

			/// <summary>
			/// With index 5 the span opens at 5, the date text goes at 6, " / " at 7 and the sign
			/// at 8, and 9 is returned. A missing date with sign "abc" renders "_ / abc".
			/// </summary>
			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
				int index2 = index + 1;
				FSharpOption<DateTime> v = this.date;
				FSharpOption<string> fSharpOption;
				// F# represents None as null, so this null check selects the formatted-date branch
				// only when a date is present.
				if (v != null)
				{
					DateTime value = v.Value;
					fSharpOption = FSharpOption<string>.Some(value.ToString("yyyy-MM-dd HH:mm:ss"));
				}
				else
				{
					fSharpOption = null;
				}
				FSharpOption<string> fSharpOption2 = fSharpOption;
				string text;
				if (fSharpOption2 != null)
				{
					text = fSharpOption2.Value;
				}
				else
				{
					// An underscore stands in for a missing date so the separator and sign still
					// show.
					string arg = "_";
					text = arg;
				}
				NodeRenderFragment renderFragment = new NodeRenderFragment(new PlainTextRenderer(text).Invoke);
				index2 = renderFragment.Invoke(comp, builder, index2);
				builder.AddContent(index2, " / ");
				index2++;
				builder.AddContent(index2, sign);
				index2++;
				builder.CloseElement();
				return index2;
			}
		}

		[Serializable]
		internal sealed class DateTextConstantFactory : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
		{
			public FSharpOption<DateTime> date;

			[DebuggerNonUserCode]
			internal DateTextConstantFactory(FSharpOption<DateTime> date)
			{
				this.date = date;
			}

			/// <summary>
			/// The fragment is wrapped as a constant and never changes by itself. Updates come from
			/// the enclosing bind calling this function again with a new sign.
			/// </summary>
			public override IAdaptiveValue<NodeRenderFragment> Invoke(string sign)
			{
				return AValModule.constant(new NodeRenderFragment(new DateStatusRenderer(date, sign).Invoke));
			}
		}

		[Serializable]
		internal sealed class DateFieldBinder : FSharpFunc<FSharpOption<DateTime>, IAdaptiveValue<NodeRenderFragment>>
		{
			public AdaptiveForm<ToolCuo, string> toolForm;

			[DebuggerNonUserCode]
			internal DateFieldBinder(AdaptiveForm<ToolCuo, string> toolForm)
			{
				this.toolForm = toolForm;
			}

			public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<DateTime> date)
			{
				// Whenever the form's Gsign value changes, the bind calls the factory again with
				// the new sign. The date stays fixed to the value this binder received.
				return AValModule.bind<string, NodeRenderFragment>(new DateTextConstantFactory(date), toolForm.UseFieldValue<string>(x => x.Gsign));
			}
		}

		[Serializable]
		[CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class InsertedLabelRenderer
		{
			public AdaptiveForm<ToolCuo, string> toolForm;

			public I18n i18n;

			public InsertedLabelRenderer(AdaptiveForm<ToolCuo, string> toolForm, I18n i18n)
			{
				this.toolForm = toolForm;
				this.i18n = i18n;
			}

			internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
			{
				// The outer bind tracks Gdate and builds a new inner binding over Gsign for each
				// date, so a change to either field produces a new fragment. adapt.Run turns this
				// adaptive fragment into a plain one that re-renders when the fragment changes.
				NodeRenderFragment content = DslAdaptive.adapt.Run(AValModule.bind<FSharpOption<DateTime>, NodeRenderFragment>(new DateFieldBinder(toolForm), toolForm.UseFieldValue<FSharpOption<DateTime>>(x => x.Gdate)));
				// Passes the translated label text, the date fragment as content and the "80px"
				// setting; every other option is null, which is F# None.
				return LabelField.Create(
					FSharpOption<string>.Some(i18n.tran("WT.Tool.cmtInserted", Array.Empty<object>())),
					null,
					null,
					FSharpOption<NodeRenderFragment>.Some(content),
					null,
					null,
					FSharpOption<string>.Some("80px"),
					null,
					null,
					null).Invoke(c, b, i);
			}
		}

		[Serializable]
		[CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class ItemBodyRenderer
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public NodeRenderFragment content;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public IComponent comp;

			public ItemBodyRenderer(NodeRenderFragment content, IComponent comp)
			{
				this.content = content;
				this.comp = comp;
			}

			/// <summary>
			/// Like ContentBodyRenderer, this renders the wrapped content from sequence 0 as a
			/// child fragment.
			/// </summary>
			internal void Invoke(RenderTreeBuilder tb)
			{
				content.Invoke(comp, tb, 0);
			}
		}

		[Serializable]
		[CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class ItemWrapperRenderer
		{
			public AttrRenderFragment itemAttrs;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public NodeRenderFragment content;

			public ItemWrapperRenderer(AttrRenderFragment itemAttrs, NodeRenderFragment content)
			{
				this.itemAttrs = itemAttrs;
				this.content = content;
			}

			/// <summary>
			/// Works like GridRenderer but opens a MudItem. The item's attributes come from
			/// itemAttrs, and the returned number is the one after the ChildContent attribute.
			/// </summary>
			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				builder.OpenComponent<MudItem>(index);
				RenderTreeBuilder obj = builder;
				int index2 = itemAttrs.Invoke(comp, builder, index + 1);
				obj.AddAttribute(index2, "ChildContent", (RenderFragment)(new ItemBodyRenderer(content, comp)).Invoke);
				builder.CloseComponent();
				return index2 + 1;
			}
		}

		[Serializable]
		[CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class PlainTextFragment
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public string text;

			public PlainTextFragment(string text)
			{
				this.text = text;
			}

			/// <summary>
			/// Writes the text at index and returns index + 1, the same as PlainTextRenderer.
			/// </summary>
			internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
			{
				RenderTreeBuilder obj = builder;
				obj.AddContent(index, text);
				int num = index + 1;
				return num;
			}
		}

		[Serializable]
		[CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class DateStampRenderer
		{
			public FSharpOption<DateTime> date;

			public string sign;

			public DateStampRenderer(FSharpOption<DateTime> date, string sign)
			{
				this.date = date;
				this.sign = sign;
			}

			/// <summary>
			/// Produces the same frames and numbering as DateStatusRenderer: a span with the
			/// formatted date or "_", then " / ", then the sign, returning index + 4.
			/// </summary>
			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
				int index2 = index + 1;
				FSharpOption<DateTime> v = this.date;
				FSharpOption<string> fSharpOption;
				if (v != null)
				{
					DateTime value = v.Value;
					fSharpOption = FSharpOption<string>.Some(value.ToString("yyyy-MM-dd HH:mm:ss"));
				}
				else
				{
					fSharpOption = null;
				}
				FSharpOption<string> fSharpOption2 = fSharpOption;
				string text;
				if (fSharpOption2 != null)
				{
					text = fSharpOption2.Value;
				}
				else
				{
					string arg = "_";
					text = arg;
				}
				NodeRenderFragment renderFragment = new NodeRenderFragment(new PlainTextFragment(text).Invoke);
				index2 = renderFragment.Invoke(comp, builder, index2);
				builder.AddContent(index2, " / ");
				index2++;
				builder.AddContent(index2, sign);
				index2++;
				builder.CloseElement();
				return index2;
			}
		}

		[Serializable]
		internal sealed class DateConstantFactory : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
		{
			public FSharpOption<DateTime> date;

			[DebuggerNonUserCode]
			internal DateConstantFactory(FSharpOption<DateTime> date)
			{
				this.date = date;
			}

			public override IAdaptiveValue<NodeRenderFragment> Invoke(string sign)
			{
				// Wraps the stamp as a constant adaptive value, so a new fragment appears only
				// when the surrounding bind calls this function again.
				return AValModule.constant(new NodeRenderFragment(new DateStampRenderer(date, sign).Invoke));
			}
		}

		[Serializable]
		internal sealed partial class DateFieldBinderFactory : FSharpFunc<FSharpOption<DateTime>, IAdaptiveValue<NodeRenderFragment>>
		{
			/// <summary>
			/// The form is held so that this F# function, which maps an optional date to an
			/// adaptive fragment, can read field values from it.
			/// </summary>
			public AdaptiveForm<ToolCuo, string> toolForm;

			[DebuggerNonUserCode]
			internal DateFieldBinderFactory(AdaptiveForm<ToolCuo, string> toolForm)
			{
				this.toolForm = toolForm;
			}
		}
	}
}

/*
 * Holds the state of small render closures nested in FragmentBuilders. Each class takes the
 * attribute or node fragment it wraps, plus at most one extra value, through its primary
 * constructor and keeps them in public fields. RowContextMenuClickTaskAdapter turns an F# handler
 * that yields Task<Unit> into a method that returns a plain Task. The Components class creates one
 * instance of each DslCE builder type and shares it with every caller.
 */
using System;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;

namespace AutocompleteRendering
{
    // The field halves of FragmentBuilders closures whose Invoke the first commit kept without
    // their fields and constructor (written from what their Invoke reads), and the one closure it
    // names but lacks.
    internal static partial class FragmentBuilders
    {
        internal sealed partial class XxlAttribute(AttrRenderFragment render, int value)
        {
            /// <summary>
            /// Each primary-constructor parameter is copied into a public, writable field when the
            /// instance is built. The parameter is used nowhere else, so from then on the value the
            /// instance holds changes only if the field is reassigned.
            /// </summary>
            public AttrRenderFragment render = render;
            public int Value = value;
        }

        internal sealed partial class MarkupAttributeFragment(AttrRenderFragment render, MarkupString markup)
        {
            public AttrRenderFragment render = render;
            public MarkupString Markup = markup;
        }

        internal sealed partial class OpenAttributeFragment(AttrRenderFragment render)
        {
            public AttrRenderFragment render = render;
        }

        internal sealed partial class SelectedIconAttrFragment(AttrRenderFragment render, string selectedIcon)
        {
            public AttrRenderFragment render = render;
            public string SelectedIcon = selectedIcon;
        }

        internal sealed partial class ChainedAttrFragment4(AttrRenderFragment render, AttrRenderFragment render2)
        {
            /// <summary>
            /// ChainedAttrFragment4 and AttrFragmentSequence4 have the same two fields in the same
            /// order, render then render2. Their constructors take the fragments by position, so
            /// swapping the arguments swaps the fields.
            /// </summary>
            public AttrRenderFragment render = render;
            public AttrRenderFragment render2 = render2;
        }

        internal sealed partial class AttrFragmentSequence4(AttrRenderFragment render, AttrRenderFragment render2)
        {
            public AttrRenderFragment render = render;
            public AttrRenderFragment render2 = render2;
        }

        internal sealed partial class CustomGraphicsAfterRender(AttrRenderFragment render, NodeRenderFragment fragment)
        {
            public AttrRenderFragment render = render;
            public NodeRenderFragment fragment = fragment;
        }

        internal sealed partial class ShrinkLabelBuilder(AttrRenderFragment render, bool shrinkLabel)
        {
            public AttrRenderFragment render = render;
            public bool ShrinkLabel = shrinkLabel;
        }

        internal sealed partial class RowClassFragment(AttrRenderFragment render, string rowClass)
        {
            public AttrRenderFragment render = render;
            public string RowClassValue = rowClass;
        }

        internal sealed partial class TitleAttribute(AttrRenderFragment render, string title)
        {
            public AttrRenderFragment render = render;
            public string TitleText = title;
        }

        internal sealed partial class ComponentFragmentInvoker6(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            /// <summary>
            /// comp is an F# option, and its None is null at run time, so a reader has to test it
            /// against null before touching Value.
            /// </summary>
            public NodeRenderFragment fragment = fragment;
            public FSharpOption<IComponent> comp = comp;
        }

        internal sealed partial class CardHeaderAvatarSlot(NodeRenderFragment fragment)
        {
            public NodeRenderFragment fragment = fragment;
        }

        internal sealed class RowContextMenuClickTaskAdapter<T>(FSharpFunc<MudBlazor.DataGridRowClickEventArgs<T>, Task<Unit>> handler)
        {
            /// <summary>
            /// Task&lt;Unit&gt; derives from Task, so the handler's task is returned as it is. Its
            /// completion and any exception still reach the caller; only the Unit result type is
            /// dropped from the signature.
            /// </summary>
            internal Task Invoke(MudBlazor.DataGridRowClickEventArgs<T> args) => handler.Invoke(args);
        }
    }
}

namespace AutocompleteRendering.m.AspNetCore
{
    // The builder values the ASP.NET components' DslCEInstances hand out (missing from the first commit).
    internal static class Components
    {
        /// <summary>
        /// Each field is static readonly. The builder is created once, when Components is first
        /// used, and the same object is handed to every caller. Readonly stops the reference from
        /// being replaced, but it does not stop changes inside the object.
        /// </summary>
        internal static readonly global::DslCE.ComponentCE hmf = new global::DslCE.ComponentCE();
        internal static readonly global::DslCE.ElementCE hmg = new global::DslCE.ElementCE();
        internal static readonly global::DslCE.EventCE hmh = new global::DslCE.EventCE();
        internal static readonly global::DslCE.AttributeCE hmi = new global::DslCE.AttributeCE();
        internal static readonly global::DslCE.BindCE hmj = new global::DslCE.BindCE();
        internal static readonly global::DslCE.RouteCE hmk = new global::DslCE.RouteCE();
        internal static readonly global::DslCE.RouteParameterCE hml = new global::DslCE.RouteParameterCE();
        internal static readonly global::DslCE.FormCE hmm = new global::DslCE.FormCE();
        internal static readonly global::DslCE.FormFieldCE hmn = new global::DslCE.FormFieldCE();
        internal static readonly global::DslCE.FormValidationCE hmo = new global::DslCE.FormValidationCE();
        internal static readonly global::DslCE.FormSubmitCE hmp = new global::DslCE.FormSubmitCE();
        internal static readonly global::DslCE.FormResetCE hmq = new global::DslCE.FormResetCE();
        internal static readonly global::DslCE.FormInputCE hmr = new global::DslCE.FormInputCE();
    }
}

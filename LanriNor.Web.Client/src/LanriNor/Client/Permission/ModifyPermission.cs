/*
 * Builds the permission-editing view for one Role out of Fun.Blazor render fragments.
 * modifyPermission returns a fragment that mounts a dependency-injected component keyed by that
 * role and hands it a RoleRenderFunc. The nested closure types each capture the role, the
 * translator and the loadSystemRights callback. Given the current AppUserRights list, each
 * produces a constant adaptive fragment from SystemRightsCheckers.Create for a fixed set of
 * SystemRight values, or a translated heading, padding or typography attributes. Every render
 * function takes a starting sequence index, writes its frames from there and returns the next free
 * index, so callers chain them by passing each result on. The shared mutable state is a
 * ChangeableValue holding the rights list, which SetSystemRights replaces inside an adaptive
 * transaction.
 */
namespace LanriNor.Client.Permission
{
    using Fun.Blazor;
    using Fun.Blazor.I18n;
    using Fun.Blazor.Operators;
    using MudBlazor;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Threading.Tasks;
    using FSharp.Data.Adaptive;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using LanriNor.Share;
    using LanriNor.Share.Account;
    
    public static partial class ModifyPermission
    {
        /// <summary>
        /// Replaces the whole rights list held by systemRights with fn; there is no merge with the
        /// old list. The assignment is wrapped in an ApplyRightsAction closure and run by transact,
        /// so the change happens inside an FSharp.Data.Adaptive transaction. Adaptive values that
        /// depend on systemRights are then marked outdated and re-evaluated once the transaction
        /// ends, rather than once per write.
        /// </summary>
        internal static void SetSystemRights(ChangeableValue<FSharpList<AppUserRights>> systemRights, FSharpList<AppUserRights> fn)
        {
            TransactionModule.transact<Unit>(new ApplyRightsAction(systemRights, fn));
        }
        
        /// <summary>
        /// Does no rendering or loading when called. It only returns a fragment that, each time it
        /// is rendered, opens the role-keyed DI component through RoleComponentRenderer. Passing
        /// the renderer's Invoke as the fragment delegate keeps the Role captured, so every render
        /// uses the same role value.
        /// </summary>
        public static NodeRenderFragment modifyPermission(Role a)
        {
            ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore>>> div =
                new ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore>>>();
            return new NodeRenderFragment(new RoleComponentRenderer(a).Invoke);
        }
        
        /// <summary>
        /// Closure handed to transact. The target cell and the new list are captured at
        /// construction, but the write itself is deferred until transact invokes the closure, so it
        /// runs inside the transaction.
        /// </summary>
        [Serializable]
        internal sealed class ApplyRightsAction : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// The shared changeable cell being written; readers see the new list once the
            /// transaction finishes.
            /// </summary>
            public ChangeableValue<FSharpList<AppUserRights>> systemRights;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<AppUserRights> NewRights;
            [DebuggerNonUserCode]
            internal ApplyRightsAction(ChangeableValue<FSharpList<AppUserRights>> systemRights, FSharpList<AppUserRights> fn)
            {
                this.systemRights = systemRights;
                this.NewRights = fn;
            }
            /// <summary>
            /// Performs the single assignment and returns null, which is the runtime value of F#
            /// unit, so the closure satisfies FSharpFunc&lt;Unit, Unit&gt;.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                systemRights.Value = NewRights;
                return null;
            }
        }
        
        /// <summary>
        /// Unit-to-Task&lt;Unit&gt; closure. It captures the role, the component hook and the
        /// rights cell so that they can travel together as one F# function value, and it forwards
        /// them, along with its unit argument, to bsl.
        /// </summary>
        [Serializable]
        internal sealed class ApplyPermissionAsync : FSharpFunc<Unit, Task<Unit>>
        {
            public Role Role;
            public IComponentHook hook;
            public ChangeableValue<FSharpList<AppUserRights>> systemRights;
            [DebuggerNonUserCode]
            internal ApplyPermissionAsync(Role a, IComponentHook hook, ChangeableValue<FSharpList<AppUserRights>> systemRights)
            {
                this.Role = a;
                this.hook = hook;
                this.systemRights = systemRights;
            }
            public override Task<Unit> Invoke(Unit unitVar0)
            {
                // The argument is passed through unchanged; for F# unit it is always null at
                // runtime.
                return bsl(Role, hook, systemRights, unitVar0);
            }
        }
        
        /// <summary>
        /// Forwards the same captured role, hook and rights cell to bsl as ApplyPermissionAsync,
        /// but is typed to return a plain Task for callers that only await completion. A
        /// Task&lt;Unit&gt; is a Task, so bsl's result is returned without conversion.
        /// </summary>
        [Serializable]
        internal sealed class ApplyPermissionTask : FSharpFunc<Unit, Task>
        {
            public Role Role;
            public IComponentHook hook;
            public ChangeableValue<FSharpList<AppUserRights>> systemRights;
            [DebuggerNonUserCode]
            internal ApplyPermissionTask(Role a, IComponentHook hook, ChangeableValue<FSharpList<AppUserRights>> systemRights)
            {
                this.Role = a;
                this.hook = hook;
                this.systemRights = systemRights;
            }
            public override Task Invoke(Unit unitVar0)
            {
                // null is passed instead of the unit argument; the two are the same value because
                // F# unit is represented as null.
                return bsl(Role, hook, systemRights, null);
            }
        }
        
        /// <summary>
        /// Maps a rights list to a constant adaptive fragment built by SystemRightsCheckers.Create
        /// for the one-element right list [WorkUse]. The role's UserRoleId and the loadSystemRights
        /// callback are passed with it. The two trailing optional arguments are given as null,
        /// which is how F# None is represented.
        /// </summary>
        [Serializable]
        internal sealed class AdminRightsFragmentFactory : FSharpFunc<FSharpList<AppUserRights>, IAdaptiveValue<NodeRenderFragment>>
        {
            public Role Role;
            public FSharpFunc<Unit, Task<Unit>> loadSystemRights;
            [DebuggerNonUserCode]
            internal AdminRightsFragmentFactory(Role a, FSharpFunc<Unit, Task<Unit>> loadSystemRights)
            {
                this.Role = a;
                this.loadSystemRights = loadSystemRights;
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<AppUserRights> rights)
            {
                // AValModule.constant fixes the fragment at creation. A different rights list
                // therefore only shows up when Invoke is called again with it, and not through
                // change propagation on this value.
                return AValModule.constant<NodeRenderFragment>(SystemRightsCheckers.Create<Task<Unit>>(Role.UserRoleId, rights, FSharpList<SystemRight>.Cons(SystemRight.WorkUse, FSharpList<SystemRight>.Empty), loadSystemRights, null, null));
            }
        }
        
        /// <summary>
        /// Emits a MudDivider component carrying an inline margin style. Example: index 10 opens
        /// the component at sequence 10, the style attribute gets 11, and 12 is returned for the
        /// next fragment.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal static class DividerRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudDivider>(index);
                int a;
                int num = index + 1;
                // The builder is borrowed from Fun.Blazor's pool and returned in the finally block
                // below, so it goes back even if AddAttribute throws.
                var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // Produces "margin: 24px 0px; ". ToString copies the text into a new string
                    // before the builder is handed back, so the attribute value does not depend on
                    // the pooled instance.
                    builder.AddAttribute(num, "style", stringBuilder.Append("margin: ").Append(24).Append("px ").Append(0).Append("px; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }
                // One number for the component frame and one for the style attribute, hence index
                // + 2 in total.
                a = num + 1;
                builder.CloseComponent();
                return a;
            }
        }
        
        /// <summary>
        /// Attribute-only fragment that writes "padding-left: 5px; " as a style attribute at index
        /// and opens no element of its own. Blazor accepts attributes only directly after an
        /// element or component is opened, or after other attributes, so this must be invoked at
        /// that point. Example: index 4 writes the style at 4 and returns 5.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal static class PaddingLeftRenderer
        {
            internal static int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
            {
                // The pooled builder is returned in finally; the attribute string is materialised
                // with ToString before that happens.
                var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", stringBuilder.Append("padding-left").Append(": ").Append(5).Append("px; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }
                return index + 1;
            }
        }
        
        /// <summary>
        /// Writes a translated text node for a fixed resource key. The translator is captured at
        /// construction, but tran is called inside Invoke, so the text is looked up again on every
        /// render. Example: i = 3 writes the text at 3 and returns 4.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class RightsTitleRenderer
        {
            public I18n i18n;
            public RightsTitleRenderer(I18n i18n)
            {
                this.i18n = i18n;
            }
            internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
            {
                string a = this.i18n.tran("Settings.Rights.Rights", Array.Empty<object>());
                b.AddContent(i, a);
                return i + 1;
            }
        }
        
        /// <summary>
        /// Decorates an attribute fragment with MudBlazor typography. The inner fragment runs
        /// first, so its attributes come before Typo.subtitle1 and Color.Primary, and the numbering
        /// continues from whatever it returns. Example: the inner fragment starts at 3, writes one
        /// attribute and returns 4; Typo then takes 4, Color takes 5, and 6 is returned. The whole
        /// result is attributes only, so it belongs right after a component open.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class TypoColorWrapper
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment patternInput_0;
            public TypoColorWrapper(AttrRenderFragment patternInput_0)
            {
                this.patternInput_0 = patternInput_0;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = this.patternInput_0.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Typo", Typo.subtitle1);
                int a2 = a + 1;
                builder.AddAttribute(a2, "Color", Color.Primary);
                return a2 + 1;
            }
        }
        
        /// <summary>
        /// Adapts a NodeRenderFragment to Blazor's RenderFragment shape, which is a void method
        /// taking only a RenderTreeBuilder. The fragment is written into whichever builder invokes
        /// this, so numbering starts at 0 there, and the final index is dropped because the
        /// delegate has no return value.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ComponentFragmentHost
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            /// <summary>
            /// The component passed to the fragment on each invocation, fixed when the host is
            /// created.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;
            public ComponentFragmentHost(NodeRenderFragment patternInput_1, IComponent comp)
            {
                this.patternInput_1 = patternInput_1;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                int a = this.patternInput_1.Invoke(this.comp, tb, 0);
            }
        }
        
        /// <summary>
        /// Holds a node fragment and an attribute fragment together; it has no behaviour of its
        /// own, and both values are stored as passed.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class FragmentPair
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment _arg1_0;
            public FragmentPair(NodeRenderFragment patternInput_1, AttrRenderFragment _arg1_0)
            {
                this.patternInput_1 = patternInput_1;
                this._arg1_0 = _arg1_0;
            }
        }
        
        /// <summary>
        /// Wraps a fragment in a div element. The tag name is read from Fun.Blazor's div builder
        /// rather than written out. Example: index 7 opens the div at 7, the inner fragment starts
        /// at 8, writes two frames and returns 10, and 10 is returned after the element is closed.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class DivWrapper
        {
            public NodeRenderFragment permissionForAdmin;
            public DivWrapper(NodeRenderFragment permissionForAdmin)
            {
                this.permissionForAdmin = permissionForAdmin;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)Fun.Blazor.DslElements_generated.div).Name);
                int a;
                int a2 = index + 1;
                // The inner fragment must run between OpenElement and CloseElement so that its
                // frames become children of the div; its returned index is passed straight up.
                a = this.permissionForAdmin.Invoke(comp, builder, a2);
                builder.CloseElement();
                return a;
            }
        }
        
        /// <summary>
        /// Emits the same "padding-left: 5px; " style attribute as PaddingLeftRenderer. Example:
        /// index 12 writes the style at 12 and returns 13. As an attribute-only fragment, it must
        /// directly follow an element or component open.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal static class PaddingLeftRenderer2
        {
            internal static int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
            {
                var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", stringBuilder.Append("padding-left").Append(": ").Append(5).Append("px; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }
                return index + 1;
            }
        }
        
        /// <summary>
        /// Translated heading text for the RC rights key, following the same per-render lookup as
        /// RightsTitleRenderer; it consumes exactly one sequence number.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class RcRightsTitleRenderer
        {
            public I18n i18n;
            public RcRightsTitleRenderer(I18n i18n)
            {
                this.i18n = i18n;
            }
            internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
            {
                string a =  this.i18n.tran("Settings.Rights.RCRights", Array.Empty<object>());
                b.AddContent(i, a);
                return i + 1;
            }
        }
        
        /// <summary>
        /// Same decoration as TypoColorWrapper. Example: the inner fragment starts at 0 and returns
        /// 1; Typo takes 1, Color takes 2, and 3 is returned.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class TypoColorWrapper2
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment patternInput_0;
            public TypoColorWrapper2(AttrRenderFragment patternInput_0)
            {
                this.patternInput_0 = patternInput_0;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = this.patternInput_0.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Typo", Typo.subtitle1);
                int a2 = a + 1;
                builder.AddAttribute(a2, "Color", Color.Primary);
                return a2 + 1;
            }
        }
        
        /// <summary>
        /// RenderFragment adapter like ComponentFragmentHost: it renders the stored fragment from
        /// sequence 0 with the stored component and discards the end index.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ComponentFragmentHost2
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;
            public ComponentFragmentHost2(NodeRenderFragment patternInput_1, IComponent comp)
            {
                this.patternInput_1 = patternInput_1;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                int a = this.patternInput_1.Invoke(this.comp, tb, 0);
            }
        }
        
        /// <summary>
        /// Plain pair of a node fragment and an attribute fragment with no behaviour.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class FragmentPair2
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment _arg1_0;
            public FragmentPair2(NodeRenderFragment patternInput_1, AttrRenderFragment _arg1_0)
            {
                this.patternInput_1 = patternInput_1;
                this._arg1_0 = _arg1_0;
            }
        }
        
        /// <summary>
        /// Produces a constant checker fragment for the single right OrderViewing. Role id, rights
        /// list and loader are passed as in AdminRightsFragmentFactory, with both optional
        /// arguments left as None.
        /// </summary>
        [Serializable]
        internal sealed class RightsCheckFragment75 : FSharpFunc<FSharpList<AppUserRights>, IAdaptiveValue<NodeRenderFragment>>
        {
            public Role Role;
            public FSharpFunc<Unit, Task<Unit>> loadSystemRights;
            [DebuggerNonUserCode]
            internal RightsCheckFragment75(Role a, FSharpFunc<Unit, Task<Unit>> loadSystemRights)
            {
                this.Role = a;
                this.loadSystemRights = loadSystemRights;
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<AppUserRights> rights)
            {
                return AValModule.constant<NodeRenderFragment>(SystemRightsCheckers.Create<Task<Unit>>(this.Role.UserRoleId, rights, FSharpList<SystemRight>.Cons(SystemRight.OrderViewing, FSharpList<SystemRight>.Empty), this.loadSystemRights, null, null));
            }
        }
        
        /// <summary>
        /// Another copy of the padding-left attribute fragment. Starting at 20, it writes the style
        /// at 20 and returns 21.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal static class PaddingLeftRenderer3
        {
            internal static int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
            {
                var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", stringBuilder.Append("padding-left").Append(": ").Append(5).Append("px; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }
                return index + 1;
            }
        }
        
        /// <summary>
        /// Heading text for the parts key; the translation runs on each render and takes one
        /// sequence number.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class PartsTitleRenderer
        {
            public I18n i18n;
            public PartsTitleRenderer(I18n i18n)
            {
                this.i18n = i18n;
            }
            internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
            {
                string a = i18n.tran("Settings.Rights.Parts", Array.Empty<object>());
                b.AddContent(i, a);
                return i + 1;
            }
        }
        
        /// <summary>
        /// Appends subtitle typography and primary colour after the inner attributes. If the inner
        /// fragment returns 9, Typo is written at 9, Color at 10, and 11 comes back.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class TypoColorWrapper3
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment patternInput_0;
            public TypoColorWrapper3(AttrRenderFragment patternInput_0)
            {
                this.patternInput_0 = patternInput_0;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = this.patternInput_0.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Typo", Typo.subtitle1);
                int a2 = a + 1;
                builder.AddAttribute(a2, "Color", Color.Primary);
                return a2 + 1;
            }
        }
        
        /// <summary>
        /// Renders its stored fragment into the calling builder from index 0; the returned count is
        /// not needed by the void delegate.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ComponentFragmentHost3
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;
            public ComponentFragmentHost3(NodeRenderFragment patternInput_1, IComponent comp)
            {
                this.patternInput_1 = patternInput_1;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                int a = this.patternInput_1.Invoke(this.comp, tb, 0);
            }
        }
        
        /// <summary>
        /// Groups a node fragment with an attribute fragment; construction only stores both.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class FragmentPair3
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment _arg1_0;
            public FragmentPair3(NodeRenderFragment patternInput_1, AttrRenderFragment _arg1_0)
            {
                this.patternInput_1 = patternInput_1;
                this._arg1_0 = _arg1_0;
            }
        }
        
        /// <summary>
        /// Builds one checker fragment covering three rights passed in a single list, in this
        /// order: WorkManagersOrdersOkFail, WorkManagersOrdersMark, WorkManagersOrdersAccept. The
        /// list is built by consing from the back, so the first Cons argument is the head.
        /// </summary>
        [Serializable]
        internal sealed class RightsCheckFragmentGroup1 : FSharpFunc<FSharpList<AppUserRights>, IAdaptiveValue<NodeRenderFragment>>
        {
            public Role Role;
            public FSharpFunc<Unit, Task<Unit>> loadSystemRights;
            [DebuggerNonUserCode]
            internal RightsCheckFragmentGroup1(Role a, FSharpFunc<Unit, Task<Unit>> loadSystemRights)
            {
                this.Role = a;
                this.loadSystemRights = loadSystemRights;
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<AppUserRights> rights)
            {
                return AValModule.constant<NodeRenderFragment>(SystemRightsCheckers.Create<Task<Unit>>(this.Role.UserRoleId, rights, FSharpList<SystemRight>.Cons(SystemRight.WorkManagersOrdersOkFail, FSharpList<SystemRight>.Cons(SystemRight.WorkManagersOrdersMark, FSharpList<SystemRight>.Cons(SystemRight.WorkManagersOrdersAccept, FSharpList<SystemRight>.Empty))), this.loadSystemRights, null, null));
            }
        }
        
        /// <summary>
        /// Padding-left style attribute fragment; it adds one frame, so an index of 2 becomes 3.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal static class PaddingLeftRenderer4
        {
            internal static int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
            {
                var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", stringBuilder.Append("padding-left").Append(": ").Append(5).Append("px; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }
                return index + 1;
            }
        }
        
        /// <summary>
        /// Translated tools heading, looked up on each render; i becomes i + 1.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ToolsTitleRenderer
        {
            public I18n i18n;
            public ToolsTitleRenderer(I18n i18n)
            {
                this.i18n = i18n;
            }
            internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
            {
                string a = this.i18n.tran("Settings.Rights.Tools", Array.Empty<object>());
                b.AddContent(i, a);
                return i + 1;
            }
        }
        
        /// <summary>
        /// Typography wrapper: the inner attributes come first, then subtitle1 and Primary, for two
        /// extra sequence numbers beyond the inner fragment's result.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class TypoColorWrapper4
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment patternInput_0;
            public TypoColorWrapper4(AttrRenderFragment patternInput_0)
            {
                this.patternInput_0 = patternInput_0;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = this.patternInput_0.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Typo", Typo.subtitle1);
                int a2 = a + 1;
                builder.AddAttribute(a2, "Color", Color.Primary);
                return a2 + 1;
            }
        }
        
        /// <summary>
        /// RenderFragment-shaped host for a stored fragment and component; numbering restarts at 0
        /// for the builder it is given.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ComponentFragmentHost4
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;
            public ComponentFragmentHost4(NodeRenderFragment patternInput_1, IComponent comp)
            {
                this.patternInput_1 = patternInput_1;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                int a = this.patternInput_1.Invoke(this.comp, tb, 0);
            }
        }
        
        /// <summary>
        /// Holder for a node fragment and an attribute fragment; it exposes them as public fields
        /// with no logic.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class FragmentPair4
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment _arg1_0;
            public FragmentPair4(NodeRenderFragment patternInput_1, AttrRenderFragment _arg1_0)
            {
                this.patternInput_1 = patternInput_1;
                this._arg1_0 = _arg1_0;
            }
        }
        
        /// <summary>
        /// Checker fragment over the tool rights list [WorkToolsBuilding, WorkToolsRedemption,
        /// WorkTools]. It is constant once built, so a changed rights list needs a fresh Invoke.
        /// </summary>
        [Serializable]
        internal sealed class RightsCheckFragmentGroup2 : FSharpFunc<FSharpList<AppUserRights>, IAdaptiveValue<NodeRenderFragment>>
        {
            public Role Role;
            public FSharpFunc<Unit, Task<Unit>> loadSystemRights;
            [DebuggerNonUserCode]
            internal RightsCheckFragmentGroup2(Role a, FSharpFunc<Unit, Task<Unit>> loadSystemRights)
            {
                this.Role = a;
                this.loadSystemRights = loadSystemRights;
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<AppUserRights> rights)
            {
                return AValModule.constant<NodeRenderFragment>(SystemRightsCheckers.Create<Task<Unit>>(this.Role.UserRoleId, rights, FSharpList<SystemRight>.Cons(SystemRight.WorkToolsBuilding, FSharpList<SystemRight>.Cons(SystemRight.WorkToolsRedemption, FSharpList<SystemRight>.Cons(SystemRight.WorkTools, FSharpList<SystemRight>.Empty))), this.loadSystemRights, null, null));
            }
        }
        
        /// <summary>
        /// Writes the 5px left padding style at index and returns index + 1, for example 30
        /// becoming 31.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal static class PaddingLeftRenderer5
        {
            internal static int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
            {
                var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", stringBuilder.Append("padding-left").Append(": ").Append(5).Append("px; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }
                return index + 1;
            }
        }
        
        /// <summary>
        /// Tool lists heading text, translated per render and written as one content frame.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ToolListsTitleRenderer
        {
            public I18n i18n;
            public ToolListsTitleRenderer(I18n i18n)
            {
                this.i18n = i18n;
            }
            internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
            {
                string a = i18n.tran("Settings.Rights.ToolLists", Array.Empty<object>());
                b.AddContent(i, a);
                return i + 1;
            }
        }
        
        /// <summary>
        /// Wraps the inner attribute fragment and then adds Typo and Color. An inner result of 5
        /// yields attributes at 5 and 6 and a return of 7.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class TypoColorWrapper5
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment patternInput_0;
            public TypoColorWrapper5(AttrRenderFragment patternInput_0)
            {
                this.patternInput_0 = patternInput_0;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int arg = this.patternInput_0.Invoke(comp, builder, index);
                builder.AddAttribute(arg, "Typo", Typo.subtitle1);
                int arg2 = arg + 1;
                builder.AddAttribute(arg2, "Color", Color.Primary);
                return arg2 + 1;
            }
        }
        
        /// <summary>
        /// Void adapter that renders the stored fragment from sequence 0 for the stored component.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ComponentFragmentHost5
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;
            public ComponentFragmentHost5(NodeRenderFragment patternInput_1, IComponent comp)
            {
                this.patternInput_1 = patternInput_1;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                int a =  this.patternInput_1.Invoke(this.comp, tb, 0);
            }
        }
        
        /// <summary>
        /// Stores a node fragment and an attribute fragment side by side for later use.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class FragmentPair5
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment _arg1_0;
            public FragmentPair5(NodeRenderFragment patternInput_1, AttrRenderFragment _arg1_0)
            {
                this.patternInput_1 = patternInput_1;
                this._arg1_0 = _arg1_0;
            }
        }
        
        /// <summary>
        /// Checker fragment for the rights list [WorksheetDuplosEntryEntry,
        /// WorksheetDuplosEntryEdit, WorksheetDuplosEntry], passed as one list to a single Create
        /// call.
        /// </summary>
        [Serializable]
        internal sealed class RightsCheckFragmentGroup3 : FSharpFunc<FSharpList<AppUserRights>, IAdaptiveValue<NodeRenderFragment>>
        {
            public Role Role;
            public FSharpFunc<Unit, Task<Unit>> loadSystemRights;
            [DebuggerNonUserCode]
            internal RightsCheckFragmentGroup3(Role a, FSharpFunc<Unit, Task<Unit>> loadSystemRights)
            {
                this.Role = a;
                this.loadSystemRights = loadSystemRights;
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<AppUserRights> rights)
            {
                return AValModule.constant<NodeRenderFragment>(SystemRightsCheckers.Create<Task<Unit>>(this.Role.UserRoleId, rights, FSharpList<SystemRight>.Cons(SystemRight.WorksheetDuplosEntryEntry, FSharpList<SystemRight>.Cons(SystemRight.WorksheetDuplosEntryEdit, FSharpList<SystemRight>.Cons(SystemRight.WorksheetDuplosEntry, FSharpList<SystemRight>.Empty))), this.loadSystemRights, null, null));
            }
        }
        
        /// <summary>
        /// Left-padding attribute fragment; it must follow an open element or component, and it
        /// turns index 0 into 1.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal static class PaddingLeftRenderer6
        {
            internal static int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
            {
                var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", stringBuilder.Append("padding-left").Append(": ").Append(5).Append("px; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }
                return index + 1;
            }
        }
        
        /// <summary>
        /// Cut data heading; the key is translated on every render and occupies one sequence
        /// number.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class CutDatasTitleRenderer
        {
            public I18n i18n;
            public CutDatasTitleRenderer(I18n i18n)
            {
                this.i18n = i18n;
            }
            internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
            {
                string a = this.i18n.tran("Settings.Rights.CutDatas", Array.Empty<object>());
                b.AddContent(i, a);
                return i + 1;
            }
        }
        
        /// <summary>
        /// Adds subtitle1 and Primary after the inner attributes; the return value is the inner
        /// result plus two.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class TypoColorWrapper6
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment patternInput_0;
            public TypoColorWrapper6(AttrRenderFragment patternInput_0)
            {
                this.patternInput_0 = patternInput_0;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = this.patternInput_0.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Typo", Typo.subtitle1);
                int a2 = a + 1;
                builder.AddAttribute(a2, "Color", Color.Primary);
                return a2 + 1;
            }
        }
        
        /// <summary>
        /// Adapter from NodeRenderFragment to the RenderFragment delegate shape, starting at 0 and
        /// ignoring the final index.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ComponentFragmentHost6
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;
            public ComponentFragmentHost6(NodeRenderFragment patternInput_1, IComponent comp)
            {
                this.patternInput_1 = patternInput_1;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                int a = this.patternInput_1.Invoke(this.comp, tb, 0);
            }
        }
        
        /// <summary>
        /// Pair of a node fragment and an attribute fragment, stored unchanged.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class FragmentPair6
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment _arg1_0;
            public FragmentPair6(NodeRenderFragment patternInput_1, AttrRenderFragment _arg1_0)
            {
                this.patternInput_1 = patternInput_1;
                this._arg1_0 = _arg1_0;
            }
        }
        
        /// <summary>
        /// Checker fragment for [OrdersDuplosEntry, OrdersDuplosProcessing, OrdersDuplos], wrapped
        /// as a constant adaptive value.
        /// </summary>
        [Serializable]
        internal sealed class RightsCheckFragmentGroup4 : FSharpFunc<FSharpList<AppUserRights>, IAdaptiveValue<NodeRenderFragment>>
        {
            public Role Role;
            public FSharpFunc<Unit, Task<Unit>> loadSystemRights;
            [DebuggerNonUserCode]
            internal RightsCheckFragmentGroup4(Role a, FSharpFunc<Unit, Task<Unit>> loadSystemRights)
            {
                this.Role = a;
                this.loadSystemRights = loadSystemRights;
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<AppUserRights> rights)
            {
                return AValModule.constant<NodeRenderFragment>(SystemRightsCheckers.Create<Task<Unit>>(this.Role.UserRoleId, rights, FSharpList<SystemRight>.Cons(SystemRight.OrdersDuplosEntry, FSharpList<SystemRight>.Cons(SystemRight.OrdersDuplosProcessing, FSharpList<SystemRight>.Cons(SystemRight.OrdersDuplos, FSharpList<SystemRight>.Empty))), this.loadSystemRights, null, null));
            }
        }
        
        /// <summary>
        /// Padding style attribute written at index; the next free index is index + 1.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal static class PaddingLeftRenderer7
        {
            internal static int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
            {
                var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", stringBuilder.Append("padding-left").Append(": ").Append(5).Append("px; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }
                return index + 1;
            }
        }
        
        /// <summary>
        /// Locations heading text, translated on each render, consuming exactly one sequence
        /// number.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class LocationsTitleRenderer
        {
            public I18n i18n;
            public LocationsTitleRenderer(I18n i18n)
            {
                this.i18n = i18n;
            }
            internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
            {
                string a =  this.i18n.tran("Settings.Rights.Locations", Array.Empty<object>());
                b.AddContent(i, a);
                return i + 1;
            }
        }
        
        /// <summary>
        /// Typography wrapper. For example, if the inner fragment starts at 14 and returns 15, Typo
        /// gets 15, Color gets 16, and 17 is returned.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class TypoColorWrapper7
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment patternInput_0;
            public TypoColorWrapper7(AttrRenderFragment patternInput_0)
            {
                this.patternInput_0 = patternInput_0;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = this.patternInput_0.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Typo", Typo.subtitle1);
                int a2 = a + 1;
                builder.AddAttribute(a2, "Color", Color.Primary);
                return a2 + 1;
            }
        }
        
        /// <summary>
        /// Renders the stored fragment into the supplied builder from 0 and drops the end index.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ComponentFragmentHost7
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;
            public ComponentFragmentHost7(NodeRenderFragment patternInput_1, IComponent comp)
            {
                this.patternInput_1 = patternInput_1;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                int a = patternInput_1.Invoke(this.comp, tb, 0);
            }
        }
        
        /// <summary>
        /// Holder for a node fragment and an attribute fragment with no methods.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class FragmentPair7
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment _arg1_0;
            public FragmentPair7(NodeRenderFragment patternInput_1, AttrRenderFragment _arg1_0)
            {
                this.patternInput_1 = patternInput_1;
                this._arg1_0 = _arg1_0;
            }
        }
        
        /// <summary>
        /// Checker fragment for the two rights [WorkSpaceZpVpUseStorage, WorkSpaceZpVpView],
        /// constant once created.
        /// </summary>
        [Serializable]
        internal sealed class RightsCheckFragmentGroup5 : FSharpFunc<FSharpList<AppUserRights>, IAdaptiveValue<NodeRenderFragment>>
        {
            public Role Role;
            public FSharpFunc<Unit, Task<Unit>> loadSystemRights;
            [DebuggerNonUserCode]
            internal RightsCheckFragmentGroup5(Role a, FSharpFunc<Unit, Task<Unit>> loadSystemRights)
            {
                this.Role = a;
                this.loadSystemRights = loadSystemRights;
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<AppUserRights> rights)
            {
                return AValModule.constant<NodeRenderFragment>(SystemRightsCheckers.Create<Task<Unit>>(this.Role.UserRoleId, rights, FSharpList<SystemRight>.Cons(SystemRight.WorkSpaceZpVpUseStorage, FSharpList<SystemRight>.Cons(SystemRight.WorkSpaceZpVpView, FSharpList<SystemRight>.Empty)), this.loadSystemRights, null, null));
            }
        }
        
        /// <summary>
        /// One-frame padding style attribute fragment; it must be placed right after an open
        /// element or component.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal static class PaddingLeftRenderer8
        {
            internal static int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
            {
                var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", stringBuilder.Append("padding-left").Append(": ").Append(5).Append("px; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }
                return index + 1;
            }
        }
        
        /// <summary>
        /// Duplos heading, translated on each render into a single text frame.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class DuplosTitleRenderer
        {
            public I18n i18n;
            public DuplosTitleRenderer(I18n i18n)
            {
                this.i18n = i18n;
            }
            internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
            {
                string a = this.i18n.tran("Settings.Rights.Duplos", Array.Empty<object>());
                b.AddContent(i, a);
                return i + 1;
            }
        }
        
        /// <summary>
        /// Appends Typo.subtitle1 and Color.Primary after whatever the inner attribute fragment
        /// wrote, using the two indices that follow its result.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class TypoColorWrapper8
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment patternInput_0;
            public TypoColorWrapper8(AttrRenderFragment patternInput_0)
            {
                this.patternInput_0 = patternInput_0;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int arg = this.patternInput_0.Invoke(comp, builder, index);
                builder.AddAttribute(arg, "Typo", Typo.subtitle1);
                int arg2 = arg + 1;
                builder.AddAttribute(arg2, "Color", Color.Primary);
                return arg2 + 1;
            }
        }
        
        /// <summary>
        /// RenderFragment-style host that starts numbering at 0 for the builder it is invoked with.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ComponentFragmentHost8
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;
            public ComponentFragmentHost8(NodeRenderFragment patternInput_1, IComponent comp)
            {
                this.patternInput_1 = patternInput_1;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                int a = this.patternInput_1.Invoke(this.comp, tb, 0);
            }
        }
        
        /// <summary>
        /// Stores a node fragment and an attribute fragment together.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class FragmentPair8
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment _arg1_0;
            public FragmentPair8(NodeRenderFragment patternInput_1, AttrRenderFragment _arg1_0)
            {
                this.patternInput_1 = patternInput_1;
                this._arg1_0 = _arg1_0;
            }
        }
        
        /// <summary>
        /// Concatenates two fragments. render1 runs first and render2 starts at the index render1
        /// returns, so the sequence numbers keep increasing across both. Example: render1 starts at
        /// 5, writes three frames and returns 8; render2 starts at 8, writes two frames and returns
        /// 10, and 10 is the result.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class SequencedFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render2;
            public SequencedFragment(NodeRenderFragment render1, NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return this.render2.Invoke(comp, builder, this.render1.Invoke(comp, builder, index));
            }
        }
        
        /// <summary>
        /// Partially applied concatenation: render1 is fixed at construction, and each render2
        /// supplied later yields a fragment that renders render1 followed by render2. Its shape
        /// suits AVal.map over an adaptive second fragment.
        /// </summary>
        [Serializable]
        internal sealed class FragmentSequencer : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render1;
            [DebuggerNonUserCode]
            internal FragmentSequencer(NodeRenderFragment render1)
            {
                this.render1 = render1;
            }
            public override NodeRenderFragment Invoke(NodeRenderFragment render2)
            {
                return new NodeRenderFragment(new SequencedFragment(this.render1, render2).Invoke);
            }
        }
        
        /// <summary>
        /// Function for AVal.bind. Given the current first fragment, it maps the stored second
        /// adaptive fragment through a FragmentSequencer, so the result depends on both adaptive
        /// inputs and renders them in order.
        /// </summary>
        [Serializable]
        internal sealed class AdaptiveFragmentMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IAdaptiveValue<NodeRenderFragment> ValueFragment;
            [DebuggerNonUserCode]
            internal AdaptiveFragmentMapper(IAdaptiveValue<NodeRenderFragment> val2)
            {
                this.ValueFragment = val2;
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
            {
                return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new FragmentSequencer(render1), this.ValueFragment);
            }
        }
        
        /// <summary>
        /// Produces one fragment holding two checker groups rendered back to back. The first group
        /// is [JobEnter, JobChange] with default options; the second is [JobMarkForDeletion] with
        /// Some(Color.Secondary) as the last argument.
        /// </summary>
        [Serializable]
        internal sealed class BoundRightsFragment : FSharpFunc<FSharpList<AppUserRights>, IAdaptiveValue<NodeRenderFragment>>
        {
            public Role Role;
            public FSharpFunc<Unit, Task<Unit>> loadSystemRights;
            [DebuggerNonUserCode]
            internal BoundRightsFragment(Role a, FSharpFunc<Unit, Task<Unit>> loadSystemRights)
            {
                this.Role = a;
                this.loadSystemRights = loadSystemRights;
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<AppUserRights> rights)
            {
                // The first group; both optional arguments are None.
                var val = AValModule.constant<NodeRenderFragment>(SystemRightsCheckers.Create<Task<Unit>>(this.Role.UserRoleId, rights, FSharpList<SystemRight>.Cons(SystemRight.JobEnter, FSharpList<SystemRight>.Cons(SystemRight.JobChange, FSharpList<SystemRight>.Empty)), this.loadSystemRights, null, null));
                // The only Create call in this set that passes a colour option: its last argument
                // is Some(Color.Secondary) instead of None.
                var val2 = AValModule.constant<NodeRenderFragment>(SystemRightsCheckers.Create<Task<Unit>>(this.Role.UserRoleId, rights, FSharpList<SystemRight>.Cons(SystemRight.JobMarkForDeletion, FSharpList<SystemRight>.Empty), this.loadSystemRights, null, FSharpOption<Color>.Some(Color.Secondary)));
                // Binding over val and mapping over val2 makes val's fragment render first and
                // val2's follow it. Both inputs are constants, so the combined value is computed
                // once and never recomputed.
                return AValModule.bind<NodeRenderFragment, NodeRenderFragment>(new AdaptiveFragmentMapper(val2), val);
            }
        }
        
        /// <summary>
        /// Left padding style as a single attribute frame; for example 8 becomes 9.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal static class PaddingLeftRenderer9
        {
            internal static int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
            {
                var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", stringBuilder.Append("padding-left").Append(": ").Append(5).Append("px; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }
                return index + 1;
            }
        }
        
        /// <summary>
        /// Jobs heading; it calls tran on each render and adds one content frame.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class JobsTitleRenderer
        {
            public I18n i18n;
            public JobsTitleRenderer(I18n i18n)
            {
                this.i18n = i18n;
            }
            internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
            {
                string a = i18n.tran("Settings.Rights.Jobs", Array.Empty<object>());
                b.AddContent(i, a);
                return i + 1;
            }
        }
        
        /// <summary>
        /// Inner attributes first, then subtitle1 and Primary; the result is two higher than the
        /// inner fragment's return.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class TypoColorWrapper9
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment patternInput_0;
            public TypoColorWrapper9(AttrRenderFragment patternInput_0)
            {
                this.patternInput_0 = patternInput_0;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = this.patternInput_0.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Typo", Typo.subtitle1);
                int a2 = a + 1;
                builder.AddAttribute(a2, "Color", Color.Primary);
                return a2 + 1;
            }
        }
        
        /// <summary>
        /// Void RenderFragment wrapper around the stored fragment, numbering from 0.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ComponentFragmentHost9
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;
            public ComponentFragmentHost9(NodeRenderFragment patternInput_1, IComponent comp)
            {
                this.patternInput_1 = patternInput_1;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                int a = patternInput_1.Invoke(this.comp, tb, 0);
            }
        }
        
        /// <summary>
        /// Pairs a node fragment with an attribute fragment; there is no logic.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class FragmentPair9
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment _arg1_0;
            public FragmentPair9(NodeRenderFragment patternInput_1, AttrRenderFragment _arg1_0)
            {
                this.patternInput_1 = patternInput_1;
                this._arg1_0 = _arg1_0;
            }
        }
        
        /// <summary>
        /// Checker fragment for [Works, WorksProcessing], passed to one Create call as a single
        /// list.
        /// </summary>
        [Serializable]
        internal sealed class RightsCheckFragmentGroup6 : FSharpFunc<FSharpList<AppUserRights>, IAdaptiveValue<NodeRenderFragment>>
        {
            public Role Role;
            public FSharpFunc<Unit, Task<Unit>> loadSystemRights;
            [DebuggerNonUserCode]
            internal RightsCheckFragmentGroup6(Role a, FSharpFunc<Unit, Task<Unit>> loadSystemRights)
            {
                this.Role = a;
                this.loadSystemRights = loadSystemRights;
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<AppUserRights> rights)
            {
                return AValModule.constant<NodeRenderFragment>(SystemRightsCheckers.Create<Task<Unit>>(this.Role.UserRoleId, rights, FSharpList<SystemRight>.Cons(SystemRight.Works, FSharpList<SystemRight>.Cons(SystemRight.WorksProcessing, FSharpList<SystemRight>.Empty)), this.loadSystemRights, null, null));
            }
        }
        
        /// <summary>
        /// Attribute fragment for 5px left padding; it returns index + 1 and must directly follow
        /// an open element or component.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal static class PaddingLeftRenderer10
        {
            internal static int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
            {
                var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", stringBuilder.Append("padding-left").Append(": ").Append(5).Append("px; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }
                return index + 1;
            }
        }
        
        /// <summary>
        /// Job steps heading text, translated on each render into one frame.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class JobStepsTitleRenderer
        {
            public I18n i18n;
            public JobStepsTitleRenderer(I18n i18n)
            {
                this.i18n = i18n;
            }
            internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
            {
                string a = i18n.tran("Settings.Rights.JobSteps", Array.Empty<object>());
                b.AddContent(i, a);
                return i + 1;
            }
        }
        
        /// <summary>
        /// Typography decoration after the inner attributes, using the next two sequence numbers.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class TypoColorWrapper10
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment patternInput_0;
            public TypoColorWrapper10(AttrRenderFragment patternInput_0)
            {
                this.patternInput_0 = patternInput_0;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int arg = this.patternInput_0.Invoke(comp, builder, index);
                builder.AddAttribute(arg, "Typo", Typo.subtitle1);
                int arg2 = arg + 1;
                builder.AddAttribute(arg2, "Color", Color.Primary);
                return arg2 + 1;
            }
        }
        
        /// <summary>
        /// Adapter that renders the stored fragment from sequence 0 and discards the end index.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ComponentFragmentHost10
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;
            public ComponentFragmentHost10(NodeRenderFragment patternInput_1, IComponent comp)
            {
                this.patternInput_1 = patternInput_1;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                int a = patternInput_1.Invoke(this.comp, tb, 0);
            }
        }
        
        /// <summary>
        /// Node fragment and attribute fragment held together, stored unchanged.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class FragmentPair10
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment _arg1_0;
            public FragmentPair10(NodeRenderFragment patternInput_1, AttrRenderFragment _arg1_0)
            {
                this.patternInput_1 = patternInput_1;
                this._arg1_0 = _arg1_0;
            }
        }
        
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed partial class RightsFragmentState
        {
            /// <summary>
            /// Captured inputs for one rights group: the role, the translator and the loader come
            /// from the factory, and the rights list is the one passed to that factory's Invoke.
            /// The Invoke of this type serves as the render delegate.
            /// </summary>
            public Role Role;
            public I18n i18n;
            public FSharpFunc<Unit, Task<Unit>> loadSystemRights;
            /// <summary>
            /// The rights group to show. Unlike the fixed-list factories above, this is supplied by
            /// whoever creates the factory.
            /// </summary>
            public FSharpList<SystemRight> targetRights;
            public FSharpList<AppUserRights> rights;
            public RightsFragmentState(Role a, I18n i18n, FSharpFunc<Unit, Task<Unit>> loadSystemRights, FSharpList<SystemRight> targetRights, FSharpList<AppUserRights> rights)
            {
                this.Role = a;
                this.i18n = i18n;
                this.loadSystemRights = loadSystemRights;
                this.targetRights = targetRights;
                this.rights = rights;
            }
        }
        
        /// <summary>
        /// General version of the fixed-group factories: the target rights list is a constructor
        /// argument, so one type serves any group. Invoke freezes the incoming rights list into a
        /// new RightsFragmentState and wraps that state's Invoke in a constant adaptive fragment.
        /// </summary>
        [Serializable]
        internal sealed class RightsFragmentFactory : FSharpFunc<FSharpList<AppUserRights>, IAdaptiveValue<NodeRenderFragment>>
        {
            public Role Role;
            public I18n i18n;
            public FSharpFunc<Unit, Task<Unit>> loadSystemRights;
            public FSharpList<SystemRight> targetRights;
            [DebuggerNonUserCode]
            internal RightsFragmentFactory(Role a, I18n i18n, FSharpFunc<Unit, Task<Unit>> loadSystemRights, FSharpList<SystemRight> targetRights)
            {
                this.Role = a;
                this.i18n = i18n;
                this.loadSystemRights = loadSystemRights;
                this.targetRights = targetRights;
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<AppUserRights> rights)
            {
                // A new state object is created per call, so fragments built from earlier rights
                // lists keep their own captured values.
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new RightsFragmentState(this.Role, this.i18n, this.loadSystemRights, this.targetRights, rights).Invoke));
            }
        }
        
        /// <summary>
        /// Padding style attribute fragment; index 40 writes the style at 40 and returns 41.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal static class PaddingLeftRenderer11
        {
            internal static int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
            {
                var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", stringBuilder.Append("padding-left").Append(": ").Append(5).Append("px; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }
                return index + 1;
            }
        }
        
        /// <summary>
        /// Entities heading, translated on each render and written as one text frame.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class EntitiesTitleRenderer
        {
            public I18n i18n;
            public EntitiesTitleRenderer(I18n i18n)
            {
                this.i18n = i18n;
            }
            internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
            {
                string a = i18n.tran("Settings.Rights.Entities", Array.Empty<object>());
                b.AddContent(i, a);
                return i + 1;
            }
        }
        
        /// <summary>
        /// Adds Typo.subtitle1 and Color.Primary after the inner attribute fragment's output,
        /// continuing its numbering.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class TypoColorWrapper11
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment patternInput_0;
            public TypoColorWrapper11(AttrRenderFragment patternInput_0)
            {
                this.patternInput_0 = patternInput_0;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int arg = this.patternInput_0.Invoke(comp, builder, index);
                builder.AddAttribute(arg, "Typo", Typo.subtitle1);
                int arg2 = arg + 1;
                builder.AddAttribute(arg2, "Color", Color.Primary);
                return arg2 + 1;
            }
        }
        
        /// <summary>
        /// Hosts a fragment and its component behind the void RenderFragment shape; numbering
        /// starts at 0.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ComponentFragmentHost11
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;
            public ComponentFragmentHost11(NodeRenderFragment patternInput_1, IComponent comp)
            {
                this.patternInput_1 = patternInput_1;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                int a = patternInput_1.Invoke(comp, tb, 0);
            }
        }
        
        /// <summary>
        /// Pair of a node fragment and an attribute fragment with no behaviour.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class FragmentPair11
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment patternInput_1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment _arg1_0;
            public FragmentPair11(NodeRenderFragment patternInput_1, AttrRenderFragment _arg1_0)
            {
                this.patternInput_1 = patternInput_1;
                this._arg1_0 = _arg1_0;
            }
        }
        
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed partial class FragmentList
        {
            /// <summary>
            /// The fragments to emit. They are kept as an enumerable in the order given, and the
            /// list's Invoke serves as the render delegate.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<NodeRenderFragment> nodes;
            public FragmentList(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }
        }
        
        /// <summary>
        /// Builds six separate checker fragments, one right each, in a fixed order from
        /// UpdateProject through MainBoard. Each right gets its own Create call, unlike the grouped
        /// factories that pass several rights to one call. The six fragments are wrapped in a
        /// FragmentList and returned as a constant adaptive value.
        /// </summary>
        [Serializable]
        internal sealed class RightsMenuFragment : FSharpFunc<FSharpList<AppUserRights>, IAdaptiveValue<NodeRenderFragment>>
        {
            public Role Role;
            public FSharpFunc<Unit, Task<Unit>> loadSystemRights;
            [DebuggerNonUserCode]
            internal RightsMenuFragment(Role a, FSharpFunc<Unit, Task<Unit>> loadSystemRights)
            {
                this.Role = a;
                this.loadSystemRights = loadSystemRights;
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<AppUserRights> rights)
            {
                // The list is built from nested Cons calls, so the outermost argument
                // (UpdateProject) is the head and MainBoard is the last element before Empty. All
                // six calls share the same role id, rights list and loader.
                IEnumerable<NodeRenderFragment> nodes = FSharpList<NodeRenderFragment>.Cons(SystemRightsCheckers.Create<Task<Unit>>(Role.UserRoleId, rights, FSharpList<SystemRight>.Cons(SystemRight.UpdateProject, FSharpList<SystemRight>.Empty), loadSystemRights, null, null), FSharpList<NodeRenderFragment>.Cons(SystemRightsCheckers.Create<Task<Unit>>(Role.UserRoleId, rights, FSharpList<SystemRight>.Cons(SystemRight.Settings, FSharpList<SystemRight>.Empty), loadSystemRights, null, null), FSharpList<NodeRenderFragment>.Cons(SystemRightsCheckers.Create<Task<Unit>>(Role.UserRoleId, rights, FSharpList<SystemRight>.Cons(SystemRight.NetControl, FSharpList<SystemRight>.Empty), loadSystemRights, null, null), FSharpList<NodeRenderFragment>.Cons(SystemRightsCheckers.Create<Task<Unit>>(Role.UserRoleId, rights, FSharpList<SystemRight>.Cons(SystemRight.SpecialFunctions, FSharpList<SystemRight>.Empty), loadSystemRights, null, null), FSharpList<NodeRenderFragment>.Cons(SystemRightsCheckers.Create<Task<Unit>>(Role.UserRoleId, rights, FSharpList<SystemRight>.Cons(SystemRight.YandexDisk, FSharpList<SystemRight>.Empty), loadSystemRights, null, null), FSharpList<NodeRenderFragment>.Cons(SystemRightsCheckers.Create<Task<Unit>>(Role.UserRoleId, rights, FSharpList<SystemRight>.Cons(SystemRight.MainBoard, FSharpList<SystemRight>.Empty), loadSystemRights, null, null), FSharpList<NodeRenderFragment>.Empty))))));
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new FragmentList(nodes).Invoke));
            }
        }
        
        /// <summary>
        /// Bundles what the page renderer needs in one object: the role, the translator, the shared
        /// rights cell, the loader, and the pre-built admin and divider fragments.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class PermissionPageState
        {
            public Role Role;
            public I18n i18n;
            /// <summary>
            /// The same changeable cell that SetSystemRights writes, so fragments that read through
            /// it share one source of truth.
            /// </summary>
            public ChangeableValue<FSharpList<AppUserRights>> systemRights;
            public FSharpFunc<Unit, Task<Unit>> loadSystemRights;
            public NodeRenderFragment permissionForAdmin;
            public NodeRenderFragment divider;
            public PermissionPageState(Role a, I18n i18n, ChangeableValue<FSharpList<AppUserRights>> systemRights, FSharpFunc<Unit, Task<Unit>> loadSystemRights, NodeRenderFragment permissionForAdmin, NodeRenderFragment divider)
            {
                this.Role = a;
                this.i18n = i18n;
                this.systemRights = systemRights;
                this.loadSystemRights = loadSystemRights;
                this.permissionForAdmin = permissionForAdmin;
                this.divider = divider;
            }
        }
        
        [Serializable]
        internal sealed partial class RoleRenderFunc : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>
        {
            /// <summary>
            /// The role that the DI component's render function is built for. The function receives
            /// the injected hook and share store as a tuple and returns a task producing the
            /// fragment.
            /// </summary>
            public Role Role;
            [DebuggerNonUserCode]
            internal RoleRenderFunc(Role a)
            {
                this.Role = a;
            }
        }
        
        /// <summary>
        /// Emits the DI component for one role. Example: index 0 opens the component at 0, RenderFn
        /// is written at 1, IsStatic at 2, and 3 is returned.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class RoleComponentRenderer
        {
            public Role Role;
            public RoleComponentRenderer(Role a)
            {
                this.Role = a;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
                int a;
                int a2 = index + 1;
                // Keys the component frame by Role, so Blazor replaces the component instance
                // instead of reusing it when a different role is rendered in the same place.
                // SetKey takes no sequence number, which is why RenderFn reuses index + 1.
                builder.SetKey(this.Role);
                int a3 = a2;
                // A new RoleRenderFunc is created on each render and passed as the component's
                // RenderFn parameter.
                builder.AddAttribute(a3, "RenderFn", new RoleRenderFunc(this.Role));
                int a4 = a3 + 1;
                builder.AddAttribute(a4, "IsStatic", true);
                // Two attribute numbers follow the component frame, so the next free index is
                // index + 3.
                a = a4 + 1;
                builder.CloseComponent();
                return a;
            }
        }
    }
}

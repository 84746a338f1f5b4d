/*
 * These closures build Blazor render trees for MudBlazor components by passing a sequence number
 * through each fragment. Each Invoke writes frames starting at the index it is given and returns
 * the next free number, so fragments can be chained. Component fragments open a component at the
 * index, let an attribute fragment write from index+1, add ChildContent at the number that
 * fragment returns, and then close the component. Child content is wrapped in small invoker
 * objects that capture the fragment and the component, and the nested RenderFragment numbers its
 * own frames from 0. The remaining closures set reactive ChangeableValue flags when invoked, or
 * wrap a required-field validator for an adaptive form.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json;
using Fun.Blazor;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Quotations;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Share;
using LanriNor.Share.Tool;
using static AppHttpClientExtensions;
using Fun.Blazor.Operators;

namespace RenderFragments;

internal static partial class ComponentFragments
{
    internal sealed partial class FragmentPair2
    {
        /// <summary>
        /// The number returned by attrFragment is the next free sequence number, so ChildContent
        /// goes there and next+1 is handed back. Example: with index 5 and an attrFragment that
        /// writes two attributes at 6 and 7, next is 8, ChildContent takes 8, and the method
        /// returns 9.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudText>(index);
            int next = attrFragment.Invoke(comp, builder, index + 1);
            // Blazor runs the child delegate later, so the component is captured now in the runner
            // object.
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new SecondaryContentRunner(nodeFragment, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Adapts a node fragment to the RenderFragment delegate shape, holding the component as an F#
    /// option.
    /// </summary>
    internal sealed class FragmentInvoker2
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public FragmentInvoker2(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // DefaultArg unwraps the option and passes null when it is None; the nested fragment
            // starts numbering at 0 in its own builder scope.
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null), tb, 0);
        }
    }

    internal sealed class TitleContentFragment2
    {
        public NodeRenderFragment fragment;

        public TitleContentFragment2(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        /// <summary>
        /// Opens no frame of its own and only adds a TitleContent attribute at index, so it must
        /// run while a component is open on the builder; it uses exactly one sequence number.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(index, "TitleContent", (object)new RenderFragment(new FragmentInvoker2(fragment, someComp).Invoke));
            return index + 1;
        }
    }

    /// <summary>
    /// Same adapter as NodeInvoker; it binds a node fragment and a component so the pair can be
    /// passed as a RenderFragment.
    /// </summary>
    internal sealed class UserFieldsInvoker
    {
        public NodeRenderFragment userFields;
        public IComponent comp;

        public UserFieldsInvoker(NodeRenderFragment userFields, IComponent comp)
        {
            this.userFields = userFields;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            userFields.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Holds the translator and three node fragments together so one object can carry them into
    /// closures; it only stores them.
    /// </summary>
    internal sealed class ToolRenderContext
    {
        public Fun.Blazor.I18n.I18n i18n;
        public NodeRenderFragment toolOtherInfo;
        public NodeRenderFragment userFields;
        public NodeRenderFragment render1;

        public ToolRenderContext(Fun.Blazor.I18n.I18n i18n, NodeRenderFragment toolOtherInfo, NodeRenderFragment userFields, NodeRenderFragment render1)
        {
            this.i18n = i18n;
            this.toolOtherInfo = toolOtherInfo;
            this.userFields = userFields;
            this.render1 = render1;
        }
    }

    internal sealed class NodeInvoker
    {
        public NodeRenderFragment fragment;
        public IComponent comp;

        public NodeInvoker(NodeRenderFragment fragment, IComponent comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(comp, tb, 0);
        }
    }

    internal sealed class MudExpansionPanelsFragment
    {
        public AttrRenderFragment attributes;
        public NodeRenderFragment childContent;

        public MudExpansionPanelsFragment(AttrRenderFragment attributes, NodeRenderFragment childContent)
        {
            this.attributes = attributes;
            this.childContent = childContent;
        }

        /// <summary>
        /// Follows the same numbering scheme as FragmentPair2.Invoke, but the outer component is
        /// MudExpansionPanels.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudExpansionPanels>(index);
            int next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new NodeInvoker(childContent, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal static class NoOpFragment
    {
        /// <summary>
        /// Writes nothing and returns index unchanged, so chaining it leaves numbering as if it
        /// were absent.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return index;
        }
    }

    internal sealed partial class ToolDbInfoSelector : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
    {
        public NodeRenderFragment toolDbInfo;

        internal ToolDbInfoSelector(NodeRenderFragment toolDbInfo)
        {
            this.toolDbInfo = toolDbInfo;
        }
    }

    internal sealed class NodeSequence
    {
        /// <summary>
        /// Stored as given; nothing here enumerates it.
        /// </summary>
        public IEnumerable<NodeRenderFragment> nodes;

        public NodeSequence(IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }
    }

    internal sealed class KeyedFragment
    {
        public string Key;

        public KeyedFragment(string key)
        {
            Key = key;
        }

        /// <summary>
        /// SetKey applies to the element or component most recently opened, so this must come right
        /// after an open; it uses no sequence number and returns index unchanged.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            return index;
        }
    }

    /// <summary>
    /// Two-argument F# closure that forwards the form and value to Validators.required together
    /// with the captured error message, and returns the resulting list of error strings.
    /// </summary>
    internal sealed class RequiredValidator : OptimizedClosures.FSharpFunc<AdaptiveForm<PartCuo, string>, string, FSharpList<string>>
    {
        public string error;

        internal RequiredValidator(string error)
        {
            this.error = error;
        }

        public override FSharpList<string> Invoke(AdaptiveForm<PartCuo, string> form, string value)
        {
            return Validators.@required<string, PartCuo>(error, form, value);
        }
    }

    internal sealed class BeginLoadingAction : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<bool> isLoading;

        internal BeginLoadingAction(ChangeableValue<bool> isLoading)
        {
            this.isLoading = isLoading;
        }

        /// <summary>
        /// Raising the flag notifies adaptive readers. The null return stands for F# unit.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            isLoading.Value = true;
            return null;
        }
    }

    internal sealed class SetRcStateAction : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<short> rcState;
        public short NewState;

        internal SetRcStateAction(ChangeableValue<short> rcState, short newState)
        {
            this.rcState = rcState;
            NewState = newState;
        }

        /// <summary>
        /// Writes the captured NewState into rcState when invoked, so anything observing rcState
        /// updates.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            rcState.Value = NewState;
            return null;
        }
    }

    internal sealed class EndLoadingAction : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<bool> isLoading;

        internal EndLoadingAction(ChangeableValue<bool> isLoading)
        {
            this.isLoading = isLoading;
        }

        /// <summary>
        /// Clears the flag set by BeginLoadingAction on the same ChangeableValue.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            isLoading.Value = false;
            return null;
        }
    }

    /// <summary>
    /// Behaves the same as BeginLoadingAction: invoking it sets the captured loading flag to true.
    /// </summary>
    internal sealed class BeginLoadingHandler : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<bool> isLoading;

        internal BeginLoadingHandler(ChangeableValue<bool> isLoading)
        {
            this.isLoading = isLoading;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            isLoading.Value = true;
            return null;
        }
    }

    /// <summary>
    /// Behaves the same as EndLoadingAction: invoking it sets the captured loading flag to false.
    /// </summary>
    internal sealed class EndLoadingHandler : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<bool> isLoading;

        internal EndLoadingHandler(ChangeableValue<bool> isLoading)
        {
            this.isLoading = isLoading;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            isLoading.Value = false;
            return null;
        }
    }

    /// <summary>
    /// Same effect as BeginLoadingHandler, setting isLoading to true.
    /// </summary>
    internal sealed class BeginLoadingStep : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<bool> isLoading;

        internal BeginLoadingStep(ChangeableValue<bool> isLoading)
        {
            this.isLoading = isLoading;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            isLoading.Value = true;
            return null;
        }
    }

    /// <summary>
    /// Same effect as EndLoadingHandler, setting isLoading to false.
    /// </summary>
    internal sealed class EndLoadingStep : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<bool> isLoading;

        internal EndLoadingStep(ChangeableValue<bool> isLoading)
        {
            this.isLoading = isLoading;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            isLoading.Value = false;
            return null;
        }
    }
}

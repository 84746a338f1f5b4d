/*
 * Lays out a list pane and a detail pane for an item of type T, and on each render decides whether
 * the list is shown. Render compares the last known window width with a breakpoint. Above it the
 * list always shows; at or below it the list shows only while no item is selected, so a narrow
 * window swaps between list and detail. setWidth stores a new width and forces a rerender, and
 * Dispose passes any stored subscription id to the injected viewport service's unsubscribe. Each
 * parameter property, Render and Dispose raise the F# initialization failure if used while
 * initCount is below 1.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using AutocompleteRendering;
using MudBlazor;
using Fun.Blazor;
using Fun.Css;
using Fun.Css.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Share;

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public partial class ListDetail<T> : FunBlazorComponent, IDisposable
{
    internal FSharpRef<ListDetail<T>> @this;

    /// <summary>
    /// Width threshold for Render. Only a windowWidth strictly greater than this counts as wide, so
    /// a width equal to it takes the narrow branch.
    /// </summary>
    internal int breakpoint;

    /// <summary>
    /// Last width passed to setWidth. Render reads it, so the previous layout stays until setWidth
    /// runs again.
    /// </summary>
    internal int windowWidth;

    /// <summary>
    /// Subscription id for the viewport service. Dispose unsubscribes only when this is Some, so a
    /// component with no stored id disposes without calling the service.
    /// </summary>
    internal FSharpOption<Guid> subId;

    internal NodeRenderFragment listFragment;

    internal FSharpOption<int> listWidth;

    internal FSharpFunc<T, NodeRenderFragment> detailFragment;

    internal FSharpFunc<T, NodeRenderFragment> titleFragment;

    internal bool listOnLeftFlag;

    /// <summary>
    /// None is null at runtime, and Render tests SelectedItem against null to pick the
    /// narrow-window layout.
    /// </summary>
    internal FSharpOption<T> selectedOption;

    internal FSharpFunc<Unit, Unit> unSelectAction;

    internal CombineKeyValue containerStyleValue;

    internal CombineKeyValue listStyleValue;

    internal CombineKeyValue detailStyleValue;

    internal IBrowserViewportService viewportService;

    /// <summary>
    /// Gate checked by every property, Render and Dispose. Below 1 they raise the initialization
    /// failure instead of touching a field. setWidth does not check it.
    /// </summary>
    internal int initCount;

    [Parameter]
    public NodeRenderFragment List
    {
        [DebuggerNonUserCode]
        get
        {
            // Every property below repeats this guard, so both reads and writes fail before
            // initialization.
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            return listFragment;
        }
        [DebuggerNonUserCode]
        set
        {
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            listFragment = value;
        }
    }

    [Parameter]
    public FSharpOption<int> ListWidth
    {
        [DebuggerNonUserCode]
        get
        {
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            return listWidth;
        }
        [DebuggerNonUserCode]
        set
        {
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            listWidth = value;
        }
    }

    [Parameter]
    public FSharpFunc<T, NodeRenderFragment> Detail
    {
        [DebuggerNonUserCode]
        get
        {
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            return detailFragment;
        }
        [DebuggerNonUserCode]
        set
        {
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            detailFragment = value;
        }
    }

    [Parameter]
    public FSharpFunc<T, NodeRenderFragment> Title
    {
        [DebuggerNonUserCode]
        get
        {
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            return titleFragment;
        }
        [DebuggerNonUserCode]
        set
        {
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            titleFragment = value;
        }
    }

    [Parameter]
    public bool IsListOnLeft
    {
        [DebuggerNonUserCode]
        get
        {
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            return listOnLeftFlag;
        }
        [DebuggerNonUserCode]
        set
        {
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            listOnLeftFlag = value;
        }
    }

    [Parameter]
    public FSharpOption<T> SelectedItem
    {
        [DebuggerNonUserCode]
        get
        {
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            return selectedOption;
        }
        [DebuggerNonUserCode]
        set
        {
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            selectedOption = value;
        }
    }

    [Parameter]
    public FSharpFunc<Unit, Unit> UnSelect
    {
        [DebuggerNonUserCode]
        get
        {
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            return unSelectAction;
        }
        [DebuggerNonUserCode]
        set
        {
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            unSelectAction = value;
        }
    }

    [Parameter]
    public CombineKeyValue ContainerStyle
    {
        [DebuggerNonUserCode]
        get
        {
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            return containerStyleValue;
        }
        [DebuggerNonUserCode]
        set
        {
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            containerStyleValue = value;
        }
    }

    [Parameter]
    public CombineKeyValue ListStyle
    {
        [DebuggerNonUserCode]
        get
        {
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            return listStyleValue;
        }
        [DebuggerNonUserCode]
        set
        {
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            listStyleValue = value;
        }
    }

    [Parameter]
    public CombineKeyValue DetailStyle
    {
        [DebuggerNonUserCode]
        get
        {
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            return detailStyleValue;
        }
        [DebuggerNonUserCode]
        set
        {
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            detailStyleValue = value;
        }
    }

    /// <summary>
    /// Supplied by Blazor's [Inject], not by a parent component. Dispose builds its unsubscribe
    /// function from this service.
    /// </summary>
    [Inject]
    public IBrowserViewportService ResizeService
    {
        [DebuggerNonUserCode]
        get
        {
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            return viewportService;
        }
        [DebuggerNonUserCode]
        set
        {
            if (initCount < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            viewportService = value;
        }
    }

    public override NodeRenderFragment Render()
    {
        if (initCount < 1)
        {
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        }
        bool flag;
        // flag is true for any width above breakpoint, and on a narrower window only while
        // SelectedItem is None. Example with breakpoint 960: width 1200 gives true; width 800
        // gives false with Some item and true with None.
        if (windowWidth > breakpoint)
        {
            flag = true;
        }
        else
        {
            ListDetail<T> listDetail = LanguagePrimitives.IntrinsicFunctions.CheckThis(@this.contents);
            flag = listDetail.SelectedItem == null;
        }
        // The same flag goes to both the inner and the outer fragment, and the inner one is passed
        // into the outer. Both therefore work from the layout choice made in this render.
        NodeRenderFragment arg = new NodeRenderFragment(new RenderFragments.ListDetailVisibilityState<T>(this, flag).Invoke);
        return new NodeRenderFragment(new RenderFragments.ListViewParams<T>(this, flag, arg).Invoke);
    }

    void IDisposable.Dispose()
    {
        if (initCount < 1)
        {
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        }
        // subId is read once, before the unsubscribe function is built. The function is created
        // even when no id is stored, but it is invoked only for Some.
        FSharpOption<Guid> fSharpOption = subId;
        ListDetail<T> listDetail = LanguagePrimitives.IntrinsicFunctions.CheckThis(@this.contents);
        FSharpFunc<Guid, Task> unsubscribe = new RenderFragments.UnsubscribeFunction(listDetail.ResizeService);
        // Adapts the Task-returning unsubscribe to a unit-returning function so that synchronous
        // Dispose can call it.
        FSharpFunc<Guid, Unit> fSharpFunc = new RenderFragments.UnitAdapter(unsubscribe);
        if (fSharpOption != null)
        {
            Guid value = fSharpOption.Value;
            fSharpFunc.Invoke(value);
        }
    }

    internal void setWidth(int x)
    {
        // The width is stored before forcing a rerender, so the Render that follows compares the
        // new width with breakpoint.
        windowWidth = x;
        ListDetail<T> listDetail = LanguagePrimitives.IntrinsicFunctions.CheckThis(@this.contents);
        listDetail.ForceRerender();
    }
}

/*
 * Builds a Blazor render fragment that mounts a DIComponent, which loads location data and chooses
 * which page to show. DiComponentRenderer opens the component under a fresh key and passes the
 * shared ComponentRenderTask as its render function. On render, ComponentRenderTask schedules
 * HookRegistration for the first after-render event, which runs UseAppBasic with HookRunner so
 * that InitializeTransfer runs for the hook. It then binds the locations value through
 * LoadingPageSelector and TargetPageSelector. Each closure holds the same hook object, so setup,
 * the locations value and the selected location all come from one component instance.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using LanriNor.Client.Process.DuplicatesTransfer;
using LanriNor.Share.Process;
using static Fun.Blazor.DslAdaptive;
using LocationList = Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.MlocationDetail>;
using LocationState = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.MlocationDetail>>;

namespace ToolDuploColumns
{
    internal static class DiComponentBuilder
    {
        /// <summary>
        /// Attribute fragment that only sets the component key and returns the index it was given,
        /// so it takes up no sequence number.
        /// </summary>
        internal sealed class KeySetter
        {
            public string Key;

            public KeySetter(string key)
            {
                this.Key = key;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        /// <summary>
        /// Wraps InitializeTransfer as an F# unit function so it can be passed to UseAppBasic as
        /// its callback.
        /// </summary>
        internal sealed class HookRunner : FSharpFunc<Unit, Unit>
        {
            public IComponentHook hook;

            internal HookRunner(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override Unit Invoke(Unit unitVar)
            {
                LanriNor.Client.Process.DuplicatesTransfer.Hooks.InitializeTransfer(hook);
                return null;
            }
        }

        /// <summary>
        /// Runs from the first after-render event, so UseAppBasic is called after the component has
        /// rendered once and not during the render pass.
        /// </summary>
        internal sealed class HookRegistration : FSharpFunc<Unit, Unit>
        {
            public IComponentHook hook;

            internal HookRegistration(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override Unit Invoke(Unit _)
            {
                LanriNor.Client.Components.Hooks.UseAppBasic(hook, new HookRunner(hook));
                return null;
            }
        }

        internal sealed class TargetPageSelector : FSharpFunc<FSharpOption<SelectedTarget>, IAdaptiveValue<NodeRenderFragment>>
        {
            public LocationList locations;

            internal TargetPageSelector(LocationList locations)
            {
                this.locations = locations;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<SelectedTarget> target)
            {
                // F# represents None as null in .NET, so null here means no target is selected
                // yet.
                if (target == null)
                {
                    return AValModule.constant<NodeRenderFragment>(Page1.page1(locations));
                }
                return AValModule.constant<NodeRenderFragment>(Page2.page2(locations, target.Value));
            }
        }

        internal sealed class LoadingPageSelector : FSharpFunc<LocationState, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;

            internal LoadingPageSelector(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(LocationState locations)
            {
                if (locations.IsLoading || locations.IsReloading)
                {
                    return AValModule.constant<NodeRenderFragment>(LanriNor.Client.Share.Loader.linearLoader);
                }

                // Any state other than Loaded, after loading and reloading are ruled out, falls
                // back to an empty list so the pages still render.
                LocationList loadedLocations = locations.IsLoaded
                    ? ((LocationState.Loaded)locations).Item
                    : LocationList.Empty;

                // Nested bind: the page is rebuilt whenever the selected location changes, using
                // the list captured when the locations state last changed.
                return AValModule.bind<FSharpOption<SelectedTarget>, NodeRenderFragment>(
                    new TargetPageSelector(loadedLocations),
                    LanriNor.Client.Process.DuplicatesTransfer.Hooks.CreateSelectedLocationValue(hook));
            }
        }

        internal sealed class ComponentRenderTask : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            internal static readonly ComponentRenderTask Instance = new ComponentRenderTask();

            internal ComponentRenderTask()
            {
            }

            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                CommonExtensions.AddToObservable<Unit>(hook.OnFirstAfterRender, new HookRegistration(hook));
                IAdaptiveValue<LocationState> basics = LanriNor.Client.Components.Hooks_AppBasic.LocationsHook(hook, null);
                // All work here is synchronous, so the fragment is wrapped in an already completed
                // task; adapt.Run turns the adaptive value into a renderable node.
                return Task.FromResult<NodeRenderFragment>(
                    adapt.Run(AValModule.bind<LocationState, NodeRenderFragment>(new LoadingPageSelector(hook), basics)));
            }
        }

        internal static class DiComponentRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                // A new GUID on each call gives the component a key that differs from the previous
                // render, so Blazor's diff treats it as a new component rather than updating the
                // old one.
                string key = "DIComponent-" + Guid.NewGuid().ToString();
                AttrRenderFragment setKey = new AttrRenderFragment(new KeySetter(key).Invoke);
                // Sequence numbers: with index 0 the component is 0, the key fragment gets 1 and
                // returns it unchanged, RenderFn takes 1, IsStatic takes 2, and 3 is returned for
                // the caller's next item.
                int next = setKey.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "RenderFn", ComponentRenderTask.Instance);
                next = next + 1;
                builder.AddAttribute(next, "IsStatic", false);
                next = next + 1;
                builder.CloseComponent();
                return next;
            }
        }
    }
}

/*
 * Builds a Blazor fragment that shows which sites belong to one account role. The fragment mounts
 * a DIComponent whose render function receives a component hook and draws a scrollable flex-column
 * div. That div's content comes from the adaptive loading state returned by
 * GetOrLoadRoleWithSites, bound through an adapter. The adapter picks the role's entry out of the
 * loaded list, or an empty one, and pairs it with a progress bar. RenderNodeList wraps the
 * resulting nodes so its Invoke can serve as the fragment's delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using Fun.Blazor;
using Fun.Result;

using FSharp.Data.Adaptive;

using LanriNor.Client.Logistics.StorageClient;
using static LanriNor.Client.Logistics.StorageClient.Hooks;

namespace LanriNor.Client.Permission
{
    public static partial class SitePermission
    {
        /// <summary>
        /// Sequence numbers run from index: the component takes index, the key setter gets index+1
        /// and returns it unchanged, RenderFn uses it, and IsStatic takes the next one. For
        /// example, index 10 gives the component 10, RenderFn 11 and IsStatic 12, and the fragment
        /// returns 13.
        /// </summary>
        public static NodeRenderFragment sitePermission(global::LanriNor.Share.Account.Role a)
        {
            return new NodeRenderFragment((comp, builder, index) =>
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);

                int num = index + 1;

                // The key is made once per invocation of the outer fragment, so every render gives
                // a new key. Blazor then matches no earlier DIComponent and creates a fresh
                // instance.
                var k = $"DIComponent-{Guid.NewGuid()}";
                var keySetter = new AttrRenderFragment((keyComp, keyBuilder, keyIndex) =>
                {
                    keyBuilder.SetKey(k);
                    return keyIndex;
                });
                // SetKey does not use up a sequence number, so num2 equals num.
                var num2 = keySetter.Invoke(comp, builder, num);
                builder.AddAttribute(num2, "RenderFn", FSharpFunc<IComponentHook, Task<NodeRenderFragment>>.FromConverter((hook) => Task.FromResult(new NodeRenderFragment((panelComp, panelBuilder, panelIndex) =>
                    {
                        panelBuilder.OpenElement(panelIndex, ((IElementBuilder)DslElements_generated.div).Name);

                        var styleIndex = panelIndex + 1;

                        // The builder comes from a shared pool, and the finally block returns it
                        // even if building the style throws.
                        var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                        try
                        {
                            // This yields "height: 100%; display: flex; ... overflow-y: auto; "
                            // with a trailing separator, so the panel fills its parent and scrolls
                            // vertically.
                            var value = stringBuilder.Append("height").Append(": ").Append("100%").Append("; ").Append("display").Append(": ").Append("flex").Append("; ")
                                        .Append("flex-direction")
                                        .Append(": ")
                                        .Append("column")
                                        .Append("; ")
                                        .Append("align-items")
                                        .Append(": ")
                                        .Append("stretch")
                                        .Append("; ")
                                        .Append("overflow")
                                        .Append(": ")
                                        .Append("hidden")
                                        .Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; ")
                                        .ToString();
                            panelBuilder.AddAttribute(styleIndex, "style", value);
                        }
                        finally
                        {
                            Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                        }

                        int contentIndex = styleIndex + 1;

                        // The adapter runs each time the loading state changes and maps that state
                        // to the fragment to show.
                        var roleSitesAdapter = FSharpFunc<LoadingState<FSharpList<RoleWithSites>>, IAdaptiveValue<NodeRenderFragment>>.FromConverter((allRoleSites) =>
                        {
                            FSharpOption<FSharpList<RoleWithSites>> loadedRoles;
                            // Only Loaded and Reloading carry a list. Every other tag leaves
                            // loadedRoles as null, which is F# None.
                            switch (allRoleSites.Tag)
                            {
                                case LoadingState<FSharpList<RoleWithSites>>.Tags.Reloading:
                                    loadedRoles = FSharpOption<FSharpList<RoleWithSites>>.Some(((LoadingState<FSharpList<RoleWithSites>>.Reloading)allRoleSites).Item);
                                    break;
                                case LoadingState<FSharpList<RoleWithSites>>.Tags.Loaded:
                                    loadedRoles = FSharpOption<FSharpList<RoleWithSites>>.Some(((LoadingState<FSharpList<RoleWithSites>>.Loaded)allRoleSites).Item);
                                    break;
                                default:
                                    loadedRoles = null;
                                    break;
                            }

                            var roleIdMatcher = FSharpFunc<RoleWithSites, bool>.FromConverter((role) => role.UserRoleId == a.UserRoleId);
                            // If no list is loaded or no entry has a.UserRoleId, foundRole stays
                            // None. For example, a role with id 5 that is absent from the list
                            // falls through to the empty default below.
                            FSharpOption<RoleWithSites> foundRole = loadedRoles == null
                                ? null
                                : SeqModule.TryFind(roleIdMatcher, (IEnumerable<RoleWithSites>)loadedRoles.Value);

                            RoleWithSites roleWithSites;
                            if (foundRole == null)
                            {
                                // The fallback keeps the role's id and name but has no site links,
                                // so the list below still renders, just empty.
                                roleWithSites = new RoleWithSites(a.UserRoleId, a.UserRole, FSharpList<SiteUserRoleLink>.Empty);
                            }
                            else
                            {
                                roleWithSites = foundRole.Value;
                            }

                            var loadingIndicator = new NodeRenderFragment((indicatorComp, indicatorBuilder, sequence) =>
                            {
                                // Inside the region, numbering restarts, so the progress bar can
                                // use 0 without clashing with outer sequence numbers.
                                indicatorBuilder.OpenRegion(sequence);

                                // The bar shows during the first load and also while reloading
                                // with stale data, so old content and the indicator appear
                                // together.
                                var isLoading = allRoleSites.Tag == LoadingState<FSharpList<RoleWithSites>>.Tags.Loading
                                                || allRoleSites.Tag == LoadingState<FSharpList<RoleWithSites>>.Tags.Reloading;
                                if (isLoading)
                                {
                                    indicatorBuilder.OpenComponent<MudBlazor.MudProgressLinear>(0);
                                    indicatorBuilder.CloseComponent();
                                }

                                indicatorBuilder.CloseRegion();
                                // The region occupies one outer sequence number whether or not the
                                // bar was drawn.
                                return sequence + 1;
                            });

                            // The indicator comes first, so the bar sits above the role's site
                            // list.
                            IEnumerable<NodeRenderFragment> nodes = FSharpList<NodeRenderFragment>.Cons(
                                loadingIndicator,
                                FSharpList<NodeRenderFragment>.Cons(
                                    RoleSiteList.Create(roleWithSites, FSharpOption<bool>.Some(false)),
                                    FSharpList<NodeRenderFragment>.Empty));

                            // The value is constant because all change comes from the bound
                            // loading state, not from this fragment.
                            return AValModule.constant(new NodeRenderFragment(new RenderNodeList(nodes).Invoke));
                        });

                        // Content starts at panelIndex+2, after the div and its style. Whatever
                        // index the adaptive fragment returns becomes the panel's result.
                        var lastIndex = DslAdaptive.adapt.Run(AValModule.bind(roleSitesAdapter, LanriNor.Client.Logistics.StorageClient.Hooks.GetOrLoadRoleWithSites(hook, null))).Invoke(panelComp, panelBuilder, contentIndex);

                        panelBuilder.CloseElement();
                        return lastIndex;
                    }))));
                int num3 = num2 + 1;

                builder.AddAttribute(num3, "IsStatic", (object)false);
                var value2 = num3 + 1;
                builder.CloseComponent();
                return value2;
            });
        }

        internal sealed partial class RenderNodeList
        {
            public IEnumerable<NodeRenderFragment> nodes;

            public RenderNodeList(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }
        }
    }
}

/*
 * Turns the flat list of report paths that a hook loads for one category into an adaptive report
 * tree, keeping the loading state around it. BuildReportsTree maps the hook's changeable path list
 * through one shared converter, so the tree is rebuilt when that list changes.
 */
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static LanriNor.Share.Reports;

namespace LanriNor.Client.Components.Report
{
    public static class StoreAndHooks
    {
        public static IAdaptiveValue<LoadingState<ReportsTreeBundle>> BuildReportsTree(IComponentHook hook, ReportsCategory category)
        {
            ChangeableValue<LoadingState<FSharpList<string>>> reportPaths = Hooks_AppBasic.UseReportPaths(hook, category, null);
            // The mapped value is derived from reportPaths and recomputes after reportPaths
            // changes.
            return AValModule.map<LoadingState<FSharpList<string>>, LoadingState<ReportsTreeBundle>>(LoadingStateToTreeBundle.Converter, reportPaths);
        }

        internal sealed class LoadingStateToTreeBundle : FSharpFunc<LoadingState<FSharpList<string>>, LoadingState<ReportsTreeBundle>>
        {
            /// <summary>
            /// The converter keeps no state, so one instance serves every mapping.
            /// </summary>
            internal static readonly LoadingStateToTreeBundle Converter = new LoadingStateToTreeBundle();

            internal LoadingStateToTreeBundle()
            {
            }

            public override LoadingState<ReportsTreeBundle> Invoke(LoadingState<FSharpList<string>> state)
            {
                switch (state.Tag)
                {
                    case LoadingState<FSharpList<string>>.Tags.Loading:
                        return LoadingState<ReportsTreeBundle>.Loading;

                    case LoadingState<FSharpList<string>>.Tags.Loaded:
                        {
                            var loaded = (LoadingState<FSharpList<string>>.Loaded)state;
                            return LoadingState<ReportsTreeBundle>.NewLoaded(ReportsTreeBundle.FromFlatSource(loaded.Item));
                        }

                    case LoadingState<FSharpList<string>>.Tags.Reloading:
                        {
                            var reloading = (LoadingState<FSharpList<string>>.Reloading)state;
                            // Reloading carries paths too, so the tree is still built from them
                            // while a reload is underway.
                            return LoadingState<ReportsTreeBundle>.NewReloading(ReportsTreeBundle.FromFlatSource(reloading.Item));
                        }

                    default:
                        // Any other tag yields NotStartYet.
                        return LoadingState<ReportsTreeBundle>.NotStartYet;
                }
            }
        }
    }
}

/*
 * Holds the pieces of a Blazor location-detail view built on FSharp.Data.Adaptive. The shared
 * state is a ChangeableValue holding a LoadingState of LocationPlaceCuo lists, and several of the
 * function objects here read or write it. Writes go through TransactionModule.transact with
 * unit-to-unit function objects, so each change is applied as one batched step. OData results
 * reach the state through OnLocationsLoaded and SetPlacesState, and single edits replace a place
 * by Id through UpdateLocationInState, MapLocationList and ReplaceLocationById. Static helpers
 * unwrap F# options into ids, filter locations and cost centers by search text, pass arguments on
 * to cell and form fragment factories, and run the steps that follow a save.
 */
using System;
using Microsoft.AspNetCore.Components;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share.Logistics;

namespace ToolDuploColumns
{
    internal static partial class LocationDetailComponents
    {
        /// <summary>
        /// Replaces the whole places state with the given LoadingState. It wraps the assignment in
        /// an AssignLoadingState and runs it through transact, so observers of places see one
        /// change. OnLocationsLoaded depends on this to publish fetched results.
        /// </summary>
        internal static void SetPlacesState(ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places, Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>> fn)
        {
            FSharp.Data.Adaptive.TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new AssignLoadingState(places, fn));
        }
        /// <summary>
        /// Captures the location id, the API, the edit flag, the shared places state and the
        /// string-based setter in a CellFragmentFactory. The factory is returned as an F# function
        /// from a string cell value to a NodeRenderFragment, so the caller can apply it once per
        /// cell.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpFunc<string, Fun.Blazor.NodeRenderFragment> CreatePlaceNameFragment(int locationId, LanriNor.Client.Components.ProcessApi processApi, bool canEdit, FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places, Microsoft.FSharp.Core.FSharpFunc<string, LanriNor.Share.Process.LocationPlaceCuo> setter)
        {
            return new CellFragmentFactory(locationId, processApi, canEdit, places, setter);
        }
        /// <summary>
        /// Same as CreatePlaceNameFragment, but for an int-valued cell: the setter takes an int and
        /// the returned function maps an int to a NodeRenderFragment through CellFragmentFactory2.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpFunc<int, Fun.Blazor.NodeRenderFragment> CreatePlaceIdFragment(int locationId, LanriNor.Client.Components.ProcessApi processApi, bool canEdit, FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places, Microsoft.FSharp.Core.FSharpFunc<int, LanriNor.Share.Process.LocationPlaceCuo> setter)
        {
            return new CellFragmentFactory2(locationId, processApi, canEdit, places, setter);
        }
        /// <summary>
        /// Projects an optional location detail to its LocationId, keeping the option shape. For
        /// example, Some detail with LocationId 12 gives Some 12.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpOption<int> TryGetLocationId(Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Process.MlocationDetail> option)
        {
            // F# represents None as null in .NET, so a null option means None and yields None
            // here.
            if (option == null)
            {
                return null;
            }
            LanriNor.Share.Process.MlocationDetail location = option.Value;
            return Microsoft.FSharp.Core.FSharpOption<int>.Some(location.LocationId);
        }
        /// <summary>
        /// Narrows a location sequence by search text. Null or empty text returns the input
        /// sequence itself, unchanged. Any other text filters it with MlocationTextFilter.
        /// </summary>
        internal static System.Collections.Generic.IEnumerable<LanriNor.Share.Process.MlocationDetail> FilterLocationsByText(System.Collections.Generic.IEnumerable<LanriNor.Share.Process.MlocationDetail> filteredLocations, string searchText)
        {
            // Encodes "no search" as Choice1Of2 and "search for this text" as Choice2Of2, so only
            // the second case does any filtering.
            Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, string> searchChoice = (!string.IsNullOrEmpty(searchText)) ? Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, string>.NewChoice2Of2(searchText) : Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, string>.NewChoice1Of2(null);
            if (searchChoice.IsChoice2Of2)
            {
                string text = ((Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, string>.Choice2Of2)searchChoice).Item;
                // SeqModule.Filter is lazy: the predicate runs each time the result is enumerated,
                // not here.
                return Microsoft.FSharp.Collections.SeqModule.Filter<LanriNor.Share.Process.MlocationDetail>(new MlocationTextFilter(text), filteredLocations);
            }
            return filteredLocations;
        }
        /// <summary>
        /// Mirrors TryGetLocationId: None (null) stays None, and Some detail becomes Some of its
        /// LocationId.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpOption<int> TryGetDetailLocationId(Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Process.MlocationDetail> option)
        {
            if (option == null)
            {
                return null;
            }
            LanriNor.Share.Process.MlocationDetail location = option.Value;
            return Microsoft.FSharp.Core.FSharpOption<int>.Some(location.LocationId);
        }
        /// <summary>
        /// Same pattern as FilterLocationsByText, but uses MlocationNameFilter as the predicate.
        /// Null or empty text returns the input unchanged.
        /// </summary>
        internal static System.Collections.Generic.IEnumerable<LanriNor.Share.Process.MlocationDetail> FilterLocationsByName(System.Collections.Generic.IEnumerable<LanriNor.Share.Process.MlocationDetail> filteredLocations, string searchText)
        {
            Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, string> searchChoice = (!string.IsNullOrEmpty(searchText)) ? Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, string>.NewChoice2Of2(searchText) : Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, string>.NewChoice1Of2(null);
            if (searchChoice.IsChoice2Of2)
            {
                string text = ((Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, string>.Choice2Of2)searchChoice).Item;
                return Microsoft.FSharp.Collections.SeqModule.Filter<LanriNor.Share.Process.MlocationDetail>(new MlocationNameFilter(text), filteredLocations);
            }
            return filteredLocations;
        }
        /// <summary>
        /// Captures the adaptive form, component hook, edit flag and label in a
        /// LocationFormBuilder. It is returned as a curried function that takes an adaptive value,
        /// then an int, then a sequence of ints, and produces a NodeRenderFragment. The adaptive
        /// value pairs an optional int and its setter with a list of strings.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpFunc<FSharp.Data.Adaptive.IAdaptiveValue<System.Tuple<System.Tuple<Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Collections.FSharpList<string>>>, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Generic.IEnumerable<int>, Fun.Blazor.NodeRenderFragment>>> CreateLocationFormFragment(Fun.Blazor.AdaptiveForm<LanriNor.Share.Process.LocationCuo, string> locationForm, Fun.Blazor.IComponentHook hook, bool canEdit, string label)
        {
            return new LocationFormBuilder(locationForm, hook, canEdit, label);
        }
        /// <summary>
        /// Projects an optional cost center to its Nr. None (null) stays None, and Some with Nr
        /// 4711 gives Some 4711.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpOption<int> TryGetCostCenterNr(Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter> option)
        {
            if (option == null)
            {
                return null;
            }
            LanriNor.Share.Logistics.CostCenter costCenter = option.Value;
            return Microsoft.FSharp.Core.FSharpOption<int>.Some(costCenter.Nr);
        }
        /// <summary>
        /// Filters cost centers with CaptionContainsFilter when the search text is non-empty. With
        /// null or empty text, the original F# list is returned as an IEnumerable, so it is not
        /// copied.
        /// </summary>
        internal static System.Collections.Generic.IEnumerable<LanriNor.Share.Logistics.CostCenter> FilterCostCenters(Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Logistics.CostCenter> costCenters, string searchText)
        {
            Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, string> searchChoice = (!string.IsNullOrEmpty(searchText)) ? Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, string>.NewChoice2Of2(searchText) : Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, string>.NewChoice1Of2(null);
            if (searchChoice.IsChoice2Of2)
            {
                string text = ((Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, string>.Choice2Of2)searchChoice).Item;
                return Microsoft.FSharp.Collections.SeqModule.Filter<LanriNor.Share.Logistics.CostCenter>(new CaptionContainsFilter(text), costCenters);
            }
            return costCenters;
        }
        /// <summary>
        /// Runs the steps that follow a save and returns an already-completed task carrying Ok. No
        /// step here is awaited, so the returned task does not wait for any reload started by the
        /// calls below.
        /// </summary>
        internal static System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>> SaveLocationAsync(Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.Unit>> onSave, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onClose, Fun.Blazor.IComponentHook hook, FSharp.Data.Adaptive.ChangeableValue<bool> isLoading, Microsoft.FSharp.Core.Unit unitVar)
        {
            // The close callback runs first, before the optional save callback, and that callback
            // is always passed false.
            onClose.Invoke(null);
            if (onSave != null)
            {
                onSave.Value.Invoke(false);
            }
            // Calls LocationsHook on the same component hook with the flag Some(true).
            LanriNor.Client.Components.Hooks_AppBasic.LocationsHook(hook, Microsoft.FSharp.Core.FSharpOption<bool>.Some(true));
            // Runs LoadingOffCapture over isLoading inside a transaction, so that change reaches
            // observers as one batched update.
            FSharp.Data.Adaptive.TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new LoadingOffCapture(isLoading));
            // Task.FromResult returns a task that has already completed, so callers awaiting it
            // resume at once with Ok.
            return System.Threading.Tasks.Task.FromResult<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>>(Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>.NewOk(null));
        }

        /// <summary>
        /// Moves the places state into a loading phase without throwing away data already shown.
        /// Invoke returns unit and assigns places.Value, the same shape AssignLoadingState has when
        /// SetPlacesState passes it to transact.
        /// </summary>
        [System.Serializable]
        internal sealed class MarkLocationsReloading : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
        {
            public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal MarkLocationsReloading(FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places)
            {
                this.places = places;
            }
            
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> changeableValue = this.places;
                // Reads the state once, so the switch and the later assignment use the same
                // snapshot.
                Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>> currentState = this.places.Value;
                Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>> nextState;
                switch (currentState)
                {
                    // Loaded data becomes Reloading with the same list, so the list can stay
                    // visible while a new fetch runs. A state that is already Reloading keeps its
                    // list the same way.
                    case Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>.Loaded loaded:
                    {
                        nextState = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>.NewReloading(loaded.Item);
                        break;
                    }
                    case Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>.Reloading reloading:
                    {
                        nextState = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>.NewReloading(reloading.Item);
                        break;
                    }
                    // Every other state, including NotStartYet and Loading, becomes plain Loading
                    // because it has no list to keep.
                    default:
                    {
                        nextState = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>.Loading;
                        break;
                    }
                }
                changeableValue.Value = nextState;
                return null;
            }
        }

        /// <summary>
        /// Builds one OData filter condition restricting LocationPlaceCuo rows to a single
        /// location. Invoke appends that condition to the StringBuilder it is given and returns the
        /// result.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class LocationIdFilter
        {
            public int locationId;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.OData.Query.DslCE.ODataAndFilterBuilder<LanriNor.Share.Process.LocationPlaceCuo> FilterBuilder;

            public LocationIdFilter(int locationId, Fun.OData.Query.DslCE.ODataAndFilterBuilder<LanriNor.Share.Process.LocationPlaceCuo> filterBuilder)
            {
                this.locationId = locationId;
                FilterBuilder = filterBuilder;
            }

            internal System.Text.StringBuilder Invoke(System.Text.StringBuilder sb)
            {
                // The expression is not executed. getExpressionName reads the property name from
                // it, which keeps the filter field in step with the LocationPlaceCuo property.
                System.Linq.Expressions.Expression<System.Func<LanriNor.Share.Process.LocationPlaceCuo, int>> locationIdSelector = place => place.LocationId;
                object boxedLocationId = locationId;
                // Casts the AND builder to its base ODataFilterBuilder to reach EQ and uses the
                // empty combinator, so no joining operator is placed before the condition. With
                // locationId 7, the appended text compares LocationId for equality with 7.
                return ((Fun.OData.Query.DslCE.ODataFilterBuilder<LanriNor.Share.Process.LocationPlaceCuo>)FilterBuilder).EQ(Fun.OData.Query.DslCE.Internal.emptyFilterCombinator, Fun.OData.Query.Internal.Utils.getExpressionName(locationIdSelector), boxedLocationId).Invoke(sb);
            }
        }

        /// <summary>
        /// Unit-to-unit function that overwrites places with a fixed LoadingState. SetPlacesState
        /// runs it inside transact.
        /// </summary>
        [System.Serializable]
        internal sealed class AssignLoadingState : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
        {
            public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>> NewState;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal AssignLoadingState(FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places, Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>> fn)
            {
                this.places = places;
                this.NewState = fn;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                // Replaces the state outright, whatever it was before.
                places.Value = NewState;
                return null;
            }
        }

        /// <summary>
        /// Callback for a finished OData places query. It wraps the result's Value list in Loaded.
        /// </summary>
        [System.Serializable]
        internal sealed class OnLocationsLoaded : Microsoft.FSharp.Core.FSharpFunc<AppHttpClientExtensions.ODataResult<LanriNor.Share.Process.LocationPlaceCuo>, Microsoft.FSharp.Core.Unit>
        {
            public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal OnLocationsLoaded(FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places)
            {
                this.places = places;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(AppHttpClientExtensions.ODataResult<LanriNor.Share.Process.LocationPlaceCuo> x)
            {
                // SetPlacesState opens its own transaction, so this callback does not need to run
                // inside one.
                LocationDetailComponents.SetPlacesState(places, Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>.NewLoaded(x.Value));
                return null;
            }
        }

        /// <summary>
        /// Mapping step used with MapLocationList: it swaps in the edited place wherever the Id
        /// matches.
        /// </summary>
        [System.Serializable]
        internal sealed class ReplaceLocationById : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.Process.LocationPlaceCuo, LanriNor.Share.Process.LocationPlaceCuo>
        {
            public LanriNor.Share.Process.LocationPlaceCuo place;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ReplaceLocationById(LanriNor.Share.Process.LocationPlaceCuo place)
            {
                this.place = place;
            }

            public override LanriNor.Share.Process.LocationPlaceCuo Invoke(LanriNor.Share.Process.LocationPlaceCuo x)
            {
                // The match is by Id only. For ids [1; 2; 3] and an edited place with Id 2, the
                // second element becomes the edited place and the others are returned as they
                // were. Every element with that Id is replaced, and if none match the list keeps
                // the same contents.
                if (x.Id == this.place.Id)
                {
                    return this.place;
                }
                return x;
            }
        }

        /// <summary>
        /// Lifts an element mapping to a whole F# list, so UpdateLocationInState can apply
        /// ReplaceLocationById to the list inside a LoadingState.
        /// </summary>
        [System.Serializable]
        internal sealed class MapLocationList : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>, Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.Process.LocationPlaceCuo, LanriNor.Share.Process.LocationPlaceCuo> mapping;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal MapLocationList(Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.Process.LocationPlaceCuo, LanriNor.Share.Process.LocationPlaceCuo> mapping)
            {
                this.mapping = mapping;
            }

            public override Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo> Invoke(Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo> list)
            {
                // ListModule.Map builds a new list in the same order and leaves the input list
                // unchanged.
                return Microsoft.FSharp.Collections.ListModule.Map<LanriNor.Share.Process.LocationPlaceCuo, LanriNor.Share.Process.LocationPlaceCuo>(this.mapping, list);
            }
        }

        /// <summary>
        /// Writes one edited place into the shared state while keeping its loading phase. A Loaded
        /// list stays Loaded and a Reloading list stays Reloading, in both cases with the place
        /// swapped in by Id.
        /// </summary>
        [System.Serializable]
        internal sealed class UpdateLocationInState : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
        {
            public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places;

            public LanriNor.Share.Process.LocationPlaceCuo place;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal UpdateLocationInState(FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places, LanriNor.Share.Process.LocationPlaceCuo place)
            {
                this.places = places;
                this.place = place;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> changeableValue = this.places;
                Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>> currentState = this.places.Value;
                // Composes the list mapping once, before the switch, so both data-bearing cases
                // use the same replacement.
                Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>, Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>> replacePlace = new MapLocationList(new ReplaceLocationById(this.place));
                Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>> nextState;
                switch (currentState)
                {
                    // Only the Loaded and Reloading states carry a list, so they are the only
                    // states that can receive the edited place.
                    case Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>.Loaded loaded:
                    {
                        nextState = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>.NewLoaded(replacePlace.Invoke(loaded.Item));
                        break;
                    }
                    case Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>.Reloading reloading:
                    {
                        nextState = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>.NewReloading(replacePlace.Invoke(reloading.Item));
                        break;
                    }
                    default:
                    {
                        // Loading stays Loading, and every other state without data becomes
                        // NotStartYet. In those states the edit is not stored in places.
                        nextState = currentState.IsLoading
                            ? Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>.Loading
                            : Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>.NotStartYet;
                        break;
                    }
                }
                // Assigns the new state directly, the same way MarkLocationsReloading does.
                changeableValue.Value = nextState;
                return null;
            }
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal partial struct ResultTaskStateMachine : System.Runtime.CompilerServices.IAsyncStateMachine, Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>>>
        {
            /// <summary>
            /// ResultTaskStateMachine is a resumable task state machine for a task that yields a
            /// Result of unit or HttpError. Data holds its task state and result.
            /// </summary>
            public Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>> Data;

            /// <summary>
            /// Records where execution resumes after an await. The explicit interface property
            /// below returns this value.
            /// </summary>
            public int ResumptionPoint;

            /// <summary>
            /// Values captured for the task body: the location id, the API client, the shared
            /// places state and the place being written.
            /// </summary>
            public int locationId;

            public LanriNor.Client.Components.ProcessApi processApi;

            public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places;

            public LanriNor.Share.Process.LocationPlaceCuo place;

            /// <summary>
            /// A pending task whose Result is an int or an HttpError, kept here so it can be
            /// awaited across a suspension.
            /// </summary>
            public System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpResult<int, AppHttpClientExtensions.HttpError>> x;

            /// <summary>
            /// The two awaiters hold pending awaits between resumptions: one for the unit result
            /// and one for the int result.
            /// </summary>
            public System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>> awaiter;

            public System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Core.FSharpResult<int, AppHttpClientExtensions.HttpError>> awaiter0;

            /// <summary>
            /// Exposes ResumptionPoint through IResumableStateMachine, so the resumable-code
            /// machinery can read it.
            /// </summary>
            int Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>>>.ResumptionPoint
            {
                get { return ResumptionPoint; }
            }
        }
    }
}

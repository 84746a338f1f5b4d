/*
 * Server calls of the location editor, each an async function over the API client and the adaptive
 * state it updates. Every state change is made inside TransactionModule.transact, so dependent
 * adaptive values see one update at a time. Loading the location fills the form, and loading
 * places replaces the places state from an OData query. Saving a place either replaces it in the
 * list or reloads the whole list. Saving the location ends by notifying the caller, closing the
 * dialog and reloading the list. SavePlace is written as an explicit resumable state machine whose
 * resumption points follow its two awaits.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using Fun.Result;
using LanriNor.Client.Components;
using LanriNor.Share.Process;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using static AppHttpClientExtensions;
using Places = FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>>;
using SaveResult = Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>;

namespace ToolDuploColumns
{
    // The location editor's server calls (lost from the first commit; called by the form, the
    // places grid and the save button), written over the closures that were left of them: the
    // location read (GET /api/v1/Locations/{id}), the places of a location (GET
    // /api/v1/Locations/Places filtered by LocationIdFilter), a place saved (POST/PUT, its state
    // machine ResultTaskStateMachine) or deleted, the location saved (POST/PUT /api/v1/Locations).
    internal static partial class LocationDetailComponents
    {
        /// <summary>The stored location fills the form.</summary>
        internal static async Task<Unit> LoadLocation(ProcessApi processApi, ChangeableValue<bool> isLoading, AdaptiveForm<LocationCuo, string> locationForm, int locationId)
        {
            // The flag goes up before the request and LoadingFlag runs after it whatever the
            // outcome. On a failed read the form keeps its previous value.
            TransactionModule.transact(new LoadingStarter(isLoading));
            // The query selects the properties of LocationCuo, the type the form holds.
            var query = new ODataQueryContext<LocationCuo>(ListModule.OfArray(new[] { Query.NewSelectType(typeof(LocationCuo)) }));
            FSharpResult<LocationCuo, HttpError> location = await processApi.http.ODataQuerySingle<LocationCuo>($"/api/v1/Locations/{locationId}", FSharpOption<ODataQueryContext<LocationCuo>>.Some(query), null, null);
            if (location.IsOk)
                locationForm.SetValue(location.ResultValue);
            TransactionModule.transact(new LoadingFlag(isLoading));
            return null;
        }

        /// <summary>The location's places, in the order of their dimensions.</summary>
        internal static async Task<SaveResult> LoadPlaces(int locationId, ProcessApi processApi, Places places, Unit _)
        {
            // The places state is marked as reloading before the request goes out.
            TransactionModule.transact(new MarkLocationsReloading(places));
            var andQuery = new OdataAndQuery<LocationPlaceCuo>();
            // The filter text is built by the OData DSL from LocationIdFilter, restricted to this
            // location's id.
            string filter = andQuery.Run(new Fun.OData.Query.DslCE.Internal.FilterCombinator(new LocationIdFilter(locationId, andQuery).Invoke));
            // Places are ordered by Dim1, then Dim2, then Dim3.
            var queries = ListModule.OfSeq(new[] { Query.NewFilter(filter), Query.NewOrderBy("Dim1,Dim2,Dim3") });
            FSharpResult<ODataResult<LocationPlaceCuo>, HttpError> result = await processApi.http.ODataQuery<LocationPlaceCuo>(
                "/api/v1/Locations/Places", FSharpOption<ODataQueryContext<LocationPlaceCuo>>.Some(new ODataQueryContext<LocationPlaceCuo>(queries)), FSharpOption<bool>.Some(true), null, null, null);
            if (result.IsOk)
            {
                // A successful result is handed to OnLocationsLoaded together with the places
                // state.
                new OnLocationsLoaded(places).Invoke(result.ResultValue);
                return SaveResult.NewOk(null);
            }
            // On failure the state becomes loaded with an empty list instead of staying in
            // reloading, and the error goes back to the caller.
            SetPlacesState(places, LoadingState<FSharpList<LocationPlaceCuo>>.NewLoaded(FSharpList<LocationPlaceCuo>.Empty));
            return SaveResult.NewError(result.ErrorValue);
        }

        /// <summary>
        /// A new place (id 0, the grid's blank row) is added to the location and the places load
        /// again; a stored one is saved and replaced in the list.
        /// </summary>
        internal static Task<SaveResult> SavePlace(int locationId, ProcessApi processApi, Places places, LocationPlaceCuo place)
        {
            // The struct is filled with the inputs and starts at ResumptionPoint 0, its default.
            // Start runs MoveNext synchronously until the first await that is not complete, and
            // the returned task finishes when SetResult or SetException is called.
            ResultTaskStateMachine sm = default;
            sm.locationId = locationId;
            sm.processApi = processApi;
            sm.places = places;
            sm.place = place;
            sm.Data.MethodBuilder = AsyncTaskMethodBuilder<SaveResult>.Create();
            sm.Data.MethodBuilder.Start(ref sm);
            return sm.Data.MethodBuilder.Task;
        }

        internal partial struct ResultTaskStateMachine
        {
            /// <summary>
            /// Exposes the Data field through the resumable state machine interface.
            /// </summary>
            TaskStateMachineData<SaveResult> IResumableStateMachine<TaskStateMachineData<SaveResult>>.Data
            {
                get => Data;
                set => Data = value;
            }

            public void MoveNext()
            {
                try
                {
                    // Point 0 is the first entry, where POST or PUT is chosen and the request is
                    // started.
                    if (ResumptionPoint == 0)
                    {
                        AppHttpClient http = processApi.http;
                        // A new place is posted as a fresh LocationPlaceCuo with id 0, taking its
                        // location id from the parameter rather than from the place. A stored
                        // place is put unchanged at its own id.
                        x = place.Id == 0
                            ? http.Post<LocationPlaceCuo, int>("/api/v1/Locations/Places", new LocationPlaceCuo(0, locationId, place.Dim1, place.Dim2, place.Dim3, place.Name, place.DefTool, place.DefDuploNr), null, null)
                            : http.Put<LocationPlaceCuo, int>($"/api/v1/Locations/Places/{place.Id}", place, null, null);
                        awaiter0 = x.GetAwaiter();
                        // If the request is still running, the point is set to 1 and the builder
                        // calls MoveNext again when it completes.
                        if (!awaiter0.IsCompleted)
                        {
                            ResumptionPoint = 1;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter0, ref this);
                            return;
                        }
                    }
                    // Point 0 that completed synchronously, and point 1, read the request's result
                    // here. Point 2 goes to the else branch to read the reload's result.
                    if (ResumptionPoint <= 1)
                    {
                        FSharpResult<int, HttpError> saved = awaiter0.GetResult();
                        // An error is returned as it is. A stored place is replaced in the list
                        // inside a transaction. A new place reloads the whole list, and the
                        // reload's result becomes the save's result.
                        if (saved.IsError)
                        {
                            Data.Result = SaveResult.NewError(saved.ErrorValue);
                        }
                        else if (place.Id != 0)
                        {
                            TransactionModule.transact(new UpdateLocationInState(places, place));
                            Data.Result = SaveResult.NewOk(null);
                        }
                        else
                        {
                            awaiter = LoadPlaces(locationId, processApi, places, null).GetAwaiter();
                            if (!awaiter.IsCompleted)
                            {
                                ResumptionPoint = 2;
                                Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                                return;
                            }
                            Data.Result = awaiter.GetResult();
                        }
                    }
                    else
                    {
                        // Resumed at point 2 after the reload has finished.
                        Data.Result = awaiter.GetResult();
                    }
                }
                catch (Exception e)
                {
                    // An exception from the request or from the reload faults the task instead of
                    // setting a result.
                    Data.MethodBuilder.SetException(e);
                    return;
                }
                // Reached only when no await is pending, since each pending await returns earlier.
                Data.MethodBuilder.SetResult(Data.Result);
            }

            public void SetStateMachine(IAsyncStateMachine machine) => Data.MethodBuilder.SetStateMachine(machine);
        }

        /// <summary>The place is deleted and leaves the list.</summary>
        internal static async Task<Unit> DeletePlace(ProcessApi processApi, Places places, int placeId)
        {
            // Only a successful delete removes the place from the list. On an error the list is
            // left as it was and nothing is reported.
            FSharpResult<Unit, HttpError> deleted = await processApi.http.Delete($"/api/v1/Locations/Places/{placeId}", null, null);
            if (deleted.IsOk)
                TransactionModule.transact(new RemoveLocationHandler(places, placeId));
            return null;
        }

        /// <summary>
        /// The form's location is added (when creating) or saved; then the caller hears whether it
        /// was new, the dialog closes and the location list loads again.
        /// </summary>
        internal static async Task SaveLocation(FSharpOption<FSharpFunc<bool, Unit>> onSave, FSharpFunc<Unit, Unit> onClose, IComponentHook hook, ProcessApi processApi, ChangeableValue<bool> isLoading, AdaptiveForm<LocationCuo, string> locationForm, FSharpRef<bool> isCreating, Unit _)
        {
            // The form value is read once, before the request, so edits made while saving are not
            // sent.
            LocationCuo location = locationForm.GetValue();
            AppHttpClient http = processApi.http;
            TransactionModule.transact(new LoadingStarter(isLoading));
            // isCreating chooses between POST to the collection and PUT to the location's id. Its
            // value is read again for onSave, so a change during the request would change what the
            // caller hears.
            FSharpResult<int, HttpError> saved = isCreating.Value
                ? await http.Post<LocationCuo, int>("/api/v1/Locations", location, null, null)
                : await http.Put<LocationCuo, int>($"/api/v1/Locations/{location.LocationId}", location, null, null);
            // The loading flag is lowered whatever the outcome. On failure nothing else happens
            // and the dialog stays open.
            TransactionModule.transact(new LoadingOffCapture(isLoading));
            if (saved.IsOk)
            {
                // onSave is optional, and None is null here.
                if (onSave != null)
                    onSave.Value.Invoke(isCreating.Value);
                onClose.Invoke(null);
                // Called with Some true after the dialog is told to close.
                Hooks_AppBasic.LocationsHook(hook, FSharpOption<bool>.Some(true));
            }
        }
    }
}

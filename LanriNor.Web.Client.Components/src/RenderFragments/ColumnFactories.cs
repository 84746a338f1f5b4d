/*
 * Holds one tool list's rows in an adaptive ChangeableValue of LoadingState and runs the server
 * calls that load, add, remove and move those rows. Loading and moving first switch the state
 * inside transact, call the server, then store a Loaded list sorted by pos. Removing instead
 * filters the rows already held, so no new load is needed. Small FSharpFunc classes carry the
 * captured ChangeableValue and values into transact or list functions. Field-by-field hash and
 * equality helpers and a CSS-class picker for the selected row complete the file.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Result;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Components.ToolList;
using LanriNor.Client.Share;
using LanriNor.Share.Tool;
using DataGridExtensions = LanriNor.Client.Components.DataGridExtensions;
using Fun.OData.Query;


namespace RenderFragments
{
	internal static partial class ColumnFactories
	{
		/// <summary>
		/// Builds a row hash by folding every field into an accumulator. Each step computes num =
		/// -1640531527 + (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2)), so both field order and
		/// field values affect the result. Int arithmetic wraps in C#'s default unchecked context
		/// rather than throwing.
		/// </summary>
		internal static int GetToolListsHashCode(System.Collections.IEqualityComparer comp, ToolLists _arg1_this, Unit unitVar)
		{
			int num = 0;
			// The accumulator starts at 0, so this first step gives -1640531527 + navHash. For
			// example, a navHash of 5 gives -1640531522.
			num = -1640531527 + (_arg1_this.toolNrNavigation.GetHashCode(comp) + ((num << 6) + (num >> 2)));
			num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, _arg1_this.toolQuantity) + ((num << 6) + (num >> 2)));
			num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, _arg1_this.time) + ((num << 6) + (num >> 2)));
			{
				// A null how contributes 0. A non-null string uses its own GetHashCode, not comp.
				string s = _arg1_this.how;
				int num2;
				if (s == null)
				{
					num2 = 0;
				}
				else
				{
					num2 = s.GetHashCode();
				}
				num = -1640531527 + (num2 + ((num << 6) + (num >> 2)));
			}
			{
				string s = _arg1_this.rem;
				int num3;
				if (s == null)
				{
					num3 = 0;
				}
				else
				{
					num3 = s.GetHashCode();
				}
				num = -1640531527 + (num3 + ((num << 6) + (num >> 2)));
			}
			// Int fields enter the mix directly as their own values, with no hashing step.
			num = -1640531527 + (_arg1_this.t + ((num << 6) + (num >> 2)));
			num = -1640531527 + (_arg1_this.pos + ((num << 6) + (num >> 2)));
			num = -1640531527 + (_arg1_this.toolNr + ((num << 6) + (num >> 2)));
			num = -1640531527 + (_arg1_this.toolListNr + ((num << 6) + (num >> 2)));
			num = -1640531527 + (_arg1_this.nr + ((num << 6) + (num >> 2)));
			return num;
		}

		/// <summary>
		/// Checks fields in a fixed order and returns false at the first mismatch. The cheap int
		/// keys toolListNr and nr come first, and the navigation object comes last.
		/// </summary>
		internal static bool ToolListsEqualsWithComparer(ToolLists _arg1_this, ToolLists obj, System.Collections.IEqualityComparer comp, Unit unitVar)
		{
			if (_arg1_this.toolListNr == obj.toolListNr && _arg1_this.nr == obj.nr)
			{
				if (_arg1_this.toolNr == obj.toolNr)
				{
					if (_arg1_this.pos == obj.pos)
					{
						if (_arg1_this.t == obj.t)
						{
							if (string.Equals(_arg1_this.rem, obj.rem))
							{
								if (string.Equals(_arg1_this.how, obj.how))
								{
									// Plain == on doubles means a NaN time or toolQuantity never
									// matches, not even another NaN.
									if (_arg1_this.time == obj.time)
									{
										if (_arg1_this.toolQuantity == obj.toolQuantity)
										{
											// Only the navigation compare receives comp; the other
											// fields are compared directly.
											ToolBrief a = _arg1_this.toolNrNavigation;
											ToolBrief b = obj.toolNrNavigation;
											return a.Equals(b, comp);
										}
										else
										{
											return false;
										}
									}
									else
									{
										return false;
									}
								}
								else
								{
									return false;
								}
							}
							else
							{
								return false;
							}
						}
						else
						{
							return false;
						}
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Compares the same fields as ToolListsEqualsWithComparer, so rows that are equal here also
		/// hash the same.
		/// </summary>
		internal static bool ToolListsEquals(ToolLists _arg1_this, ToolLists obj, Unit unitVar)
		{
			// The four int fields are combined into one condition, checked before the strings and
			// doubles.
			if (_arg1_this.toolListNr == obj.toolListNr && _arg1_this.nr == obj.nr && _arg1_this.toolNr == obj.toolNr && _arg1_this.pos == obj.pos)
			{
				if (_arg1_this.t == obj.t)
				{
					if (string.Equals(_arg1_this.rem, obj.rem))
					{
						if (string.Equals(_arg1_this.how, obj.how))
						{
							double a = _arg1_this.time;
							double b = obj.time;
							bool c;
							// a != a holds only for NaN. So two NaN values count as equal here,
							// and NaN against a number counts as unequal.
							if (a == b)
							{
								c = true;
							}
							else if (a != a)
							{
								c = !(b == b);
							}
							else
							{
								c = false;
							}
							if (c)
							{
								a = _arg1_this.toolQuantity;
								b = obj.toolQuantity;
								bool e;
								if (a == b)
								{
									e = true;
								}
								else if (a != a)
								{
									e = !(b == b);
								}
								else
								{
									e = false;
								}
								if (e)
								{
									// The navigation is compared without a comparer.
									return _arg1_this.toolNrNavigation.Equals(obj.toolNrNavigation);
								}
								else
								{
									return false;
								}
							}
							else
							{
								return false;
							}
						}
						else
						{
							return false;
						}
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Reads gridRef.Value each time it is invoked, so the caller gets whatever grid option was
		/// stored most recently.
		/// </summary>
		[global::System.Serializable]
		internal sealed class GridRefGetter : FSharpFunc<Unit, FSharpOption<global::MudBlazor.MudDataGrid<ToolLists>>>
		{
			public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Components.ToolList.ToolLists>>> gridRef;

			internal GridRefGetter(global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Components.ToolList.ToolLists>>> gridRef)
			{
				this.gridRef = gridRef;
			}


			public override global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Components.ToolList.ToolLists>> Invoke(Unit unitVar0)
			{
				return gridRef.Value;
			}
		}

		/// <summary>
		/// Used as a transact body. It moves the state into a reloading form while keeping any rows
		/// already shown.
		/// </summary>
		[global::System.Serializable]
		internal sealed class ToolListReloader : global::Microsoft.FSharp.Core.FSharpFunc<Unit, Unit>
		{
			public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>>> toolLists;

			internal ToolListReloader(global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>>> toolLists)
			{
				this.toolLists = toolLists;
			}

			public override Unit Invoke(Unit unitVar0)
			{
				LoadingState<FSharpList<ToolLists>> current = toolLists.Value;
				LoadingState<FSharpList<ToolLists>> reloadState;
				// Reloading stays Reloading with the same rows, so a second load started during a
				// load keeps the old rows.
				if (current.IsReloading)
				{
					reloadState = LoadingState<FSharpList<ToolLists>>.NewReloading(((LoadingState<FSharpList<ToolLists>>.Reloading)current).Item);
				}
				else if (current.IsLoaded)
				{
					reloadState = LoadingState<FSharpList<ToolLists>>.NewReloading(((LoadingState<FSharpList<ToolLists>>.Loaded)current).Item);
				}
				else
				{
					// Any state without rows, such as NotStartYet or Loading, becomes Loading.
					reloadState = LoadingState<FSharpList<ToolLists>>.Loading;
				}
				toolLists.Value = reloadState;
				// null is how the F# Unit value appears from C#.
				return null;
			}
		}

		[global::System.Serializable]
		internal sealed class ToolNrSelector : global::Microsoft.FSharp.Core.FSharpFunc<ToolLists, int>
		{
			/// <summary>
			/// A single shared instance, used as the sort key inside LoadToolListAsync.
			/// </summary>
			internal static readonly ToolNrSelector Instance = new ToolNrSelector();

			internal ToolNrSelector()
			{
			}

			public override int Invoke(ToolLists x)
			{
				// Returns pos, not toolNr, so the list sorts by position.
				return x.pos;
			}
		}

		/// <summary>
		/// A transact body that writes a precomputed newState into toolLists when invoked.
		/// </summary>
		[global::System.Serializable]
		internal sealed class ToolListsStateSetter : global::Microsoft.FSharp.Core.FSharpFunc<Unit, Unit>
		{
			public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>>> toolLists;

			public global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>> newState;

			internal ToolListsStateSetter(global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>>> toolLists, global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>> newState)
			{
				this.toolLists = toolLists;
				this.newState = newState;
			}

			public override Unit Invoke(Unit unitVar0)
			{
				toolLists.Value = newState;
				return null;
			}
		}

		/// <summary>
		/// Works the same way as ToolListsStateSetter: it stores the captured newState when
		/// invoked.
		/// </summary>
		[global::System.Serializable]
		internal sealed class ToolListsStateAssigner : global::Microsoft.FSharp.Core.FSharpFunc<Unit, Unit>
		{
			public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>>> toolLists;

			public global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>> newState;

			internal ToolListsStateAssigner(global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>>> toolLists, global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>> newState)
			{
				this.toolLists = toolLists;
				this.newState = newState;
			}

			public override Unit Invoke(Unit unitVar0)
			{
				toolLists.Value = newState;
				return null;
			}
		}

		[global::System.Serializable]
		internal sealed class NotSelectedPredicate : global::Microsoft.FSharp.Core.FSharpFunc<ToolLists, bool>
		{
			/// <summary>
			/// Holds the entry nr that ApplyToolChangeAsync passes in; it is compared with each
			/// row's nr.
			/// </summary>
			public int toolNr2;

			internal NotSelectedPredicate(int toolNr2)
			{
				this.toolNr2 = toolNr2;
			}

			public override bool Invoke(ToolLists x)
			{
				// True for rows whose nr differs, so filtering keeps every row except the removed
				// entry.
				return !(x.nr == toolNr2);
			}
		}

		[global::System.Serializable]
		internal sealed class ListFilter : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>, global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>>
		{
			public global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Components.ToolList.ToolLists, bool> predicate;

			internal ListFilter(global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Components.ToolList.ToolLists, bool> predicate)
			{
				this.predicate = predicate;
			}

			public override FSharpList<ToolLists> Invoke(FSharpList<ToolLists> list)
			{
				// ListModule.Filter keeps the rows for which predicate is true, in their original
				// order.
				return ListModule.Filter<ToolLists>(predicate, list);
			}
		}

		[global::System.Serializable]
		internal sealed class LoadingStateMapper : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>>, global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>>>
		{
			public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>, global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>> fn;

			internal LoadingStateMapper(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>, global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>> fn)
			{
				this.fn = fn;
			}

			/// <summary>
			/// Applies fn only to the rows inside Loaded or Reloading and keeps the case unchanged.
			/// Loading stays Loading, and any other case becomes NotStartYet.
			/// </summary>
			public override LoadingState<FSharpList<ToolLists>> Invoke(LoadingState<FSharpList<ToolLists>> state)
			{
				if (state.IsLoading)
				{
					return LoadingState<FSharpList<ToolLists>>.Loading;
				}
				if (state.IsLoaded)
				{
					FSharpList<ToolLists> x = ((LoadingState<FSharpList<ToolLists>>.Loaded)state).Item;
					return LoadingState<FSharpList<ToolLists>>.NewLoaded(fn.Invoke(x));
				}
				if (state.IsReloading)
				{
					FSharpList<ToolLists> x2 = ((LoadingState<FSharpList<ToolLists>>.Reloading)state).Item;
					return LoadingState<FSharpList<ToolLists>>.NewReloading(fn.Invoke(x2));
				}
				return LoadingState<FSharpList<ToolLists>>.NotStartYet;
			}
		}

		[global::System.Serializable]
		internal sealed class ToolListsUpdater : global::Microsoft.FSharp.Core.FSharpFunc<Unit, Unit>
		{
			public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>>> toolLists;

			public global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>>, global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>>> transform;

			internal ToolListsUpdater(global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>>> toolLists, global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>>, global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>>> transform)
			{
				this.toolLists = toolLists;
				this.transform = transform;
			}

			public override Unit Invoke(Unit unitVar0)
			{
				// Reads the current state, transforms it and writes it back inside one transact.
				// This is why the filter in ApplyToolChangeAsync works on the rows held at that
				// moment.
				toolLists.Value = transform.Invoke(toolLists.Value);
				return null;
			}
		}

		/// <summary>
		/// Loads the list's tools (each with its tool and the tool's release history) into
		/// toolLists, in position order: Reloading (or Loading) while it runs, then Loaded; a
		/// failed request leaves an empty list.
		/// </summary>
		internal static async Task<Unit> LoadToolListAsync(int toolListNr, ToolApi toolApi, ChangeableValue<LoadingState<FSharpList<ToolLists>>> toolLists, DataGridExtensions.DataGridContext<ToolLists, object> dataGrid, Unit unitVar)
		{
			// Switches the state before the request, so the grid can show the reload while keeping
			// its old rows.
			TransactionModule.transact<Unit>(new ToolListReloader(toolLists));
			// The expands nest from the inside out: Rctools inside ToolNrNavigation inside
			// ToolList. One request therefore brings each row's tool and that tool's Rctools.
			FSharpList<Query> tool = FSharpList<Query>.Cons(Query.NewExpandEx(FSharpList<Tuple<string, FSharpList<Query>>>.Cons(Tuple.Create("Rctools", FSharpList<Query>.Empty), FSharpList<Tuple<string, FSharpList<Query>>>.Empty)), FSharpList<Query>.Empty);
			FSharpList<Query> tools = FSharpList<Query>.Cons(Query.NewExpandEx(FSharpList<Tuple<string, FSharpList<Query>>>.Cons(Tuple.Create("ToolNrNavigation", tool), FSharpList<Tuple<string, FSharpList<Query>>>.Empty)), FSharpList<Query>.Empty);
			FSharpList<Query> queries = FSharpList<Query>.Cons(Query.NewExpandEx(FSharpList<Tuple<string, FSharpList<Query>>>.Cons(Tuple.Create("ToolList", tools), FSharpList<Tuple<string, FSharpList<Query>>>.Empty)), FSharpList<Query>.Empty);
			FSharpResult<ToolListWithTools, AppHttpClientExtensions.HttpError> result = await toolApi.GetToolList<ToolListWithTools>(toolListNr, FSharpOption<FSharpList<Query>>.Some(queries));
			// On success the rows are sorted by pos, for example positions 3, 1, 2 become 1, 2, 3.
			// On an error the result is an empty list, so the state still ends as Loaded rather
			// than staying Reloading.
			FSharpList<ToolLists> items = result.IsOk ? ListModule.SortWith<ToolLists>(FuncConvert.FromFunc<ToolLists, ToolLists, int>((a, b) => ToolNrSelector.Instance.Invoke(a).CompareTo(ToolNrSelector.Instance.Invoke(b))), result.ResultValue.ToolList) : FSharpList<ToolLists>.Empty;
			// The final transact stores the sorted or empty list as Loaded.
			TransactionModule.transact<Unit>(new ToolListsStateSetter(toolLists, LoadingState<FSharpList<ToolLists>>.NewLoaded(items)));
			return null;
		}

		/// <summary>Loads the list's tools again.</summary>
		internal static Task<Unit> RefreshToolListAsync(int toolListNr, ToolApi toolApi, ChangeableValue<LoadingState<FSharpList<ToolLists>>> toolLists, DataGridExtensions.DataGridContext<ToolLists, object> dataGrid, Unit unitVar) =>
			LoadToolListAsync(toolListNr, toolApi, toolLists, dataGrid, unitVar);

		/// <summary>Adds the tool to the list (the confirmed form of ConfirmDeleteTool).</summary>
		internal static Task<Unit> RefreshToolListAsync(int toolListNr, ToolApi toolApi, ChangeableValue<LoadingState<FSharpList<ToolLists>>> toolLists, DataGridExtensions.DataGridContext<ToolLists, object> dataGrid, int toolNr, Unit unitVar) =>
			ExecuteDeleteTool(toolListNr, toolApi, toolLists, dataGrid, toolNr, unitVar);

		/// <summary>
		/// Adds the tool at the end of the list (the server gives it the next position), then loads
		/// the list's tools again.
		/// </summary>
		internal static async Task<Unit> ExecuteDeleteTool(int toolListNr, ToolApi toolApi, ChangeableValue<LoadingState<FSharpList<ToolLists>>> toolLists, DataGridExtensions.DataGridContext<ToolLists, object> dataGrid, int toolNr, Unit unitVar)
		{
			// POSTs to the list's tools route with toolNr in the path. The empty action adds
			// nothing to the request.
			FSharpResult<Unit, AppHttpClientExtensions.HttpError> result = await toolApi.http.Post($"/api/v1/ToolLists/{toolListNr}/Tools/{toolNr}", FuncConvert.FromAction<System.Net.Http.HttpRequestMessage>(_ => { }), null, null);
			// On an error nothing is reloaded, and the held rows stay as they were.
			if (result.IsOk)
				await LoadToolListAsync(toolListNr, toolApi, toolLists, dataGrid, null);
			return null;
		}

		/// <summary>
		/// Removes the list's entry nr (of tool toolNr); on success the row leaves the loaded list
		/// without a new load.
		/// </summary>
		internal static async Task<Unit> ApplyToolChangeAsync(int toolListNr, ToolApi toolApi, ChangeableValue<LoadingState<FSharpList<ToolLists>>> toolLists, int toolNr, int nr)
		{
			// The DELETE path carries the list, the tool and the specific entry nr.
			FSharpResult<Unit, AppHttpClientExtensions.HttpError> result = await toolApi.http.Delete($"/api/v1/ToolLists/{toolListNr}/Tools/{toolNr}/{nr}", null, null);
			// Only a successful delete changes the state. The held rows are filtered through
			// ToolListsUpdater, LoadingStateMapper, ListFilter and NotSelectedPredicate, so no
			// server reload is made.
			if (result.IsOk)
				TransactionModule.transact<Unit>(new ToolListsUpdater(toolLists, new LoadingStateMapper(new ListFilter(new NotSelectedPredicate(nr)))));
			return null;
		}

		/// <summary>
		/// Moves the list's entry nr one position down (or up), then loads the list's tools again.
		/// </summary>
		internal static async Task MoveToolListItem(int toolListNr, ToolApi toolApi, ChangeableValue<LoadingState<FSharpList<ToolLists>>> toolLists, DataGridExtensions.DataGridContext<ToolLists, object> dataGrid, int toolNr, int nr, bool down)
		{
			// Only the first three values and the Some(down) direction are set; every other field
			// of the DTO is null.
			ToolListToolUpdateDto move = new ToolListToolUpdateDto(nr, toolListNr, toolNr, FSharpOption<bool>.Some(down), null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
			FSharpResult<Unit, AppHttpClientExtensions.HttpError> result = await toolApi.http.Put<ToolListToolUpdateDto, Unit>($"/api/v1/ToolLists/{toolListNr}/Tools/{toolNr}", move, null, null);
			// On an error the rows stay as they were; on success they are loaded again so the new
			// positions show up.
			if (result.IsOk)
				await LoadToolListAsync(toolListNr, toolApi, toolLists, dataGrid, null);
		}

		/// <summary>
		/// Before ExecuteDeleteTool runs, checks whether the held rows already contain a match for
		/// toolNr. If they do, it shows a confirm message box and hands func to it; if not, it runs
		/// ExecuteDeleteTool directly.
		/// </summary>
		internal static void ConfirmDeleteTool(int toolListNr, ToolApi toolApi, IDialogService dialog, Fun.Blazor.I18n.I18n i18n, ChangeableValue<LoadingState<FSharpList<ToolLists>>> toolLists, DataGridExtensions.DataGridContext<ToolLists, object> dataGrid, int toolNr)
		{
			// Built from the same arguments as ExecuteDeleteTool and handed to the message box as
			// its callback.
			FSharpFunc<Unit, Task<Unit>> func = new ToolListRefreshClosure(toolListNr, toolApi, toolLists, dataGrid, toolNr);
			FSharpList<ToolLists> toolLists1;
			FSharpOption<FSharpList<ToolLists>> x;
			// Takes the rows from Reloading or Loaded. Any other state yields None, which becomes
			// an empty list below, so then no match is found and ExecuteDeleteTool runs directly.
			LoadingState<FSharpList<ToolLists>> current = toolLists.Value;
			if (current.IsReloading)
			{
				x = FSharpOption<FSharpList<ToolLists>>.Some(((LoadingState<FSharpList<ToolLists>>.Reloading)current).Item);
			}
			else if (current.IsLoaded)
			{
				x = FSharpOption<FSharpList<ToolLists>>.Some(((LoadingState<FSharpList<ToolLists>>.Loaded)current).Item);
			}
			else
			{
				x = null;
			}
			FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists> empty = global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Components.ToolList.ToolLists>.Empty;
			FSharpList<ToolLists> ys;
			if (!(x is null))
			{
				ys = x.Value;
			}
			else
			{
				ys = empty;
			}
			toolLists1 = ys;
			// The test uses ToolNrMatchPredicate over the held rows, so it depends on whatever
			// rows are loaded at call time.
			if (ListModule.Exists<ToolLists>(new ToolNrMatchPredicate(toolNr), toolLists1))
			{
				Dialogs.ShowMessageBox(dialog, i18n.tran("Common.BtnConfirm"), i18n.tran("WT.Msg.033"), i18n.tran("Common.BtnConfirm"), i18n.tran("Common.BtnCancel"), func, null, null);
			}
			else
			{
				// The task is started but not awaited, so this method returns before the POST and
				// any reload finish.
				Task<Unit> task = ExecuteDeleteTool(toolListNr, toolApi, toolLists, dataGrid, toolNr, null);
			}
		}

		/// <summary>
		/// Returns the CSS class for a grid row; the int argument is not read.
		/// </summary>
		internal static string GetSelectedCssClass(FSharpOption<int> selectedNr, ToolLists x, int _arg1)
		{
			int a = x.nr;
			// Matches only when selectedNr is Some of this row's nr. For example, Some 7 with row
			// nr 7 gives "selected", while None or Some 8 gives "".
			if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(selectedNr, FSharpOption<int>.Some(a)))
			{
				return "selected";
			}
			return "";
		}
	}
}

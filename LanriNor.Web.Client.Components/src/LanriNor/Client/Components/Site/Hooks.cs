/*
 * Keeps the user's chosen site in browser local storage under a key that hwp builds from the hook
 * and "selected-site-nr". ClearSelectedSite writes a null value under that key.
 * SyncSelectedSiteOnFirstRender attaches FirstRenderHandler to the hook's first after-render
 * event. The handler reads the stored number and waits for the "UserSites" store value to reach
 * Loaded. If no site is chosen by then, it selects the matching site in a transaction. It also
 * saves the id of each later choice, and both callbacks are disposed with the hook.
 */
using System;
using Blazored.LocalStorage;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using LanriNor.Share;

namespace LanriNor.Client.Components.Site
{
	[AutoOpen]
	public static partial class Hooks
	{
		/// <summary>
		/// The storage write is started but not awaited, so this returns before the entry is
		/// overwritten.
		/// </summary>
		public static void ClearSelectedSite(IComponentHook hook)
		{
			var localStorage = hook.ServiceProvider.GetRequiredService<ILocalStorageService>();
			localStorage.SetItemAsync<FSharpOption<object>>(LanriNor.Client.Components.Hooks.hwp<string>(hook, "selected-site-nr"), (FSharpOption<object>)null);
		}

		public static void SyncSelectedSiteOnFirstRender(IComponentHook hook)
		{
			// Get the needed services once, up front
			var localStorage = hook.ServiceProvider.GetRequiredService<ILocalStorageService>();
			var store = hook.ServiceProvider.GetRequiredService<IShareStore>();

			// Only registers the handler; nothing is read or written until the first after-render
			// fires.
			CommonExtensions.AddToObservable<Unit>(hook.OnFirstAfterRender, new FirstRenderHandler(hook, store, localStorage));
		}

		/// <summary>
		/// Matches a site by id for TryFind: a saved number 7 picks the first SiteBrief whose
		/// SiteId is 7.
		/// </summary>
		[Serializable]
		internal sealed class SiteNrPredicate : FSharpFunc<SiteBrief, bool>
		{
			public int SiteNr;

			internal SiteNrPredicate(int siteNr)
			{
				SiteNr = siteNr;
			}

			public override bool Invoke(SiteBrief x)
			{
				return x.SiteId == SiteNr;
			}
		}

		/// <summary>
		/// Run through transact so dependents of the selected-site value see the change; if no site
		/// matched, this writes None.
		/// </summary>
		[Serializable]
		internal sealed class SetSelectedSiteAction : FSharpFunc<Unit, Unit>
		{
			public FSharpOption<SiteBrief> site;
			public ChangeableValue<FSharpOption<SiteBrief>> selectedSite;

			internal SetSelectedSiteAction(FSharpOption<SiteBrief> site, ChangeableValue<FSharpOption<SiteBrief>> selectedSite)
			{
				this.site = site;
				this.selectedSite = selectedSite;
			}

			public override Unit Invoke(Unit unit)
			{
				selectedSite.Value = site;
				return null;
			}
		}

		[Serializable]
		internal sealed class SaveSelectedSiteNr : FSharpFunc<FSharpOption<SiteBrief>, Unit>
		{
			public IComponentHook hook;
			public ILocalStorageService localStorage;

			internal SaveSelectedSiteNr(IComponentHook hook, ILocalStorageService localStorage)
			{
				this.hook = hook;
				this.localStorage = localStorage;
			}

			public override Unit Invoke(FSharpOption<SiteBrief> site)
			{
				// A None selection is skipped, so deselecting leaves the last stored number in
				// place.
				if (site != null)
				{
					localStorage.SetItemAsync<FSharpOption<int>>(LanriNor.Client.Components.Hooks.hwp<string>(hook, "selected-site-nr"), FSharpOption<int>.Some(site.Value.SiteId));
				}
				return null;
			}
		}

		[Serializable]
		internal sealed partial class FirstRenderHandler : FSharpFunc<Unit, Unit>
		{
			public IComponentHook hook;
			public IShareStore store;
			public ILocalStorageService localStorage;

			internal FirstRenderHandler(IComponentHook hook, IShareStore store, ILocalStorageService localStorage)
			{
				this.hook = hook;
				this.store = store;
				this.localStorage = localStorage;
			}

			/// <summary>
			/// Brings back the site the user chose last time (if the user's sites hold it and none is
			/// chosen yet), then keeps every later choice in the browser storage.
			/// </summary>
			public override Unit Invoke(Unit unitVar0)
			{
				ChangeableValue<FSharpOption<SiteBrief>> selectedSite = LanriNor.Client.Components.Stores.GetSelectedSite(store);
				// The restore is started without awaiting, so Invoke returns before storage
				// answers.
				_ = RestoreAsync(selectedSite);
				return null;
			}

			async System.Threading.Tasks.Task RestoreAsync(ChangeableValue<FSharpOption<SiteBrief>> selectedSite)
			{
				// Uses the same key as the save and clear paths; a stored null reads back as None
				// and no restore callback is added.
				FSharpOption<int> savedNr = await localStorage.GetItemAsync<FSharpOption<int>>(LanriNor.Client.Components.Hooks.hwp<string>(hook, "selected-site-nr"));
				// The user's sites may still be loading (after a reload they come later than the
				// storage answers): the restore waits for them.
				if (savedNr != null)
					hook.AddDispose(FSharp.Data.Adaptive.EvaluationCallbackExtensions.AddCallback(((IStoreManager)store).CreateCVal<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<SiteBrief>>>("UserSites", Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<SiteBrief>>.NotStartYet), FuncConvert.FromAction<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<SiteBrief>>>(sites =>
					{
						// States other than Loaded are ignored. The null check stops a reload of
						// the sites from overwriting a choice the user made meanwhile.
						if (sites is Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<SiteBrief>>.Loaded loaded && selectedSite.Value == null)
							TransactionModule.transact(new SetSelectedSiteAction(Microsoft.FSharp.Collections.SeqModule.TryFind(new SiteNrPredicate(savedNr.Value), loaded.Item), selectedSite));
					})));
				// Added only after the stored number has been read; the hook disposes this
				// callback with the restore one.
				hook.AddDispose(FSharp.Data.Adaptive.EvaluationCallbackExtensions.AddCallback(selectedSite, new SaveSelectedSiteNr(hook, localStorage)));
			}
		}
	}
}

/*
 * Provides the SmartBooker's named state cells, each held in a shared store that is reached
 * through a component hook. Each factory method asks that store for a changeable value under a key
 * made from a shared prefix plus a fixed name, and supplies the value to start from. IsFinalStep
 * reads the same steps key and default as StepsStore and turns the step into a derived boolean
 * through StepFilter. Callers that use the same key reach the store under the same name, so they
 * can read and change one piece of state together.
 */
using System;
using System.Text.Json;

using Fun.Blazor;

using FSharp.Data.Adaptive;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using LanriNor.Client.Share;
using LanriNor.Share;
using LanriNor.Share.LogisticsTransaction;

/// <summary>
/// 预约工具Store
/// </summary>
namespace LanriNor.Client.Logistics.SmartBooker
{
    /// <summary>
    /// The module attributes let F# code use these members without qualifying them once the
    /// namespace is opened.
    /// </summary>
    [global::Microsoft.FSharp.Core.AutoOpenAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class Stores
    {
        /// <summary>
        /// Every key starts with this prefix, so these entries stay separate from others in the
        /// shared store. For example, "smart-booker-" plus "TimeoutCount" gives
        /// "smart-booker-TimeoutCount".
        /// </summary>
        private const string KeyPrefix = "smart-booker-";

        /// <summary>
        /// Starts at 0 when the store has nothing under this key yet.
        /// </summary>
        public static global::FSharp.Data.Adaptive.ChangeableValue<int> TimeoutCountStore(IComponentHook hook)
        {
            return ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<int>(KeyPrefix + "TimeoutCount", 0);
        }
        public static global::FSharp.Data.Adaptive.ChangeableValue<LanriNor.Client.Logistics.SmartBooker.Steps> StepsStore(IComponentHook hook)
        {
            return ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<LanriNor.Client.Logistics.SmartBooker.Steps>(KeyPrefix + "Steps", LanriNor.Client.Logistics.SmartBooker.Steps.DefaultValue);
        }
        /// <summary>
        /// Gives a read-only adaptive boolean rather than a changeable cell. To change its result,
        /// callers set the value returned by StepsStore.
        /// </summary>
        public static global::FSharp.Data.Adaptive.IAdaptiveValue<bool> IsFinalStep(IComponentHook hook)
        {
            // The key and default here must match StepsStore exactly. If either one is changed
            // without the other, this flag follows a different cell.
            global::FSharp.Data.Adaptive.ChangeableValue<LanriNor.Client.Logistics.SmartBooker.Steps> cVal = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<LanriNor.Client.Logistics.SmartBooker.Steps>(KeyPrefix + "Steps", LanriNor.Client.Logistics.SmartBooker.Steps.DefaultValue);
            // The mapping runs again whenever the steps value changes. StepFilter.Instance is
            // shared, so no new function object is made on each call.
            return AValModule.map<LanriNor.Client.Logistics.SmartBooker.Steps, bool>(StepFilter.Instance, cVal);
        }
        /// <summary>
        /// The default null is F#'s representation of None, so no transaction is selected at first.
        /// </summary>
        public static global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<RoleActionAccountDetail>> SelectedTransactionStore(IComponentHook hook)
        {
            return ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<global::Microsoft.FSharp.Core.FSharpOption<RoleActionAccountDetail>>(KeyPrefix + "SelectedTransaction", null);
        }
        /// <summary>
        /// Each list store starts as the empty F# list, not null, so readers can walk it straight
        /// away.
        /// </summary>
        public static global::FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Collections.FSharpList<Article>> ArticlesStore(IComponentHook hook)
        {
            return ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<global::Microsoft.FSharp.Collections.FSharpList<Article>>(KeyPrefix + "Articles", FSharpList<Article>.Empty);
        }
        public static global::FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Collections.FSharpList<AssemblyArticle>> AssemblyArticlesStore(IComponentHook hook)
        {
            return ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<global::Microsoft.FSharp.Collections.FSharpList<AssemblyArticle>>(KeyPrefix + "AssemblyArticles", FSharpList<AssemblyArticle>.Empty);
        }
        public static global::FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Collections.FSharpList<ToolListArticle>> ToolListArticlesStore(IComponentHook hook)
        {
            return ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<global::Microsoft.FSharp.Collections.FSharpList<ToolListArticle>>(KeyPrefix + "ToolListArticles", FSharpList<ToolListArticle>.Empty);
        }
        public static global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Collections.FSharpList<IFHArticle>> IFHArticlesStore(IComponentHook hook)
        {
            return ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<global::Microsoft.FSharp.Collections.FSharpList<IFHArticle>>(KeyPrefix + "IFHArticles", FSharpList<IFHArticle>.Empty);
        }
        public static global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<Article>> SelectedArticleStore(IComponentHook hook)
        {
            return ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<global::Microsoft.FSharp.Core.FSharpOption<Article>>(KeyPrefix + "SelectedArticle", null);
        }
        /// <summary>
        /// Holds integer entries, starting empty. Its key is separate from the articles and logs
        /// keys.
        /// </summary>
        public static global::FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Collections.FSharpList<int>> ExcludedBookingItemsStore(IComponentHook hook)
        {
            return ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<global::Microsoft.FSharp.Collections.FSharpList<int>>(KeyPrefix + "ExcludedBookingItems", FSharpList<int>.Empty);
        }
        public static global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Collections.FSharpList<TransactLog>> TransactLogsStore(IComponentHook hook)
        {
            return ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<global::Microsoft.FSharp.Collections.FSharpList<TransactLog>>(KeyPrefix + "TransactLogs", FSharpList<TransactLog>.Empty);
        }
        /// <summary>
        /// Both busy flags start as false, and each has its own key.
        /// </summary>
        public static global::FSharp.Data.Adaptive.ChangeableValue<bool> IsLoadingArticlesStore(IComponentHook hook)
        {
            return ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<bool>(KeyPrefix + "IsLoadingArticles", false);
        }
        public static global::FSharp.Data.Adaptive.ChangeableValue<bool> IsTransactingStore(IComponentHook hook)
        {
            return ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<bool>(KeyPrefix + "IsTransacting", false);
        }
        public static global::FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<Draft>> SelectedDraftStore(IComponentHook hook)
        {
            return ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<global::Microsoft.FSharp.Core.FSharpOption<Draft>>(KeyPrefix + "SelectedDraft", null);
        }
        /// <summary>
        /// An F# function object from Steps to bool, used as the mapping in IsFinalStep.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StepFilter : FSharpFunc<LanriNor.Client.Logistics.SmartBooker.Steps, bool>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal StepFilter()
            {
            }
            /// <summary>
            /// Looks only at the tag of the reason field. Every other part of the step value is
            /// ignored.
            /// </summary>
            public override bool Invoke(Steps x)
            {
                // F# union tags are zero-based case indexes, so 4 selects the fifth case of
                // reason's union type. Any other case returns false.
                if (x.reason.Tag == 4)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// A single shared instance, because the filter holds no state.
            /// </summary>
            internal static readonly StepFilter Instance = new Stores.StepFilter();
        }
    }
}

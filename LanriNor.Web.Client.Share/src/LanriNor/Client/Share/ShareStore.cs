using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Share
{
    /// <summary>
    /// The app store module (missing from the first commit; written from its callers): values every
    /// component of a scope shares, kept in Fun.Blazor's share store.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class ShareStore
    {
        /// <summary>
        /// The translations the client shows its texts with; every key shows as written until the
        /// start sets the loaded table.
        /// </summary>
        public static ChangeableValue<Fun.Blazor.I18n.I18n> GetI18n(IStoreManager store) =>
            store.CreateCVal("I18n", Fun.Blazor.I18n.I18n.Empty);
    }
}

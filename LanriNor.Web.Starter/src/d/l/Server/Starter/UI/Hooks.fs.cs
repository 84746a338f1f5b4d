/*
 * Holds the starter's config cache location, a relative path Starter/StarterConfigV3.cache built
 * once by the static constructor, and a mutable integer StateFlags that starts at zero.
 */
namespace d.l.Server.Starter.UI {
    using System.CodeDom;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    
    
    /// <summary>
    /// Represents the implementation of the UI.Hooks module
    /// </summary>
    internal static class Hooks {
        internal static readonly string ConfigPath;
        internal static int StateFlags = 0;
        
        static Hooks() {
            ConfigPath = Path.Combine("Starter", "StarterConfigV3.cache");
        }
    }
}

/*
 * Holds the tool and logistics API instances as internal fields of a serializable partial class
 * that implements ILogisticsComponent.
 */
namespace LanriNor.Client.Components {
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public partial class LogisticsComponent : global::LanriNor.Client.Components.ILogisticsComponent {
        internal ToolApi toolApi;
        
        internal LogisticsApi logisticsApi;
    }
}

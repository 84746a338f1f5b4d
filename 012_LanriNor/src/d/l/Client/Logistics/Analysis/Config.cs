using System;
using Fun.Blazor;

namespace d.l.Client.Logistics.Analysis; 
				   
internal static class Config 
{ 
    internal static readonly NodeRenderFragment ContentFragment;

    /// <summary>
    /// The config component is given a hook and an IShareStore.
    /// </summary>
    internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore>>> ShareStoreComponent;
}

using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using global::System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using MudBlazor;
using LanriNor.Client.Components;
#nullable disable
namespace ToolDuploColumns
{
    internal static partial class LocationDetailComponents
    {
        [Serializable]
        internal sealed class LocationIdPredicate : FSharpFunc<LanriNor.Share.Process.LocationPlaceCuo, bool>
        {
            [DebuggerNonUserCode]
            internal LocationIdPredicate(int id)
            {
                this.id = id;
            }
            
            public override bool Invoke(LanriNor.Share.Process.LocationPlaceCuo place)
            {
                return place.Id != id;
            }
            
            public int id;
        }
        
        [Serializable]
        internal sealed class LocationListFilter : FSharpFunc<FSharpList<LanriNor.Share.Process.LocationPlaceCuo>, FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>
        {
            [DebuggerNonUserCode]
            internal LocationListFilter(FSharpFunc<LanriNor.Share.Process.LocationPlaceCuo, bool> predicate)
            {
                this.predicate = predicate;
            }
            
            public override FSharpList<LanriNor.Share.Process.LocationPlaceCuo> Invoke(FSharpList<LanriNor.Share.Process.LocationPlaceCuo> list)
            {
                return ListModule.Filter<LanriNor.Share.Process.LocationPlaceCuo>(predicate, list);
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<LanriNor.Share.Process.LocationPlaceCuo, bool> predicate;
        }
        
        [Serializable]
        internal sealed class RemoveLocationHandler : FSharpFunc<Unit, Unit>
        {
            [DebuggerNonUserCode]
            internal RemoveLocationHandler(ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places, int id)
            {
                this.places = places;
                this.id = id;
            }
            
            public ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places;
            public int id;
            
            public override Unit Invoke(Unit unitVar0)
            {
                Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.LocationPlaceCuo>> state = places.Value;
                FSharpFunc<FSharpList<LanriNor.Share.Process.LocationPlaceCuo>, FSharpList<LanriNor.Share.Process.LocationPlaceCuo>> filter = new LocationListFilter(new LocationIdPredicate(id));
                Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.LocationPlaceCuo>> next;
                if (state is Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>.Loaded loaded)
                {
                    next = Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>.NewLoaded(filter.Invoke(loaded.Item));
                }
                else if (state is Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>.Reloading reloading)
                {
                    next = Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>.NewReloading(filter.Invoke(reloading.Item));
                }
                else if (state.IsLoading)
                {
                    next = Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>.Loading;
                }
                else
                {
                    next = Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>.NotStartYet;
                }
                places.Value = next;
                return null;
            }
        }
        
        [Serializable , CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
        internal static class NoWrapStyleRenderer
        {
            internal static int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", style.Append("white-space").Append(": ").Append("nowrap").Append("; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
                }
                return index + 1;
            }
        }
        
        [Serializable , CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class TranslatedTextRenderer
        {
            public TranslatedTextRenderer(Fun.Blazor.I18n.I18n i18n, string key)
            {
                this.i18n = i18n;
                this.key = key;
            }
            
            internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
            {
                string text = i18n.tran(key, Array.Empty<object>());
                b.AddContent(i, text);
                return i + 1;
            }
            
            public Fun.Blazor.I18n.I18n i18n;
            public string key;
        }
        
        [Serializable , CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class NodeFragmentRenderer
        {
            public NodeFragmentRenderer(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }
            
            internal void Invoke(RenderTreeBuilder tb)
            {
                content.Invoke(comp, tb, 0);
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment content;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;
        }
        
        [Serializable , CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class HeaderCellRenderer
        {
            public HeaderCellRenderer(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }
            
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudTh>(index);
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new NodeFragmentRenderer(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attributes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment content;
        }
        
        [Serializable , CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class ReadOnlyInputRenderer
        {
            public ReadOnlyInputRenderer(bool readOnly)
            {
                this.readOnly = readOnly;
            }
            
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "InputType", (object)InputType.Text);
                int next = index + 1;
                builder.AddAttribute(next, "ReadOnly", readOnly);
                return next + 1;
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool readOnly;
        }
        
        [Serializable , CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class ValueAttributeRenderer
        {
            public ValueAttributeRenderer(string value, AttrRenderFragment render)
            {
                this.value = value;
                this.render = render;
            }
            
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Value", (object)value);
                return next + 1;
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            public string value;
        }
        
        [Serializable , CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class LocationValueChangedHandler
        {
            public LocationValueChangedHandler(int locationId, ProcessApi processApi, ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places, FSharpFunc<string, LanriNor.Share.Process.LocationPlaceCuo> setter)
            {
                this.locationId = locationId;
                this.processApi = processApi;
                this.places = places;
                this.setter = setter;
            }
            
            internal Task Invoke(string value)
            {
                return SavePlace(locationId, processApi, places, setter.Invoke(value));
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int locationId;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ProcessApi processApi;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places;
            public FSharpFunc<string, LanriNor.Share.Process.LocationPlaceCuo> setter;
        }
        
        [Serializable , CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class EditableInputRenderer
        {
            public EditableInputRenderer(int locationId, ProcessApi processApi, bool canEdit, ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places, FSharpFunc<string, LanriNor.Share.Process.LocationPlaceCuo> setter, string value, IComponent comp)
            {
                this.locationId = locationId;
                this.processApi = processApi;
                this.canEdit = canEdit;
                this.places = places;
                this.setter = setter;
                this.value = value;
                this.comp = comp;
            }
            
            internal void Invoke(RenderTreeBuilder tb)
            {
                tb.OpenComponent<MudInput<string>>(0);
                bool readOnly = !canEdit;
                AttrRenderFragment readOnlyAttributes = new AttrRenderFragment(new ReadOnlyInputRenderer(readOnly).Invoke);
                AttrRenderFragment valueAttributes = new AttrRenderFragment(new ValueAttributeRenderer(value, readOnlyAttributes).Invoke);
                int next = valueAttributes.Invoke(comp, tb, 1);
                tb.AddAttribute<string>(next, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Func<string, Task>(new LocationValueChangedHandler(locationId, processApi, places, setter).Invoke)));
                tb.CloseComponent();
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int locationId;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ProcessApi processApi;
            public bool canEdit;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places;
            public FSharpFunc<string, LanriNor.Share.Process.LocationPlaceCuo> setter;
            public string value;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;
        }
        
        [Serializable , CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class TableCellRenderer
        {
            public TableCellRenderer(int locationId, ProcessApi processApi, bool canEdit, ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places, FSharpFunc<string, LanriNor.Share.Process.LocationPlaceCuo> setter, string value)
            {
                this.locationId = locationId;
                this.processApi = processApi;
                this.canEdit = canEdit;
                this.places = places;
                this.setter = setter;
                this.value = value;
            }
            
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudTd>(index);
                builder.AddAttribute(index + 1, "ChildContent", new RenderFragment(new EditableInputRenderer(locationId, processApi, canEdit, places, setter, value, comp).Invoke));
                builder.CloseComponent();
                return index + 2;
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int locationId;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ProcessApi processApi;
            public bool canEdit;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places;
            public FSharpFunc<string, LanriNor.Share.Process.LocationPlaceCuo> setter;
            public string value;
        }
        
        [Serializable]
        internal sealed class CellFragmentFactory : FSharpFunc<string, NodeRenderFragment>
        {
            [DebuggerNonUserCode]
            internal CellFragmentFactory(int locationId, ProcessApi processApi, bool canEdit, ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places, FSharpFunc<string, LanriNor.Share.Process.LocationPlaceCuo> setter)
            {
                this.locationId = locationId;
                this.processApi = processApi;
                this.canEdit = canEdit;
                this.places = places;
                this.setter = setter;
            }
            
            public override NodeRenderFragment Invoke(string value)
            {
                return new NodeRenderFragment(new TableCellRenderer(locationId, processApi, canEdit, places, setter, value).Invoke);
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int locationId;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ProcessApi processApi;
            public bool canEdit;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>> places;
            public FSharpFunc<string, LanriNor.Share.Process.LocationPlaceCuo> setter;
        }
        
        [Serializable , CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class ReadOnlyFlagRenderer
        {
            public ReadOnlyFlagRenderer(bool readOnly)
            {
                this.readOnly = readOnly;
            }
            
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "InputType", (object)InputType.Number);
                int next = index + 1;
                builder.AddAttribute(next, "ReadOnly", readOnly);
                return next + 1;
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool readOnly;
        }
        
        [Serializable , CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed partial class IndexedFragmentHolder
        {
            public IndexedFragmentHolder(int value, AttrRenderFragment render)
            {
                this.Value = value;
                this.render = render;
            }
            
            public int Value;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
        }
    }
}

/*
 * Supplies function objects that put a prepared multipart form body onto an outgoing HTTP request,
 * and a module of read-only accessors that hand out builder objects. Each attacher captures one
 * MultipartFormDataContent when it is built and, when invoked with an HttpRequestMessage, makes
 * that form the message's Content. The form must therefore be complete before the attacher is
 * built, and the attacher must run before the request is sent. The three attacher classes behave
 * the same way and differ only in name. The accessor module keeps no state of its own: each getter
 * returns a member of d.n.DashboardBlazor.
 */
namespace RenderFragments
{
  internal static class MultipartUploads
  {
    /// <summary>
    /// Subclassing FSharpFunc lets F# code call an instance like an ordinary function from
    /// HttpRequestMessage to unit, so it can be passed wherever a request-configuring callback is
    /// expected.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ContentAttacher : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Net.Http.HttpRequestMessage, global::Microsoft.FSharp.Core.Unit>
    {
      /// <summary>
      /// This field is public and writable, so whatever form it holds when Invoke runs is the one
      /// attached, not necessarily the one passed to the constructor.
      /// </summary>
      public global::System.Net.Http.MultipartFormDataContent content;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ContentAttacher(global::System.Net.Http.MultipartFormDataContent content) : base()
      { 
        this.content = content;
      }
      /// <summary>
      /// If msg is null, setting its Content throws a NullReferenceException. If the captured form
      /// is null, the request's Content is cleared rather than left unchanged.
      /// </summary>
      public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Net.Http.HttpRequestMessage msg)
      {
        // The cast is an upcast to HttpContent and cannot fail. The request now references the
        // same form object, and disposing the request also disposes its Content, so invoking one
        // attacher for two requests shares one form between them.
        msg.Content = (global::System.Net.Http.HttpContent)this.content;
        // F# represents its single unit value as null, so returning null is the normal result for
        // a unit-returning function.
        return null;
      }
    }
    /// <summary>
    /// Same behaviour as ContentAttacher: the captured form is set as the request body on Invoke
    /// and the call returns unit.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ContentAttacherSecond : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Net.Http.HttpRequestMessage, global::Microsoft.FSharp.Core.Unit>
    {
      public global::System.Net.Http.MultipartFormDataContent content;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ContentAttacherSecond(global::System.Net.Http.MultipartFormDataContent content) : base()
      { 
        this.content = content;
      }
      /// <summary>
      /// Replaces any Content the request already had, so the order of request-configuring
      /// callbacks decides which body wins.
      /// </summary>
      public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Net.Http.HttpRequestMessage msg)
      {
        msg.Content = (global::System.Net.Http.HttpContent)this.content;
        return null;
      }
    }
    /// <summary>
    /// A third attacher with the same capture-then-assign behaviour as the two above.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ContentAttacherThird : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Net.Http.HttpRequestMessage, global::Microsoft.FSharp.Core.Unit>
    {
      public global::System.Net.Http.MultipartFormDataContent content;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ContentAttacherThird(global::System.Net.Http.MultipartFormDataContent content) : base()
      { 
        this.content = content;
      }
      public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Net.Http.HttpRequestMessage msg)
      {
        // The same upcast and assignment as in the classes above, which shares this form object
        // with the request.
        msg.Content = (global::System.Net.Http.HttpContent)this.content;
        return null;
      }
    }
  }
}

namespace DevExpress.DashboardBlazor
{
  /// <summary>
  /// AutoOpen makes F# code that opens DevExpress.DashboardBlazor see these builders without
  /// qualifying them by the module name.
  /// </summary>
  [global::Microsoft.FSharp.Core.AutoOpenAttribute]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static class DslCEInstances
  {
    /// <summary>
    /// The Value mapping makes F# treat each getter as a module-level value instead of a property.
    /// Callers therefore write DashboardBuilder, not a property access.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.DashboardBuilderCe DashboardBuilder
    {
      get
      {
        // The getter computes nothing. It returns whatever d.n.DashboardBlazor.SectionOne holds
        // each time it is read, and every accessor below follows the same pattern.
        return global::d.n.DashboardBlazor.SectionOne;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.DataSourceBuilderCe DataSourceBuilder
    {
      get
      {
        return global::d.n.DashboardBlazor.SectionTwo;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.PanelBuilderCe PanelBuilder
    {
      get
      {
        // PanelBuilder reads SectionThree. Each accessor is paired with a differently named
        // Section member, so a new builder needs its own member added there as well.
        return global::d.n.DashboardBlazor.SectionThree;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.ChartBuilderCe ChartBuilder
    {
      get
      {
        return global::d.n.DashboardBlazor.SectionFour;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.GridBuilderCe GridBuilder
    {
      get
      {
        return global::d.n.DashboardBlazor.SectionFive;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.GaugeBuilderCe GaugeBuilder
    {
      get
      {
        return global::d.n.DashboardBlazor.SectionSix;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.MapBuilderCe MapBuilder
    {
      get
      {
        return global::d.n.DashboardBlazor.SectionSeven;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.PivotBuilderCe PivotBuilder
    {
      get
      {
        // The eighth accessor, PivotBuilder, reads SectionEight. The ordinal in each member name
        // matches the accessor's position in this module.
        return global::d.n.DashboardBlazor.SectionEight;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.TextBuilderCe TextBuilder
    {
      get
      {
        return global::d.n.DashboardBlazor.SectionNine;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.ImageBuilderCe ImageBuilder
    {
      get
      {
        return global::d.n.DashboardBlazor.SectionTen;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.FilterBuilderCe FilterBuilder
    {
      get
      {
        return global::d.n.DashboardBlazor.SectionEleven;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.ParameterBuilderCe ParameterBuilder
    {
      get
      {
        // Reads SectionTwelve. Changing the type it returns means changing this declared property
        // type too, because the getter performs no conversion.
        return global::d.n.DashboardBlazor.SectionTwelve;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.LayoutBuilderCe LayoutBuilder
    {
      get
      {
        return global::d.n.DashboardBlazor.SectionThirteen;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.ColumnBuilderCe ColumnBuilder
    {
      get
      {
        return global::d.n.DashboardBlazor.SectionFourteen;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.SeriesBuilderCe SeriesBuilder
    {
      get
      {
        return global::d.n.DashboardBlazor.SectionFifteen;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.AxisBuilderCe AxisBuilder
    {
      get
      {
        // Reads SectionSixteen for AxisBuilder.
        return global::d.n.DashboardBlazor.SectionSixteen;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.LegendBuilderCe LegendBuilder
    {
      get
      {
        return global::d.n.DashboardBlazor.SectionSeventeen;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.TooltipBuilderCe TooltipBuilder
    {
      get
      {
        // TooltipBuilder is the last of the eighteen accessors and reads SectionEighteen.
        return global::d.n.DashboardBlazor.SectionEighteen;
      }
    }
  }
}

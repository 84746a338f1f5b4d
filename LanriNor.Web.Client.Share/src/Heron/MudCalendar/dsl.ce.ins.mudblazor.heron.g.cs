namespace Heron.MudCalendar {
  using Microsoft.FSharp.Core;
  
  
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  [Microsoft.FSharp.Core.AutoOpenAttribute()]
  public static class DslCEInstances {
    
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.EventBuilder EventBuilderInstance {
      get {
        return global::AutocompleteRendering.Dsl.MudCalendar.EventBuilder;
      }
    }
    
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.TaskBuilder TaskBuilderInstance {
      get {
        return global::AutocompleteRendering.Dsl.MudCalendar.TaskBuilder;
      }
    }
    
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.ResourceBuilder ResourceBuilderInstance {
      get {
        return global::AutocompleteRendering.Dsl.MudCalendar.ResourceBuilder;
      }
    }
    
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.ScheduleBuilder ScheduleBuilderInstance {
      get {
        return global::AutocompleteRendering.Dsl.MudCalendar.ScheduleBuilder;
      }
    }
    
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.ReminderBuilder ReminderBuilderInstance {
      get {
        return global::AutocompleteRendering.Dsl.MudCalendar.ReminderBuilder;
      }
    }
    
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.RecurrenceBuilder RecurrenceBuilderInstance {
      get {
        return global::AutocompleteRendering.Dsl.MudCalendar.RecurrenceBuilder;
      }
    }
    
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.AttendeeBuilder AttendeeBuilderInstance {
      get {
        return global::AutocompleteRendering.Dsl.MudCalendar.AttendeeBuilder;
      }
    }
    
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.LocationBuilder LocationBuilderInstance {
      get {
        return global::AutocompleteRendering.Dsl.MudCalendar.LocationBuilder;
      }
    }
    
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.NoteBuilder NoteBuilderInstance {
      get {
        return global::AutocompleteRendering.Dsl.MudCalendar.NoteBuilder;
      }
    }
    
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::DslCE.CalendarViewBuilder CalendarViewBuilderInstance {
      get {
        return global::AutocompleteRendering.Dsl.MudCalendar.CalendarViewBuilder;
      }
    }
  }
}

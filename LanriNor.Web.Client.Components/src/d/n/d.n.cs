/*
 * Builds the attribute list that a Blazor render tree gives to a dashboard component, one
 * attribute per small wrapper object. Most wrappers hold an earlier AttrRenderFragment and run it
 * first. Each then writes its own named attribute at the sequence number that fragment returned
 * and hands back that number plus one, so a chain of wrappers produces an unbroken run of sequence
 * numbers. Event wrappers turn F# functions into EventCallback values whose receiver is the
 * component being rendered, in a plain form and a task-returning form. The WithChanged classes
 * write a value and its Changed callback at two consecutive numbers, and the Chained classes run
 * one fragment and then a second one from where the first stopped. The static section objects and
 * the counter are the only state shared between calls; every other field belongs to one wrapper
 * instance.
 */
using System;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;

namespace d.n
{
  /// <summary>
  /// Holds the wrapper classes as nested types. Their fields are public and assignable, so Invoke
  /// reads whatever the fields hold when it runs, not what was passed to the constructor.
  /// </summary>
  internal static class DashboardBlazor
  {
    /// <summary>
    /// The eighteen section objects are created once, when the class is first initialized, and
    /// every caller in the process shares them. readonly stops the fields being reassigned but does
    /// not stop the objects they point to from being changed.
    /// </summary>
    internal static readonly DevExpress.DashboardBlazor.DslCE.DashboardDslSectionOne SectionOne = new DevExpress.DashboardBlazor.DslCE.DashboardDslSectionOne();
    internal static readonly DevExpress.DashboardBlazor.DslCE.DashboardDslSectionTwo SectionTwo = new DevExpress.DashboardBlazor.DslCE.DashboardDslSectionTwo();
    internal static readonly DevExpress.DashboardBlazor.DslCE.DashboardDslSectionThree SectionThree = new DevExpress.DashboardBlazor.DslCE.DashboardDslSectionThree();
    internal static readonly DevExpress.DashboardBlazor.DslCE.DashboardDslSectionFour SectionFour = new DevExpress.DashboardBlazor.DslCE.DashboardDslSectionFour();
    internal static readonly DevExpress.DashboardBlazor.DslCE.DashboardDslSectionFive SectionFive = new DevExpress.DashboardBlazor.DslCE.DashboardDslSectionFive();
    internal static readonly DevExpress.DashboardBlazor.DslCE.DashboardDslSectionSix SectionSix = new DevExpress.DashboardBlazor.DslCE.DashboardDslSectionSix();
    internal static readonly DevExpress.DashboardBlazor.DslCE.DashboardDslSectionSeven SectionSeven = new DevExpress.DashboardBlazor.DslCE.DashboardDslSectionSeven();
    internal static readonly DevExpress.DashboardBlazor.DslCE.DashboardDslSectionEight SectionEight = new DevExpress.DashboardBlazor.DslCE.DashboardDslSectionEight();
    internal static readonly DevExpress.DashboardBlazor.DslCE.DashboardDslSectionNine SectionNine = new DevExpress.DashboardBlazor.DslCE.DashboardDslSectionNine();
    internal static readonly DevExpress.DashboardBlazor.DslCE.DashboardDslSectionTen SectionTen = new DevExpress.DashboardBlazor.DslCE.DashboardDslSectionTen();
    internal static readonly DevExpress.DashboardBlazor.DslCE.DashboardDslSectionEleven SectionEleven = new DevExpress.DashboardBlazor.DslCE.DashboardDslSectionEleven();
    internal static readonly DevExpress.DashboardBlazor.DslCE.DashboardDslSectionTwelve SectionTwelve = new DevExpress.DashboardBlazor.DslCE.DashboardDslSectionTwelve();
    internal static readonly DevExpress.DashboardBlazor.DslCE.DashboardDslSectionThirteen SectionThirteen = new DevExpress.DashboardBlazor.DslCE.DashboardDslSectionThirteen();
    internal static readonly DevExpress.DashboardBlazor.DslCE.DashboardDslSectionFourteen SectionFourteen = new DevExpress.DashboardBlazor.DslCE.DashboardDslSectionFourteen();
    internal static readonly DevExpress.DashboardBlazor.DslCE.DashboardDslSectionFifteen SectionFifteen = new DevExpress.DashboardBlazor.DslCE.DashboardDslSectionFifteen();
    internal static readonly DevExpress.DashboardBlazor.DslCE.DashboardDslSectionSixteen SectionSixteen = new DevExpress.DashboardBlazor.DslCE.DashboardDslSectionSixteen();
    internal static readonly DevExpress.DashboardBlazor.DslCE.DashboardDslSectionSeventeen SectionSeventeen = new DevExpress.DashboardBlazor.DslCE.DashboardDslSectionSeventeen();
    internal static readonly DevExpress.DashboardBlazor.DslCE.DashboardDslSectionEighteen SectionEighteen = new DevExpress.DashboardBlazor.DslCE.DashboardDslSectionEighteen();
    internal static int ComponentCounter;
    /// <summary>
    /// Appends Unregister = true after whatever the wrapped fragment wrote. It takes no value, so
    /// it writes true on every render, unlike UnregisterFlagFragment, which writes the bool it was
    /// given.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UnregisterFragment
    {
      /// <summary>
      /// The fragment that runs before this one; the number it returns decides where Unregister is
      /// placed.
      /// </summary>
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Stores the fragment as given, with no null check; a null fragment fails only when Invoke
      /// runs.
      /// </summary>
      public UnregisterFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      /// <summary>
      /// Has the same parameters and return type as the wrapped fragment's Invoke: comp is the
      /// component being rendered, builder is the tree being built, and index is the next free
      /// sequence number.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The wrapped fragment runs first, so its attributes come earlier in the tree and this
        // method learns the first number it did not use.
        var newIndex = render.Invoke(comp, builder, index);
        // Casting true to object selects the object overload of AddAttribute; the value is fixed,
        // so every render writes the same frame.
        builder.AddAttribute(newIndex, (string)"Unregister", (object)true);
        // Returns one past the number just used. If the wrapped fragment returns 4, Unregister
        // goes at 4 and 5 is handed on, and the next fragment must start there so no two frames
        // share a number. With unchecked arithmetic, an index of int.MaxValue would wrap to
        // int.MinValue here; nothing guards against it.
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes Unregister with a bool chosen by the caller, so false can be sent as well as true.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UnregisterFlagFragment
    {
      /// <summary>
      /// The earlier fragment whose returned number this class continues from.
      /// </summary>
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Set in the constructor; because the field is public, a later assignment changes what the
      /// next render writes.
      /// </summary>
      public bool Value;

      public UnregisterFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        // Keeps the fragment together with the value so that both are available at render time,
        // not at construction.
        this.render = render;
        this.Value = value;
      }

      /// <summary>
      /// Called once per render; the value it writes is read from the field at that moment.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // Any attributes the wrapped fragment adds take the numbers from index up to, but not
        // including, newIndex.
        var newIndex = render.Invoke(comp, builder, index);
        // Value is typed bool, so overload resolution picks the bool overload of AddAttribute
        // instead of the object overload used by the fixed-true twin.
        builder.AddAttribute(newIndex, (string)"Unregister",Value);
        // If index is 0 and the wrapped fragment writes nothing and returns 0, Unregister lands at
        // 0 and this method returns 1.
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Appends AllowExportDashboard = true after the wrapped fragment's output; this is the form
    /// used when no value is supplied.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AllowExportDashboardFragment
    {
      /// <summary>
      /// The fragment to run first; nothing else here decides the sequence number.
      /// </summary>
      public Fun.Blazor.AttrRenderFragment render;

      public AllowExportDashboardFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The caller's index goes only to the wrapped fragment; this class never writes at index
        // directly.
        var newIndex = render.Invoke(comp, builder, index);
        // Written after the wrapped fragment, so this frame follows that fragment's frames.
        builder.AddAttribute(newIndex, (string)"AllowExportDashboard", (object)true);
        // If the wrapped fragment returns 7, the attribute sits at 7 and 8 is returned.
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Bool-valued twin of AllowExportDashboardFragment; the caller chooses true or false.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AllowExportDashboardFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// The flag to write, fixed at construction unless the public field is reassigned.
      /// </summary>
      public bool Value;

      public AllowExportDashboardFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // Runs the earlier fragment before writing, as every single-attribute wrapper here does.
        var newIndex = render.Invoke(comp, builder, index);
        // Uses the same attribute name as the fixed-true twin, so either form targets the same
        // parameter.
        builder.AddAttribute(newIndex, (string)"AllowExportDashboard",Value);
        // Consumes exactly one sequence number.
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Fixed-true writer for AllowExportDashboardItems. The name differs from AllowExportDashboard
    /// only by the Items suffix, and each class writes exactly one of the two.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AllowExportDashboardItemsFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public AllowExportDashboardItemsFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // newIndex can be larger than index by however many frames the wrapped fragment wrote.
        var newIndex = render.Invoke(comp, builder, index);
        // The position comes from the wrapped fragment's result, with no offset of its own.
        builder.AddAttribute(newIndex, (string)"AllowExportDashboardItems", (object)true);
        // Leaves room for exactly one frame from this class.
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes AllowExportDashboardItems with the bool captured at construction.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AllowExportDashboardItemsFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// A plain bool, so there is no third state between on and off.
      /// </summary>
      public bool Value;

      public AllowExportDashboardItemsFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // If index is 2 and the wrapped fragment writes two attributes and returns 4, this frame
        // gets 4 and the method returns 5.
        builder.AddAttribute(newIndex, (string)"AllowExportDashboardItems",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Behaves exactly like UnregisterFragment: it runs the wrapped fragment, then writes
    /// Unregister = true. It is still a distinct type even though its Invoke is the same.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UnregisterFragmentSecond
    {
      public Fun.Blazor.AttrRenderFragment render;

      public UnregisterFragmentSecond(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The wrapped fragment runs first, so anything it writes, including its own Unregister,
        // comes before this frame.
        var newIndex = render.Invoke(comp, builder, index);
        // The number comes from the wrapped fragment, never straight from the caller's index.
        builder.AddAttribute(newIndex, (string)"Unregister", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Same as UnregisterFlagFragment: it writes Unregister with whichever bool was passed in.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UnregisterFlagFragmentSecond
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Can be changed after construction because it is a public field.
      /// </summary>
      public bool Value;

      public UnregisterFlagFragmentSecond(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // There is no branch on Value here: false is passed to AddAttribute the same way true is.
        builder.AddAttribute(newIndex, (string)"Unregister",Value);
        // Returns newIndex + 1 whatever the value was.
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Turns EnableCustomSql on by writing a boxed true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class EnableCustomSqlFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public EnableCustomSqlFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The wrapped fragment's attributes take the numbers from index onward.
        var newIndex = render.Invoke(comp, builder, index);
        // The literal true is boxed again on every render, which allocates a new object each time.
        builder.AddAttribute(newIndex, (string)"EnableCustomSql", (object)true);
        // One number is used and the next one is returned.
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes EnableCustomSql with the bool captured at construction.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class EnableCustomSqlFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Value given by the caller and kept until the public field is reassigned.
      /// </summary>
      public bool Value;

      public EnableCustomSqlFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The bool overload is used because Value is statically a bool.
        builder.AddAttribute(newIndex, (string)"EnableCustomSql",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes AllowCreateNewJsonConnection = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AllowCreateNewJsonConnectionFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public AllowCreateNewJsonConnectionFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The value is fixed at true; use the Flag form to send false.
        builder.AddAttribute(newIndex, (string)"AllowCreateNewJsonConnection", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Bool-valued twin that writes AllowCreateNewJsonConnection from Value.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AllowCreateNewJsonConnectionFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public AllowCreateNewJsonConnectionFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Same attribute name as the fixed-true class, written at the number the wrapped fragment
        // returned.
        builder.AddAttribute(newIndex, (string)"AllowCreateNewJsonConnection",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes ShowTitle from a DefaultBoolean instead of a bool. Unlike the flag classes there is
    /// no fixed-value twin, so the caller always supplies the value.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ShowTitleFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// An enum value. Boxing keeps its enum type, so the receiver gets a DefaultBoolean, not an
      /// int.
      /// </summary>
      public DevExpress.Utils.DefaultBoolean Value;

      public ShowTitleFragment(Fun.Blazor.AttrRenderFragment render, DevExpress.Utils.DefaultBoolean value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The explicit object cast boxes the enum and selects the object overload.
        builder.AddAttribute(newIndex, (string)"ShowTitle",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes Resolution as a boxed int. There is no range check, so zero or negative numbers reach
    /// the component unchanged.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ResolutionFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// The number to write, kept exactly as given.
      /// </summary>
      public int Value;

      public ResolutionFragment(Fun.Blazor.AttrRenderFragment render, int value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // For example, with Value 300 and a wrapped fragment that returns 2, Resolution = 300 goes
        // at 2 and 3 is returned.
        builder.AddAttribute(newIndex, (string)"Resolution",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes the attribute named Format with a DashboardExportImageFormat.
    /// ExcelImageFormatFragment uses the same name with a different enum, so the class chosen
    /// decides which boxed type the receiver gets under Format.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ImageFormatFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Enum value, boxed with its own type when written.
      /// </summary>
      public DevExpress.DashboardCommon.DashboardExportImageFormat Value;

      public ImageFormatFragment(Fun.Blazor.AttrRenderFragment render, DevExpress.DashboardCommon.DashboardExportImageFormat value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The attribute name is Format, not ImageFormat; the class name and the attribute name
        // differ.
        builder.AddAttribute(newIndex, (string)"Format",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes ScaleFactor as a boxed float. A double held by the caller has to be narrowed to float
    /// before it can be passed in.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ScaleFactorFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Single-precision value with no range check; zero, negative or NaN values pass through.
      /// </summary>
      public float Value;

      public ScaleFactorFragment(Fun.Blazor.AttrRenderFragment render, float value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // For example, a Value of 1.5f is boxed as a Single with value 1.5 and placed at the
        // number the wrapped fragment returned.
        builder.AddAttribute(newIndex, (string)"ScaleFactor",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes ExportFilters = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ExportFiltersFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public ExportFiltersFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The value is fixed; the sequence number comes from the wrapped fragment.
        builder.AddAttribute(newIndex, (string)"ExportFilters", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes ExportFilters with a caller-chosen bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ExportFiltersFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public ExportFiltersFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Uses the bool overload, with the same name as the fixed-true form.
        builder.AddAttribute(newIndex, (string)"ExportFilters",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes ExportParameters = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ExportParametersFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public ExportParametersFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The boxed true and the one number it uses are the only things this class adds.
        builder.AddAttribute(newIndex, (string)"ExportParameters", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes ExportParameters from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ExportParametersFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public ExportParametersFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The same name as the fixed form, so either one targets the same parameter.
        builder.AddAttribute(newIndex, (string)"ExportParameters",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes IncludeHiddenParameters = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IncludeHiddenParametersFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public IncludeHiddenParametersFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Placed right after the wrapped fragment's last frame.
        builder.AddAttribute(newIndex, (string)"IncludeHiddenParameters", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes IncludeHiddenParameters from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IncludeHiddenParametersFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public IncludeHiddenParametersFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Value goes through as a bool, whether it is true or false.
        builder.AddAttribute(newIndex, (string)"IncludeHiddenParameters",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes PaperKind using the enum from System.Drawing.Printing, boxed so the receiver gets the
    /// enum type.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PaperKindFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Any value of the enum is accepted, including values that are not named members, since C#
      /// enums allow any value of the underlying type.
      /// </summary>
      public PaperKind Value;

      public PaperKindFragment(Fun.Blazor.AttrRenderFragment render, PaperKind value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The enum is boxed by the object cast, which selects the object overload.
        builder.AddAttribute(newIndex, (string)"PaperKind",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes PageLayout from a DashboardExportPageLayout value.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PageLayoutFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Enum value with no check; written as given.
      /// </summary>
      public DevExpress.DashboardCommon.DashboardExportPageLayout Value;

      public PageLayoutFragment(Fun.Blazor.AttrRenderFragment render, DevExpress.DashboardCommon.DashboardExportPageLayout value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Takes the number after the wrapped fragment's frames and returns the next one.
        builder.AddAttribute(newIndex, (string)"PageLayout",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes DocumentScaleMode from a DashboardExportDocumentScaleMode value.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DocumentScaleModeFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Enum value, boxed with its type preserved when written.
      /// </summary>
      public DevExpress.DashboardCommon.DashboardExportDocumentScaleMode Value;

      public DocumentScaleModeFragment(Fun.Blazor.AttrRenderFragment render, DevExpress.DashboardCommon.DashboardExportDocumentScaleMode value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Consumes one number after the wrapped fragment.
        builder.AddAttribute(newIndex, (string)"DocumentScaleMode",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Identical to ScaleFactorFragment: a float written as ScaleFactor after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ScaleFactorFragmentSecond
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Single-precision value, boxed on write, with no range check.
      /// </summary>
      public float Value;

      public ScaleFactorFragmentSecond(Fun.Blazor.AttrRenderFragment render, float value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The same name as in ScaleFactorFragment; if both are in one chain, two ScaleFactor
        // frames are written, in chain order.
        builder.AddAttribute(newIndex, (string)"ScaleFactor",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes AutoFitPageCount as a boxed int.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AutoFitPageCountFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Any int is accepted, including zero and negative numbers.
      /// </summary>
      public int Value;

      public AutoFitPageCountFragment(Fun.Blazor.AttrRenderFragment render, int value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // For example, a Value of 2 after a fragment that returned 5 is written at 5, and 6 is
        // returned.
        builder.AddAttribute(newIndex, (string)"AutoFitPageCount",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Identical to ShowTitleFragment: it writes ShowTitle from a DefaultBoolean after the wrapped
    /// fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ShowTitleFragmentSecond
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// The enum value to box and write.
      /// </summary>
      public DevExpress.Utils.DefaultBoolean Value;

      public ShowTitleFragmentSecond(Fun.Blazor.AttrRenderFragment render, DevExpress.Utils.DefaultBoolean value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The same attribute name as ShowTitleFragment, so the two forms are interchangeable.
        builder.AddAttribute(newIndex, (string)"ShowTitle",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes DashboardStatePosition from a DashboardStateExportPosition.
    /// ExcelDashboardStatePositionFragment writes the same name with a different enum type.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DashboardStatePositionFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Enum value, boxed so its concrete type reaches the receiver.
      /// </summary>
      public DevExpress.DashboardCommon.DashboardStateExportPosition Value;

      public DashboardStatePositionFragment(Fun.Blazor.AttrRenderFragment render, DevExpress.DashboardCommon.DashboardStateExportPosition value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The boxed type here differs from the Excel variant even though the name is the same.
        builder.AddAttribute(newIndex, (string)"DashboardStatePosition",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes CardAutoArrangeContent = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CardAutoArrangeContentFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public CardAutoArrangeContentFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Fixed true, boxed on every render.
        builder.AddAttribute(newIndex, (string)"CardAutoArrangeContent", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes CardAutoArrangeContent from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CardAutoArrangeContentFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public CardAutoArrangeContentFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The bool overload is chosen by the static type of Value.
        builder.AddAttribute(newIndex, (string)"CardAutoArrangeContent",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes ChartSizeMode from a ChartExportSizeMode value.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChartSizeModeFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Enum value, written as given.
      /// </summary>
      public DevExpress.DashboardCommon.ChartExportSizeMode Value;

      public ChartSizeModeFragment(Fun.Blazor.AttrRenderFragment render, DevExpress.DashboardCommon.ChartExportSizeMode value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Placed after the wrapped fragment's frames.
        builder.AddAttribute(newIndex, (string)"ChartSizeMode",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes ChartAutomaticPageLayout = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChartAutomaticPageLayoutFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public ChartAutomaticPageLayoutFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // A single fixed frame; the returned number grows by one.
        builder.AddAttribute(newIndex, (string)"ChartAutomaticPageLayout", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes ChartAutomaticPageLayout from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChartAutomaticPageLayoutFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public ChartAutomaticPageLayoutFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The same name as the fixed form; false is written, not skipped, at this level.
        builder.AddAttribute(newIndex, (string)"ChartAutomaticPageLayout",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes GaugeAutoArrangeContent = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GaugeAutoArrangeContentFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public GaugeAutoArrangeContentFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The number comes from the wrapped fragment's return value.
        builder.AddAttribute(newIndex, (string)"GaugeAutoArrangeContent", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes GaugeAutoArrangeContent from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GaugeAutoArrangeContentFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public GaugeAutoArrangeContentFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The bool overload of AddAttribute.
        builder.AddAttribute(newIndex, (string)"GaugeAutoArrangeContent",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes GridFitToPageWidth = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GridFitToPageWidthFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public GridFitToPageWidthFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The boxed true goes at the first number the wrapped fragment left free.
        builder.AddAttribute(newIndex, (string)"GridFitToPageWidth", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes GridFitToPageWidth from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GridFitToPageWidthFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public GridFitToPageWidthFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Written whatever the value is, then one number is consumed.
        builder.AddAttribute(newIndex, (string)"GridFitToPageWidth",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes GridPrintHeadersOnEveryPage = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GridPrintHeadersOnEveryPageFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public GridPrintHeadersOnEveryPageFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // A fixed value; to send false, use the Flag form instead.
        builder.AddAttribute(newIndex, (string)"GridPrintHeadersOnEveryPage", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes GridPrintHeadersOnEveryPage from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GridPrintHeadersOnEveryPageFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public GridPrintHeadersOnEveryPageFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The same name as the fixed form, using the bool overload.
        builder.AddAttribute(newIndex, (string)"GridPrintHeadersOnEveryPage",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes MapSizeMode from a MapExportSizeMode value.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MapSizeModeFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Enum value kept as given.
      /// </summary>
      public DevExpress.DashboardCommon.MapExportSizeMode Value;

      public MapSizeModeFragment(Fun.Blazor.AttrRenderFragment render, DevExpress.DashboardCommon.MapExportSizeMode value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Boxed on write and placed after the wrapped fragment.
        builder.AddAttribute(newIndex, (string)"MapSizeMode",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes MapAutomaticPageLayout = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MapAutomaticPageLayoutFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public MapAutomaticPageLayoutFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Uses one sequence number.
        builder.AddAttribute(newIndex, (string)"MapAutomaticPageLayout", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes MapAutomaticPageLayout from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MapAutomaticPageLayoutFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public MapAutomaticPageLayoutFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Passes Value through the bool overload.
        builder.AddAttribute(newIndex, (string)"MapAutomaticPageLayout",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes PieAutoArrangeContent = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PieAutoArrangeContentFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public PieAutoArrangeContentFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The fixed true is boxed and placed at newIndex.
        builder.AddAttribute(newIndex, (string)"PieAutoArrangeContent", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes PieAutoArrangeContent from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PieAutoArrangeContentFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public PieAutoArrangeContentFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // No condition on Value; it is always written.
        builder.AddAttribute(newIndex, (string)"PieAutoArrangeContent",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes PivotPrintHeadersOnEveryPage = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PivotPrintHeadersOnEveryPageFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public PivotPrintHeadersOnEveryPageFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Follows the wrapped fragment's frames directly.
        builder.AddAttribute(newIndex, (string)"PivotPrintHeadersOnEveryPage", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes PivotPrintHeadersOnEveryPage from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PivotPrintHeadersOnEveryPageFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public PivotPrintHeadersOnEveryPageFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The bool overload, with one number consumed.
        builder.AddAttribute(newIndex, (string)"PivotPrintHeadersOnEveryPage",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes RangeFilterSizeMode from a RangeFilterExportSizeMode value.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RangeFilterSizeModeFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Enum value, boxed with its type preserved.
      /// </summary>
      public DevExpress.DashboardCommon.RangeFilterExportSizeMode Value;

      public RangeFilterSizeModeFragment(Fun.Blazor.AttrRenderFragment render, DevExpress.DashboardCommon.RangeFilterExportSizeMode value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Placed at the number the wrapped fragment returned.
        builder.AddAttribute(newIndex, (string)"RangeFilterSizeMode",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes RangeFilterAutomaticPageLayout = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RangeFilterAutomaticPageLayoutFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public RangeFilterAutomaticPageLayoutFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // A fixed boxed true.
        builder.AddAttribute(newIndex, (string)"RangeFilterAutomaticPageLayout", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes RangeFilterAutomaticPageLayout from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RangeFilterAutomaticPageLayoutFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public RangeFilterAutomaticPageLayoutFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The same name as the fixed form.
        builder.AddAttribute(newIndex, (string)"RangeFilterAutomaticPageLayout",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes TreemapSizeMode from a TreemapExportSizeMode value.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TreemapSizeModeFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Enum value written as given.
      /// </summary>
      public DevExpress.DashboardCommon.TreemapExportSizeMode Value;

      public TreemapSizeModeFragment(Fun.Blazor.AttrRenderFragment render, DevExpress.DashboardCommon.TreemapExportSizeMode value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Boxed through the object cast.
        builder.AddAttribute(newIndex, (string)"TreemapSizeMode",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes TreemapAutomaticPageLayout = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TreemapAutomaticPageLayoutFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public TreemapAutomaticPageLayoutFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // One fixed frame after the wrapped fragment.
        builder.AddAttribute(newIndex, (string)"TreemapAutomaticPageLayout", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes TreemapAutomaticPageLayout from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TreemapAutomaticPageLayoutFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public TreemapAutomaticPageLayoutFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The bool overload, with the number advanced by one.
        builder.AddAttribute(newIndex, (string)"TreemapAutomaticPageLayout",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Same as ExportFiltersFragment: ExportFilters = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ExportFiltersFragmentSecond
    {
      public Fun.Blazor.AttrRenderFragment render;

      public ExportFiltersFragmentSecond(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // If this and ExportFiltersFragment are both chained, each writes its own ExportFilters
        // frame, in chain order.
        builder.AddAttribute(newIndex, (string)"ExportFilters", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Same as ExportFiltersFlagFragment: writes ExportFilters from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ExportFiltersFlagFragmentSecond
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public ExportFiltersFlagFragmentSecond(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The bool overload, at the number from the wrapped fragment.
        builder.AddAttribute(newIndex, (string)"ExportFilters",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Same as ExportParametersFragment: ExportParameters = true.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ExportParametersFragmentSecond
    {
      public Fun.Blazor.AttrRenderFragment render;

      public ExportParametersFragmentSecond(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // One fixed frame.
        builder.AddAttribute(newIndex, (string)"ExportParameters", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Same as ExportParametersFlagFragment: writes ExportParameters from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ExportParametersFlagFragmentSecond
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public ExportParametersFlagFragmentSecond(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Written whether Value is true or false.
        builder.AddAttribute(newIndex, (string)"ExportParameters",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Same as IncludeHiddenParametersFragment: IncludeHiddenParameters = true.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IncludeHiddenParametersFragmentSecond
    {
      public Fun.Blazor.AttrRenderFragment render;

      public IncludeHiddenParametersFragmentSecond(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Placed after the wrapped fragment's frames.
        builder.AddAttribute(newIndex, (string)"IncludeHiddenParameters", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Same as IncludeHiddenParametersFlagFragment: writes the flag from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IncludeHiddenParametersFlagFragmentSecond
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public IncludeHiddenParametersFlagFragmentSecond(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The bool overload, with one number consumed.
        builder.AddAttribute(newIndex, (string)"IncludeHiddenParameters",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes DashboardAutomaticPageLayout = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DashboardAutomaticPageLayoutFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public DashboardAutomaticPageLayoutFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // A fixed boxed true.
        builder.AddAttribute(newIndex, (string)"DashboardAutomaticPageLayout", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes DashboardAutomaticPageLayout from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DashboardAutomaticPageLayoutFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public DashboardAutomaticPageLayoutFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The same name as the fixed form.
        builder.AddAttribute(newIndex, (string)"DashboardAutomaticPageLayout",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes Name as a string attribute.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class NameFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Not checked, so null or an empty string is passed on as the attribute value.
      /// </summary>
      public string Value;

      public NameFragment(Fun.Blazor.AttrRenderFragment render, string value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The object cast selects the object overload; a string needs no boxing.
        builder.AddAttribute(newIndex, (string)"Name",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes GdiCharSet as a boxed byte, so the value is limited to 0 through 255 by its type.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GdiCharSetFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Byte value; the caller has to narrow any larger integer before passing it in.
      /// </summary>
      public byte Value;

      public GdiCharSetFragment(Fun.Blazor.AttrRenderFragment render, byte value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Boxed as a Byte, not an Int32, so the receiver gets the exact type.
        builder.AddAttribute(newIndex, (string)"GdiCharSet",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes UseCustomFontInfo = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UseCustomFontInfoFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public UseCustomFontInfoFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // A fixed frame, consuming one number.
        builder.AddAttribute(newIndex, (string)"UseCustomFontInfo", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes UseCustomFontInfo from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UseCustomFontInfoFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public UseCustomFontInfoFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Passes Value through the bool overload.
        builder.AddAttribute(newIndex, (string)"UseCustomFontInfo",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes RequestHttpHeaders as a dictionary of string keys and string values.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RequestHttpHeadersFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Holds the caller's dictionary by reference. Entries the caller adds or removes later are
      /// visible through this field the next time Invoke runs.
      /// </summary>
      public Dictionary<string, string> Value2;

      public RequestHttpHeadersFragment(Fun.Blazor.AttrRenderFragment render, Dictionary<string, string> value) : base() 
      {
        this.render = render;
        // Stores the reference only; no copy is made here.
        this.Value2 = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The dictionary is passed as an object; a null dictionary goes through unchanged.
        builder.AddAttribute(newIndex, (string)"RequestHttpHeaders",(object)Value2);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// A third class identical to UnregisterFragment: Unregister = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UnregisterFragmentThird
    {
      public Fun.Blazor.AttrRenderFragment render;

      public UnregisterFragmentThird(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // A fixed true at the wrapped fragment's returned number.
        builder.AddAttribute(newIndex, (string)"Unregister", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// A third copy of UnregisterFlagFragment: writes Unregister from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UnregisterFlagFragmentThird
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public UnregisterFlagFragmentThird(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The bool overload, with one number consumed.
        builder.AddAttribute(newIndex, (string)"Unregister",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes AllowInspectAggregatedData = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AllowInspectAggregatedDataFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public AllowInspectAggregatedDataFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // A fixed boxed true.
        builder.AddAttribute(newIndex, (string)"AllowInspectAggregatedData", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes AllowInspectAggregatedData from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AllowInspectAggregatedDataFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public AllowInspectAggregatedDataFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The same name as the fixed form.
        builder.AddAttribute(newIndex, (string)"AllowInspectAggregatedData",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes AllowInspectRawData = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AllowInspectRawDataFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public AllowInspectRawDataFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The name differs from AllowInspectAggregatedData; each class writes only one of them.
        builder.AddAttribute(newIndex, (string)"AllowInspectRawData", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes AllowInspectRawData from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AllowInspectRawDataFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public AllowInspectRawDataFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Written at the wrapped fragment's returned number.
        builder.AddAttribute(newIndex, (string)"AllowInspectRawData",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes ItemDataRequestMode from the enum of the same name.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ItemDataRequestModeFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Enum value, boxed on write.
      /// </summary>
      public DevExpress.DashboardWeb.ItemDataRequestMode Value;

      public ItemDataRequestModeFragment(Fun.Blazor.AttrRenderFragment render, DevExpress.DashboardWeb.ItemDataRequestMode value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Placed after the wrapped fragment's frames.
        builder.AddAttribute(newIndex, (string)"ItemDataRequestMode",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes ItemDataLoadingMode from the enum of the same name.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ItemDataLoadingModeFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Enum value written as given.
      /// </summary>
      public DevExpress.DashboardWeb.ItemDataLoadingMode Value;

      public ItemDataLoadingModeFragment(Fun.Blazor.AttrRenderFragment render, DevExpress.DashboardWeb.ItemDataLoadingMode value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Consumes one number.
        builder.AddAttribute(newIndex, (string)"ItemDataLoadingMode",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes the attribute named Format with an ExcelFormat value, the same name
    /// ImageFormatFragment uses with a different enum.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ExcelImageFormatFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// An ExcelFormat enum, so the receiver sees this type under Format.
      /// </summary>
      public DevExpress.DashboardCommon.ExcelFormat Value;

      public ExcelImageFormatFragment(Fun.Blazor.AttrRenderFragment render, DevExpress.DashboardCommon.ExcelFormat value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // If this class and ImageFormatFragment sit in one chain, two Format frames with different
        // boxed types are written, in chain order.
        builder.AddAttribute(newIndex, (string)"Format",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes CsvValueSeparator as a string.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CsvValueSeparatorFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Any string is accepted, including null, an empty string, or one longer than a single
      /// character.
      /// </summary>
      public string Value;

      public CsvValueSeparatorFragment(Fun.Blazor.AttrRenderFragment render, string value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Passed as an object with no conversion.
        builder.AddAttribute(newIndex, (string)"CsvValueSeparator",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes DashboardStatePosition using DashboardStateExcelExportPosition, unlike
    /// DashboardStatePositionFragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ExcelDashboardStatePositionFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Enum value, boxed with its own type.
      /// </summary>
      public DevExpress.DashboardCommon.DashboardStateExcelExportPosition Value;

      public ExcelDashboardStatePositionFragment(Fun.Blazor.AttrRenderFragment render, DevExpress.DashboardCommon.DashboardStateExcelExportPosition value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The same attribute name as DashboardStatePositionFragment; only the boxed type differs.
        builder.AddAttribute(newIndex, (string)"DashboardStatePosition",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// A third copy of ExportFiltersFragment: ExportFilters = true.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ExportFiltersFragmentThird
    {
      public Fun.Blazor.AttrRenderFragment render;

      public ExportFiltersFragmentThird(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // A fixed frame after the wrapped fragment.
        builder.AddAttribute(newIndex, (string)"ExportFilters", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// A third copy of ExportFiltersFlagFragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ExportFiltersFlagFragmentThird
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public ExportFiltersFlagFragmentThird(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The bool overload, at newIndex.
        builder.AddAttribute(newIndex, (string)"ExportFilters",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// A third copy of ExportParametersFragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ExportParametersFragmentThird
    {
      public Fun.Blazor.AttrRenderFragment render;

      public ExportParametersFragmentThird(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // One fixed frame.
        builder.AddAttribute(newIndex, (string)"ExportParameters", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// A third copy of ExportParametersFlagFragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ExportParametersFlagFragmentThird
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public ExportParametersFlagFragmentThird(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Writes the stored bool.
        builder.AddAttribute(newIndex, (string)"ExportParameters",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// A third copy of IncludeHiddenParametersFragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IncludeHiddenParametersFragmentThird
    {
      public Fun.Blazor.AttrRenderFragment render;

      public IncludeHiddenParametersFragmentThird(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // A fixed true after the wrapped fragment.
        builder.AddAttribute(newIndex, (string)"IncludeHiddenParameters", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// A third copy of IncludeHiddenParametersFlagFragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IncludeHiddenParametersFlagFragmentThird
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public IncludeHiddenParametersFlagFragmentThird(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The bool overload, with one number consumed.
        builder.AddAttribute(newIndex, (string)"IncludeHiddenParameters",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// A fourth class identical to UnregisterFragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UnregisterFragmentFourth
    {
      public Fun.Blazor.AttrRenderFragment render;

      public UnregisterFragmentFourth(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // A fixed Unregister = true.
        builder.AddAttribute(newIndex, (string)"Unregister", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// A fourth copy of UnregisterFlagFragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UnregisterFlagFragmentFourth
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public UnregisterFlagFragmentFourth(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Writes the stored bool under Unregister.
        builder.AddAttribute(newIndex, (string)"Unregister",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes the attribute named MobileLayoutEnabled, with a MobileLayoutMode enum value rather
    /// than a bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MobileLayoutModeFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Enum value; boxing it keeps the MobileLayoutMode type.
      /// </summary>
      public DevExpress.DashboardWeb.MobileLayoutMode Value;

      public MobileLayoutModeFragment(Fun.Blazor.AttrRenderFragment render, DevExpress.DashboardWeb.MobileLayoutMode value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The attribute name is MobileLayoutEnabled, not MobileLayoutMode, and the value sent is
        // the enum itself.
        builder.AddAttribute(newIndex, (string)"MobileLayoutEnabled",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes EnableSqlDataSource = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class EnableSqlDataSourceFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public EnableSqlDataSourceFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // A fixed boxed true.
        builder.AddAttribute(newIndex, (string)"EnableSqlDataSource", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes EnableSqlDataSource from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class EnableSqlDataSourceFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public EnableSqlDataSourceFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The same name as the fixed form.
        builder.AddAttribute(newIndex, (string)"EnableSqlDataSource",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes EnableJsonDataSource = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class EnableJsonDataSourceFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public EnableJsonDataSourceFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // One fixed frame.
        builder.AddAttribute(newIndex, (string)"EnableJsonDataSource", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes EnableJsonDataSource from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class EnableJsonDataSourceFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public EnableJsonDataSourceFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The bool overload.
        builder.AddAttribute(newIndex, (string)"EnableJsonDataSource",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes EnableOlapDataSource = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class EnableOlapDataSourceFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public EnableOlapDataSourceFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Placed at newIndex.
        builder.AddAttribute(newIndex, (string)"EnableOlapDataSource", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes EnableOlapDataSource from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class EnableOlapDataSourceFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public EnableOlapDataSourceFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Written for both true and false.
        builder.AddAttribute(newIndex, (string)"EnableOlapDataSource",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes EnableFederationDataSource = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class EnableFederationDataSourceFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public EnableFederationDataSourceFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // A fixed boxed true.
        builder.AddAttribute(newIndex, (string)"EnableFederationDataSource", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes EnableFederationDataSource from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class EnableFederationDataSourceFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public EnableFederationDataSourceFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The same name as the fixed form, using the bool overload.
        builder.AddAttribute(newIndex, (string)"EnableFederationDataSource",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes a dictionary of string keys and object values as the single attribute named
    /// Attributes; the entries are not spread out as separate attributes.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AttributesFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Holds the caller's dictionary by reference, so later changes to it are seen on the next
      /// render.
      /// </summary>
      public Dictionary<string, object> Value2;

      public AttributesFragment(Fun.Blazor.AttrRenderFragment render, Dictionary<string, object> value) : base() 
      {
        this.render = render;
        // Stores the reference as given; null is allowed.
        this.Value2 = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The whole dictionary goes into one frame, so it uses only one sequence number however
        // many entries it has.
        builder.AddAttribute(newIndex, (string)"Attributes",(object)Value2);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Adapts an F# function from string to Unit to the void-returning shape Action&lt;string&gt;
    /// needs; the Unit result is dropped.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DashboardIdChangedStringAction
    {
      /// <summary>
      /// Not checked for null, so a null handler fails only when the event fires.
      /// </summary>
      public FSharpFunc<string, Unit> Handler;

      public DashboardIdChangedStringAction(FSharpFunc<string, Unit> handler) : base() => this.Handler = handler;

      /// <summary>
      /// Runs the function synchronously; anything it throws goes to whoever raised the callback.
      /// </summary>
      internal void Invoke(string value) => Handler.Invoke(value);
    }

    /// <summary>
    /// Adds a DashboardIdChanged callback after the wrapped fragment, for a synchronous F# handler;
    /// DashboardIdChangedTaskFragment is the task-returning version.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DashboardIdChangedFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// The F# function to call with the new id string.
      /// </summary>
      public FSharpFunc<string, Unit> Handler;

      public DashboardIdChangedFragment(Fun.Blazor.AttrRenderFragment render, FSharpFunc<string, Unit> handler) : base() 
      {
        this.render = render;
        this.Handler = handler;
      }

      /// <summary>
      /// Called on every render, so the callback is rebuilt each time.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The callback frame follows the wrapped fragment's frames.
        var newIndex = render.Invoke(comp, builder, index);
        // comp becomes the callback's receiver. In Blazor, the receiver is the component asked to
        // handle the event, and for ComponentBase that means it renders again after the handler. A
        // new adapter and delegate are allocated on each render.
        builder.AddAttribute<string>(newIndex, (string)"DashboardIdChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)comp,new Action<string>(new DashboardBlazor.DashboardIdChangedStringAction(Handler).Invoke)));
        // Returns one past the callback's number.
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Adapts a task-returning F# function to Func&lt;string, Task&gt;. Task&lt;Unit&gt; converts
    /// implicitly to Task, so the Unit result is ignored while completion can still be awaited.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DashboardIdChangedTaskHandler
    {
      /// <summary>
      /// A function that returns a Task&lt;Unit&gt;; not checked for null.
      /// </summary>
      public FSharpFunc<string, Task<Unit>> Handler;

      public DashboardIdChangedTaskHandler(FSharpFunc<string, Task<Unit>> handler) : base() => this.Handler = handler;

      /// <summary>
      /// Returning the task lets the callback machinery await it instead of firing and forgetting.
      /// </summary>
      internal Task Invoke(string value) => Handler.Invoke(value);
    }

    /// <summary>
    /// Same as DashboardIdChangedFragment but for handlers that return Task&lt;Unit&gt;; the
    /// Func&lt;string, Task&gt; argument selects the async overload of
    /// EventCallback.Factory.Create.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DashboardIdChangedTaskFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// The async F# handler, wrapped anew on each render.
      /// </summary>
      public FSharpFunc<string, Task<Unit>> Handler;

      public DashboardIdChangedTaskFragment(Fun.Blazor.AttrRenderFragment render, FSharpFunc<string, Task<Unit>> handler) : base() 
      {
        this.render = render;
        this.Handler = handler;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // comp is again the receiver, so the component is notified once the returned task
        // completes.
        builder.AddAttribute<string>(newIndex, (string)"DashboardIdChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)comp,new Func<string, Task>(new DashboardBlazor.DashboardIdChangedTaskHandler(Handler).Invoke)));
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes DashboardId as a plain string with no change callback; the callback comes from a
    /// separate DashboardIdChanged fragment or from DashboardIdWithChangedFragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DashboardIdFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// The id string; null or empty is passed on unchanged.
      /// </summary>
      public string Value;

      public DashboardIdFragment(Fun.Blazor.AttrRenderFragment render, string value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // A string, passed through the object overload.
        builder.AddAttribute(newIndex, (string)"DashboardId",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// The same adapter as DashboardIdChangedStringAction, used by DashboardIdWithChangedFragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DashboardIdChangedActionHandler
    {
      /// <summary>
      /// Hidden from the debugger's variable view; this has no effect on how it runs.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, Unit> Handler;

      public DashboardIdChangedActionHandler(FSharpFunc<string, Unit> handler) : base() => this.Handler = handler;

      /// <summary>
      /// Calls the F# function and drops its Unit result.
      /// </summary>
      internal void Invoke(string value) => Handler.Invoke(value);
    }

    /// <summary>
    /// Writes a two-way binding pair, the current DashboardId and a DashboardIdChanged callback.
    /// Unlike the other wrappers it holds no earlier fragment and starts writing at the caller's
    /// own index.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DashboardIdWithChangedFragment
    {
      /// <summary>
      /// The value written at render time; nothing here updates it when the callback fires.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public string value;

      /// <summary>
      /// The F# function called with the new id.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, Unit> Handler;

      public DashboardIdWithChangedFragment(string value, FSharpFunc<string, Unit> handler) : base() 
      {
        this.value = value;
        this.Handler = handler;
      }

      /// <summary>
      /// Uses two sequence numbers, not one.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // Takes the first of its two numbers directly from the caller.
        builder.AddAttribute(index, (string)"DashboardId",(object)value);
        // The name is DashboardId followed by Changed, the Blazor convention that pairs a
        // parameter X with XChanged for two-way binding. index + 1 places it right after the
        // value.
        builder.AddAttribute<string>(index + 1, (string)("DashboardId" + "Changed"), Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)comp,new Action<string>(new DashboardBlazor.DashboardIdChangedActionHandler(Handler).Invoke)));
        // For example, called with 6, it writes DashboardId at 6 and DashboardIdChanged at 7, then
        // returns 8.
        return index + 2;
      }
    }

    /// <summary>
    /// Joins two fragments in sequence, so two chains built from the wrappers above can be combined
    /// into one.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChainedFragment
    {
      /// <summary>
      /// The fragment that runs first.
      /// </summary>
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// The fragment that runs second, starting where the first one stopped.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.AttrRenderFragment render2;

      public ChainedFragment(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2) : base() 
      {
        this.render = render;
        this.render2 = render2;
      }

      /// <summary>
      /// Runs render from index, then render2 from the number render returned. If render writes
      /// three attributes from 0 and returns 3, render2 starts at 3 and its result is returned.
      /// Swapping the two would swap their order in the tree.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) => render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
    }

    /// <summary>
    /// Adapts an F# function on WorkingMode to Action&lt;WorkingMode&gt;, dropping the Unit result.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class WorkingModeActionHandler
    {
      public FSharpFunc<DevExpress.DashboardWeb.WorkingMode, Unit> Handler;

      public WorkingModeActionHandler(FSharpFunc<DevExpress.DashboardWeb.WorkingMode, Unit> handler) : base() => this.Handler = handler;

      /// <summary>
      /// Runs synchronously with the new WorkingMode.
      /// </summary>
      internal void Invoke(DevExpress.DashboardWeb.WorkingMode value) => Handler.Invoke(value);
    }

    /// <summary>
    /// Adds a WorkingModeChanged callback after the wrapped fragment, using a synchronous handler.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class WorkingModeChangedFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public FSharpFunc<DevExpress.DashboardWeb.WorkingMode, Unit> Handler;

      public WorkingModeChangedFragment(Fun.Blazor.AttrRenderFragment render, FSharpFunc<DevExpress.DashboardWeb.WorkingMode, Unit> handler) : base() 
      {
        this.render = render;
        this.Handler = handler;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // A typed EventCallback of WorkingMode with comp as receiver, rebuilt on each render.
        builder.AddAttribute<DevExpress.DashboardWeb.WorkingMode>(newIndex, (string)"WorkingModeChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DevExpress.DashboardWeb.WorkingMode>((object)comp,new Action<DevExpress.DashboardWeb.WorkingMode>(new DashboardBlazor.WorkingModeActionHandler(Handler).Invoke)));
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Adapts a Task&lt;Unit&gt;-returning F# function on WorkingMode to Func&lt;WorkingMode,
    /// Task&gt;.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class WorkingModeTaskHandler
    {
      public FSharpFunc<DevExpress.DashboardWeb.WorkingMode, Task<Unit>> Handler;

      public WorkingModeTaskHandler(FSharpFunc<DevExpress.DashboardWeb.WorkingMode, Task<Unit>> handler) : base() => this.Handler = handler;

      /// <summary>
      /// Hands back the task so it can be awaited.
      /// </summary>
      internal Task Invoke(DevExpress.DashboardWeb.WorkingMode value) => Handler.Invoke(value);
    }

    /// <summary>
    /// Task-returning version of WorkingModeChangedFragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class WorkingModeChangedTaskFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public FSharpFunc<DevExpress.DashboardWeb.WorkingMode, Task<Unit>> Handler;

      public WorkingModeChangedTaskFragment(Fun.Blazor.AttrRenderFragment render, FSharpFunc<DevExpress.DashboardWeb.WorkingMode, Task<Unit>> handler) : base() 
      {
        this.render = render;
        this.Handler = handler;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The Func overload makes the callback asynchronous; comp is notified after the task
        // finishes.
        builder.AddAttribute<DevExpress.DashboardWeb.WorkingMode>(newIndex, (string)"WorkingModeChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DevExpress.DashboardWeb.WorkingMode>((object)comp,new Func<DevExpress.DashboardWeb.WorkingMode, Task>(new DashboardBlazor.WorkingModeTaskHandler(Handler).Invoke)));
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes WorkingMode as a boxed enum, with no callback.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class WorkingModeFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// The mode to write.
      /// </summary>
      public DevExpress.DashboardWeb.WorkingMode Value;

      public WorkingModeFragment(Fun.Blazor.AttrRenderFragment render, DevExpress.DashboardWeb.WorkingMode value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Boxed and placed after the wrapped fragment.
        builder.AddAttribute(newIndex, (string)"WorkingMode",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// The same adapter as WorkingModeActionHandler, used by the WithChanged class.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class WorkingModeActionHandlerSecond
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<DevExpress.DashboardWeb.WorkingMode, Unit> Handler;

      public WorkingModeActionHandlerSecond(FSharpFunc<DevExpress.DashboardWeb.WorkingMode, Unit> handler) : base() => this.Handler = handler;

      /// <summary>
      /// Calls the handler and drops Unit.
      /// </summary>
      internal void Invoke(DevExpress.DashboardWeb.WorkingMode value) => Handler.Invoke(value);
    }

    /// <summary>
    /// Writes WorkingMode and WorkingModeChanged as a two-way pair starting at the caller's index,
    /// with no earlier fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class WorkingModeWithChangedFragment
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public DevExpress.DashboardWeb.WorkingMode value;

      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<DevExpress.DashboardWeb.WorkingMode, Unit> Handler;

      public WorkingModeWithChangedFragment(DevExpress.DashboardWeb.WorkingMode value, FSharpFunc<DevExpress.DashboardWeb.WorkingMode, Unit> handler) : base() 
      {
        this.value = value;
        this.Handler = handler;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The current mode goes at index itself.
        builder.AddAttribute(index, (string)"WorkingMode",(object)value);
        // WorkingMode plus Changed gives the paired callback name; it takes index + 1.
        builder.AddAttribute<DevExpress.DashboardWeb.WorkingMode>(index + 1, (string)("WorkingMode" + "Changed"), Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DevExpress.DashboardWeb.WorkingMode>((object)comp,new Action<DevExpress.DashboardWeb.WorkingMode>(new DashboardBlazor.WorkingModeActionHandlerSecond(Handler).Invoke)));
        // Called with 10, it writes the value at 10 and the callback at 11, and returns 12.
        return index + 2;
      }
    }

    /// <summary>
    /// Same as ChainedFragment: runs render, then render2 from render's result.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChainedFragmentSecond
    {
      public Fun.Blazor.AttrRenderFragment render;

      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.AttrRenderFragment render2;

      public ChainedFragmentSecond(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2) : base() 
      {
        this.render = render;
        this.render2 = render2;
      }

      /// <summary>
      /// render2 never sees the original index unless render returns it unchanged, as a fragment
      /// that writes nothing would.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) => render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
    }

    /// <summary>
    /// Writes AllowMaximizeItems = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AllowMaximizeItemsFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public AllowMaximizeItemsFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // A fixed boxed true.
        builder.AddAttribute(newIndex, (string)"AllowMaximizeItems", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes AllowMaximizeItems from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AllowMaximizeItemsFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public AllowMaximizeItemsFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The bool overload.
        builder.AddAttribute(newIndex, (string)"AllowMaximizeItems",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes EncodeHtml = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class EncodeHtmlFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public EncodeHtmlFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // One fixed frame.
        builder.AddAttribute(newIndex, (string)"EncodeHtml", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes EncodeHtml from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class EncodeHtmlFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public EncodeHtmlFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Written for both values.
        builder.AddAttribute(newIndex, (string)"EncodeHtml",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes Endpoint as a string attribute.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class EndpointFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Not checked, so null, empty or relative strings pass through.
      /// </summary>
      public string Value;

      public EndpointFragment(Fun.Blazor.AttrRenderFragment render, string value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Passed through the object overload.
        builder.AddAttribute(newIndex, (string)"Endpoint",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes InitialDashboardId as a string.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class InitialDashboardIdFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public string Value;

      public InitialDashboardIdFragment(Fun.Blazor.AttrRenderFragment render, string value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Placed after the wrapped fragment with no checks.
        builder.AddAttribute(newIndex, (string)"InitialDashboardId",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes InitialDashboardState as a string, passed through unparsed.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class InitialDashboardStateFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public string Value;

      public InitialDashboardStateFragment(Fun.Blazor.AttrRenderFragment render, string value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The string is written as given; nothing here reads its contents.
        builder.AddAttribute(newIndex, (string)"InitialDashboardState",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes LimitVisibleDataMode from the enum of the same name.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LimitVisibleDataModeFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Enum value, boxed on write.
      /// </summary>
      public DevExpress.DashboardWeb.LimitVisibleDataMode Value;

      public LimitVisibleDataModeFragment(Fun.Blazor.AttrRenderFragment render, DevExpress.DashboardWeb.LimitVisibleDataMode value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Consumes one number.
        builder.AddAttribute(newIndex, (string)"LimitVisibleDataMode",(object)Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes LoadDefaultDashboard = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LoadDefaultDashboardFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public LoadDefaultDashboardFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // A fixed frame.
        builder.AddAttribute(newIndex, (string)"LoadDefaultDashboard", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes LoadDefaultDashboard from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LoadDefaultDashboardFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public LoadDefaultDashboardFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The bool overload.
        builder.AddAttribute(newIndex, (string)"LoadDefaultDashboard",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes ResizeByTimer = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ResizeByTimerFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public ResizeByTimerFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // A fixed boxed true.
        builder.AddAttribute(newIndex, (string)"ResizeByTimer", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes ResizeByTimer from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ResizeByTimerFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public ResizeByTimerFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The same name as the fixed form.
        builder.AddAttribute(newIndex, (string)"ResizeByTimer",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes ShowConfirmationOnBrowserClosing = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ShowConfirmationOnBrowserClosingFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public ShowConfirmationOnBrowserClosingFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // One fixed frame.
        builder.AddAttribute(newIndex, (string)"ShowConfirmationOnBrowserClosing", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes ShowConfirmationOnBrowserClosing from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ShowConfirmationOnBrowserClosingFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public ShowConfirmationOnBrowserClosingFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Written whether the value is true or false.
        builder.AddAttribute(newIndex, (string)"ShowConfirmationOnBrowserClosing",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes UseCardLegacyLayout = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UseCardLegacyLayoutFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public UseCardLegacyLayoutFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // A fixed boxed true.
        builder.AddAttribute(newIndex, (string)"UseCardLegacyLayout", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes UseCardLegacyLayout from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UseCardLegacyLayoutFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public UseCardLegacyLayoutFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The bool overload.
        builder.AddAttribute(newIndex, (string)"UseCardLegacyLayout",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes UseNeutralFilterMode = true after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UseNeutralFilterModeFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public UseNeutralFilterModeFragment(Fun.Blazor.AttrRenderFragment render) : base() => this.render = render;

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // One fixed frame.
        builder.AddAttribute(newIndex, (string)"UseNeutralFilterMode", (object)true);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes UseNeutralFilterMode from the stored bool.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UseNeutralFilterModeFlagFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public bool Value;

      public UseNeutralFilterModeFlagFragment(Fun.Blazor.AttrRenderFragment render, bool value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The same name as the fixed form.
        builder.AddAttribute(newIndex, (string)"UseNeutralFilterMode",Value);
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Adapts an F# function taking ScriptsLoadingEventArgs to an Action, dropping the Unit result.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ScriptsLoadingActionHandler
    {
      public FSharpFunc<DevExpress.DashboardBlazor.ScriptsLoadingEventArgs, Unit> Handler;

      public ScriptsLoadingActionHandler(FSharpFunc<DevExpress.DashboardBlazor.ScriptsLoadingEventArgs, Unit> handler) : base() => this.Handler = handler;

      /// <summary>
      /// The handler gets the same args object the event passes, so changes it makes to that object
      /// are visible to the component that raised the event.
      /// </summary>
      internal void Invoke(DevExpress.DashboardBlazor.ScriptsLoadingEventArgs value) => Handler.Invoke(value);
    }

    /// <summary>
    /// Adds an OnScriptsLoading callback after the wrapped fragment, using a synchronous handler.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OnScriptsLoadingFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public FSharpFunc<DevExpress.DashboardBlazor.ScriptsLoadingEventArgs, Unit> Handler;

      public OnScriptsLoadingFragment(Fun.Blazor.AttrRenderFragment render, FSharpFunc<DevExpress.DashboardBlazor.ScriptsLoadingEventArgs, Unit> handler) : base() 
      {
        this.render = render;
        this.Handler = handler;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // A typed callback with comp as receiver, rebuilt on each render.
        builder.AddAttribute<DevExpress.DashboardBlazor.ScriptsLoadingEventArgs>(newIndex, (string)"OnScriptsLoading", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DevExpress.DashboardBlazor.ScriptsLoadingEventArgs>((object)comp,new Action<DevExpress.DashboardBlazor.ScriptsLoadingEventArgs>(new DashboardBlazor.ScriptsLoadingActionHandler(Handler).Invoke)));
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Adapts a Task&lt;Unit&gt;-returning F# function on ScriptsLoadingEventArgs to Func returning
    /// Task.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ScriptsLoadingTaskHandler
    {
      public FSharpFunc<DevExpress.DashboardBlazor.ScriptsLoadingEventArgs, Task<Unit>> Handler;

      public ScriptsLoadingTaskHandler(FSharpFunc<DevExpress.DashboardBlazor.ScriptsLoadingEventArgs, Task<Unit>> handler) : base() => this.Handler = handler;

      /// <summary>
      /// Returns the task so the caller can await it.
      /// </summary>
      internal Task Invoke(DevExpress.DashboardBlazor.ScriptsLoadingEventArgs value) => Handler.Invoke(value);
    }

    /// <summary>
    /// Task-returning version of OnScriptsLoadingFragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OnScriptsLoadingTaskFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      public FSharpFunc<DevExpress.DashboardBlazor.ScriptsLoadingEventArgs, Task<Unit>> Handler;

      public OnScriptsLoadingTaskFragment(Fun.Blazor.AttrRenderFragment render, FSharpFunc<DevExpress.DashboardBlazor.ScriptsLoadingEventArgs, Task<Unit>> handler) : base() 
      {
        this.render = render;
        this.Handler = handler;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // The Func overload creates an async callback whose task completes when the handler's task
        // does.
        builder.AddAttribute<DevExpress.DashboardBlazor.ScriptsLoadingEventArgs>(newIndex, (string)"OnScriptsLoading", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DevExpress.DashboardBlazor.ScriptsLoadingEventArgs>((object)comp,new Func<DevExpress.DashboardBlazor.ScriptsLoadingEventArgs, Task>(new DashboardBlazor.ScriptsLoadingTaskHandler(Handler).Invoke)));
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Writes Identifier as a string attribute after the wrapped fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IdentifierFragment
    {
      public Fun.Blazor.AttrRenderFragment render;

      /// <summary>
      /// Not checked, so null or duplicate identifiers pass through.
      /// </summary>
      public string Value;

      public IdentifierFragment(Fun.Blazor.AttrRenderFragment render, string value) : base() 
      {
        this.render = render;
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        var newIndex = render.Invoke(comp, builder, index);
        // Written at the wrapped fragment's returned number, and one past it is returned.
        builder.AddAttribute(newIndex, (string)"Identifier",(object)Value);
        return newIndex + 1;
      }
    }
  }
}

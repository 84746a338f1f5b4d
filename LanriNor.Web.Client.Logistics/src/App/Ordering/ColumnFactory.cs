/*
 * Supports a MudBlazor data grid of SitePartMinStockBrief rows. It provides field-by-field hashing
 * and equality for those rows, lazy sequences of field names, a chain of type functions that ends
 * in a data-loading call, and render fragments that each add one grid attribute. The grid
 * reference is kept in an adaptive ChangeableValue that is written inside a transaction and read
 * through GridRefGetter. For loading, ServerDataLoader specializes the stored type function twice,
 * applies it to true and no cancellation token, and hands the result to the grid context's
 * loadData. The attribute fragments are chained: each one renders the fragment it wraps, then
 * writes its own attribute at the sequence index that fragment returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Core;
using HashCompare = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;
using SeqModule = Microsoft.FSharp.Collections.SeqModule;
using PrintfModule = Microsoft.FSharp.Core.PrintfModule;
using FSharpTypeFunc = Microsoft.FSharp.Core.FSharpTypeFunc;
using OptimizedClosures = Microsoft.FSharp.Core.OptimizedClosures;
using CompilerServices = Microsoft.FSharp.Core.CompilerServices;
using Unit = Microsoft.FSharp.Core.Unit;
using LanriNor.Share.Tool;
using LanriNor.Client.Logistics.Analysis;
using LanriNor.Client.Components;
using static LanriNor.Client.Components.DataGridExtensions;






namespace App.Ordering
{










  internal static partial class ColumnFactory
  {
    /// <summary>
    /// In FSharp.Data.Adaptive a ChangeableValue may only be changed inside a transaction. So a
    /// GridRefSetter built from gridRef and fn is run through TransactionModule.transact, and
    /// adaptive dependents are marked out of date when the transaction ends.
    /// </summary>
    internal static void TransactGridRef(ChangeableValue<FSharpOption<MudDataGrid<SitePartMinStockBrief>>> gridRef, FSharpOption<MudDataGrid<SitePartMinStockBrief>> fn)
    {
      TransactionModule.transact<Unit>(new GridRefSetter(gridRef, fn));
    }

    /// <summary>
    /// Folds eight fields into one int, starting from 0, with the step h = -1640531527 + (fieldHash
    /// + (h &lt;&lt; 6) + (h &gt;&gt; 2)). The fields are taken in the order partBrief,
    /// stockUnderMin, stockCount, orderQuant, orderMax, orderMin, partId, siteNr. Int arithmetic
    /// wraps on overflow, and &gt;&gt; keeps the sign. These are the same fields
    /// SitePartBriefEquals compares, so rows it judges equal get the same hash under the same
    /// comparer.
    /// </summary>
    internal static int GetSitePartBriefHash(IEqualityComparer comp, SitePartMinStockBrief @this, Unit unitVar)
    {
      int hashResult = 0;
      // With h still 0 both shifts give 0, so this step is -1640531527 plus the partBrief hash; a
      // partBrief hash of 5 gives -1640531522.
      hashResult = -1640531527 + (@this.partBrief.GetHashCode(comp) + ((hashResult << 6) + (hashResult >> 2)));
      hashResult =
        -1640531527 +
        (HashCompare.GenericHashWithComparerIntrinsic(comp, @this.stockUnderMin) + ((hashResult << 6) + (hashResult >> 2)));
      // Plain int fields are added as their raw value, so a stockCount of 3 adds 3 before the
      // constant and the shifted previous value.
      hashResult = -1640531527 + (@this.stockCount + ((hashResult << 6) + (hashResult >> 2)));
      hashResult = -1640531527 + (@this.orderQuant + ((hashResult << 6) + (hashResult >> 2)));
      hashResult =
        -1640531527 +
        (HashCompare.GenericHashWithComparerIntrinsic(comp, @this.orderMax) + ((hashResult << 6) + (hashResult >> 2)));
      hashResult = -1640531527 + (@this.orderMin + ((hashResult << 6) + (hashResult >> 2)));
      hashResult = -1640531527 + (@this.partId + ((hashResult << 6) + (hashResult >> 2)));
      // siteNr is mixed in last, and this step's result is returned directly instead of being
      // stored in hashResult.
      return -1640531527 +
        (HashCompare.GenericHashWithComparerIntrinsic(comp, @this.siteNr) + ((hashResult << 6) + (hashResult >> 2)));
    }

    /// <summary>
    /// Compares fields in the order siteNr, partId, orderMin, orderMax, orderQuant, stockCount,
    /// stockUnderMin, partBrief, and returns false at the first mismatch. Int fields use ==. The
    /// other fields go through the comparer or partBrief's own comparer-aware Equals, so structured
    /// values compare by content.
    /// </summary>
    internal static bool SitePartBriefEquals(
      SitePartMinStockBrief @this,
      SitePartMinStockBrief obj,
      IEqualityComparer comp,
      Unit unitVar
    )
    {
      if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.siteNr, obj.siteNr))
      {
        if (@this.partId == obj.partId)
        {
          if (@this.orderMin == obj.orderMin)
          {
            if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.orderMax, obj.orderMax))
            {
              if (@this.orderQuant == obj.orderQuant)
              {
                if (@this.stockCount == obj.stockCount)
                {
                  // Because of &&, partBrief.Equals runs only when stockUnderMin already matches;
                  // this pair decides the result once the six earlier fields are equal.
                  return HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.stockUnderMin, obj.stockUnderMin) &&
                    @this.partBrief.Equals((object) obj.partBrief, comp);
                }

                return false;
              }

              return false;
            }

            return false;
          }

          return false;
        }

        return false;
      }

      return false;
    }


    /// <summary>
    /// Adapts a string-to-string function to a mapping step by forwarding each value unchanged to
    /// PrefixFunc. HiddenFieldNameSequence passes it the "Part.%s" formatter.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    internal sealed class PrefixedStringFunc : FSharpFunc<string, string>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, string> PrefixFunc;


      [DebuggerNonUserCode]
      internal PrefixedStringFunc(FSharpFunc<string, string> prefixFunc)
      {
        this.PrefixFunc = prefixFunc;
      }

      public override string Invoke(string value)
      {
        return PrefixFunc.Invoke(value);
      }
    }


    /// <summary>
    /// Lazy sequence of prefixed field names, driven by ProgramCounter. In state 0 the first
    /// GenerateNext builds the whole mapped sequence, puts it in next and returns 2. The call after
    /// that moves to state 2, clears current and returns 0, and every later call returns 0.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class HiddenFieldNameSequence : CompilerServices.GeneratedSequenceBase<string>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int ProgramCounter;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string current;


      public HiddenFieldNameSequence(int programCounter, string current)
      {
        this.ProgramCounter = programCounter;
        this.current = current;
      }

      public override int GenerateNext(ref IEnumerable<string> next)
      {
        switch (ProgramCounter)
        {
          case 0:
          {
            // Takes PartBrief.HiddenFields followed by seven fixed names. ToArray fixes the list
            // at this point, so later enumerations rebuild it from the current HiddenFields.
            var fields = PartBrief.HiddenFields
              .Concat(new[] { "Dmc", "Clength", "Length", "Uactiv", "Cutter", "Umdate", "Gdate" })
              .ToArray();
            ProgramCounter = 1;
            // Turns the "Part.%s" format into a function that places its string argument after
            // "Part.", so "Dmc" becomes "Part.Dmc".
            var prefix = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(
              new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("Part.%s")
            );
            // Seq.map is lazy, so each name is prefixed only when the consumer reaches it.
            next = SeqModule.Map<string, string>(new PrefixedStringFunc(prefix), fields);
            return 2;
          }
          case 1:
          {
            ProgramCounter = 2;
            current = null;
            return 0;
          }
          default:
          {
            current = null;
            return 0;
          }
        }
      }

      /// <summary>
      /// Jumping to state 2 makes any further GenerateNext return 0 with current cleared.
      /// </summary>
      public override void Close()
      {
        ProgramCounter = 2;
      }

      public override bool CheckClose
      {
        get
        {
          switch (ProgramCounter)
          {
            case 0:
            case 2:
              return false;
            case 1:
              return false;
            default:
              return false;
          }
        }
      }

      [DebuggerNonUserCode]
      public override string LastGenerated
      {
        get { return current; }
      }

      /// <summary>
      /// Starting a fresh instance at state 0 lets the sequence be enumerated many times, and each
      /// pass recomputes the list.
      /// </summary>
      [DebuggerNonUserCode]
      public override IEnumerator<string> GetFreshEnumerator()
      {
        return new HiddenFieldNameSequence(0, null);
      }
    }


    /// <summary>
    /// Reads the grid option currently held in gridRef each time it is invoked, so it sees whatever
    /// TransactGridRef last stored.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    internal sealed class GridRefGetter : FSharpFunc<Unit, FSharpOption<MudDataGrid<SitePartMinStockBrief>>>
    {
      public ChangeableValue<FSharpOption<MudDataGrid<SitePartMinStockBrief>>> gridRef;


      [DebuggerNonUserCode]
      internal GridRefGetter(ChangeableValue<FSharpOption<MudDataGrid<SitePartMinStockBrief>>> gridRef)
      {
        this.gridRef = gridRef;
      }

      public override FSharpOption<MudDataGrid<SitePartMinStockBrief>> Invoke(Unit _)
      {
        return gridRef.Value;
      }
    }


    /// <summary>
    /// Despite its name, this yields sitePartHiddenFields with RequiredFields removed, because
    /// SeqModule.Except takes the items to exclude first and the source second. Seq.except also
    /// drops repeated items, so hidden [A, B, A] with required [B] yields just [A].
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class VisibleRequiredFieldSequence : CompilerServices.GeneratedSequenceBase<string>
    {
      public IEnumerable<string> sitePartHiddenFields;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int ProgramCounter;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string current;


      public VisibleRequiredFieldSequence(IEnumerable<string> sitePartHiddenFields, int programCounter, string current)
      {
        this.sitePartHiddenFields = sitePartHiddenFields;
        this.ProgramCounter = programCounter;
        this.current = current;
      }

      public override int GenerateNext(ref IEnumerable<string> next)
      {
        switch (ProgramCounter)
        {
          case 0:
          {
            var x = SitePartMinStockBrief.RequiredFields;
            ProgramCounter = 1;
            // The call is lazy: neither input is read until the result is enumerated, so changes
            // to either before enumeration are seen.
            next = SeqModule.Except<string>(x, sitePartHiddenFields);
            return 2;
          }
          case 1:
          {
            ProgramCounter = 2;
            current = null;
            return 0;
          }
          default:
          {
            current = null;
            return 0;
          }
        }
      }

      public override void Close()
      {
        ProgramCounter = 2;
      }

      public override bool CheckClose
      {
        get
        {
          switch (ProgramCounter)
          {
            case 0:
            case 2:
              return false;
            case 1:
              return false;
            default:
              return false;
          }
        }
      }

      [DebuggerNonUserCode]
      public override string LastGenerated
      {
        get { return current; }
      }

      [DebuggerNonUserCode]
      public override IEnumerator<string> GetFreshEnumerator()
      {
        // A fresh enumerator keeps the same sitePartHiddenFields but restarts at state 0, so each
        // pass recomputes the difference.
        return new VisibleRequiredFieldSequence(sitePartHiddenFields, 0, null);
      }
    }


    /// <summary>
    /// Root of a two-step generic function. It captures siteNr, logisticsApi and dataGrid.
    /// Specializing on TContext gives a LoadGridDataSpecializer, and specializing that on TItem
    /// gives a LoadGridDataInvoker that calls LoadGridData. Each step keeps a link back to this
    /// root.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    internal sealed class LoadGridDataTypeFunc : FSharpTypeFunc
    {
      public int siteNr;

      public LogisticsApi logisticsApi;

      public DataGridContext<SitePartMinStockBrief, object> dataGrid;


      [DebuggerNonUserCode]
      internal LoadGridDataTypeFunc(int siteNr, LogisticsApi logisticsApi, DataGridContext<SitePartMinStockBrief, object> dataGrid)
      {
        this.siteNr = siteNr;
        this.logisticsApi = logisticsApi;
        this.dataGrid = dataGrid;
      }

      [DebuggerNonUserCode]
      public override object Specialize<TContext>()
      {
        return new LoadGridDataSpecializer<TContext>(siteNr, logisticsApi, dataGrid, this);
      }
    }


    /// <summary>
    /// Intermediate step that fixes TContext. It copies the captured values and keeps Parent, so
    /// the invoker it creates can reach the root.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    internal sealed class LoadGridDataSpecializer<TContext> : FSharpTypeFunc
    {
      public int siteNr;

      public LogisticsApi logisticsApi;

      public DataGridContext<SitePartMinStockBrief, object> dataGrid;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public LoadGridDataTypeFunc Parent;


      [DebuggerNonUserCode]
      internal LoadGridDataSpecializer(int siteNr, LogisticsApi logisticsApi, DataGridContext<SitePartMinStockBrief, object> dataGrid, LoadGridDataTypeFunc parent)
      {
        this.siteNr = siteNr;
        this.logisticsApi = logisticsApi;
        this.dataGrid = dataGrid;
        Parent = parent;
      }

      [DebuggerNonUserCode]
      public override object Specialize<TItem>()
      {
        return new LoadGridDataInvoker<TContext, TItem>(siteNr, logisticsApi, dataGrid, Parent, this);
      }
    }


    /// <summary>
    /// Curried three-argument function of paginated flag, optional cancellation token and grid
    /// context, returning the grid data task. Deriving from the optimized closure base lets callers
    /// pass several arguments in one call.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    internal sealed class LoadGridDataInvoker<TContext, TItem> : OptimizedClosures.FSharpFunc<
      bool,
      FSharpOption<CancellationToken>,
      DataGridContext<SitePartMinStockBrief, TContext>,
      Task<GridData<TItem>>
    >
    {
      public int siteNr;

      public LogisticsApi logisticsApi;

      public DataGridContext<SitePartMinStockBrief, object> dataGrid;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public LoadGridDataTypeFunc Info;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public LoadGridDataSpecializer<TContext> Specializer;


      [DebuggerNonUserCode]
      internal LoadGridDataInvoker(
        int siteNr,
        LogisticsApi logisticsApi,
        DataGridContext<SitePartMinStockBrief, object> dataGrid,
        LoadGridDataTypeFunc info,
        LoadGridDataSpecializer<TContext> specializer
      )
      {
        this.siteNr = siteNr;
        this.logisticsApi = logisticsApi;
        this.dataGrid = dataGrid;
        Info = info;
        Specializer = specializer;
      }

      public override Task<GridData<TItem>> Invoke(bool paginated, FSharpOption<CancellationToken> cancellationToken, DataGridContext<SitePartMinStockBrief, TContext> context)
      {
        var specializer = Specializer;
        var parent = specializer.Parent;
        // The captured values are read from Specializer.Parent, the root type function, rather
        // than from this instance's own copies, so the root's fields are the ones that matter.
        return LoadGridData<TContext, TItem>(parent.siteNr, parent.logisticsApi, parent.dataGrid, paginated, cancellationToken, context);
      }
    }


    /// <summary>
    /// Ignores its int argument and reloads the grid with both Reload arguments null. It returns
    /// null, which is how F# represents unit.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    internal sealed class ReloadGridClosure : FSharpFunc<int, Unit>
    {
      public DataGridContext<SitePartMinStockBrief, object> dataGrid;


      [DebuggerNonUserCode]
      internal ReloadGridClosure(DataGridContext<SitePartMinStockBrief, object> dataGrid)
      {
        this.dataGrid = dataGrid;
      }

      public override Unit Invoke(int _)
      {
        dataGrid.Reload(null, null);
        return null;
      }
    }


    /// <summary>
    /// Supplies the grid's ServerData callback. Invoke ignores the incoming GridState and builds
    /// the loader from the stored type function, leaving the context argument to dataGrid.loadData.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class ServerDataLoader
    {
      public DataGridContext<SitePartMinStockBrief, object> dataGrid;

      public FSharpTypeFunc loadData;


      public ServerDataLoader(DataGridContext<SitePartMinStockBrief, object> dataGrid, FSharpTypeFunc loadData)
      {
        this.dataGrid = dataGrid;
        this.loadData = loadData;
      }

      internal Task<GridData<SitePartMinStockBrief>> Invoke(GridState<SitePartMinStockBrief> state)
      {
        FSharpFunc<FSharpFunc<DataGridContext<SitePartMinStockBrief, object>, Task<GridData<SitePartMinStockBrief>>>,
          Task<GridData<SitePartMinStockBrief>>> gridLoader = dataGrid.loadData;
        var loadDataFunc = loadData;
        // With TContext = object and TItem = SitePartMinStockBrief, LoadGridDataInvoker derives
        // from exactly this curried function type, so the cast only holds for that pairing of type
        // arguments.
        var specialized = (FSharpFunc<bool, FSharpFunc<FSharpOption<CancellationToken>,
          FSharpFunc<DataGridContext<SitePartMinStockBrief, object>, Task<GridData<SitePartMinStockBrief>>>>>)
          ((FSharpTypeFunc) loadDataFunc.Specialize<object>()).Specialize<SitePartMinStockBrief>();
        // InvokeFast supplies the first two arguments at once: true for paginated and null, which
        // is None for the token option. The result is a function from grid context to task, which
        // loadData receives.
        return gridLoader.Invoke(FSharpFunc<bool, FSharpOption<CancellationToken>>.InvokeFast(
          specialized,
          true,
          null
        ));
      }
    }


    /// <summary>
    /// Fragment that adds the loader delegate as the grid's ServerData parameter at the given index
    /// and returns the next free index.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class ServerDataAttributeRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Func<GridState<SitePartMinStockBrief>, Task<GridData<SitePartMinStockBrief>>> value;


      public ServerDataAttributeRenderer(Func<GridState<SitePartMinStockBrief>, Task<GridData<SitePartMinStockBrief>>> value)
      {
        this.value = value;
      }

      internal int Invoke(IComponent _, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "ServerData", value);
        return index + 1;
      }
    }


    /// <summary>
    /// Adds an inline style, then sets gridRefreshKey as the Blazor key, then renders the wrapped
    /// fragment starting at the following index. Under Blazor's key rules, a new key value makes
    /// the element be recreated instead of updated.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class GridRefreshKeyRenderer
    {
      public string gridRefreshKey;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;


      public GridRefreshKeyRenderer(string gridRefreshKey, AttrRenderFragment render2)
      {
        this.gridRefreshKey = gridRefreshKey;
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Every interpolated value is a constant, so the text is always "flex: 1; height: 100%;
        // width: 100%; ..." as written.
        builder.AddAttribute(
          index,
          "style",
          $"flex: {1}; height: {"100%"}; width: {"100%"}; position: {"relative"}; overflow-x: {"hidden"}; overflow-y: {"auto"}; overflow-x: {"auto"}; overflow-y: {"auto"}; ".ToString()
        );
        int num1 = index + 1;
        builder.SetKey(gridRefreshKey);
        return render2.Invoke(comp, builder, num1);
      }
    }


    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class HoverRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;


      public HoverRenderer(AttrRenderFragment render)
      {
        this.render = render;
      }

      /// <summary>
      /// Renders the wrapped fragment first and writes Hover = true at the index it returns. If the
      /// inner fragment returns 5, Hover goes at 5 and this returns 6.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num = render.Invoke(comp, builder, index);
        builder.AddAttribute(num, "Hover", true);
        return num + 1;
      }
    }


    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class ElevationRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;


      public ElevationRenderer(AttrRenderFragment render)
      {
        this.render = render;
      }

      /// <summary>
      /// Same chaining as HoverRenderer, but it sets Elevation to 0 after the wrapped fragment's
      /// attributes.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num = render.Invoke(comp, builder, index);
        builder.AddAttribute(num, "Elevation", 0);
        return num + 1;
      }
    }


    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class DenseRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;


      public DenseRenderer(AttrRenderFragment render)
      {
        this.render = render;
      }

      /// <summary>
      /// Same chaining pattern, setting Dense to true at the index the wrapped fragment returns.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num = render.Invoke(comp, builder, index);
        builder.AddAttribute(num, "Dense", true);
        return num + 1;
      }
    }


    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class StripedRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;


      public StripedRenderer(AttrRenderFragment render)
      {
        this.render = render;
      }

      /// <summary>
      /// Same chaining pattern, setting Striped to true and returning one past the index it used.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num = render.Invoke(comp, builder, index);
        builder.AddAttribute(num, "Striped", true);
        return num + 1;
      }
    }
  }
}

/*
 * Holds the state behind a dashboard page as an immutable record: the category and dashboard it
 * was opened with, two ChangeableValue cells for the edit flag and the selected item, and an
 * AdaptiveForm over the Dashboard. From builds one with editing off. The Use methods read form
 * fields through AValModule.map and return adaptive values that pair a derived value with a
 * setter. AddWidget, UpdateWidgetConfig and DeleteWidget map over the DashboardItems field and
 * force the result at once, while Cancel runs its action inside a transaction. Equality and
 * hashing cover all five fields.
 */
namespace LanriNor.Client.Dashboard;

using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using FSharp.Data.Adaptive;
using Microsoft.FSharp.Core;
using Fun.Blazor;
using LanriNor.Share.Dashboard;
using AccountForms;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using Microsoft.FSharp.Collections;

// Record semantics: values compare field by field in declaration order (category, dashboard, edit
// flag, selection, form), and the CompilationMapping indexes 0 to 4 on the properties keep that
// same order.
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
#pragma warning disable
public sealed class DashboardPageForm : IEquatable<DashboardPageForm>, IStructuralEquatable
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal DashboardCategory category;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal global::LanriNor.Share.Dashboard.Dashboard dashboard;
  /// <summary>
  /// The two ChangeableValue fields hold references to cells, so every record built from the same
  /// cells sees a change made through IsEditing or SelectedDashboardItem.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal ChangeableValue<bool> editingFlag;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal ChangeableValue<FSharpOption<int>> selectedIndex;
  /// <summary>
  /// Every field read and write in the methods below goes through this form via UseField.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal AdaptiveForm<global::LanriNor.Share.Dashboard.Dashboard, string> adaptiveForm;
  /// <summary>
  /// Returns the category as passed to the constructor; nothing in this type reassigns it, so edits
  /// made through Form leave it unchanged.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Field, 0)]
  public DashboardCategory OriginalCategory
  {
    [DebuggerNonUserCode]
    get
    {
      return this.category;
    }
  }

  [CompilationMapping(SourceConstructFlags.Field, 1)]
  public global::LanriNor.Share.Dashboard.Dashboard OriginalDashboard
  {
    [DebuggerNonUserCode]
    get
    {
      return this.dashboard;
    }
  }

  [CompilationMapping(SourceConstructFlags.Field, 2)]
  public ChangeableValue<bool> IsEditing
  {
    [DebuggerNonUserCode]
    get
    {
      return this.editingFlag;
    }
  }

  [CompilationMapping(SourceConstructFlags.Field, 3)]
  public ChangeableValue<FSharpOption<int>> SelectedDashboardItem
  {
    [DebuggerNonUserCode]
    get
    {
      return this.selectedIndex;
    }
  }

  [CompilationMapping(SourceConstructFlags.Field, 4)]
  public AdaptiveForm<global::LanriNor.Share.Dashboard.Dashboard, string> Form
  {
    [DebuggerNonUserCode]
    get
    {
      return this.adaptiveForm;
    }
  }

  /// <summary>
  /// DynamicDependency keeps this type's fields and properties from being trimmed, which matters
  /// because the %+A printing in ToString reads them by reflection.
  /// </summary>
  [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DashboardPageForm))]
  public DashboardPageForm(DashboardCategory originalCategory, global::LanriNor.Share.Dashboard.Dashboard originalDashboard, ChangeableValue<bool> isEditing, ChangeableValue<FSharpOption<int>> selectedDashboardItem, AdaptiveForm<global::LanriNor.Share.Dashboard.Dashboard, string> form)
  {
    this.category = originalCategory;
    this.dashboard = originalDashboard;
    this.editingFlag = isEditing;
    this.selectedIndex = selectedDashboardItem;
    this.adaptiveForm = form;

  }
  public override string ToString()
  {
    // The %+A format prints the structured record with its field names, including non-public
    // members.
    return PrintFormatToString<FSharpFunc<DashboardPageForm, string>>(
       new PrintfFormat<FSharpFunc<DashboardPageForm, string>, Unit, string, string, DashboardPageForm>("%+A"))
      .Invoke(this);
  }

  /// <summary>
  /// Folds the five field hashes from last to first (form, selection, edit flag, dashboard,
  /// category) into one value. Each step adds the field hash to the running hash shifted left by 6
  /// plus the running hash shifted right by 2, then adds a fixed constant; in the default unchecked
  /// context, overflow wraps.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp)
  {
    if ((object)this == null)
    {
      return 0;
    }
    int hash = 0;
    // Starting from 0 the shift terms are 0, so after this step hash is just the constant plus the
    // form's hash. If a running hash were 4, the next step would add 4<<6 = 256 and 4>>2 = 1, that
    // is 257, to that field's hash.
    hash = 
     -1640531527
     +
      (
        LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<AdaptiveForm<global::LanriNor.Share.Dashboard.Dashboard, string>>(comp,
          this.adaptiveForm)
        +
        (
          (
            hash <<
            6
          )
          +
          (
            hash >>
            2
          )
        )
      );
    hash = 
      -1640531527
      +
        (
          LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ChangeableValue<FSharpOption<int>>>(
            comp, this.selectedIndex)
          +
          (
            (
              hash <<
              6
            )
            +
            (
              hash >>
              2
            )
          )
        );
    hash = 
       -1640531527
       +
        (
          LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ChangeableValue<bool>>(
            comp, this.editingFlag)
          +
          (
            (
              hash <<
              6
            )
            +
            (
              hash >>
              2
            )
          )
        );
    // Dashboard and category supply their own comparer-aware hashes instead of going through the
    // generic intrinsic.
    hash = 
      -1640531527
      +
      (
        this.dashboard.GetHashCode(comp)
        +
        (
          (
            hash <<
            6
          )
          +
          (
            hash >>
            2
          )
        )
      );
    hash = 
      -1640531527
      +
      (
        this.category.GetHashCode(comp)
        +
        (
          (
            hash <<
            6
          )
          +
          (
            hash >>
            2
          )
        )
      );
    return hash;
  }

  public sealed override int GetHashCode()
  {
    // Uses F#'s generic equality comparer so the result lines up with the comparer-based overload.
    return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>
  /// Compares fields in declaration order and returns false at the first mismatch, so the form is
  /// only compared when the category, dashboard and both cells already match.
  /// </summary>
  public bool Equals(DashboardPageForm obj, IEqualityComparer comp)
  {
    if ((object)this != null)
    {
      // A null argument never equals a live instance.
      if (obj != null)
      {
        DashboardCategory thisCategory = this.category;
        DashboardCategory otherCategory = obj.category;
        if (thisCategory.Equals((object)otherCategory, comp))
        {
          global::LanriNor.Share.Dashboard.Dashboard thisDashboard = this.dashboard;
          global::LanriNor.Share.Dashboard.Dashboard otherDashboard = obj.dashboard;
          if (thisDashboard.Equals((object)otherDashboard, comp))
          {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ChangeableValue<bool>>(
              comp, this.editingFlag, obj.editingFlag))
            {
              if (LanguagePrimitives.HashCompare.
                    GenericEqualityWithComparerIntrinsic<ChangeableValue<FSharpOption<int>>>(comp,
                                                                                             this.selectedIndex,
                                                                                             obj.selectedIndex))
              {
                return LanguagePrimitives.HashCompare.
                         GenericEqualityWithComparerIntrinsic<AdaptiveForm<global::LanriNor.Share.Dashboard.Dashboard, string>>(comp,
                                                                                               this.adaptiveForm,
                                                                                               obj.adaptiveForm);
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

    return obj == null;
  }

  /// <summary>
  /// Anything that is not a DashboardPageForm, null included, is unequal before any field is
  /// examined.
  /// </summary>
  public bool Equals(object obj, IEqualityComparer comp)
  {
    DashboardPageForm form;
    if (obj is DashboardPageForm form1)
    {
      form = form1;
    }
    else
    {
      return false;
    }

    return this.Equals(form, comp);
  }

  /// <summary>
  /// The edit flag always starts false, and the selection gets a fresh cell seeded with
  /// selectedDashboardItem, which callers may leave as None. The dashboard and form are stored as
  /// given, so the caller and this record share the same form.
  /// </summary>
  public static DashboardPageForm From(DashboardCategory category,
                                      global::LanriNor.Share.Dashboard.Dashboard dashboard,
                                      AdaptiveForm<global::LanriNor.Share.Dashboard.Dashboard, string> form,
                                      [OptionalArgument] FSharpOption<int> selectedDashboardItem)
  {
    return new DashboardPageForm(category,
                                dashboard,
                                new ChangeableValue<bool>(false),
                                new ChangeableValue<FSharpOption<int>>(selectedDashboardItem),
                                form);
  }

  /// <summary>
  /// transact opens an FSharp.Data.Adaptive transaction for the action to run in; any
  /// ChangeableValue changes it makes are pushed to dependents when the transaction ends.
  /// </summary>
  public void Cancel()
  {
    TransactionModule.transact<Unit>(new DashboardActions.ClearEditFlagAction(this));
  }

  /// <summary>
  /// UseField yields the Configuration string paired with its setter, and ParseConfigOrDefault maps
  /// that pair to a DashboardConfig with a DashboardConfig setter, recomputed whenever the field
  /// changes.
  /// </summary>
  public IAdaptiveValue<Tuple<DashboardConfig, FSharpFunc<DashboardConfig, Unit>>> UseConfiguration()
  {
    return
      AValModule.map<
        Tuple<string, FSharpFunc<string, Unit>>,
        Tuple<DashboardConfig, FSharpFunc<DashboardConfig, Unit>>>(
        DashboardActions.ParseConfigOrDefault.Instance,
        this.adaptiveForm.UseField<string>(x => x.Configuration));
  }

  /// <summary>
  /// Reads the current DashboardItems list and applies FindItemById with the given id; the result
  /// is an FSharpOption, so callers must handle None.
  /// </summary>
  public IAdaptiveValue<FSharpOption<DashboardItem>> UseDashboardItem(int id)
  {
    return
      AValModule.map<
        Tuple<FSharpList<DashboardItem>, FSharpFunc<FSharpList<DashboardItem>, Unit>>,
        FSharpOption<DashboardItem>>(
        new DashboardActions.FindItemById(id),
        this.adaptiveForm.UseField<FSharpList<DashboardItem>>(x => x.DashboardItems));
  }

  /// <summary>
  /// Built on UseConfiguration, so it recomputes whenever the Configuration field changes;
  /// ConfigFlagSelector reduces the config and its setter to a bool and a bool setter.
  /// </summary>
  public IAdaptiveValue<Tuple<bool, FSharpFunc<bool, Unit>>> UsePageMode()
  {
    DashboardPageForm self = this;
    return
      AValModule.map<
        Tuple<DashboardConfig, FSharpFunc<DashboardConfig, Unit>>,
        Tuple<bool, FSharpFunc<bool, Unit>>>(
        DashboardActions.ConfigFlagSelector.Instance, self.UseConfiguration());
  }

  /// <summary>
  /// AValModule.map is lazy, so calling GetValue with AdaptiveToken.Top is what makes
  /// AddNewItemHandler run now against the current item list and its setter; without it the handler
  /// would never be invoked. The adaptive value is built and dropped on each call, and config may
  /// be left as None.
  /// </summary>
  public void AddWidget(Guid id, string name, [OptionalArgument] FSharpOption<string> config)
  {
    AValModule.map<
      Tuple<FSharpList<DashboardItem>, FSharpFunc<FSharpList<DashboardItem>, Unit>>,
      Unit>(
      new DashboardActions.AddNewItemHandler(this, id, name, config),
      this.adaptiveForm.UseField<FSharpList<DashboardItem>>(x => x.DashboardItems))
      .GetValue(AdaptiveToken.Top);
  }

  /// <summary>
  /// Uses the same forced-map pattern as AddWidget, but UpdateItemsMapper receives only the id,
  /// name and config, not this form.
  /// </summary>
  public void UpdateWidgetConfig(int id, string name, string config)
  {
    AValModule.map<
      Tuple<FSharpList<DashboardItem>, FSharpFunc<FSharpList<DashboardItem>, Unit>>,
      Unit>(
      new DashboardActions.UpdateItemsMapper(id, name, config),
      this.adaptiveForm.UseField<FSharpList<DashboardItem>>(x => x.DashboardItems))
      .GetValue(AdaptiveToken.Top);
  }

  /// <summary>
  /// Uses the same forced-map pattern, and RemoveItemHandler receives this form as well as the id.
  /// </summary>
  public void DeleteWidget(int id)
  {
    AValModule.map<
      Tuple<FSharpList<DashboardItem>, FSharpFunc<FSharpList<DashboardItem>, Unit>>,
      Unit>(
      new DashboardActions.RemoveItemHandler(this, id),
      this.adaptiveForm.UseField<FSharpList<DashboardItem>>(x => x.DashboardItems))
      .GetValue(AdaptiveToken.Top);
  }

  /// <summary>
  /// Keeps the same field order and early exit as the comparer overload, but uses F#'s ER equality
  /// instead of a supplied comparer.
  /// </summary>
  public bool Equals(DashboardPageForm obj)
  {
    if ((object)this != null)
    {
      if (obj != null)
      {
        if (this.category.Equals(obj.category))
        {
          if (this.dashboard.Equals(obj.dashboard))
          {
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ChangeableValue<bool>>(
                  this.editingFlag, obj.editingFlag))
            {
              if (LanguagePrimitives.HashCompare.
                    GenericEqualityERIntrinsic<ChangeableValue<FSharpOption<int>>>(this.selectedIndex,
                                                                                    obj.selectedIndex))
              {
                return LanguagePrimitives.HashCompare.
                         GenericEqualityERIntrinsic<AdaptiveForm<global::LanriNor.Share.Dashboard.Dashboard, string>>(this.adaptiveForm,
                                                                                     obj.adaptiveForm);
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

    return obj == null;
  }

  /// <summary>
  /// Arguments that are not a DashboardPageForm, including null, return false; all others go to the
  /// typed Equals.
  /// </summary>
  public sealed override bool Equals(object obj)
  {
    DashboardPageForm form;
    if (obj is DashboardPageForm form1)
    {
      form = form1;
    }
    else
    {
      return false;
    }

    return this.Equals(form);
  }
}

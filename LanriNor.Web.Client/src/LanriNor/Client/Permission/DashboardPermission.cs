/*
 * Builds a Blazor fragment for editing one role's rights on dashboard categories and dashboards.
 * dashboardPermission renders a DIComponent<IShareStore> keyed by the role, and its render
 * function creates one ChangeableValue holding the current selection, which starts as None. A
 * mapped value exposes only a selected dashboard to the category tree. The view binds first on the
 * store's I18n and then on the selection, and produces a list/detail layout whose list is the
 * category tree; the tree's change handler writes the new selection inside a transaction. The
 * rights selectors find a role's stored right for a target and render a three-option checker from
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Fun.Blazor;
using LanriNor.Share;
using LanriNor.Share.Account;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using Fun.Blazor.I18n;
using LanriNor.Share.Dashboard;
using LanriNor.Share.Permission;
using LanriNor.Client.Dashboard;
using LanriNor.Client.Share;
using DashboardItem = LanriNor.Share.Dashboard.Dashboard;
using PermissionEntry = LanriNor.Share.Permission.Permission;

namespace LanriNor.Client.Permission {

[AutoOpen]
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class DashboardPermission {

    /// <summary>
    /// Public entry point: the returned fragment does no work until it is rendered. The role
    /// travels through every closure below, so the whole view is scoped to that single role.
    /// </summary>
    public static NodeRenderFragment dashboardPermission(Role role) {
      return new NodeRenderFragment(new DashboardPermission.DashboardComponentRender(role).Invoke);
    }

    /// <summary>
    /// Two-case union used as the selection value: Category (tag 0) carries a DashboardCategory and
    /// Dashboard (tag 1) carries a DashboardItem. Equality, ordering and hashing all compare the
    /// tag first and then the payload, so a category and a dashboard that share an id are still
    /// different values.
    /// </summary>
    [Serializable]
    [RequireQualifiedAccess]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType | SourceConstructFlags.NonPublicRepresentation)]
    internal abstract class PermissionType : IEquatable<PermissionType>, IStructuralEquatable, IComparable<PermissionType>, IComparable, IStructuralComparable {
      
      /// <summary>
      /// Internal so that only the two nested cases and the New* factories can create instances.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DashboardPermission.PermissionType))]
      [DebuggerNonUserCode]
      internal PermissionType() {
      }
      /// <summary>
      /// Factory for the tag 0 case; PermissionTreeRender's change handler calls it when the tree
      /// reports a category.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCode]
      internal static PermissionType NewCategory(DashboardCategory item) {
        return new DashboardPermission.PermissionType.Category(item);
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      internal bool IsCategory {
        [DebuggerNonUserCode]
        get {
          return this is DashboardPermission.PermissionType.Category;
        }
      }
      /// <summary>
      /// Factory for the tag 1 case; it wraps a dashboard coming from the tree, and
      /// DashboardSelector later unwraps it again.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      [DebuggerNonUserCode]
      internal static PermissionType NewDashboard(DashboardItem item) {
        return new DashboardPermission.PermissionType.Dashboard(item);
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      internal bool IsDashboard {
        [DebuggerNonUserCode]
        get {
          return this is DashboardPermission.PermissionType.Dashboard;
        }
      }
      /// <summary>
      /// The tag comes from a type test, so anything that is not the Dashboard case counts as 0
      /// (Category).
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      internal int Tag {
        [DebuggerNonUserCode]
        get {
          return this is DashboardPermission.PermissionType.Dashboard ? 1 : 0;
        }
      }
      /// <summary>
      /// Feeds the DebuggerDisplay attributes on the union and its cases, using F# structured
      /// printf formatting.
      /// </summary>
      [SpecialName]
      [DebuggerNonUserCode]
      internal object __DebugDisplay() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DashboardPermission.PermissionType, string>>(new PrintfFormat<FSharpFunc<DashboardPermission.PermissionType, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
      }
      /// <summary>
      /// Uses F# structured %A printing, so the text shows the case name together with its payload.
      /// </summary>
      public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DashboardPermission.PermissionType, string>>(new PrintfFormat<FSharpFunc<DashboardPermission.PermissionType, string>, Unit, string, string, DashboardPermission.PermissionType>("%+A")).Invoke(this);
      }
      /// <summary>
      /// Nulls sort first: null against null gives 0, and a value against null gives 1. Across
      /// cases the result is the tag difference, so Category compared with Dashboard gives 0 - 1 =
      /// -1, and every category sorts before every dashboard. Within one case the payloads are
      /// compared.
      /// </summary>
      public int CompareTo(DashboardPermission.PermissionType obj) {
        if (this != null) {
          if (obj != null) {
            int thisTag = this is DashboardPermission.PermissionType.Dashboard ? 1 : 0;
            int otherTag = obj is DashboardPermission.PermissionType.Dashboard ? 1 : 0;
            if (thisTag == otherTag) {
              // The F# generic comparer is handed to the payload comparison so that nested fields
              // are ordered by F# structural rules.
              IComparer comparer = LanguagePrimitives.GenericComparer;
              if (this is DashboardPermission.PermissionType.Category) {
                DashboardPermission.PermissionType.Category thisCategory = (DashboardPermission.PermissionType.Category)this;
                DashboardPermission.PermissionType.Category otherCategory = (DashboardPermission.PermissionType.Category)obj;
                // The downcast of obj matches the case because the tags were just found equal.
                return thisCategory.item.CompareTo((object)otherCategory.item, comparer);
              }
              DashboardPermission.PermissionType.Dashboard thisDashboard = (DashboardPermission.PermissionType.Dashboard)this;
              DashboardPermission.PermissionType.Dashboard otherDashboard = (DashboardPermission.PermissionType.Dashboard)obj;
              return thisDashboard.item.CompareTo((object)otherDashboard.item, comparer);
            }
            return thisTag - otherTag;
          }
          return 1;
        }
        if (obj != null) {
          return -1;
        }
        return 0;
      }
      /// <summary>
      /// A non-null argument of another type makes the cast throw InvalidCastException. A null
      /// argument passes through and is ordered by the null rules above.
      /// </summary>
      public int CompareTo(object obj) {
        return CompareTo((DashboardPermission.PermissionType)obj);
      }
      /// <summary>
      /// Same ordering as the typed overload, but the caller's comparer is passed on to the
      /// payload. This lets an outer structural comparison keep control of how the nested values
      /// are ordered.
      /// </summary>
      public int CompareTo(object obj, IComparer comp) {
        DashboardPermission.PermissionType other = (DashboardPermission.PermissionType)obj;
        if (this != null) {
          if (other != null) {
            int thisTag = this is DashboardPermission.PermissionType.Dashboard ? 1 : 0;
            int otherTag = other is DashboardPermission.PermissionType.Dashboard ? 1 : 0;
            if (thisTag == otherTag) {
              if (this is DashboardPermission.PermissionType.Category) {
                DashboardPermission.PermissionType.Category thisCategory = (DashboardPermission.PermissionType.Category)this;
                DashboardPermission.PermissionType.Category otherCategory = (DashboardPermission.PermissionType.Category)other;
                return thisCategory.item.CompareTo((object)otherCategory.item, comp);
              }
              DashboardPermission.PermissionType.Dashboard thisDashboard = (DashboardPermission.PermissionType.Dashboard)this;
              DashboardPermission.PermissionType.Dashboard otherDashboard = (DashboardPermission.PermissionType.Dashboard)other;
              return thisDashboard.item.CompareTo((object)otherDashboard.item, comp);
            }
            return thisTag - otherTag;
          }
          return 1;
        }
        if (other != null) {
          return -1;
        }
        return 0;
      }
      /// <summary>
      /// Mixes the tag into the payload hash so that equal payloads in different cases hash apart.
      /// For a Category the seed is 0, so the shift term is 0 and the result is -1640531527 + h.
      /// For a Dashboard the seed is 1, which adds (1&lt;&lt;6)+(1&gt;&gt;2) = 64 and gives
      /// -1640531527 + h + 64.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) {
        if (this != null) {
          int hash = 0;
          if (this is DashboardPermission.PermissionType.Category) {
            DashboardPermission.PermissionType.Category category = (DashboardPermission.PermissionType.Category)this;
            hash = 0;
            hash = -1640531527 + (category.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
          }
          DashboardPermission.PermissionType.Dashboard dashboard = (DashboardPermission.PermissionType.Dashboard)this;
          hash = 1;
          hash = -1640531527 + (dashboard.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
          return hash;
        }
        return 0;
      }
      /// <summary>
      /// Uses the F# generic equality comparer, so hashing follows the same structural rules that
      /// HashSet or Dictionary keys built on this type rely on.
      /// </summary>
      public sealed override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Cases with different tags are unequal. Within a case the payloads are compared with the
      /// supplied comparer, and null only equals null.
      /// </summary>
      internal bool Equals(DashboardPermission.PermissionType obj, IEqualityComparer comp) {
        if (this != null) {
          if (obj != null) {
            int thisTag = this is DashboardPermission.PermissionType.Dashboard ? 1 : 0;
            int otherTag = obj is DashboardPermission.PermissionType.Dashboard ? 1 : 0;
            if (thisTag == otherTag) {
              if (this is DashboardPermission.PermissionType.Category) {
                DashboardPermission.PermissionType.Category thisCategory = (DashboardPermission.PermissionType.Category)this;
                DashboardPermission.PermissionType.Category otherCategory = (DashboardPermission.PermissionType.Category)obj;
                return thisCategory.item.Equals((object)otherCategory.item, comp);
              }
              DashboardPermission.PermissionType.Dashboard thisDashboard = (DashboardPermission.PermissionType.Dashboard)this;
              DashboardPermission.PermissionType.Dashboard otherDashboard = (DashboardPermission.PermissionType.Dashboard)obj;
              return thisDashboard.item.Equals((object)otherDashboard.item, comp);
            }
            return false;
          }
          return false;
        }
        return !(obj != null);
      }
      /// <summary>
      /// Anything that is not a PermissionType, including null, compares unequal without reaching
      /// the typed overload.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp) {
        DashboardPermission.PermissionType other = obj as DashboardPermission.PermissionType;
        if (other != null) {
          return Equals(other, comp);
        }
        return false;
      }
      /// <summary>
      /// Same case-then-payload test as the comparer overload, but it calls the payload's own
      /// Equals. Adaptive values and option comparisons use this overload when they check whether
      /// the selection really changed.
      /// </summary>
      public bool Equals(DashboardPermission.PermissionType obj) {
        if (this != null) {
          if (obj != null) {
            int thisTag = this is DashboardPermission.PermissionType.Dashboard ? 1 : 0;
            int otherTag = obj is DashboardPermission.PermissionType.Dashboard ? 1 : 0;
            if (thisTag == otherTag) {
              if (this is DashboardPermission.PermissionType.Category) {
                DashboardPermission.PermissionType.Category thisCategory = (DashboardPermission.PermissionType.Category)this;
                DashboardPermission.PermissionType.Category otherCategory = (DashboardPermission.PermissionType.Category)obj;
                return thisCategory.item.Equals(otherCategory.item);
              }
              DashboardPermission.PermissionType.Dashboard thisDashboard = (DashboardPermission.PermissionType.Dashboard)this;
              DashboardPermission.PermissionType.Dashboard otherDashboard = (DashboardPermission.PermissionType.Dashboard)obj;
              return thisDashboard.item.Equals(otherDashboard.item);
            }
            return false;
          }
          return false;
        }
        return !(obj != null);
      }
      /// <summary>
      /// The as-cast turns foreign types and null into false before the typed comparison runs.
      /// </summary>
      public sealed override bool Equals(object obj) {
        DashboardPermission.PermissionType other = obj as DashboardPermission.PermissionType;
        if (other != null) {
          return Equals(other);
        }
        return false;
      }
      /// <summary>
      /// Category case. Its payload is readonly, so a selection value cannot change after it is
      /// created.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerTypeProxy(typeof(DashboardPermission.PermissionType.CategoryDebugView))]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      internal class Category : DashboardPermission.PermissionType {
        /// <summary>
        /// Read directly by the union's members and by closures such as PermissionItemName and
        /// DashboardSelector; the Item property exposes the same value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly DashboardCategory item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DashboardPermission.PermissionType))]
        [DebuggerNonUserCode]
        internal Category(DashboardCategory item) {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        internal DashboardCategory Item {
          [DebuggerNonUserCode]
          get {
            return item;
          }
        }
      }
      /// <summary>
      /// Dashboard case. It has tag 1, and DashboardSelector and PermissionItemName test for it by
      /// type.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerTypeProxy(typeof(DashboardPermission.PermissionType.DashboardDebugView))]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      internal class Dashboard : DashboardPermission.PermissionType {
        /// <summary>
        /// Read directly by DashboardSelector and PermissionItemName when they unwrap a selected
        /// dashboard.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly DashboardItem item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DashboardPermission.PermissionType))]
        [DebuggerNonUserCode]
        internal Dashboard(DashboardItem item) {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        internal DashboardItem Item {
          [DebuggerNonUserCode]
          get {
            return item;
          }
        }
      }
      /// <summary>
      /// Debugger proxy that shows only the category payload and hides the wrapped case object.
      /// </summary>
      [SpecialName]
      internal class CategoryDebugView {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DashboardPermission.PermissionType.Category _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DashboardPermission.PermissionType))]
        [DebuggerNonUserCode]
        public CategoryDebugView(DashboardPermission.PermissionType.Category obj) {
          _obj = obj;
        }
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public DashboardCategory Item {
          [DebuggerNonUserCode]
          get {
            return _obj.item;
          }
        }
      }
      /// <summary>
      /// Debugger proxy for the Dashboard case that shows only the DashboardItem payload.
      /// </summary>
      [SpecialName]
      internal class DashboardDebugView {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DashboardPermission.PermissionType.Dashboard _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DashboardPermission.PermissionType))]
        [DebuggerNonUserCode]
        public DashboardDebugView(DashboardPermission.PermissionType.Dashboard obj) {
          _obj = obj;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public DashboardItem Item {
          [DebuggerNonUserCode]
          get {
            return _obj.item;
          }
        }
      }
    }

    /// <summary>
    /// Projects the selection onto a dashboard for the tree. Some(Dashboard d) gives Some d, while
    /// None or Some(Category c) gives None, so selecting a category clears the tree's dashboard
    /// highlight value.
    /// </summary>
    [Serializable]
    internal sealed class DashboardSelector : FSharpFunc<FSharpOption<DashboardPermission.PermissionType>, FSharpOption<DashboardItem>> {
      [DebuggerNonUserCode]
      internal DashboardSelector() {
      }
      public override FSharpOption<DashboardItem> Invoke(FSharpOption<DashboardPermission.PermissionType> selection) {
        // F# None is represented as null, which is why the null check comes before Value is read.
        if (selection != null && selection.Value is DashboardPermission.PermissionType.Dashboard) {
          DashboardItem dashboard = ((DashboardPermission.PermissionType.Dashboard)selection.Value).item;
          return FSharpOption<DashboardItem>.Some(dashboard);
        }
        return null;
      }
      /// <summary>
      /// The selector is stateless, so one shared instance serves every call to AValModule.map.
      /// </summary>
      internal static readonly DashboardPermission.DashboardSelector Instance = new DashboardPermission.DashboardSelector();
    }

    /// <summary>
    /// Writes a prepared category selection (or None) into the selection cell. It runs as the body
    /// of TransactionModule.transact in OnEditItemChanged, so the write and the resulting change
    /// marking happen in one transaction.
    /// </summary>
    [Serializable]
    internal sealed class SelectPermissionAction : FSharpFunc<Unit, Unit> {
      public ChangeableValue<FSharpOption<DashboardPermission.PermissionType>> selectedDashboard;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<DashboardPermission.PermissionType> arg;
      [DebuggerNonUserCode]
      internal SelectPermissionAction(ChangeableValue<FSharpOption<DashboardPermission.PermissionType>> selectedDashboard, FSharpOption<DashboardPermission.PermissionType> arg) {
        this.selectedDashboard = selectedDashboard;
        this.arg = arg;
      }
      public override Unit Invoke(Unit unit) {
        // F# unit is represented as null, so returning null completes the transaction body.
        selectedDashboard.Value = arg;
        return null;
      }
    }

    /// <summary>
    /// Writes a prepared dashboard selection (or None) into the selection cell; it is the
    /// dashboard-branch counterpart of SelectPermissionAction.
    /// </summary>
    [Serializable]
    internal sealed class SelectPermissionFromItemAction : FSharpFunc<Unit, Unit> {
      public ChangeableValue<FSharpOption<DashboardPermission.PermissionType>> selectedDashboard;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<DashboardPermission.PermissionType> arg;
      [DebuggerNonUserCode]
      internal SelectPermissionFromItemAction(ChangeableValue<FSharpOption<DashboardPermission.PermissionType>> selectedDashboard, FSharpOption<DashboardPermission.PermissionType> arg) {
        this.selectedDashboard = selectedDashboard;
        this.arg = arg;
      }
      public override Unit Invoke(Unit unit) {
        selectedDashboard.Value = arg;
        return null;
      }
    }

    /// <summary>
    /// Change handler given to the category tree. It turns the tree's AndOrEditItem into a
    /// PermissionType option and stores it as the selection. For example, a Dashboard event whose
    /// item2 is None clears the selection, and a Category event with Some c selects Category c.
    /// </summary>
    [Serializable]
    internal sealed class OnEditItemChanged : FSharpFunc<AndOrEditItem, Unit> {
      public ChangeableValue<FSharpOption<DashboardPermission.PermissionType>> selectedDashboard;
      [DebuggerNonUserCode]
      internal OnEditItemChanged(ChangeableValue<FSharpOption<DashboardPermission.PermissionType>> selectedDashboard) {
        this.selectedDashboard = selectedDashboard;
      }
      public override Unit Invoke(AndOrEditItem editItem) {
        // Only the Dashboard case is tested for; every other AndOrEditItem value takes the
        // Category path below and is cast to it.
        if (editItem is AndOrEditItem.Dashboard) {
          FSharpOption<DashboardItem> dashboard = ((AndOrEditItem.Dashboard)editItem).item2;
          FSharpOption<DashboardPermission.PermissionType> dashboardSelection = dashboard != null
            ? FSharpOption<DashboardPermission.PermissionType>.Some(DashboardPermission.PermissionType.NewDashboard(dashboard.Value))
            : null;
          return TransactionModule.transact<Unit>(new DashboardPermission.SelectPermissionFromItemAction(selectedDashboard, dashboardSelection));
        }
        FSharpOption<DashboardCategory> category = ((AndOrEditItem.Category)editItem).item;
        FSharpOption<DashboardPermission.PermissionType> categorySelection = category != null
          ? FSharpOption<DashboardPermission.PermissionType>.Some(DashboardPermission.PermissionType.NewCategory(category.Value))
          : null;
        return TransactionModule.transact<Unit>(new DashboardPermission.SelectPermissionAction(selectedDashboard, categorySelection));
      }
    }

    /// <summary>
    /// Renders the list side of the layout: a div with class wt-menu that wraps the dashboard
    /// category tree. The tree gets the shared selection cell through its change handler and the
    /// dashboard-only projection as its selected value.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PermissionTreeRender {
      public ChangeableValue<FSharpOption<DashboardPermission.PermissionType>> selectedDashboard;
      public IAdaptiveValue<FSharpOption<DashboardItem>> selectedTreeItem;
      public PermissionTreeRender(ChangeableValue<FSharpOption<DashboardPermission.PermissionType>> selectedDashboard, IAdaptiveValue<FSharpOption<DashboardItem>> selectedTreeItem) {
        this.selectedDashboard = selectedDashboard;
        this.selectedTreeItem = selectedTreeItem;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // Opens the div at the incoming sequence number; the numbers after it are handed out in
        // order.
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
        int attributeIndex = index + 1;
        FSharpFunc<AndOrEditItem, Unit> onChanged = new DashboardPermission.OnEditItemChanged(selectedDashboard);
        FSharpOption<FSharpFunc<AndOrEditItem, Unit>> onChangedOption = FSharpOption<FSharpFunc<AndOrEditItem, Unit>>.Some(onChanged);
        FSharpOption<IAdaptiveValue<FSharpOption<DashboardItem>>> selectedOption = FSharpOption<IAdaptiveValue<FSharpOption<DashboardItem>>>.Some(selectedTreeItem);
        // Because the option passed to DefaultArg is Some, the tree receives selectedTreeItem, and
        // the tree's selected value follows the shared selection through DashboardSelector.
        NodeRenderFragment tree = DashboardCategoryTree.dashboardCategoryTree(Microsoft.FSharp.Core.Operators.DefaultArg<IAdaptiveValue<FSharpOption<DashboardItem>>>(selectedOption, AValModule.constant<FSharpOption<DashboardItem>>((FSharpOption<DashboardItem>)null)), onChangedOption);
        // Blazor accepts attributes only before any child frames, so the class is added ahead of
        // the tree's content.
        builder.AddAttribute(attributeIndex, "class", "wt-menu");
        // The tree numbers its frames from the next free number, and its returned index becomes
        // this fragment's result so that later siblings continue after it.
        int nextIndex = tree.Invoke(comp, builder, attributeIndex + 1);
        builder.CloseElement();
        return nextIndex;
      }
    }

    /// <summary>
    /// Attribute fragment that sets a MudBlazor Severity of Warning. It uses exactly one sequence
    /// number and returns index + 1.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class SeverityRenderer {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index, "Severity", (object)Severity.Warning);
        return index + 1;
      }
    }

    /// <summary>
    /// Node fragment that emits a fixed text string as one content frame and returns the next
    /// sequence number.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextContent {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string text;
      public TextContent(string text) {
        this.text = text;
      }
      internal int Invoke(IComponent component, RenderTreeBuilder builder, int index) {
        builder.AddContent(index, text);
        return index + 1;
      }
    }

    /// <summary>
    /// Adapts a Fun.Blazor node fragment to Blazor's Action&lt;RenderTreeBuilder&gt; shape. It
    /// starts numbering at 0 and drops the returned index because the delegate renders as its own
    /// child-content block.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChildFragmentInvoker {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;
      public ChildFragmentInvoker(NodeRenderFragment fragment, IComponent comp) {
        this.fragment = fragment;
        this.comp = comp;
      }
      internal void Invoke(RenderTreeBuilder tb) {
        fragment.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Keeps an attribute fragment and a node fragment together so that both can be captured by one
    /// closure.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RenderFragmentPair {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      public RenderFragmentPair(AttrRenderFragment attributes, NodeRenderFragment fragment) {
        this.attributes = attributes;
        this.fragment = fragment;
      }
    }

    /// <summary>
    /// Predicate over stored permissions. An entry matches only when its RoleId equals the role's
    /// UserRoleId and its target is Category with this category's id. For role 5 and category 12,
    /// {RoleId 5, Category 12} matches but {RoleId 5, Dashboard 12} does not.
    /// </summary>
    [Serializable]
    internal sealed class CategoryPermissionMatcher : FSharpFunc<PermissionEntry, bool> {
      public Role role;
      public DashboardCategory category;
      [DebuggerNonUserCode]
      internal CategoryPermissionMatcher(Role role, DashboardCategory category) {
        this.role = role;
        this.category = category;
      }
      public override bool Invoke(PermissionEntry x) {
        // The integer role check runs first, so entries for other roles are rejected before a
        // target value is built.
        if (x.RoleId == role.UserRoleId) {
          PermissionTarget target = x.Target;
          PermissionTarget expected = PermissionTarget.NewCategory(category.Id);
          // Structural equality through the generic comparer requires both the target case and the
          // id to match.
          return target.Equals(expected, LanguagePrimitives.GenericEqualityComparer);
        }
        return false;
      }
    }

    /// <summary>
    /// Builds the rights editor for one category. It looks up this role's stored right in the
    /// permission list and passes that value as the current right to PermissionCheckers.Create,
    /// together with three labelled choices.
    /// </summary>
    [Serializable]
    internal sealed class CategoryRightsSelector : FSharpFunc<FSharpList<PermissionEntry>, IAdaptiveValue<NodeRenderFragment>> {
      public Role role;
      public I18n i18n;
      public DashboardCategory category;
      [DebuggerNonUserCode]
      internal CategoryRightsSelector(Role role, I18n i18n, DashboardCategory category) {
        this.role = role;
        this.i18n = i18n;
        this.category = category;
      }
      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<PermissionEntry> permissions) {
        PermissionTarget target = PermissionTarget.NewCategory(category.Id);
        int roleId = role.UserRoleId;
        // TryFind stops at the first matching entry, so if several entries match the same role and
        // category, only the earliest in the list is used.
        FSharpOption<PermissionEntry> found = ListModule.TryFind<PermissionEntry>(new DashboardPermission.CategoryPermissionMatcher(role, category), permissions);
        FSharpOption<int> foundRight = found != null ? FSharpOption<int>.Some(found.Value.Right) : null;
        // When no entry exists for this role and category, the current right falls back to 0.
        int currentRight = foundRight != null ? foundRight.Value : 0;
        // The choices are listed in this order: NoRight, Read and Delete, with the labels None,
        // CanRead and CanWrite taken from the translator. The result is wrapped as a constant
        // adaptive value, so it changes only when this function runs again with a new list.
        return AValModule.constant<NodeRenderFragment>(PermissionCheckers.Create(target, roleId, currentRight, FSharpList<Tuple<Right, string>>.Cons(new Tuple<Right, string>(Right.NoRight, i18n.tran("Settings.Rights.None")), FSharpList<Tuple<Right, string>>.Cons(new Tuple<Right, string>(Right.Read, i18n.tran("Settings.Rights.CanRead")), FSharpList<Tuple<Right, string>>.Cons(new Tuple<Right, string>(Right.Delete, i18n.tran("Settings.Rights.CanWrite")), FSharpList<Tuple<Right, string>>.Empty))), null));
      }
    }

    /// <summary>
    /// Holds a sequence of child node fragments so that a closure can capture them.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChildItemsHolder {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerable<NodeRenderFragment> childItems;
      public ChildItemsHolder(IEnumerable<NodeRenderFragment> childItems) {
        this.childItems = childItems;
      }
    }

    /// <summary>
    /// Same attribute as SeverityRenderer: Severity.Warning at the given index, consuming one
    /// sequence number.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class SeverityAttributeRenderer {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index, "Severity", (object)Severity.Warning);
        return index + 1;
      }
    }

    /// <summary>
    /// Emits its captured string as one text frame and returns index + 1.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextContentWrapper {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string text;
      public TextContentWrapper(string text) {
        this.text = text;
      }
      internal int Invoke(IComponent component, RenderTreeBuilder builder, int index) {
        builder.AddContent(index, text);
        return index + 1;
      }
    }

    /// <summary>
    /// Renders a node fragment as a Blazor child-content delegate, numbering from 0 and dropping
    /// the returned index, like ChildFragmentInvoker.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ComponentFragmentInvoker {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;
      public ComponentFragmentInvoker(NodeRenderFragment fragment, IComponent comp) {
        this.fragment = fragment;
        this.comp = comp;
      }
      internal void Invoke(RenderTreeBuilder tb) {
        fragment.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Pairs an attribute fragment with a node fragment for capture by one closure.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RenderFragmentPairWrapper {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      public RenderFragmentPairWrapper(AttrRenderFragment attributes, NodeRenderFragment fragment) {
        this.attributes = attributes;
        this.fragment = fragment;
      }
    }

    /// <summary>
    /// Dashboard counterpart of CategoryPermissionMatcher. It matches only entries for the same
    /// role whose target is Dashboard with this dashboard's id.
    /// </summary>
    [Serializable]
    internal sealed class DashboardPermissionMatcher : FSharpFunc<PermissionEntry, bool> {
      public Role role;
      public DashboardItem dashboard;
      [DebuggerNonUserCode]
      internal DashboardPermissionMatcher(Role role, DashboardItem dashboard) {
        this.role = role;
        this.dashboard = dashboard;
      }
      public override bool Invoke(PermissionEntry x) {
        // The role is checked first; if it differs, the entry is rejected without building the
        // expected target.
        if (x.RoleId == role.UserRoleId) {
          PermissionTarget target = x.Target;
          PermissionTarget expected = PermissionTarget.NewDashboard(dashboard.Id);
          return target.Equals(expected, LanguagePrimitives.GenericEqualityComparer);
        }
        return false;
      }
    }

    /// <summary>
    /// Builds the rights editor for one dashboard. It takes the first matching entry's Right, or 0
    /// when none matches, and offers the same three translated choices as the category editor.
    /// </summary>
    [Serializable]
    internal sealed class DashboardRightsSelector : FSharpFunc<FSharpList<PermissionEntry>, IAdaptiveValue<NodeRenderFragment>> {
      public Role role;
      public I18n i18n;
      public DashboardItem dashboard;
      [DebuggerNonUserCode]
      internal DashboardRightsSelector(Role role, I18n i18n, DashboardItem dashboard) {
        this.role = role;
        this.i18n = i18n;
        this.dashboard = dashboard;
      }
      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<PermissionEntry> permissions) {
        PermissionTarget target = PermissionTarget.NewDashboard(dashboard.Id);
        int roleId = role.UserRoleId;
        // The list is searched in order, and the first entry for this role and dashboard decides
        // the current right.
        FSharpOption<PermissionEntry> found = ListModule.TryFind<PermissionEntry>(new DashboardPermission.DashboardPermissionMatcher(role, dashboard), permissions);
        FSharpOption<int> foundRight = found != null ? FSharpOption<int>.Some(found.Value.Right) : null;
        int currentRight = foundRight != null ? foundRight.Value : 0;
        // The option order NoRight, Read, Delete is the same as in CategoryRightsSelector, so both
        // editors present identical choices.
        return AValModule.constant<NodeRenderFragment>(PermissionCheckers.Create(target, roleId, currentRight, FSharpList<Tuple<Right, string>>.Cons(new Tuple<Right, string>(Right.NoRight, i18n.tran("Settings.Rights.None")), FSharpList<Tuple<Right, string>>.Cons(new Tuple<Right, string>(Right.Read, i18n.tran("Settings.Rights.CanRead")), FSharpList<Tuple<Right, string>>.Cons(new Tuple<Right, string>(Right.Delete, i18n.tran("Settings.Rights.CanWrite")), FSharpList<Tuple<Right, string>>.Empty))), null));
      }
    }

    /// <summary>
    /// Holds child fragments for capture by a closure, mirroring ChildItemsHolder.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChildItemsWrapper {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerable<NodeRenderFragment> childItems;
      public ChildItemsWrapper(IEnumerable<NodeRenderFragment> childItems) {
        this.childItems = childItems;
      }
    }

    [Serializable]
    internal sealed partial class DashboardDetailViewFactory : FSharpFunc<DashboardPermission.PermissionType, NodeRenderFragment> {
      /// <summary>
      /// Role, store and translator captured from the enclosing view. The detail fragment for a
      /// selected PermissionType is built from these.
      /// </summary>
      public Role role;
      public IShareStore store;
      public I18n i18n;
      [DebuggerNonUserCode]
      internal DashboardDetailViewFactory(Role role, IShareStore store, I18n i18n) {
        this.role = role;
        this.store = store;
        this.i18n = i18n;
      }
    }

    /// <summary>
    /// Transaction body that writes a prepared value into the selection cell; ClearSelectionAction
    /// passes None to it.
    /// </summary>
    [Serializable]
    internal sealed class SelectionSetAction : FSharpFunc<Unit, Unit> {
      public ChangeableValue<FSharpOption<DashboardPermission.PermissionType>> selectedDashboard;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<DashboardPermission.PermissionType> selectedValue;
      [DebuggerNonUserCode]
      internal SelectionSetAction(ChangeableValue<FSharpOption<DashboardPermission.PermissionType>> selectedDashboard, FSharpOption<DashboardPermission.PermissionType> selectedValue) {
        this.selectedDashboard = selectedDashboard;
        this.selectedValue = selectedValue;
      }
      public override Unit Invoke(Unit unit) {
        selectedDashboard.Value = selectedValue;
        return null;
      }
    }

    /// <summary>
    /// Unselect handler. Invoking it runs a transaction that sets the selection cell to None, which
    /// makes the bound view rebuild with nothing selected.
    /// </summary>
    [Serializable]
    internal sealed class ClearSelectionAction : FSharpFunc<Unit, Unit> {
      public ChangeableValue<FSharpOption<DashboardPermission.PermissionType>> selectedDashboard;
      [DebuggerNonUserCode]
      internal ClearSelectionAction(ChangeableValue<FSharpOption<DashboardPermission.PermissionType>> selectedDashboard) {
        this.selectedDashboard = selectedDashboard;
      }
      public override Unit Invoke(Unit unit) {
        // F# None is null, so this value is the empty selection.
        FSharpOption<DashboardPermission.PermissionType> noSelection = null;
        return TransactionModule.transact<Unit>(new DashboardPermission.SelectionSetAction(selectedDashboard, noSelection));
      }
    }

    /// <summary>
    /// Adds the layout's SelectedItem and UnSelect attributes. With an incoming index of 4, they
    /// use 4 and 5 and the method returns 6.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SelectionAttributes {
      public FSharpOption<DashboardPermission.PermissionType> selectedD;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, Unit> unselectAction;
      public SelectionAttributes(FSharpOption<DashboardPermission.PermissionType> selectedD, FSharpFunc<Unit, Unit> unselectAction) {
        this.selectedD = selectedD;
        this.unselectAction = unselectAction;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index, "SelectedItem", (object)selectedD);
        int nextIndex = index + 1;
        builder.AddAttribute(nextIndex, "UnSelect", (object)unselectAction);
        return nextIndex + 1;
      }
    }

    /// <summary>
    /// Display name for either case: a dashboard's Name or a category's Name.
    /// </summary>
    [Serializable]
    internal sealed class PermissionItemName : FSharpFunc<DashboardPermission.PermissionType, string> {
      [DebuggerNonUserCode]
      internal PermissionItemName() {
      }
      public override string Invoke(DashboardPermission.PermissionType item) {
        if (item is DashboardPermission.PermissionType.Dashboard) {
          DashboardPermission.PermissionType.Dashboard dashboard = (DashboardPermission.PermissionType.Dashboard)item;
          return dashboard.item.Name;
        }
        // Any value that is not the Dashboard case is cast to Category.
        DashboardPermission.PermissionType.Category category = (DashboardPermission.PermissionType.Category)item;
        return category.item.Name;
      }
      /// <summary>
      /// Stateless, so a single shared instance is reused.
      /// </summary>
      internal static readonly DashboardPermission.PermissionItemName Instance = new DashboardPermission.PermissionItemName();
    }

    /// <summary>
    /// Chains after an earlier attribute fragment. It first lets render add its attributes, then
    /// adds ListWidth at the index render returned, and finally returns the index after that.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ListWidthAttributes {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<int> listWidth;
      public ListWidthAttributes(AttrRenderFragment render, FSharpOption<int> listWidth) {
        this.render = render;
        this.listWidth = listWidth;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int nextIndex = render.Invoke(comp, builder, index);
        builder.AddAttribute(nextIndex, "ListWidth", (object)listWidth);
        return nextIndex + 1;
      }
    }

    /// <summary>
    /// Chains the List attribute, carrying the tree fragment, after whatever the wrapped attribute
    /// fragment emitted.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ListAttributes {
      public NodeRenderFragment listView;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      public ListAttributes(NodeRenderFragment listView, AttrRenderFragment render) {
        this.listView = listView;
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int nextIndex = render.Invoke(comp, builder, index);
        builder.AddAttribute(nextIndex, "List", (object)listView);
        return nextIndex + 1;
      }
    }

    /// <summary>
    /// Chains the Detail attribute after the wrapped fragment. Its value is the function that maps
    /// a selected PermissionType to its detail fragment.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DetailAttributes {
      public FSharpFunc<DashboardPermission.PermissionType, NodeRenderFragment> detailView;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      public DetailAttributes(FSharpFunc<DashboardPermission.PermissionType, NodeRenderFragment> detailView, AttrRenderFragment render) {
        this.detailView = detailView;
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int nextIndex = render.Invoke(comp, builder, index);
        builder.AddAttribute(nextIndex, "Detail", (object)detailView);
        return nextIndex + 1;
      }
    }

    /// <summary>
    /// Appends "padding-left: 8px; padding-right: 4px; " to the builder and returns it so that
    /// further style parts can be chained.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class PaddingStyle {
      internal static StringBuilder Invoke(StringBuilder x) {
        StringBuilder withLeft = x.Append("padding-left").Append(": ").Append(8).Append("px; ");
        return withLeft.Append("padding-right").Append(": ").Append(4).Append("px; ");
      }
    }

    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class PermissionViewState {
      /// <summary>
      /// Shared selection cell; the layout's handlers write to it.
      /// </summary>
      public ChangeableValue<FSharpOption<DashboardPermission.PermissionType>> selectedDashboard;
      /// <summary>
      /// Snapshot of the selection taken when the bind last ran. This is the value rendered as
      /// SelectedItem.
      /// </summary>
      public FSharpOption<DashboardPermission.PermissionType> selectedD;
      public NodeRenderFragment listView;
      public FSharpFunc<DashboardPermission.PermissionType, NodeRenderFragment> detailView;
      /// <summary>
      /// Built anew on every selection change by PermissionDetailFactory. The layout builder is
      /// stored in bqu, next to the list and detail views it will combine.
      /// </summary>
      public PermissionViewState(ChangeableValue<FSharpOption<DashboardPermission.PermissionType>> selectedDashboard, FSharpOption<DashboardPermission.PermissionType> selectedD, NodeRenderFragment listView, FSharpFunc<DashboardPermission.PermissionType, NodeRenderFragment> detailView, ListDetailBuilder<DashboardPermission.PermissionType> layout) {
        this.selectedDashboard = selectedDashboard;
        this.selectedD = selectedD;
        this.listView = listView;
        this.detailView = detailView;
        bqu = layout;
      }
    }

    /// <summary>
    /// Runs through AValModule.bind whenever the selection cell changes. It rebuilds the tree-based
    /// list view, the detail factory and a new ListDetailBuilder, and captures the new selection
    /// value in the returned fragment.
    /// </summary>
    [Serializable]
    internal sealed class PermissionDetailFactory : FSharpFunc<FSharpOption<DashboardPermission.PermissionType>, IAdaptiveValue<NodeRenderFragment>> {
      public Role role;
      public IShareStore store;
      public ChangeableValue<FSharpOption<DashboardPermission.PermissionType>> selectedDashboard;
      public IAdaptiveValue<FSharpOption<DashboardItem>> selectedTreeItem;
      public I18n i18n;
      [DebuggerNonUserCode]
      internal PermissionDetailFactory(Role role, IShareStore store, ChangeableValue<FSharpOption<DashboardPermission.PermissionType>> selectedDashboard, IAdaptiveValue<FSharpOption<DashboardItem>> selectedTreeItem, I18n i18n) {
        this.role = role;
        this.store = store;
        this.selectedDashboard = selectedDashboard;
        this.selectedTreeItem = selectedTreeItem;
        this.i18n = i18n;
      }
      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<DashboardPermission.PermissionType> selectedD) {
        // The tree render is wrapped as a constant adaptive node, so the list does not depend on
        // the selection. It reads the selection itself through selectedTreeItem.
        NodeRenderFragment listView = new Fun.Blazor.DslAdaptive.AdaptiviewBuilder((FSharpOption<object>)null, FSharpOption<bool>.Some(true), (FSharpOption<bool>)null).Run(AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new DashboardPermission.PermissionTreeRender(selectedDashboard, selectedTreeItem).Invoke)));
        FSharpFunc<DashboardPermission.PermissionType, NodeRenderFragment> detailView = new DashboardPermission.DashboardDetailViewFactory(role, store, i18n);
        ListDetailBuilder<DashboardPermission.PermissionType> layout = new ListDetailBuilder<DashboardPermission.PermissionType>();
        // A constant is enough here because re-evaluation already comes from the enclosing bind
        // over selectedDashboard.
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new DashboardPermission.PermissionViewState(selectedDashboard, selectedD, listView, detailView, layout).Invoke));
      }
    }

    /// <summary>
    /// Inner stage of the nested bind. Once the translator is known, it binds on the selection, so
    /// a change to either the I18n value or the selection rebuilds the view.
    /// </summary>
    [Serializable]
    internal sealed class PermissionViewFactory : FSharpFunc<I18n, IAdaptiveValue<NodeRenderFragment>> {
      public Role role;
      public IShareStore store;
      public ChangeableValue<FSharpOption<DashboardPermission.PermissionType>> selectedDashboard;
      public IAdaptiveValue<FSharpOption<DashboardItem>> selectedTreeItem;
      [DebuggerNonUserCode]
      internal PermissionViewFactory(Role role, IShareStore store, ChangeableValue<FSharpOption<DashboardPermission.PermissionType>> selectedDashboard, IAdaptiveValue<FSharpOption<DashboardItem>> selectedTreeItem) {
        this.role = role;
        this.store = store;
        this.selectedDashboard = selectedDashboard;
        this.selectedTreeItem = selectedTreeItem;
      }
      public override IAdaptiveValue<NodeRenderFragment> Invoke(I18n i18n) {
        return AValModule.bind<FSharpOption<DashboardPermission.PermissionType>, NodeRenderFragment>(new DashboardPermission.PermissionDetailFactory(role, store, selectedDashboard, selectedTreeItem, i18n), selectedDashboard);
      }
    }

    /// <summary>
    /// RenderFn handed to DIComponent, which supplies the injected IShareStore. Each call creates
    /// its own selection cell, so the selection is not shared between separate invocations.
    /// </summary>
    [Serializable]
    internal sealed class PermissionViewTaskFactory : FSharpFunc<IShareStore, Task<NodeRenderFragment>> {
      public Role role;
      [DebuggerNonUserCode]
      internal PermissionViewTaskFactory(Role role) {
        this.role = role;
      }
      public override Task<NodeRenderFragment> Invoke(IShareStore store) {
        // The selection starts as None, which means nothing is selected until the tree reports a
        // change.
        ChangeableValue<FSharpOption<DashboardPermission.PermissionType>> selectedDashboard = new ChangeableValue<FSharpOption<DashboardPermission.PermissionType>>((FSharpOption<DashboardPermission.PermissionType>)null);
        // Derived from the cell through DashboardSelector, so it tracks the cell: a dashboard
        // selection shows up here, while a category selection shows up as None.
        IAdaptiveValue<FSharpOption<DashboardItem>> selectedTreeItem = AValModule.map<FSharpOption<DashboardPermission.PermissionType>, FSharpOption<DashboardItem>>(DashboardPermission.DashboardSelector.Instance, selectedDashboard);
        // The adaptive fragment is built synchronously, so Task.FromResult returns an already
        // completed task. adapt.Run turns the nested bind into a node that re-renders when its
        // inputs change.
        return Task.FromResult<NodeRenderFragment>(Fun.Blazor.DslAdaptive.adapt.Run(AValModule.bind<I18n, NodeRenderFragment>(new DashboardPermission.PermissionViewFactory(role, store, selectedDashboard, selectedTreeItem), LanriNor.Client.Share.ShareStore.GetI18n(store))));
      }
    }

    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DashboardComponentRender {
      public Role role;
      public DashboardComponentRender(Role role) {
        this.role = role;
      }
      /// <summary>
      /// Uses three sequence numbers: the component at index, RenderFn at index + 1 and IsStatic at
      /// index + 2. For example, index 0 uses 0, 1 and 2 and returns 3.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<DIComponent<IShareStore>>(index);
        int renderFnIndex = index + 1;
        // Keying the component by the role means that rendering with a different role makes Blazor
        // create a new DIComponent instead of reusing the existing one.
        builder.SetKey((object)role);
        builder.AddAttribute(renderFnIndex, "RenderFn", (object)new DashboardPermission.PermissionViewTaskFactory(role));
        int isStaticIndex = renderFnIndex + 1;
        builder.AddAttribute(isStaticIndex, "IsStatic", (object)true);
        int nextIndex = isStaticIndex + 1;
        builder.CloseComponent();
        return nextIndex;
      }
    }
  }
}

/*
 * Builds the database section of a settings form as a Blazor render fragment made of MudBlazor
 * text fields, a switch and an error list, all bound to the Database part of an AdaptiveForm.
 * databaseSetting takes the field's current DatabaseSetting, its setter and its error list, and
 * passes them to DatabaseSettingsBuilder. The builder makes one fragment per row and joins them in
 * this order: server, WT catalog, catalog, Windows-auth switch, SQL login fields, errors. Each
 * row's change handler builds a new DatabaseSetting from the value captured at render time, with
 * one part replaced, and hands it to the setter. Every render step takes a starting sequence
 * number and returns the next free one, so the rows can be chained.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using static LanriNor.Client.Share.BasicControls;


namespace LanriNor.Server.Starter.UI;


/// <summary>
/// Module holding the public databaseSetting entry point and the small delegate-backed helper types
/// it composes; the helpers are internal and only reached through it.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
[AutoOpen]
public static class Db
{
  /// <summary>
  /// Returns a fragment for the database settings; i18n supplies every label text and settingsForm
  /// supplies both the current value and the way to write it back.
  /// </summary>
  [CompilationArgumentCounts([1, 1])]
  public static NodeRenderFragment databaseSetting(I18n i18n, AdaptiveForm<Setting, string> settingsForm)
  {
    // UseFieldWithErrors on setting.Database yields an adaptive ((value, setter), errors) tuple;
    // bind feeds each new tuple to DatabaseSettingsBuilder, so the whole section is rebuilt with
    // fresh snapshots whenever that tuple changes, and adapt.Run turns the adaptive result into a
    // node fragment.
    return DslAdaptive.adapt.Run(AValModule.bind<Tuple<Tuple<DatabaseSetting, FSharpFunc<DatabaseSetting, Unit>>, FSharpList<string>>, NodeRenderFragment>(
      (FSharpFunc<Tuple<Tuple<DatabaseSetting, FSharpFunc<DatabaseSetting, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>) new DatabaseSettingsBuilder(i18n),
      settingsForm.UseFieldWithErrors<DatabaseSetting>(setting => setting.Database)));
  }




  /// <summary>
  /// Attribute step that writes the translated server label as the text field's Label parameter.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class ServerLabelAttr
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string x;

    public ServerLabelAttr(string x)
    {
      this.x = x;
    }

    /// <summary>
    /// Uses exactly one sequence slot: called with 5 it writes Label at 5 and returns 6 for the
    /// next step.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.AddAttribute(index, "Label", (object) this.x);
      return index + 1;
    }
  }



  /// <summary>
  /// Attribute step that first runs the wrapped step (the label) and then writes the server name as
  /// Value, so Label always precedes Value.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class ServerValueAttr
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string x;

    public ServerValueAttr(AttrRenderFragment render, string x)
    {
      this.render = render;
      this.x = x;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      // The wrapped step's returned number becomes this step's slot; label at 5 returns 6, so
      // Value goes at 6 and 7 is returned.
      int index1 = this.render(comp, builder, index);
      builder.AddAttribute(index1, "Value", (object) this.x);
      return index1 + 1;
    }
  }



  /// <summary>
  /// ValueChanged callback for the server field; it copies the captured setting with only
  /// serverName replaced.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class ServerChangedHandler
  {
    public FSharpFunc<DatabaseSetting, Unit> setDb;
    /// <summary>
    /// Snapshot of the setting as it was when the field was rendered; catalog, WT catalog and auth
    /// are copied from it, not from the form's latest value.
    /// </summary>
    public DatabaseSetting db;

    public ServerChangedHandler(FSharpFunc<DatabaseSetting, Unit> setDb, DatabaseSetting db)
    {
      this.setDb = setDb;
      this.db = db;
    }

    internal void Invoke(string x)
    {
      // Catalog name, WT catalog and auth settings pass through unchanged; the typed text, even
      // empty, becomes the new server name.
      this.setDb.Invoke(new DatabaseSetting(x, this.db.catalogName, this.db.wtCatalog, this.db.authSettings));
    }
  }



  /// <summary>
  /// Renders the server MudTextField&lt;string&gt; with Label, Value and ValueChanged, starting at
  /// the given sequence number.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class ServerFieldRenderer
  {
    public I18n i18n;
    public FSharpFunc<DatabaseSetting, Unit> setDb;
    public DatabaseSetting db;

    public ServerFieldRenderer(I18n i18n, FSharpFunc<DatabaseSetting, Unit> setDb, DatabaseSetting db)
    {
      this.i18n = i18n;
      this.setDb = setDb;
      this.db = db;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      // Slot layout for index 0: component at 0, Label at 1, Value at 2, ValueChanged at 3, and 4
      // is returned to the next row.
      builder.OpenComponent<MudTextField<string>>(index);
      int index1 = index + 1;
      AttrRenderFragment label = new AttrRenderFragment(new ServerLabelAttr(this.i18n.tran("Database.Server", new object[0])).Invoke);
      AttrRenderFragment attrs = new AttrRenderFragment(new ServerValueAttr(label, this.db.serverName).Invoke);
      int index2 = attrs(comp, builder, index1);
      // The callback is created against comp, the hosting component, so Blazor dispatches the
      // change through it; a new handler is made on each render with the db snapshot of that
      // render.
      builder.AddAttribute<string>(index2, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(new ServerChangedHandler(this.setDb, this.db).Invoke)));
      int num = index2 + 1;
      // Attributes must all be added between OpenComponent and CloseComponent, which is why the
      // attribute chain runs before this call.
      builder.CloseComponent();
      return num;
    }
  }



  /// <summary>
  /// Label step for the WT catalog field; uses one slot and returns index + 1.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class WtCatalogLabelAttr
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string x;

    public WtCatalogLabelAttr(string x)
    {
      this.x = x;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.AddAttribute(index, "Label", (object) this.x);
      return index + 1;
    }
  }



  /// <summary>
  /// Runs the label step first, then writes the WT catalog text as Value in the next slot.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class WtCatalogValueAttr
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string x;

    public WtCatalogValueAttr(AttrRenderFragment render, string x)
    {
      this.render = render;
      this.x = x;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      int index1 = this.render(comp, builder, index);
      builder.AddAttribute(index1, "Value", (object) this.x);
      return index1 + 1;
    }
  }



  /// <summary>
  /// ValueChanged callback for the WT catalog field; maps the typed text to an optional value
  /// before storing it.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class WtCatalogChangedHandler
  {
    public FSharpFunc<DatabaseSetting, Unit> setDb;
    public DatabaseSetting db;

    public WtCatalogChangedHandler(FSharpFunc<DatabaseSetting, Unit> setDb, DatabaseSetting db)
    {
      this.setDb = setDb;
      this.db = db;
    }

    internal void Invoke(string x)
    {
      // Null or empty text yields None and any other text yields Some(text); for "" the stored
      // wtCatalog becomes None, for "Data2" it becomes Some("Data2"), with server, catalog and
      // auth copied from the snapshot.
      this.setDb.Invoke(new DatabaseSetting(this.db.serverName, this.db.catalogName, (string.IsNullOrEmpty(x) ? FSharpChoice<Unit, string>.NewChoice1Of2((Unit) (object) null) : FSharpChoice<Unit, string>.NewChoice2Of2(x)) is FSharpChoice<Unit, string>.Choice2Of2 choice2Of2 ? FSharpOption<string>.Some(choice2Of2.Item) : (FSharpOption<string>) null, this.db.authSettings));
    }
  }



  /// <summary>
  /// Renders the WT catalog MudTextField&lt;string&gt;; same four-slot layout as the server field.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class WtCatalogFieldRenderer
  {
    public I18n i18n;
    public FSharpFunc<DatabaseSetting, Unit> setDb;
    public DatabaseSetting db;

    public WtCatalogFieldRenderer(I18n i18n, FSharpFunc<DatabaseSetting, Unit> setDb, DatabaseSetting db)
    {
      this.i18n = i18n;
      this.setDb = setDb;
      this.db = db;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<MudTextField<string>>(index);
      int index1 = index + 1;
      AttrRenderFragment label = new AttrRenderFragment(new WtCatalogLabelAttr(this.i18n.tran("Database.WTCatalog", new object[0])).Invoke);
      // DefaultArg shows "WTData" when wtCatalog is None, so clearing the field stores None and
      // the next render displays "WTData" again rather than an empty box.
      AttrRenderFragment attrs = new AttrRenderFragment(new WtCatalogValueAttr(label, Operators.DefaultArg<string>(this.db.wtCatalog, "WTData")).Invoke);
      int index2 = attrs(comp, builder, index1);
      builder.AddAttribute<string>(index2, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(new WtCatalogChangedHandler(this.setDb, this.db).Invoke)));
      int num = index2 + 1;
      builder.CloseComponent();
      return num;
    }
  }



  /// <summary>
  /// Label step for the catalog field; one slot, returns index + 1.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class CatalogLabelAttr
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string x;

    public CatalogLabelAttr(string x)
    {
      this.x = x;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.AddAttribute(index, "Label", (object) this.x);
      return index + 1;
    }
  }



  /// <summary>
  /// Runs the label step, then writes catalogName as Value.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class CatalogValueAttr
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string x;

    public CatalogValueAttr(AttrRenderFragment render, string x)
    {
      this.render = render;
      this.x = x;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      int index1 = this.render(comp, builder, index);
      builder.AddAttribute(index1, "Value", (object) this.x);
      return index1 + 1;
    }
  }



  /// <summary>
  /// ValueChanged callback for the catalog field; copies the snapshot with only catalogName
  /// replaced.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class CatalogChangedHandler
  {
    public FSharpFunc<DatabaseSetting, Unit> setDb;
    public DatabaseSetting db;

    public CatalogChangedHandler(FSharpFunc<DatabaseSetting, Unit> setDb, DatabaseSetting db)
    {
      this.setDb = setDb;
      this.db = db;
    }

    internal void Invoke(string x)
    {
      // Unlike the WT catalog handler, empty text is stored as-is, with no mapping to an absent
      // value.
      this.setDb.Invoke(new DatabaseSetting(this.db.serverName, x, this.db.wtCatalog, this.db.authSettings));
    }
  }



  /// <summary>
  /// Renders the catalog MudTextField&lt;string&gt; with the same component, Label, Value,
  /// ValueChanged slot order.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class CatalogFieldRenderer
  {
    public I18n i18n;
    public FSharpFunc<DatabaseSetting, Unit> setDb;
    public DatabaseSetting db;

    public CatalogFieldRenderer(I18n i18n, FSharpFunc<DatabaseSetting, Unit> setDb, DatabaseSetting db)
    {
      this.i18n = i18n;
      this.setDb = setDb;
      this.db = db;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<MudTextField<string>>(index);
      int index1 = index + 1;
      AttrRenderFragment label = new AttrRenderFragment(new CatalogLabelAttr(this.i18n.tran("Database.Catalog", new object[0])).Invoke);
      // catalogName is passed straight through, so a null catalog name reaches the field as a null
      // Value.
      AttrRenderFragment attrs = new AttrRenderFragment(new CatalogValueAttr(label, this.db.catalogName).Invoke);
      int index2 = attrs(comp, builder, index1);
      builder.AddAttribute<string>(index2, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(new CatalogChangedHandler(this.setDb, this.db).Invoke)));
      int num = index2 + 1;
      builder.CloseComponent();
      return num;
    }
  }



  /// <summary>
  /// Attribute step for the auth switch that writes two parameters, Color and Value, and so uses
  /// two slots.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class WindowsAuthCheckedAttr
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool x;

    public WindowsAuthCheckedAttr(bool x)
    {
      this.x = x;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      // Called with 2: Color at 2, Value at 3, returns 4.
      builder.AddAttribute(index, "Color", (object) Color.Primary);
      int index1 = index + 1;
      builder.AddAttribute(index1, "Value", (object) this.x);
      return index1 + 1;
    }
  }



  /// <summary>
  /// ValueChanged callback for the switch; picks the auth variant from the new checked state.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class WindowsAuthChangedHandler
  {
    public FSharpFunc<DatabaseSetting, Unit> setDb;
    public DatabaseSetting db;

    public WindowsAuthChangedHandler(FSharpFunc<DatabaseSetting, Unit> setDb, DatabaseSetting db)
    {
      this.setDb = setDb;
      this.db = db;
    }

    internal void Invoke(bool delegateArg0)
    {
      // Checked stores WindowsAuth; unchecked stores SqlServerAuth with user name and password
      // both set to "", so any credentials held before switching to Windows auth are not carried
      // back.
      if (delegateArg0)
        this.setDb.Invoke(new DatabaseSetting(this.db.serverName, this.db.catalogName, this.db.wtCatalog, (DbAuthSettings) DbAuthSettings.WindowsAuth));
      else
        this.setDb.Invoke(new DatabaseSetting(this.db.serverName, this.db.catalogName, this.db.wtCatalog, DbAuthSettings.NewSqlServerAuth(new SqlServerAuthSetting("", ""))));
    }
  }



  /// <summary>
  /// Adds the switch's ValueChanged after the wrapped Color/Value step, completing the switch's
  /// attribute list.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class WindowsAuthCheckboxRenderer
  {
    public FSharpFunc<DatabaseSetting, Unit> setDb;
    public DatabaseSetting db;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;

    public WindowsAuthCheckboxRenderer(FSharpFunc<DatabaseSetting, Unit> setDb, DatabaseSetting db, AttrRenderFragment render)
    {
      this.setDb = setDb;
      this.db = db;
      this.render = render;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      // The wrapped step returns the slot after Value, which ValueChanged then takes; called with
      // 2, this writes at 4 and returns 5.
      int index1 = this.render(comp, builder, index);
      builder.AddAttribute<bool>(index1, "ValueChanged", EventCallback.Factory.Create<bool>(comp, new Action<bool>(new WindowsAuthChangedHandler(this.setDb, this.db).Invoke)));
      return index1 + 1;
    }
  }



  /// <summary>
  /// Content step that writes the translated switch caption as a text frame in one slot.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class WindowsAuthTextContent
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string x;

    public WindowsAuthTextContent(string x)
    {
      this.x = x;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.AddContent(index, this.x);
      return index + 1;
    }
  }



  /// <summary>
  /// Adapts a node fragment to Blazor's RenderFragment, whose delegate receives only a builder, by
  /// supplying the stored component and starting at 0.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class ChildContentWrapper
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IComponent comp;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment content;

    public ChildContentWrapper(IComponent comp, NodeRenderFragment content)
    {
      this.comp = comp;
      this.content = content;
    }

    internal void Invoke(RenderTreeBuilder tb)
    {
      // Child content has its own sequence space in the builder Blazor passes, so numbering
      // restarts at 0 and the returned next number is not needed.
      int sequence = this.content(this.comp, tb, 0);
    }
  }



  /// <summary>
  /// Renders a div holding a MudSwitch&lt;bool&gt; whose checked state reflects whether the setting
  /// uses SQL Server auth, with the translated caption as its child content.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class AuthModeSectionRenderer
  {
    public I18n i18n;
    public FSharpFunc<DatabaseSetting, Unit> setDb;
    public DatabaseSetting db;

    public AuthModeSectionRenderer(I18n i18n, FSharpFunc<DatabaseSetting, Unit> setDb, DatabaseSetting db)
    {
      this.i18n = i18n;
      this.setDb = setDb;
      this.db = db;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      // Slot layout for index 0: div 0, switch 1, Color 2, Value 3, ValueChanged 4, ChildContent
      // 5, and 6 is returned.
      builder.OpenElement(index, ((IElementBuilder) DslElements_generated.div).Name);
      int index1 = index + 1;
      // Checked means anything other than SqlServerAuth, so WindowsAuth or any other variant shows
      // the switch on.
      AttrRenderFragment checkedAttr = new AttrRenderFragment(new WindowsAuthCheckedAttr(this.db.authSettings is DbAuthSettings.SqlServerAuth ? false : true).Invoke);
      AttrRenderFragment attrs = new AttrRenderFragment(new WindowsAuthCheckboxRenderer(this.setDb, this.db, checkedAttr).Invoke);
      NodeRenderFragment content = new NodeRenderFragment(new WindowsAuthTextContent(this.i18n.tran("Database.UseWindowsAuth", new object[0])).Invoke);
      builder.OpenComponent<MudSwitch<bool>>(index1);
      // Attributes start one past the switch's own slot, which the switch was just opened at.
      int index2 = attrs(comp, builder, index1 + 1);
      // ChildContent is added last, after all other parameters, in the slot the attribute chain
      // returned.
      builder.AddAttribute(index2, "ChildContent", (MulticastDelegate) new RenderFragment(new ChildContentWrapper(comp, content).Invoke));
      builder.CloseComponent();
      int num = index2 + 1;
      // The component is closed before the div, matching the order they were opened.
      builder.CloseElement();
      return num;
    }
  }



  /// <summary>
  /// Label step for the SQL login user name field; one slot.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class UserLabelAttr
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string x;

    public UserLabelAttr(string x)
    {
      this.x = x;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.AddAttribute(index, "Label", (object) this.x);
      return index + 1;
    }
  }



  /// <summary>
  /// Runs the label step, then writes the user name as Value.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class UserValueAttr
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string x;

    public UserValueAttr(AttrRenderFragment render, string x)
    {
      this.render = render;
      this.x = x;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      int index1 = this.render(comp, builder, index);
      builder.AddAttribute(index1, "Value", (object) this.x);
      return index1 + 1;
    }
  }



  /// <summary>
  /// ValueChanged callback for the user name; keeps the SQL auth variant and the existing stored
  /// password.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class UserChangedHandler
  {
    public FSharpFunc<DatabaseSetting, Unit> setDb;
    public DatabaseSetting db;
    /// <summary>
    /// The SQL auth credentials taken from the snapshot; only its password is reused here.
    /// </summary>
    public SqlServerAuthSetting setting;

    public UserChangedHandler(FSharpFunc<DatabaseSetting, Unit> setDb, DatabaseSetting db, SqlServerAuthSetting setting)
    {
      this.setDb = setDb;
      this.db = db;
      this.setting = setting;
    }

    internal void Invoke(string x)
    {
      // The stored password is copied unchanged, so editing the user name does not re-encrypt or
      // clear it.
      this.setDb.Invoke(new DatabaseSetting(this.db.serverName, this.db.catalogName, this.db.wtCatalog, DbAuthSettings.NewSqlServerAuth(new SqlServerAuthSetting(x, this.setting.password))));
    }
  }



  /// <summary>
  /// Renders the user name MudTextField&lt;string&gt;; only reached when the snapshot uses SQL
  /// Server auth.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class UserFieldRenderer
  {
    public I18n i18n;
    public FSharpFunc<DatabaseSetting, Unit> setDb;
    public DatabaseSetting db;
    public SqlServerAuthSetting setting;

    public UserFieldRenderer(I18n i18n, FSharpFunc<DatabaseSetting, Unit> setDb, DatabaseSetting db, SqlServerAuthSetting setting)
    {
      this.i18n = i18n;
      this.setDb = setDb;
      this.db = db;
      this.setting = setting;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<MudTextField<string>>(index);
      int index1 = index + 1;
      AttrRenderFragment label = new AttrRenderFragment(new UserLabelAttr(this.i18n.tran("Database.User", new object[0])).Invoke);
      // Shows userName from the SqlServerAuth payload of the snapshot, not from any later value.
      AttrRenderFragment attrs = new AttrRenderFragment(new UserValueAttr(label, this.setting.userName).Invoke);
      int index2 = attrs(comp, builder, index1);
      builder.AddAttribute<string>(index2, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(new UserChangedHandler(this.setDb, this.db, this.setting).Invoke)));
      int num = index2 + 1;
      builder.CloseComponent();
      return num;
    }
  }



  /// <summary>
  /// Label step for the password field; one slot.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class PasswordLabelAttr
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string x;

    public PasswordLabelAttr(string x)
    {
      this.x = x;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.AddAttribute(index, "Label", (object) this.x);
      return index + 1;
    }
  }



  /// <summary>
  /// Runs the label step, then writes the given text as Value; for the password field that text is
  /// "".
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class PasswordValueAttr
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string x;

    public PasswordValueAttr(AttrRenderFragment render, string x)
    {
      this.render = render;
      this.x = x;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      int index1 = this.render(comp, builder, index);
      builder.AddAttribute(index1, "Value", (object) this.x);
      return index1 + 1;
    }
  }



  /// <summary>
  /// Runs the wrapped step, then sets InputType to Password so MudBlazor renders a masked input.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class PasswordInputTypeAttr
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;

    public PasswordInputTypeAttr(AttrRenderFragment render)
    {
      this.render = render;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      int index1 = this.render(comp, builder, index);
      // Takes the slot after Value; for Value at 6 this writes at 7 and returns 8.
      builder.AddAttribute(index1, "InputType", (object) InputType.Password);
      return index1 + 1;
    }
  }



  /// <summary>
  /// ValueChanged callback for the password; stores the encrypted form of what was typed.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class PasswordChangedHandler
  {
    public FSharpFunc<DatabaseSetting, Unit> setDb;
    public DatabaseSetting db;
    public SqlServerAuthSetting setting;

    public PasswordChangedHandler(FSharpFunc<DatabaseSetting, Unit> setDb, DatabaseSetting db, SqlServerAuthSetting setting)
    {
      this.setDb = setDb;
      this.db = db;
      this.setting = setting;
    }

    internal void Invoke(string x)
    {
      // The typed text goes through AlwaysSecure.aesEncrypt with the key string given here, and
      // its output, not the plain text, becomes the password; the user name comes from the
      // captured SQL auth setting.
      this.setDb.Invoke(new DatabaseSetting(this.db.serverName, this.db.catalogName, this.db.wtCatalog, DbAuthSettings.NewSqlServerAuth(new SqlServerAuthSetting(this.setting.userName, AlwaysSecure.aesEncrypt("<DB_PASSWORD_ENCRYPTION_KEY>", x)))));
    }
  }



  /// <summary>
  /// Renders the user name and password fields only when the snapshot uses SQL Server auth;
  /// otherwise it leaves an empty region.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class SqlAuthRegionRenderer
  {
    public I18n i18n;
    public FSharpFunc<DatabaseSetting, Unit> setDb;
    public DatabaseSetting db;

    public SqlAuthRegionRenderer(I18n i18n, FSharpFunc<DatabaseSetting, Unit> setDb, DatabaseSetting db)
    {
      this.i18n = i18n;
      this.setDb = setDb;
      this.db = db;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
    {
      // A region gives its contents their own numbering from 0 while it occupies one slot of the
      // outer sequence, so the two auth layouts never disturb the outer rows' numbers.
      builder.OpenRegion(sequence);
      // For WindowsAuth or any other variant the region stays empty.
      if (this.db.authSettings is DbAuthSettings.SqlServerAuth sqlServerAuth)
      {
        SqlServerAuthSetting setting = sqlServerAuth.item;
        NodeRenderFragment userField = new NodeRenderFragment(new UserFieldRenderer(this.i18n, this.setDb, this.db, setting).Invoke);
        // Inside the region the user field takes slots 0 to 3 and returns 4.
        int index = userField(comp, builder, 0);
        builder.OpenComponent<MudTextField<string>>(index);
        int index1 = index + 1;
        AttrRenderFragment label = new AttrRenderFragment(new PasswordLabelAttr(this.i18n.tran("Database.Password", new object[0])).Invoke);
        // The field starts empty because the stored value is aesEncrypt output. Typed text
        // replaces the stored password as a whole.
        AttrRenderFragment value = new AttrRenderFragment(new PasswordValueAttr(label, "").Invoke);
        AttrRenderFragment attrs = new AttrRenderFragment(new PasswordInputTypeAttr(value).Invoke);
        // The password field continues from 4: component at 4, Label 5, Value 6, InputType 7, and
        // this returns 8 for ValueChanged.
        int index2 = attrs(comp, builder, index1);
        builder.AddAttribute<string>(index2, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(new PasswordChangedHandler(this.setDb, this.db, setting).Invoke)));
        builder.CloseComponent();
      }
      // The region closes in both branches, so open and close frames always match.
      builder.CloseRegion();
      // The outer sequence advances by one whether or not fields were rendered, keeping the next
      // row's slot fixed.
      return sequence + 1;
    }
  }



  /// <summary>
  /// Runs two node fragments one after the other, passing the first one's returned number as the
  /// second one's start; used to put the error list after the SQL login region.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class SequenceFragment
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment render1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment render2;

    public SequenceFragment(NodeRenderFragment render1, NodeRenderFragment render2)
    {
      this.render1 = render1;
      this.render2 = render2;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      // For a start of 10 where render1 takes 1 slot and render2 takes 4, render2 starts at 11 and
      // 15 is returned.
      return this.render2(comp, builder, this.render1(comp, builder, index));
    }
  }

  /// <summary>
  /// Fixes the first fragment and, given the second, returns their SequenceFragment join.
  /// </summary>
  [Serializable]
  internal sealed class SequenceFragmentFunc : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment render1;

    [DebuggerNonUserCode]
    internal SequenceFragmentFunc(NodeRenderFragment render1) => this.render1 = render1;

    public override NodeRenderFragment Invoke(NodeRenderFragment render2)
    {
      return new NodeRenderFragment(new SequenceFragment(this.render1, render2).Invoke);
    }
  }

  /// <summary>
  /// Given the first fragment, maps the held adaptive second fragment into their joined fragment;
  /// used with bind so both sides can be adaptive.
  /// </summary>
  [Serializable]
  internal sealed class SequenceAdaptiveFunc : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IAdaptiveValue<NodeRenderFragment> val2;

    [DebuggerNonUserCode]
    internal SequenceAdaptiveFunc(IAdaptiveValue<NodeRenderFragment> val2) => this.val2 = val2;

    public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
    {
      // map rebuilds the joined fragment whenever val2 changes; here val2 is a constant, so this
      // runs once per builder call.
      return AValModule.map<NodeRenderFragment, NodeRenderFragment>((FSharpFunc<NodeRenderFragment, NodeRenderFragment>) new SequenceFragmentFunc(render1), this.val2);
    }
  }

  /// <summary>
  /// Same two-step join as SequenceFragment; used to put the auth switch before the SQL login
  /// region and errors.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class PairFragment
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment render1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment render2;

    public PairFragment(NodeRenderFragment render1, NodeRenderFragment render2)
    {
      this.render1 = render1;
      this.render2 = render2;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      return this.render2(comp, builder, this.render1(comp, builder, index));
    }
  }

  /// <summary>
  /// Given the second fragment, returns a PairFragment with the held first fragment in front.
  /// </summary>
  [Serializable]
  internal sealed class PairFragmentFunc : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment render1;

    [DebuggerNonUserCode]
    internal PairFragmentFunc(NodeRenderFragment render1) => this.render1 = render1;

    public override NodeRenderFragment Invoke(NodeRenderFragment render2)
    {
      return new NodeRenderFragment(new PairFragment(this.render1, render2).Invoke);
    }
  }

  /// <summary>
  /// Maps the held adaptive tail into a pair led by the fragment passed to Invoke.
  /// </summary>
  [Serializable]
  internal sealed class PairAdaptiveFunc : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IAdaptiveValue<NodeRenderFragment> val2;

    [DebuggerNonUserCode]
    internal PairAdaptiveFunc(IAdaptiveValue<NodeRenderFragment> val2) => this.val2 = val2;

    public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
    {
      return AValModule.map<NodeRenderFragment, NodeRenderFragment>((FSharpFunc<NodeRenderFragment, NodeRenderFragment>) new PairFragmentFunc(render1), this.val2);
    }
  }

  /// <summary>
  /// Same two-step join; used to put the catalog field before the auth section.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class JoinFragment
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment render1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment render2;

    public JoinFragment(NodeRenderFragment render1, NodeRenderFragment render2)
    {
      this.render1 = render1;
      this.render2 = render2;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      return this.render2(comp, builder, this.render1(comp, builder, index));
    }
  }

  /// <summary>
  /// Given the second fragment, returns a JoinFragment with the held first fragment in front.
  /// </summary>
  [Serializable]
  internal sealed class JoinFragmentFunc : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment render1;

    [DebuggerNonUserCode]
    internal JoinFragmentFunc(NodeRenderFragment render1) => this.render1 = render1;

    public override NodeRenderFragment Invoke(NodeRenderFragment render2)
    {
      return new NodeRenderFragment(new JoinFragment(this.render1, render2).Invoke);
    }
  }

  /// <summary>
  /// Maps the held adaptive tail into a join led by the fragment passed to Invoke.
  /// </summary>
  [Serializable]
  internal sealed class JoinAdaptiveFunc : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IAdaptiveValue<NodeRenderFragment> val2;

    [DebuggerNonUserCode]
    internal JoinAdaptiveFunc(IAdaptiveValue<NodeRenderFragment> val2) => this.val2 = val2;

    public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
    {
      return AValModule.map<NodeRenderFragment, NodeRenderFragment>((FSharpFunc<NodeRenderFragment, NodeRenderFragment>) new JoinFragmentFunc(render1), this.val2);
    }
  }

  /// <summary>
  /// Same two-step join; used to put the WT catalog field before the catalog field.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class ChainFragment
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment render1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment render2;

    public ChainFragment(NodeRenderFragment render1, NodeRenderFragment render2)
    {
      this.render1 = render1;
      this.render2 = render2;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      return this.render2(comp, builder, this.render1(comp, builder, index));
    }
  }

  /// <summary>
  /// Given the second fragment, returns a ChainFragment with the held first fragment in front.
  /// </summary>
  [Serializable]
  internal sealed class ChainFragmentFunc : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment render1;

    [DebuggerNonUserCode]
    internal ChainFragmentFunc(NodeRenderFragment render1) => this.render1 = render1;

    public override NodeRenderFragment Invoke(NodeRenderFragment render2)
    {
      return new NodeRenderFragment(new ChainFragment(this.render1, render2).Invoke);
    }
  }

  /// <summary>
  /// Maps the held adaptive tail into a chain led by the fragment passed to Invoke.
  /// </summary>
  [Serializable]
  internal sealed class ChainAdaptiveFunc : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IAdaptiveValue<NodeRenderFragment> val2;

    [DebuggerNonUserCode]
    internal ChainAdaptiveFunc(IAdaptiveValue<NodeRenderFragment> val2) => this.val2 = val2;

    public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
    {
      return AValModule.map<NodeRenderFragment, NodeRenderFragment>((FSharpFunc<NodeRenderFragment, NodeRenderFragment>) new ChainFragmentFunc(render1), this.val2);
    }
  }

  /// <summary>
  /// Same two-step join; used to put the server field in front of all other rows.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class StackFragment
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment render1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment render2;

    public StackFragment(NodeRenderFragment render1, NodeRenderFragment render2)
    {
      this.render1 = render1;
      this.render2 = render2;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      return this.render2(comp, builder, this.render1(comp, builder, index));
    }
  }

  /// <summary>
  /// Given the second fragment, returns a StackFragment with the held first fragment in front.
  /// </summary>
  [Serializable]
  internal sealed class StackFragmentFunc : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment render1;

    [DebuggerNonUserCode]
    internal StackFragmentFunc(NodeRenderFragment render1) => this.render1 = render1;

    public override NodeRenderFragment Invoke(NodeRenderFragment render2)
    {
      return new NodeRenderFragment(new StackFragment(this.render1, render2).Invoke);
    }
  }

  /// <summary>
  /// Maps the held adaptive tail into a stack led by the fragment passed to Invoke; this forms the
  /// outermost join.
  /// </summary>
  [Serializable]
  internal sealed class StackAdaptiveFunc : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IAdaptiveValue<NodeRenderFragment> val2;

    [DebuggerNonUserCode]
    internal StackAdaptiveFunc(IAdaptiveValue<NodeRenderFragment> val2) => this.val2 = val2;

    public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
    {
      return AValModule.map<NodeRenderFragment, NodeRenderFragment>((FSharpFunc<NodeRenderFragment, NodeRenderFragment>) new StackFragmentFunc(render1), this.val2);
    }
  }

  /// <summary>
  /// Turns one ((setting, setter), errors) tuple from the form into the full adaptive fragment for
  /// the section; the form's bind calls it again for each new tuple.
  /// </summary>
  [Serializable]
  internal sealed class DatabaseSettingsBuilder : FSharpFunc<Tuple<Tuple<DatabaseSetting, FSharpFunc<DatabaseSetting, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
  {
    public I18n i18n;

    [DebuggerNonUserCode]
    internal DatabaseSettingsBuilder(I18n i18n) => this.i18n = i18n;

    public override IAdaptiveValue<NodeRenderFragment> Invoke(
      Tuple<Tuple<DatabaseSetting, FSharpFunc<DatabaseSetting, Unit>>, FSharpList<string>> field)
    {
      // The setter and the setting are captured into every row so each change handler can write a
      // modified copy back.
      FSharpFunc<DatabaseSetting, Unit> setDb = field.Item1.Item2;
      FSharpList<string> errors = field.Item2;
      DatabaseSetting db = field.Item1.Item1;
      // Each row is wrapped as a constant adaptive value; changes reach the UI only through the
      // outer bind rerunning this method.
      IAdaptiveValue<NodeRenderFragment> serverField = AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ServerFieldRenderer(this.i18n, setDb, db).Invoke));
      IAdaptiveValue<NodeRenderFragment> wtCatalogField = AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new WtCatalogFieldRenderer(this.i18n, setDb, db).Invoke));
      IAdaptiveValue<NodeRenderFragment> catalogField = AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new CatalogFieldRenderer(this.i18n, setDb, db).Invoke));
      IAdaptiveValue<NodeRenderFragment> authModeSection = AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new AuthModeSectionRenderer(this.i18n, setDb, db).Invoke));
      IAdaptiveValue<NodeRenderFragment> sqlAuthRegion = AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SqlAuthRegionRenderer(this.i18n, setDb, db).Invoke));
      // The field's error list is handed to errorView from BasicControls and becomes the last row.
      IAdaptiveValue<NodeRenderFragment> errorsView = AValModule.constant<NodeRenderFragment>(errorView(errors));
      // The section is joined from the end backwards: SQL login region then errors, then auth
      // switch in front, then catalog, WT catalog and finally server.
      IAdaptiveValue<NodeRenderFragment> withErrors = AValModule.bind<NodeRenderFragment, NodeRenderFragment>((FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>) new SequenceAdaptiveFunc(errorsView), sqlAuthRegion);
      IAdaptiveValue<NodeRenderFragment> withAuthMode = AValModule.bind<NodeRenderFragment, NodeRenderFragment>((FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>) new PairAdaptiveFunc(withErrors), authModeSection);
      IAdaptiveValue<NodeRenderFragment> withCatalog = AValModule.bind<NodeRenderFragment, NodeRenderFragment>((FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>) new JoinAdaptiveFunc(withAuthMode), catalogField);
      IAdaptiveValue<NodeRenderFragment> withWtCatalog = AValModule.bind<NodeRenderFragment, NodeRenderFragment>((FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>) new ChainAdaptiveFunc(withCatalog), wtCatalogField);
      // The resulting fragment renders server, WT catalog, catalog, auth switch, SQL login region
      // and errors, each starting at the number the previous one returned.
      return AValModule.bind<NodeRenderFragment, NodeRenderFragment>((FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>) new StackAdaptiveFunc(withWtCatalog), serverField);
    }
  }
}

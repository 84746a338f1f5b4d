/*
 * Provides the small function objects behind a dashboard page form: a layout ordering for item
 * configs, a parse-or-default step that turns stored JSON into a config plus setter, a projection
 * of that config down to its PageMode flag, and handlers that add, rename, find and remove
 * dashboard items. Most handlers take a tuple of a current value and a setter, and answer by
 * calling the setter with a newly built value. Writes then flow back down the chain, from the flag
 * setter through the config setter to the string setter. Adding and removing items also update the
 * form's selectedIndex, and they do so inside transact.
 */
namespace AccountForms
{
    using System;
    using System.Diagnostics;

    internal static partial class DashboardActions{

  /// <summary>
  /// Orders two item configs by Width, then Height, then Left, then Top, returning -1, 0 or 1 from
  /// the first key that differs. For example, widths 4 and 4, heights 2 and 2, and lefts 1 and 0
  /// give 1 from the Left step. The unitVar argument is never read.
  /// </summary>
  internal static int CompareItemConfigGeneric(LanriNor.Client.Dashboard.DashboardItemConfig @this, LanriNor.Client.Dashboard.DashboardItemConfig obj, Microsoft.FSharp.Core.Unit unitVar) {int matchValue;
int thisWidth = @this.Width;
int otherWidth = obj.Width;
matchValue = ((thisWidth > otherWidth) ? (1) : 0) - ((thisWidth < otherWidth) ? (1) : 0);

    // Both nonzero branches return the same value; only a tie on this key falls through to the
    // next one.
    if (matchValue < 0) {
        return matchValue;
    }
    else if (matchValue > 0) {
        return matchValue;
    }
    else {
int thisHeight = @this.Height;
int otherHeight = obj.Height;
int heightOrder = ((thisHeight > otherHeight) ? (1) : 0) - ((thisHeight < otherHeight) ? (1) : 0);

        if (heightOrder < 0) {
            return heightOrder;
        }
        else if (heightOrder > 0) {
            return heightOrder;
        }
        else {
int thisLeft = @this.Left;
int otherLeft = obj.Left;
int leftOrder = ((thisLeft > otherLeft) ? (1) : 0) - ((thisLeft < otherLeft) ? (1) : 0);

            if (leftOrder < 0) {
                return leftOrder;
            }
            else if (leftOrder > 0) {
                return leftOrder;
            }
            else {
int thisTop = @this.Top;
int otherTop = obj.Top;

                // Top is the last key, so configs that match on all four keys compare as 0.
                return ((thisTop > otherTop) ? (1) : 0) - ((thisTop < otherTop) ? (1) : 0);
            }
        }
    }}

/// <summary>
/// Uses the same key order and the same sign idiom as CompareItemConfigGeneric, so for every pair
/// of inputs the two methods return the same result.
/// </summary>
internal static int CompareItemConfig(LanriNor.Client.Dashboard.DashboardItemConfig @this, LanriNor.Client.Dashboard.DashboardItemConfig objTemp, Microsoft.FSharp.Core.Unit unitVar) {int widthOrder;
int thisWidth = @this.Width;
int otherWidth = objTemp.Width;

widthOrder = ((thisWidth > otherWidth) ? (1) : 0) - ((thisWidth < otherWidth) ? (1) : 0);

    if (widthOrder < 0) {
        return widthOrder;
    }
    else if (widthOrder > 0) {
        return widthOrder;
    }
    else {
int thisHeight = @this.Height;
int otherHeight = objTemp.Height;
int heightOrder = ((thisHeight > otherHeight) ? (1) : 0) - ((thisHeight < otherHeight) ? (1) : 0);

        if (heightOrder < 0) {
            return heightOrder;
        }
        else if (heightOrder > 0) {
            return heightOrder;
        }
        else {
int thisLeft = @this.Left;
int otherLeft = objTemp.Left;
int leftOrder = ((thisLeft > otherLeft) ? (1) : 0) - ((thisLeft < otherLeft) ? (1) : 0);

            if (leftOrder < 0) {
                return leftOrder;
            }
            else if (leftOrder > 0) {
                return leftOrder;
            }
            else {
int thisTop = @this.Top;
int otherTop = objTemp.Top;

                return ((thisTop > otherTop) ? (1) : 0) - ((thisTop < otherTop) ? (1) : 0);
            }
        }
    }}
  /// <summary>
  /// A unit-to-unit action that ends editing on the captured page form.
  /// </summary>
  internal sealed class ClearEditFlagAction : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
        public LanriNor.Client.Dashboard.DashboardPageForm @this;

        internal ClearEditFlagAction(LanriNor.Client.Dashboard.DashboardPageForm @this) { this.@this = @this; }
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
// The editing flag is cleared before the form value is reset, so the reset happens with editing
// already off.
this.@this.editingFlag.Value = false;
// Pushes the page form's stored dashboard back into adaptiveForm as its current value.
this.@this.adaptiveForm.SetValue(this.@this.dashboard);

// Null is how the F# unit value is returned here.
return null;}
  }

  /// <summary>
  /// A config setter that stores the config by serializing it to JSON with the shared jsonOptions
  /// and passing the resulting string to the wrapped string setter.
  /// </summary>
  internal sealed class SerializeConfigSetter : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Dashboard.DashboardConfig, Microsoft.FSharp.Core.Unit> {
        public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> setConfigStr;
        [System.Diagnostics.DebuggerNonUserCode()]
        internal SerializeConfigSetter(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> setConfigStr) {
                this.setConfigStr = setConfigStr;
            }
        public override Microsoft.FSharp.Core.Unit Invoke(LanriNor.Client.Dashboard.DashboardConfig x) {
string str = System.Text.Json.JsonSerializer.Serialize<LanriNor.Client.Dashboard.DashboardConfig>(x, AppHttpClientExtensions.jsonOptions);

return this.setConfigStr.Invoke(str);}
  }

  /// <summary>
  /// Turns a (JSON string, string setter) pair into a (config, config setter) pair, so later code
  /// can work with typed config state instead of text.
  /// </summary>
  internal sealed class ParseConfigOrDefault : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>>, System.Tuple<LanriNor.Client.Dashboard.DashboardConfig, Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Dashboard.DashboardConfig, Microsoft.FSharp.Core.Unit>>> {
        [System.Diagnostics.DebuggerNonUserCode()]
        internal ParseConfigOrDefault() {
            }
        public override System.Tuple<LanriNor.Client.Dashboard.DashboardConfig, Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Dashboard.DashboardConfig, Microsoft.FSharp.Core.Unit>> Invoke(System.Tuple<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> _arg1) {
Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> setConfigStr = _arg1.Item2;
string s = _arg1.Item1;
Microsoft.FSharp.Core.FSharpResult<LanriNor.Client.Dashboard.DashboardConfig, string> matchValue;

// fromJson returns an F# Result. Tag 1 is the Error case, so any parse failure, including an empty
// or malformed string, goes down the None branch.
matchValue = AppHttpClientExtensions.fromJson<LanriNor.Client.Dashboard.DashboardConfig>(s);

Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Dashboard.DashboardConfig> matchValue_1;

if (matchValue.Tag == 1) {
matchValue_1 = null;
}
else {
matchValue_1 = Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Dashboard.DashboardConfig>.Some(matchValue.ResultValue);
}

LanriNor.Client.Dashboard.DashboardConfig config;

// When parsing fails, a default config is built from false and two nulls. The first constructor
// argument is the same slot that ConfigWithFlagSetter fills from its bool.
config = (matchValue_1 != null) ? matchValue_1.Value : new LanriNor.Client.Dashboard.DashboardConfig(false, null, null);

// The returned setter wraps the same string setter, so writing a config serializes it back into
// the string state that was just parsed.
return new System.Tuple<LanriNor.Client.Dashboard.DashboardConfig, Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Dashboard.DashboardConfig, Microsoft.FSharp.Core.Unit>>(config, new DashboardActions.SerializeConfigSetter(setConfigStr));}
        /// <summary>
        /// The type has no fields, so a single shared instance serves every call.
        /// </summary>
        internal static readonly DashboardActions.ParseConfigOrDefault Instance = new DashboardActions.ParseConfigOrDefault();
    }

  /// <summary>
  /// A predicate that is true when an item's Id equals the captured id.
  /// </summary>
  internal sealed class ItemIdMatcher : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.Dashboard.DashboardItem, bool> {
        public int id;
        [System.Diagnostics.DebuggerNonUserCode()]
        internal ItemIdMatcher(int id) {
                this.id = id;
            }
        public override bool Invoke(LanriNor.Share.Dashboard.DashboardItem x) {
return x.Id == this.id;}
  }

  /// <summary>
  /// Looks up an item by id in the list half of a (list, setter) pair and ignores the setter. It
  /// returns the first match in list order, or None when the list is empty or no item has that id.
  /// </summary>
  internal sealed class FindItemById : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Dashboard.DashboardItem>> {
        public int id;
        [System.Diagnostics.DebuggerNonUserCode()]
        internal FindItemById(int id) {
                this.id = id;
            }
        public override Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Dashboard.DashboardItem> Invoke(System.Tuple<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>, Microsoft.FSharp.Core.Unit>> _arg2) {
Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem> items = _arg2.Item1;

return Microsoft.FSharp.Collections.SeqModule.TryFind<LanriNor.Share.Dashboard.DashboardItem>(new DashboardActions.ItemIdMatcher(this.id), items);}
  }

  /// <summary>
  /// A bool setter that rebuilds the config with the new flag and passes it to the config setter.
  /// IsLiveDashboard and LiveDashboards are copied from the config captured when ConfigFlagSelector
  /// ran, not read again at write time.
  /// </summary>
  internal sealed class ConfigWithFlagSetter : Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.Unit> {
        public Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Dashboard.DashboardConfig, Microsoft.FSharp.Core.Unit> setConfig;
        public LanriNor.Client.Dashboard.DashboardConfig config;
        [System.Diagnostics.DebuggerNonUserCode()]
        internal ConfigWithFlagSetter(Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Dashboard.DashboardConfig, Microsoft.FSharp.Core.Unit> setConfig, LanriNor.Client.Dashboard.DashboardConfig config) {
                this.setConfig = setConfig;
                this.config = config;
            }
        public override Microsoft.FSharp.Core.Unit Invoke(bool x) {
LanriNor.Client.Dashboard.DashboardConfig config = new LanriNor.Client.Dashboard.DashboardConfig(x, this.config.IsLiveDashboard, this.config.LiveDashboards);

return this.setConfig.Invoke(config);}
  }

  /// <summary>
  /// Narrows a (config, config setter) pair to (PageMode, bool setter). Writing the bool therefore
  /// replaces the whole config through ConfigWithFlagSetter.
  /// </summary>
  internal sealed class ConfigFlagSelector : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<LanriNor.Client.Dashboard.DashboardConfig, Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Dashboard.DashboardConfig, Microsoft.FSharp.Core.Unit>>, System.Tuple<bool, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.Unit>>> {
        [System.Diagnostics.DebuggerNonUserCode()]
        internal ConfigFlagSelector() {
            }
        public override System.Tuple<bool, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.Unit>> Invoke(System.Tuple<LanriNor.Client.Dashboard.DashboardConfig, Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Dashboard.DashboardConfig, Microsoft.FSharp.Core.Unit>> _arg3) {
Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Dashboard.DashboardConfig, Microsoft.FSharp.Core.Unit> setConfig = _arg3.Item2;
LanriNor.Client.Dashboard.DashboardConfig config = _arg3.Item1;

return new System.Tuple<bool, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.Unit>>(config.PageMode, new DashboardActions.ConfigWithFlagSetter(setConfig, config));}
        /// <summary>
        /// Stateless, so a single shared instance is reused.
        /// </summary>
        internal static readonly DashboardActions.ConfigFlagSelector Instance = new DashboardActions.ConfigFlagSelector();
    }

  internal sealed partial class SetSelectedItemAction : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]

public FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<int>> @this;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]

public Microsoft.FSharp.Core.FSharpOption<int> x;
        /// <summary>
        /// Captures a changeable selection cell and the value to store in it. The call site runs it
        /// through transact.
        /// </summary>
        internal SetSelectedItemAction(FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<int>> @this, Microsoft.FSharp.Core.FSharpOption<int> x) { this.@this = @this; this.x = x; }
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
// Replaces the selection with the captured option value. Some id selects that item, and None
// clears the selection.
this.@this.Value = this.x;

return null;}
  }

  internal sealed partial class AddItemAction : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
        /// <summary>
        /// Holds everything needed to append one new item: the page form, the widget guid, the
        /// name, an optional config string, the list setter, the current list and the chosen item
        /// id.
        /// </summary>
        public LanriNor.Client.Dashboard.DashboardPageForm @this;
        public System.Guid id;
        public string name;
        public Microsoft.FSharp.Core.FSharpOption<string> config;
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>, Microsoft.FSharp.Core.Unit> setItems;
        public Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem> items;
        public int itemId;
        internal AddItemAction(LanriNor.Client.Dashboard.DashboardPageForm @this, System.Guid id, string name, Microsoft.FSharp.Core.FSharpOption<string> config, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>, Microsoft.FSharp.Core.Unit> setItems, Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem> items, int itemId) { this.@this = @this; this.id = id; this.name = name; this.config = config; this.setItems = setItems; this.items = items; this.itemId = itemId; }
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
// Builds the new item from itemId, the name, an empty Configuration string and the widget guid.
// Its fifth field is the config text, or "" when config is None.
LanriNor.Share.Dashboard.DashboardItem item = new LanriNor.Share.Dashboard.DashboardItem(this.itemId, this.name, "", this.id, Microsoft.FSharp.Core.Operators.DefaultArg<string>(this.config, ""));

// Appends the new item to the end of the immutable list, which copies the existing items, so the
// new item is always last.
Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem> updatedItems = Microsoft.FSharp.Core.Operators.op_Append<LanriNor.Share.Dashboard.DashboardItem>(this.items, Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>.Cons(item, Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>.Empty));

// The list is updated first, so by the time the selection below points at itemId, an item with
// that id is already in the list.
this.setItems.Invoke(updatedItems);

// Selects the newly added item by its id. This nests inside the transact opened by
// AddNewItemHandler.
return FSharp.Data.Adaptive.TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new DashboardActions.SetSelectedItemAction(this.@this.selectedIndex, Microsoft.FSharp.Core.FSharpOption<int>.Some(this.itemId)));}
  }

  /// <summary>
  /// Entry point for adding an item. It unpacks the (list, setter) pair, chooses an id, and runs
  /// AddItemAction inside a transaction.
  /// </summary>
  internal sealed class AddNewItemHandler : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Core.Unit> {
        public LanriNor.Client.Dashboard.DashboardPageForm @this;
        public System.Guid id;
        public string name;
        public Microsoft.FSharp.Core.FSharpOption<string> config;
        internal AddNewItemHandler(LanriNor.Client.Dashboard.DashboardPageForm @this, System.Guid id, string name, Microsoft.FSharp.Core.FSharpOption<string> config) { this.@this = @this; this.id = id; this.name = name; this.config = config; }
        public override Microsoft.FSharp.Core.Unit Invoke(System.Tuple<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>, Microsoft.FSharp.Core.Unit>> _arg4) {
Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>, Microsoft.FSharp.Core.Unit> setItems = _arg4.Item2;
Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem> items = _arg4.Item1;
// Next(-10000, 0) has an exclusive upper bound, so the id is drawn from -10000 through -1 and is
// never zero or positive.
int itemId = System.Random.Shared.Next(-10000, 0);

return FSharp.Data.Adaptive.TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new DashboardActions.AddItemAction(this.@this, this.id, this.name, this.config, setItems, items, itemId));}
  }

  /// <summary>
  /// Maps a single item. An item whose Id matches gets the new name and the new fifth-field config,
  /// while its Configuration and WidgetGuid are kept. Every other item is returned unchanged as the
  /// same instance.
  /// </summary>
  internal sealed class RenameItemMapper : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.Dashboard.DashboardItem, LanriNor.Share.Dashboard.DashboardItem> {
        public int id;
        public string name;
        public string config;
        [System.Diagnostics.DebuggerNonUserCode()]
        internal RenameItemMapper(int id, string name, string config) {
                this.id = id;
                this.name = name;
                this.config = config;
            }
        public override LanriNor.Share.Dashboard.DashboardItem Invoke(LanriNor.Share.Dashboard.DashboardItem item) {
if (item.Id == this.id) {
return new LanriNor.Share.Dashboard.DashboardItem(item.Id, this.name, item.Configuration, item.WidgetGuid, this.config);
}
else {
return item;
}
}
  }

  /// <summary>
  /// Applies RenameItemMapper across the whole list and hands the result to the setter. Item order
  /// is preserved, and every item with a matching id is updated, not only the first.
  /// </summary>
  internal sealed class UpdateItemsMapper : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Core.Unit> {
        public int id;
        public string name;
        public string config;
        [System.Diagnostics.DebuggerNonUserCode()]
        internal UpdateItemsMapper(int id, string name, string config) {
                this.id = id;
                this.name = name;
                this.config = config;
            }
        public override Microsoft.FSharp.Core.Unit Invoke(System.Tuple<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>, Microsoft.FSharp.Core.Unit>> _arg5) {
Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>, Microsoft.FSharp.Core.Unit> setItems = _arg5.Item2;
Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem> items = _arg5.Item1;

return setItems.Invoke(Microsoft.FSharp.Collections.ListModule.Map<LanriNor.Share.Dashboard.DashboardItem, LanriNor.Share.Dashboard.DashboardItem>(new DashboardActions.RenameItemMapper(this.id, this.name, this.config), items));}
  }

  /// <summary>
  /// The complement of ItemIdMatcher. It keeps items whose Id differs from the captured id.
  /// </summary>
  internal sealed class ItemIdNotMatcher : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.Dashboard.DashboardItem, bool> {
        public int id;
        [System.Diagnostics.DebuggerNonUserCode()]
        internal ItemIdNotMatcher(int id) {
                this.id = id;
            }
        public override bool Invoke(LanriNor.Share.Dashboard.DashboardItem item) {
return !(item.Id == this.id);}
  }

  internal sealed partial class ClearSelectionAction : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]

public FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<int>> @this;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]

public Microsoft.FSharp.Core.FSharpOption<int> x;
        /// <summary>
        /// Has the same shape as SetSelectedItemAction. RemoveItemHandler constructs it with null,
        /// which is None, so it clears the selection.
        /// </summary>
        internal ClearSelectionAction(FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<int>> @this, Microsoft.FSharp.Core.FSharpOption<int> x) { this.@this = @this; this.x = x; }
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
this.@this.Value = this.x;

return null;}
  }

  /// <summary>
  /// Removes items by id and clears the page's selection when the removed id was the one selected.
  /// </summary>
  internal sealed class RemoveItemHandler : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Core.Unit> {
        public LanriNor.Client.Dashboard.DashboardPageForm @this;
        public int id;
        internal RemoveItemHandler(LanriNor.Client.Dashboard.DashboardPageForm @this, int id) { this.@this = @this; this.id = id; }
        public override Microsoft.FSharp.Core.Unit Invoke(System.Tuple<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>, Microsoft.FSharp.Core.Unit>> _arg6) {
Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem>, Microsoft.FSharp.Core.Unit> setItems = _arg6.Item2;
Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Dashboard.DashboardItem> items = _arg6.Item1;

// Filters out every item carrying this id. An unknown id leaves the list contents unchanged, but
// the setter is still called.
setItems.Invoke(Microsoft.FSharp.Collections.ListModule.Filter<LanriNor.Share.Dashboard.DashboardItem>(new DashboardActions.ItemIdNotMatcher(this.id), items));

// Compares Some id with the current selection using structural equality. A None selection, or any
// other selected id, is not equal, so the selection is left alone in those cases.
if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(Microsoft.FSharp.Core.FSharpOption<int>.Some(this.id), this.@this.selectedIndex.Value)) {
// Clearing the selection is done through transact, just as setting it is in AddItemAction.
return FSharp.Data.Adaptive.TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new DashboardActions.ClearSelectionAction(this.@this.selectedIndex, null));
}
else {
// Nothing else changes when the removed item was not selected, and null serves as the unit result.
return null;
}
}
  }
  }
}

/*
 * Carries one edited shopping item (item number, quantity, unit price and label) and gives it F#
 * record semantics. Ordering is handed to Comparers.ValueComparers. Equality and hashing are
 * written out here: equality walks itemNr, quantity, unitPrice and label and stops at the first
 * mismatch, and the hash folds the same fields from label back to itemNr. The parameterless
 * overloads plug in F# generic comparison or equality, and the object overloads cast or type-test
 * first.
 */
namespace LanriNor.Share.Logistics
{
    /// <summary>
    /// One edited shopping item (an Actions row): its number, the new quantity, unit price and text.
    /// Ordering goes through Comparers.ValueComparers.CompareShoppingItemsUpdates.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class UpdateShoppingItemsDto : global::System.IEquatable<global::LanriNor.Share.Logistics.UpdateShoppingItemsDto>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::LanriNor.Share.Logistics.UpdateShoppingItemsDto>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// Backing fields differ in name from their properties: Nr reads itemNr, Value reads
      /// quantity, Price reads unitPrice and Text reads label.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int itemNr;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int quantity;
      /// <summary>
      /// unitPrice is a double, so NaN can occur; ER equality in Equals(obj) treats two NaN prices
      /// as equal.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal double unitPrice;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string label;
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public int Nr { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.itemNr; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public int Value { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.quantity; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public double Price { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.unitPrice; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
      public string Text { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.label; } }
      /// <summary>
      /// Performs no validation, so negative quantities, NaN prices or null text are stored as
      /// given.
      /// </summary>
      public UpdateShoppingItemsDto(int nr, int value, double price, string text)
      {
        this.itemNr = nr;
        this.quantity = value;
        this.unitPrice = price;
        this.label = text;
      }
      public override string ToString()
      {
        // Formats the record with its field values through F# %+A, building a new format object on
        // every call.
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Logistics.UpdateShoppingItemsDto, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Logistics.UpdateShoppingItemsDto, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.Logistics.UpdateShoppingItemsDto>("%+A")).Invoke(this);
      }
      public int CompareTo(global::LanriNor.Share.Logistics.UpdateShoppingItemsDto obj)
      {
        // A null argument sorts before any instance.
        if (obj == null) return 1;
        // The field order and rules of the ordering are all in CompareShoppingItemsUpdates, which
        // gets null for its trailing argument.
        return global::Comparers.ValueComparers.CompareShoppingItemsUpdates(this, obj, null);
      }
      public int CompareTo(object obj)
      {
        // The cast throws InvalidCastException for a foreign type, while null casts to null and
        // returns 1 from the typed overload.
        return this.CompareTo((global::LanriNor.Share.Logistics.UpdateShoppingItemsDto)obj);
      }
      public int CompareTo(object obj, global::System.Collections.IComparer comp)
      {
        global::LanriNor.Share.Logistics.UpdateShoppingItemsDto other = (global::LanriNor.Share.Logistics.UpdateShoppingItemsDto)obj;
        if (other == null) return 1;
        // The caller's comparer is forwarded unchanged to the helper.
        return global::Comparers.ValueComparers.CompareShoppingItemsUpdatesWithComparer(comp, this, other, null);
      }
      public int GetHashCode(global::System.Collections.IEqualityComparer comp)
      {
        int num = 0;
        // label is hashed first, so it receives the most shifting. Each step shifts the running
        // value left 6 and right 2 before adding the field hash and the constant; for example, a
        // running value of 2 feeds (2 << 6) + (2 >> 2) = 128 into the next step.
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, this.label) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, this.unitPrice) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, this.quantity) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, this.itemNr) + ((num << 6) + (num >> 2)));
        return num;
      }
      public sealed override int GetHashCode()
      {
        // The default hash passes F# generic equality hashing into the comparer overload above.
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      public bool Equals(global::LanriNor.Share.Logistics.UpdateShoppingItemsDto obj, global::System.Collections.IEqualityComparer comp)
      {
        if (obj == null) return false;
        // Every field goes through comp, so the caller's comparer decides how NaN prices and
        // labels match; the chain stops at the first mismatch.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this.itemNr, obj.itemNr)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this.quantity, obj.quantity)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<double>(comp, this.unitPrice, obj.unitPrice)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.label, obj.label);
      }
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
      {
        // as gives null for a null or foreign argument, which yields false instead of throwing.
        global::LanriNor.Share.Logistics.UpdateShoppingItemsDto that = obj as global::LanriNor.Share.Logistics.UpdateShoppingItemsDto;
        return that != null && this.Equals(that, comp);
      }
      public bool Equals(global::LanriNor.Share.Logistics.UpdateShoppingItemsDto obj)
      {
        if (obj == null) return false;
        // ER equality: two NaN unit prices are equal here, and labels match by ordinal string
        // equality, two nulls included.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int>(this.itemNr, obj.itemNr)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int>(this.quantity, obj.quantity)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<double>(this.unitPrice, obj.unitPrice)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string>(this.label, obj.label);
      }
      public sealed override bool Equals(object obj)
      {
        // A non-null argument of this type reaches the typed ER Equals above.
        global::LanriNor.Share.Logistics.UpdateShoppingItemsDto that = obj as global::LanriNor.Share.Logistics.UpdateShoppingItemsDto;
        return that != null && this.Equals(that);
      }
    }
}

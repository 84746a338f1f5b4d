/*
 * Defines two immutable record types for history navigation. The first holds an optional number,
 * three strings and an optional start and end date. The second holds a caption and an address.
 * Each type is built only through its constructor and exposes its values through read-only
 * properties, and equality compares every field, with strings matched by exact ordinal comparison.
 * AddressNrNavigation also orders instances, first by caption and then by address, and it hashes
 * the same two fields, so its ordering, equality and hashing agree. CommissionNrNavigation hands
 * its hash to RecordComparer from App.Ordering.
 */
using App.Ordering;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace LanriNor.Client.Logistics.Histories;

/// <summary>
/// Record of six values with structural equality over all six; unlike AddressNrNavigation it offers
/// no ordering.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class CommissionNrNavigation: IEquatable<CommissionNrNavigation>, IStructuralEquatable
{
	/// <summary>
	/// Backing values are hidden from debugger views so only the public properties appear there;
	/// each is set once in the constructor and never changed afterwards.
	/// </summary>
	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int? nrValue { get; }

	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string captionValue { get; }

	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string subjectValue { get; }

	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string textValue { get; }

	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal DateTime? dateStartValue { get; }

	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal DateTime? dateEndValue { get; }

	[CompilationMapping(SourceConstructFlags.Field, 0)]
	public int? Nr
	{
		[DebuggerNonUserCode]
		get
		{
			return nrValue;
		}
	}

	[CompilationMapping(SourceConstructFlags.Field, 1)]
	public string Caption
	{
		[DebuggerNonUserCode]
		get
		{
			return captionValue;
		}
	}

	[CompilationMapping(SourceConstructFlags.Field, 2)]
	public string Subject
	{
		[DebuggerNonUserCode]
		get
		{
			return subjectValue;
		}
	}

	[CompilationMapping(SourceConstructFlags.Field, 3)]
	public string Text
	{
		[DebuggerNonUserCode]
		get
		{
			return textValue;
		}
	}

	[CompilationMapping(SourceConstructFlags.Field, 4)]
	public DateTime? DateStart
	{
		[DebuggerNonUserCode]
		get
		{
			return dateStartValue;
		}
	}

	[CompilationMapping(SourceConstructFlags.Field, 5)]
	public DateTime? DateEnd
	{
		[DebuggerNonUserCode]
		get
		{
			return dateEndValue;
		}
	}

	/// <summary>
	/// Values are stored exactly as given with no checks, so null strings and null dates are
	/// accepted; DynamicDependency keeps the type's fields and properties available to reflection
	/// when the app is trimmed.
	/// </summary>
	[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LanriNor.Client.Logistics.Histories.CommissionNrNavigation))]
	public CommissionNrNavigation(int? nr, string caption, string subject, string text, DateTime? dateStart, DateTime? dateEnd)
	{
		nrValue = nr;
		captionValue = caption;
		subjectValue = subject;
		textValue = text;
		dateStartValue = dateStart;
		dateEndValue = dateEnd;
	}

	/// <summary>
	/// Renders the record with F#'s structured %+A format, which lists each field by name.
	/// </summary>
	public override string ToString()
	{
		return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LanriNor.Client.Logistics.Histories.CommissionNrNavigation, string>>(new PrintfFormat<FSharpFunc<LanriNor.Client.Logistics.Histories.CommissionNrNavigation, string>, Unit, string, string, LanriNor.Client.Logistics.Histories.CommissionNrNavigation>("%+A")).Invoke(this);
	}

	/// <summary>
	/// The hash comes from RecordComparer.GetCommissionNavigationHash with the given comparer; it
	/// has to stay consistent with Equals below, which compares all six fields, so equal records
	/// hash alike.
	/// </summary>
	public int GetHashCode(IEqualityComparer comp)
	{
		if (this != null)
		{
			return RecordComparer.GetCommissionNavigationHash(comp, this, null);
		}
		return 0;
	}

	/// <summary>
	/// Passes F#'s generic equality comparer so the plain hash matches the comparer-based one.
	/// </summary>
	public sealed override int GetHashCode()
	{
		return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
	}

	/// <summary>
	/// Compares fields in declaration order and stops at the first mismatch. Nr and the two dates
	/// go through the supplied comparer, while the three strings always use ordinal string.Equals,
	/// so comp cannot make text matching case-insensitive. A null obj is unequal to any instance.
	/// </summary>
	public bool Equals(LanriNor.Client.Logistics.Histories.CommissionNrNavigation obj, IEqualityComparer comp)
	{
		if (this != null)
		{
			if ((object)obj != null)
			{
				if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int?>(comp, nrValue, obj.nrValue))
				{
					if (string.Equals(captionValue, obj.captionValue))
					{
						if (string.Equals(subjectValue, obj.subjectValue))
						{
							if (string.Equals(textValue, obj.textValue))
							{
								if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateTime?>(comp, dateStartValue, obj.dateStartValue))
								{
									return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateTime?>(comp, dateEndValue, obj.dateEndValue);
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
		return (object)obj == null;
	}

	/// <summary>
	/// Any object that is null or not a CommissionNrNavigation is unequal; otherwise it defers to
	/// the typed overload with the same comparer.
	/// </summary>
	public bool Equals(object obj, IEqualityComparer comp)
	{
		LanriNor.Client.Logistics.Histories.CommissionNrNavigation obj2 = obj as LanriNor.Client.Logistics.Histories.CommissionNrNavigation;
		if (obj2 != null)
		{
			return Equals(obj2, comp);
		}
		return false;
	}

	/// <summary>
	/// Number of record fields, matching the six constructor arguments.
	/// </summary>
	public static int MaxFieldCount
	{
		get
		{
			return 6;
		}
	}

	/// <summary>
	/// Builds a fresh instance on each read, with empty strings and null number and dates. Because
	/// strings are compared with string.Equals, this default is not equal to an instance whose
	/// strings are null.
	/// </summary>
	public static LanriNor.Client.Logistics.Histories.CommissionNrNavigation DefaultValue
	{
		get
		{
			int? nr = null;
			string caption = string.Empty;
			string subject = string.Empty;
			string text = string.Empty;
			DateTime? dateStart = null;
			DateTime? dateEnd = null;
			return new LanriNor.Client.Logistics.Histories.CommissionNrNavigation(nr, caption, subject, text, dateStart, dateEnd);
		}
	}

	/// <summary>
	/// Same field order and short-circuit as the comparer overload, but the number and dates use
	/// F#'s equivalence-relation equality: two nulls match, while a null and a value do not.
	/// </summary>
	public bool Equals(LanriNor.Client.Logistics.Histories.CommissionNrNavigation obj)
	{
		if (this != null)
		{
			if ((object)obj != null)
			{
				if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int?>(nrValue, obj.nrValue))
				{
					if (string.Equals(captionValue, obj.captionValue))
					{
						if (string.Equals(subjectValue, obj.subjectValue))
						{
							if (string.Equals(textValue, obj.textValue))
							{
								if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTime?>(dateStartValue, obj.dateStartValue))
								{
									return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTime?>(dateEndValue, obj.dateEndValue);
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
		return (object)obj == null;
	}

	/// <summary>
	/// Replaces reference equality with the structural comparison above; together with the sealed
	/// hash override, this keeps Dictionary and HashSet lookups consistent with it.
	/// </summary>
	public sealed override bool Equals(object obj)
	{
		LanriNor.Client.Logistics.Histories.CommissionNrNavigation obj2 = obj as LanriNor.Client.Logistics.Histories.CommissionNrNavigation;
		if (obj2 != null)
		{
			return Equals(obj2);
		}
		return false;
	}
}

/// <summary>
/// Caption and address pair with structural equality and a total ordering.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class AddressNrNavigation: IEquatable<AddressNrNavigation>, IStructuralEquatable, IComparable<AddressNrNavigation>, IComparable, IStructuralComparable
{
	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string captionValue { get; }

	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string addressValue { get; }

	[CompilationMapping(SourceConstructFlags.Field, 0)]
	public string Caption
	{
		[DebuggerNonUserCode]
		get
		{
			return captionValue;
		}
	}

	[CompilationMapping(SourceConstructFlags.Field, 1)]
	public string Address
	{
		[DebuggerNonUserCode]
		get
		{
			return addressValue;
		}
	}

	[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LanriNor.Client.Logistics.Histories.AddressNrNavigation))]
	public AddressNrNavigation(string caption, string address)
	{
		captionValue = caption;
		addressValue = address;
	}

	public override string ToString()
	{
		return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LanriNor.Client.Logistics.Histories.AddressNrNavigation, string>>(new PrintfFormat<FSharpFunc<LanriNor.Client.Logistics.Histories.AddressNrNavigation, string>, Unit, string, string, LanriNor.Client.Logistics.Histories.AddressNrNavigation>("%+A")).Invoke(this);
	}

	/// <summary>
	/// Orders by caption, then by address, both with string.CompareOrdinal, which compares UTF-16
	/// code units, so "Z" sorts before "a". For example, ("A","z") against ("B","a") is negative
	/// from the caption alone. A null obj sorts before any instance, so the result here is 1.
	/// </summary>
	public int CompareTo(AddressNrNavigation obj)
	{
		if (this != null)
		{
			if ((object)obj != null)
			{
				int num = string.CompareOrdinal(captionValue, obj.captionValue);
				if (num < 0)
				{
					return num;
				}
				if (num > 0)
				{
					return num;
				}
				return string.CompareOrdinal(addressValue, obj.addressValue);
			}
			return 1;
		}
		if ((object)obj != null)
		{
			return -1;
		}
		return 0;
	}

	/// <summary>
	/// Casts without a type check: a non-null object of another type throws InvalidCastException,
	/// and null reaches the typed overload and yields 1.
	/// </summary>
	public int CompareTo(object obj)
	{
		return CompareTo((AddressNrNavigation)obj);
	}

	/// <summary>
	/// Same ordering as the typed CompareTo: caption first, then address, both ordinal, with null
	/// obj giving 1.
	/// </summary>
	public int CompareTo(object obj, IComparer comp)
	{
		LanriNor.Client.Logistics.Histories.AddressNrNavigation addressNrNavigation = (LanriNor.Client.Logistics.Histories.AddressNrNavigation)obj;
		if (this != null)
		{
			if ((object)(LanriNor.Client.Logistics.Histories.AddressNrNavigation)obj != null)
			{
				int num = string.CompareOrdinal(captionValue, addressNrNavigation.captionValue);
				if (num < 0)
				{
					return num;
				}
				if (num > 0)
				{
					return num;
				}
				return string.CompareOrdinal(addressValue, addressNrNavigation.addressValue);
			}
			return 1;
		}
		if ((LanriNor.Client.Logistics.Histories.AddressNrNavigation)obj != null)
		{
			return -1;
		}
		return 0;
	}

	/// <summary>
	/// Mixes in the address hash first and then the caption hash. Each step adds the field's hash
	/// plus the running value shifted left 6 and right 2 to a fixed constant. Starting from 0, the
	/// first step yields the constant plus the address hash, and a null string contributes 0. Both
	/// fields feed in, matching Equals, so equal records hash equally.
	/// </summary>
	public int GetHashCode(IEqualityComparer comp)
	{
		if (this != null)
		{
			int num = 0;
			string text = addressValue;
			int num2 = ((text != null) ? ((object)text).GetHashCode() : 0);
			num = -1640531527 + (num2 + ((num << 6) + (num >> 2)));
			string text2 = captionValue;
			int num5 = ((text2 != null) ? ((object)text2).GetHashCode() : 0);
			num = -1640531527 + (num5 + ((num << 6) + (num >> 2)));
			return num;
		}
		return 0;
	}

	public sealed override int GetHashCode()
	{
		return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
	}

	/// <summary>
	/// Both strings must match ordinally, and comp does not change that.
	/// </summary>
	public bool Equals(LanriNor.Client.Logistics.Histories.AddressNrNavigation obj, IEqualityComparer comp)
	{
		if (this != null)
		{
			if ((object)obj != null)
			{
				return string.Equals(captionValue, obj.captionValue) && string.Equals(addressValue, obj.addressValue);
			}
			return false;
		}
		return (object)obj == null;
	}

	/// <summary>
	/// Non-null objects of other types are simply unequal here, unlike CompareTo(object), which
	/// throws for them.
	/// </summary>
	public bool Equals(object obj, IEqualityComparer comp)
	{
		LanriNor.Client.Logistics.Histories.AddressNrNavigation addressNrNavigation = this;
		LanriNor.Client.Logistics.Histories.AddressNrNavigation addressNrNavigation2 = obj as LanriNor.Client.Logistics.Histories.AddressNrNavigation;
		if (addressNrNavigation2 != null)
		{
			return addressNrNavigation.Equals(addressNrNavigation2, comp);
		}
		return false;
	}

	public static int MaxFieldCount
	{
		get
		{
			return 2;
		}
	}

	/// <summary>
	/// A fresh pair of empty strings on every read, which is not equal to a pair built from nulls.
	/// </summary>
	public static LanriNor.Client.Logistics.Histories.AddressNrNavigation DefaultValue
	{
		get
		{
			return new LanriNor.Client.Logistics.Histories.AddressNrNavigation(string.Empty, string.Empty);
		}
	}

	public bool Equals(LanriNor.Client.Logistics.Histories.AddressNrNavigation obj)
	{
		if (this != null)
		{
			if ((object)obj != null)
			{
				return string.Equals(captionValue, obj.captionValue) && string.Equals(addressValue, obj.addressValue);
			}
			return false;
		}
		return (object)obj == null;
	}

	public sealed override bool Equals(object obj)
	{
		LanriNor.Client.Logistics.Histories.AddressNrNavigation obj2 = obj as LanriNor.Client.Logistics.Histories.AddressNrNavigation;
		if (obj2 != null)
		{
			return Equals(obj2);
		}
		return false;
	}
}

/*
 * Defines two immutable record types for machining tools, each with value-style equality, ordering
 * and hashing over all of its fields. A ToolDuplo holds one numbered duplicate of a tool: its id,
 * type, optional life, tool number with a ToolSimple link, duplicate number, a Location, and
 * optional current and default LocationPlace values. A ToolNrNavigation holds a description, an
 * optional date and an F# list of ToolDuplo, and its comparison, equality and hashing of that list
 * call ToolDuplo's own members for each element. Fields are set once in the constructors and read
 * by every other member. Equality and comparison visit the fields in one fixed order per type, and
 * hashing visits them in the reverse of that order.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace LanriNor.Client.Process.MachiningToolLean
{
	/// <summary>
	/// Record for one duplicate of a tool. Two instances are equal only when all nine fields match,
	/// and they are ordered field by field in declaration order.
	/// </summary>
	[System.Serializable]
	public sealed class ToolDuplo :
		System.IEquatable<ToolDuplo>,
		System.IComparable, System.IComparable<ToolDuplo>,
		System.Collections.IStructuralEquatable,
		System.Collections.IStructuralComparable
	{
		internal int id;
		internal int toolType;
		/// <summary>
		/// None is null at runtime, and F# generic comparison sorts None before any Some value.
		/// </summary>
		internal Microsoft.FSharp.Core.FSharpOption<double> toolLife;
		internal int toolNr;
		/// <summary>
		/// CompareTo, Equals and GetHashCode call methods on this field directly, so it must be
		/// non-null for those members to work.
		/// </summary>
		internal LanriNor.Client.Process.MachiningToolLean.ToolSimple toolNrNav;
		internal int duploNr;
		/// <summary>
		/// Like toolNrNav, this is dereferenced directly by comparison, equality and hashing, so it
		/// must be non-null.
		/// </summary>
		internal LanriNor.Client.Process.MachiningToolLean.Location curLocation;
		internal Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.LocationPlace> curPlace;
		internal Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.LocationPlace> defPlace;
		/// <summary>
		/// Marks the property as record field 0. The numbers 0 to 8 on these properties give F#
		/// reflection its field order, and with it the order used by the %+A text in ToString.
		/// </summary>
		[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
		public int Id
		{
			[System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return this.id;
			}
		}
		[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
		[System.Text.Json.Serialization.JsonPropertyName("T")] // the copy's T (as the server's copy holds it, and as the constructor takes it)
		public int ToolType
		{
			[System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return this.toolType;
			}
		}
		[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
		public Microsoft.FSharp.Core.FSharpOption<double> ToolLife
		{
			[System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return this.toolLife;
			}
		}
		[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
		public int ToolNr
		{
			[System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return this.toolNr;
			}
		}
		/// <summary>
		/// This property returns a ToolSimple. It is not the ToolNrNavigation class declared
		/// further down in this namespace.
		/// </summary>
		[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
		public LanriNor.Client.Process.MachiningToolLean.ToolSimple ToolNrNavigation
		{
			[System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return this.toolNrNav;
			}
		}
		[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
		public int DuploNr
		{
			[System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return this.duploNr;
			}
		}
		[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
		public LanriNor.Client.Process.MachiningToolLean.Location CurLocNavigation
		{
			[System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return this.curLocation;
			}
		}
		[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
		public Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.LocationPlace> CurPlaceNavigation
		{
			[System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return this.curPlace;
			}
		}
		[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
		public Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.LocationPlace> DefPlaceNavigation
		{
			[System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return this.defPlace;
			}
		}
		/// <summary>
		/// Tells the .NET trimmer to keep every field and property of ToolDuplo whenever this
		/// constructor is kept, so reflection-based printing and serialization still find them.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.DynamicDependency(
System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields 
| System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields 
| System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties 
| System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, 
typeof(LanriNor.Client.Process.MachiningToolLean.ToolDuplo))]
		public ToolDuplo(int id, int toolType, Microsoft.FSharp.Core.FSharpOption<double> toolLife, int toolNr, LanriNor.Client.Process.MachiningToolLean.ToolSimple toolNrNavigation, int duploNr, LanriNor.Client.Process.MachiningToolLean.Location curLocNavigation, Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.LocationPlace> curPlaceNavigation, Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.LocationPlace> defPlaceNavigation) {
			// Values are stored as given, with no checks, so a null toolNrNavigation or
			// curLocNavigation is accepted here and only fails later in comparison, equality or
			// hashing.
			this.id = id;
			this.toolType = toolType;
			this.toolLife = toolLife;
			this.toolNr = toolNr;
			this.toolNrNav = toolNrNavigation;
			this.duploNr = duploNr;
			this.curLocation = curLocNavigation;
			this.curPlace = curPlaceNavigation;
			this.defPlace = defPlaceNavigation;
		}
		public override string ToString() {
			// Formats with F# "%+A", which prints the record's fields by name in structured form.
			return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Process.MachiningToolLean.ToolDuplo,System.String>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Process.MachiningToolLean.ToolDuplo,System.String>,Microsoft.FSharp.Core.Unit,System.String,System.String,LanriNor.Client.Process.MachiningToolLean.ToolDuplo>("%+A")).Invoke(this);
		}
		/// <summary>
		/// Lexicographic ordering: it returns the first non-zero field result in the order id,
		/// toolType, toolLife, toolNr, toolNrNav, duploNr, curLocation, curPlace, defPlace, and
		/// returns 0 only when all nine are equal.
		/// </summary>
		public int CompareTo(LanriNor.Client.Process.MachiningToolLean.ToolDuplo obj) {
			if (this != null) {
				if (obj != null) {
					// F#'s generic comparer is passed down to the option and nested-record
					// comparisons, so they order their contents the same way this method does.
					System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
					// Yields -1, 0 or 1 without subtracting the ints, so it cannot overflow. For
					// example, id 3 against 7 gives 0 - 1 = -1, while 3 - 7 would be fine but
					// int.MinValue - 1 would wrap.
					int result = (this.id > obj.id ? 1 : 0) - (this.id < obj.id ? 1 : 0);
					if (result != 0) {
						return result;
					}
					result = (this.toolType > obj.toolType ? 1 : 0) - (this.toolType < obj.toolType ? 1 : 0);
					if (result != 0) {
						return result;
					}
					result = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<double>>(comparer, this.toolLife, obj.toolLife);
					if (result != 0) {
						return result;
					}
					result = (this.toolNr > obj.toolNr ? 1 : 0) - (this.toolNr < obj.toolNr ? 1 : 0);
					if (result != 0) {
						return result;
					}
					// The comparison is delegated to ToolSimple's structural CompareTo with the
					// same comparer.
					result = this.toolNrNav.CompareTo((object)obj.toolNrNav, comparer);
					if (result != 0) {
						return result;
					}
					result = (this.duploNr > obj.duploNr ? 1 : 0) - (this.duploNr < obj.duploNr ? 1 : 0);
					if (result != 0) {
						return result;
					}
					result = this.curLocation.CompareTo((object)obj.curLocation, comparer);
					if (result != 0) {
						return result;
					}
					result = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<LocationPlace>>(comparer, this.curPlace, obj.curPlace);
					if (result != 0) {
						return result;
					}
					return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<LocationPlace>>(comparer, this.defPlace, obj.defPlace);
				}
				// A null argument sorts before any instance, so this returns 1.
				return 1;
			}
			if (obj != null) {
				return -1;
			}
			return 0;
		}
		public int CompareTo(object obj) {
			// This is a plain C# cast. A null argument becomes a null ToolDuplo and yields 1, and
			// an object of any other type throws InvalidCastException.
			return this.CompareTo(((LanriNor.Client.Process.MachiningToolLean.ToolDuplo)obj));
		}
		/// <summary>
		/// Uses the same field order as CompareTo(ToolDuplo), but hands the caller's comparer to
		/// the option and nested-record fields. This is the entry point used when ToolDuplo values
		/// sit inside an F# list or another structural value.
		/// </summary>
		public int CompareTo(object obj, System.Collections.IComparer comp) {
			var y = ((LanriNor.Client.Process.MachiningToolLean.ToolDuplo)obj);
			if (this != null) {
				if (y != null) {
					int result = (this.id > y.id ? 1 : 0) - (this.id < y.id ? 1 : 0);
					if (result != 0) {
						return result;
					}
					result = (this.toolType > y.toolType ? 1 : 0) - (this.toolType < y.toolType ? 1 : 0);
					if (result != 0) {
						return result;
					}
					result = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<double>>(comp, this.toolLife, y.toolLife);
					if (result != 0) {
						return result;
					}
					result = (this.toolNr > y.toolNr ? 1 : 0) - (this.toolNr < y.toolNr ? 1 : 0);
					if (result != 0) {
						return result;
					}
					result = this.toolNrNav.CompareTo((object)y.toolNrNav, comp);
					if (result != 0) {
						return result;
					}
					result = (this.duploNr > y.duploNr ? 1 : 0) - (this.duploNr < y.duploNr ? 1 : 0);
					if (result != 0) {
						return result;
					}
					result = this.curLocation.CompareTo((object)y.curLocation, comp);
					if (result != 0) {
						return result;
					}
					result = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<LocationPlace>>(comp, this.curPlace, y.curPlace);
					if (result != 0) {
						return result;
					}
					return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<LocationPlace>>(comp, this.defPlace, y.defPlace);
				}
				return 1;
			}
			if (y != null) {
				return -1;
			}
			return 0;
		}
		/// <summary>
		/// Starts from 0 and folds in each field in reverse declaration order, from defPlace to id.
		/// Each step computes hash = -1640531527 + (fieldHash + (hash &lt;&lt; 6) + (hash &gt;&gt;
		/// 2)). The fields are the same ones Equals checks, so equal instances get equal hashes.
		/// </summary>
		public int GetHashCode(System.Collections.IEqualityComparer comp) {
			if (this != null) {
				int hash = 0;
				// The first step has hash = 0, so the shifts add nothing and the result is
				// -1640531527 plus the defPlace hash. In the default unchecked context, later
				// additions wrap around on overflow.
				hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.LocationPlace>>(comp, this.defPlace) + ((hash << 6) + (hash >> 2)));
				hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.LocationPlace>>(comp, this.curPlace) + ((hash << 6) + (hash >> 2)));
				hash = -1640531527 + (this.curLocation.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
				hash = -1640531527 + (this.duploNr + ((hash << 6) + (hash >> 2)));
				hash = -1640531527 + (this.toolNrNav.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
				hash = -1640531527 + (this.toolNr + ((hash << 6) + (hash >> 2)));
				hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<double>>(comp, this.toolLife) + ((hash << 6) + (hash >> 2)));
				hash = -1640531527 + (this.toolType + ((hash << 6) + (hash >> 2)));
				// Worked step: if the running hash is 4 and id is 5, then 4 << 6 = 256 and 4 >> 2
				// = 1, so the result is -1640531527 + (5 + 257) = -1640531265.
				hash = -1640531527 + (this.id + ((hash << 6) + (hash >> 2)));
				return hash;
			}
			return 0;
		}
		public override int GetHashCode() {
			// Uses F#'s default generic equality comparer, which makes this agree with
			// Equals(object).
			return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
		}
		/// <summary>
		/// Checks the fields in comparison order and returns false at the first mismatch. The
		/// caller's comparer is used for the option and nested-record fields, and a null argument
		/// gives false.
		/// </summary>
		public bool Equals(LanriNor.Client.Process.MachiningToolLean.ToolDuplo obj, System.Collections.IEqualityComparer comp) {
			if (this != null) {
				if (obj != null) {
					if (this.id == obj.id) {
						if (this.toolType == obj.toolType) {
							if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<double>>(comp, this.toolLife, obj.toolLife)) {
								if (this.toolNr == obj.toolNr) {
									if (this.toolNrNav.Equals(obj.toolNrNav, comp)) {
										if (this.duploNr == obj.duploNr) {
											if (this.curLocation.Equals(obj.curLocation, comp)) {
												if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.LocationPlace>>(comp, this.curPlace, obj.curPlace)) {
													return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.LocationPlace>>(comp, this.defPlace, obj.defPlace);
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
						return false;
					}
					return false;
				}
				return false;
			}
			return obj == null;
		}
		public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
			// Any non-ToolDuplo object, or null, makes the `as` produce null and the result false.
			var other = obj as LanriNor.Client.Process.MachiningToolLean.ToolDuplo;
			if (other != null) {
				return this.Equals(other, comp);
			}
			return false;
		}
		/// <summary>
		/// Uses the same field sequence as the comparer overload, but applies F# ER equality to the
		/// option fields. Under ER equality a NaN tool life equals itself, so Equals stays
		/// reflexive.
		/// </summary>
		public bool Equals(LanriNor.Client.Process.MachiningToolLean.ToolDuplo obj) {
			if (this != null) {
				if (obj != null) {
					if (this.id == obj.id) {
						if (this.toolType == obj.toolType) {
							if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<double>>(this.toolLife, obj.toolLife)) {
								if (this.toolNr == obj.toolNr) {
									if (this.toolNrNav.Equals(obj.toolNrNav)) {
										if (this.duploNr == obj.duploNr) {
											if (this.curLocation.Equals(obj.curLocation)) {
												if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.LocationPlace>>(this.curPlace, obj.curPlace)) {
													return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.LocationPlace>>(this.defPlace, obj.defPlace);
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
						return false;
					}
					return false;
				}
				return false;
			}
			return obj == null;
		}
		public override bool Equals(object obj) {
			// As in the comparer overload, a null argument or another type gives false without
			// throwing.
			var other = obj as LanriNor.Client.Process.MachiningToolLean.ToolDuplo;
			if (other != null) {
				return this.Equals(other);
			}
			return false;
		}
	}
	/// <summary>
	/// Record that pairs a description and an optional date with a list of ToolDuplo. Its ordering
	/// and equality go through the list element by element.
	/// </summary>
	[System.Serializable]
	public sealed class ToolNrNavigation :
		System.IEquatable<ToolNrNavigation>,
		System.IComparable, System.IComparable<ToolNrNavigation>,
		System.Collections.IStructuralEquatable,
		System.Collections.IStructuralComparable
	{
		internal string descript;
		internal Microsoft.FSharp.Core.FSharpOption<System.DateTime> mdate;
		/// <summary>
		/// An F# list, which is non-null even when empty. CompareTo, Equals and GetHashCode call
		/// its methods directly.
		/// </summary>
		internal Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.ToolDuplo> toolDuplos;
		[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
		public string Descript
		{
			[System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return this.descript;
			}
		}
		[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
		public Microsoft.FSharp.Core.FSharpOption<System.DateTime> Mdate
		{
			[System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return this.mdate;
			}
		}
		[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
		public Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.ToolDuplo> ToolDuplos
		{
			[System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return this.toolDuplos;
			}
		}
		/// <summary>
		/// Keeps all fields and properties of ToolNrNavigation from being trimmed away while this
		/// constructor is in use.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.DynamicDependency(
System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields 
| System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields 
| System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties 
| System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, 
typeof(LanriNor.Client.Process.MachiningToolLean.ToolNrNavigation))]
		public ToolNrNavigation(string descript, Microsoft.FSharp.Core.FSharpOption<System.DateTime> mdate, Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.ToolDuplo> toolDuplos) {
			this.descript = descript;
			this.mdate = mdate;
			this.toolDuplos = toolDuplos;
		}
		public override string ToString() {
			return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Process.MachiningToolLean.ToolNrNavigation,System.String>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Process.MachiningToolLean.ToolNrNavigation,System.String>,Microsoft.FSharp.Core.Unit,System.String,System.String,LanriNor.Client.Process.MachiningToolLean.ToolNrNavigation>("%+A")).Invoke(this);
		}
		/// <summary>
		/// Orders first by descript, then by mdate, then by the toolDuplos list, and returns at the
		/// first non-zero result.
		/// </summary>
		public int CompareTo(LanriNor.Client.Process.MachiningToolLean.ToolNrNavigation obj) {
			if (this != null) {
				if (obj != null) {
					System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
					// Ordinal comparison of UTF-16 code units, where null sorts before any string.
					// The result can be any negative or positive int, not only -1 or 1, so callers
					// should test only its sign.
					int result = System.String.CompareOrdinal(this.descript, obj.descript);
					if (result != 0) {
						return result;
					}
					result = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<System.DateTime>>(comparer, this.mdate, obj.mdate);
					if (result != 0) {
						return result;
					}
					// F# list comparison is lexicographic over the elements, so a shorter list
					// that is a prefix of a longer one sorts first. Each pair of elements is
					// compared through ToolDuplo.CompareTo(object, IComparer).
					return this.toolDuplos.CompareTo((object)obj.toolDuplos, comparer);
				}
				return 1;
			}
			if (obj != null) {
				return -1;
			}
			return 0;
		}
		public int CompareTo(object obj) {
			// A null argument yields 1, and an object of another type throws InvalidCastException
			// from the cast.
			return this.CompareTo(((LanriNor.Client.Process.MachiningToolLean.ToolNrNavigation)obj));
		}
		/// <summary>
		/// Same ordering as CompareTo(ToolNrNavigation), with the caller's comparer passed on to
		/// mdate and the list.
		/// </summary>
		public int CompareTo(object obj, System.Collections.IComparer comp) {
			var y = ((LanriNor.Client.Process.MachiningToolLean.ToolNrNavigation)obj);
			if (this != null) {
				if (y != null) {
					int result = System.String.CompareOrdinal(this.descript, y.descript);
					if (result != 0) {
						return result;
					}
					result = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<System.DateTime>>(comp, this.mdate, y.mdate);
					if (result != 0) {
						return result;
					}
					return this.toolDuplos.CompareTo((object)y.toolDuplos, comp);
				}
				return 1;
			}
			if (y != null) {
				return -1;
			}
			return 0;
		}
		/// <summary>
		/// Folds toolDuplos, then mdate, then descript, using the same mixing step as ToolDuplo.
		/// The list hash draws on each ToolDuplo's GetHashCode(comp).
		/// </summary>
		public int GetHashCode(System.Collections.IEqualityComparer comp) {
			if (this != null) {
				int hash = 0;
				hash = -1640531527 + (this.toolDuplos.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
				hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<System.DateTime>>(comp, this.mdate) + ((hash << 6) + (hash >> 2)));
				// A null description contributes 0. The string's own GetHashCode is used no matter
				// which comparer is passed, and on .NET Core that value can differ from one
				// process to the next.
				var descriptHash = ((this.descript) == null) ? 0 : ((this.descript).GetHashCode());
				hash = -1640531527 + (descriptHash + ((hash << 6) + (hash >> 2)));
				return hash;
			}
			return 0;
		}
		public override int GetHashCode() {
			return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
		}
		/// <summary>
		/// String.Equals here is ordinal and treats two nulls as equal. The list is compared
		/// through its structural Equals with the caller's comparer, which reaches
		/// ToolDuplo.Equals(object, comp) for each element.
		/// </summary>
		public bool Equals(LanriNor.Client.Process.MachiningToolLean.ToolNrNavigation obj, System.Collections.IEqualityComparer comp) {
			if (this != null) {
				if (obj != null) {
					if (System.String.Equals(this.descript, obj.descript)) {
						if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<System.DateTime>>(comp, this.mdate, obj.mdate)) {
							return this.toolDuplos.Equals((object)obj.toolDuplos, comp);
						}
						return false;
					}
					return false;
				}
				return false;
			}
			return obj == null;
		}
		public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
			var other = obj as LanriNor.Client.Process.MachiningToolLean.ToolNrNavigation;
			if (other != null) {
				return this.Equals(other, comp);
			}
			return false;
		}
		public bool Equals(LanriNor.Client.Process.MachiningToolLean.ToolNrNavigation obj) {
			if (this != null) {
				if (obj != null) {
					if (System.String.Equals(this.descript, obj.descript)) {
						if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<System.DateTime>>(this.mdate, obj.mdate)) {
							// ER equality over the list compares lengths and elements in order,
							// using each ToolDuplo's Equals.
							return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.ToolDuplo>>(this.toolDuplos, obj.toolDuplos);
						}
						return false;
					}
					return false;
				}
				return false;
			}
			return obj == null;
		}
		public override bool Equals(object obj) {
			// Null or a different type gives false; otherwise this defers to the typed Equals
			// above.
			var other = obj as LanriNor.Client.Process.MachiningToolLean.ToolNrNavigation;
			if (other != null) {
				return this.Equals(other);
			}
			return false;
		}
	}
}

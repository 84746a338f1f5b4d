/*
 * Defines two immutable values with structural equality, ordering and hashing. SelectedTarget is a
 * two-case union: it holds either an MlocationDetail (Location, tag 0) or a LocationPlace (Place,
 * tag 1). DuploTransferConfig is a record holding one optional string. SelectedTarget is built
 * only through the NewLocation and NewPlace factories, because its constructors are internal. Each
 * comparison, equality or hash method on it first settles the case tag and then hands the payload
 * to that payload's own CompareTo, Equals or GetHashCode. DuploTransferConfig routes its single
 * option field through the F# generic comparison, equality and hash helpers.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using LanriNor.Share.Process;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace LanriNor.Client.Process.DuplicatesTransfer
{
	/// <summary>
	/// Its cases are the nested Location and Place subclasses, and callers branch on them through
	/// Tag, IsLocation or IsPlace. The DebuggerDisplay attribute points the debugger at
	/// __DebugDisplay rather than ToString.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[RequireQualifiedAccess]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	[CompilationMapping(SourceConstructFlags.SumType)]
	public abstract class SelectedTarget : IEquatable<SelectedTarget>, IComparable<SelectedTarget>, IComparable, IStructuralEquatable, IStructuralComparable
	{
		[Serializable]
		[DebuggerDisplay("{__DebugDisplay(),nq}")]
		[DebuggerTypeProxy(typeof(LocationDebugView))]
		public class Location : SelectedTarget
		{
			/// <summary>
			/// The payload is readonly and set once in the constructor, so a case value never
			/// changes after it is built.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal readonly MlocationDetail item;

			[DebuggerNonUserCode]
			[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SelectedTarget))]
			internal Location(MlocationDetail item)
			{
				this.item = item;
			}

			[DebuggerNonUserCode]
			[CompilationMapping(SourceConstructFlags.Field, 0, 0)]
			public MlocationDetail Item
			{
				[DebuggerNonUserCode]
				get
				{
					return item;
				}
			}
		}

		[Serializable]
		[DebuggerDisplay("{__DebugDisplay(),nq}")]
		[DebuggerTypeProxy(typeof(PlaceDebugView))]
		public class Place : SelectedTarget
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal readonly LocationPlace item;

			[DebuggerNonUserCode]
			[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SelectedTarget))]
			internal Place(LocationPlace item)
			{
				this.item = item;
			}

			[DebuggerNonUserCode]
			[CompilationMapping(SourceConstructFlags.Field, 1, 0)]
			public LocationPlace Item
			{
				[DebuggerNonUserCode]
				get
				{
					return item;
				}
			}
		}

		/// <summary>
		/// These debugger proxies expose only the payload as Item. They read the internal field
		/// directly, so a debugger shows the same value the public Item property returns.
		/// </summary>
		internal class LocationDebugView
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal Location _obj;

			[DebuggerNonUserCode]
			[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SelectedTarget))]
			public LocationDebugView(Location obj)
			{
				_obj = obj;
			}

			[DebuggerNonUserCode]
			[CompilationMapping(SourceConstructFlags.Field, 0, 0)]
			public MlocationDetail Item
			{
				[DebuggerNonUserCode]
				get
				{
					return _obj.item;
				}
			}
		}

		internal class PlaceDebugView
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal Place _obj;

			[DebuggerNonUserCode]
			[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SelectedTarget))]
			public PlaceDebugView(Place obj)
			{
				_obj = obj;
			}

			[DebuggerNonUserCode]
			[CompilationMapping(SourceConstructFlags.Field, 1, 0)]
			public LocationPlace Item
			{
				[DebuggerNonUserCode]
				get
				{
					return _obj.item;
				}
			}
		}

		/// <summary>
		/// Internal so that code outside the assembly cannot add cases; any instance is a Location
		/// or a Place.
		/// </summary>
		[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SelectedTarget))]
		[DebuggerNonUserCode]
		internal SelectedTarget()
		{
		}

		/// <summary>
		/// Upcasts to SelectedTarget, so the caller gets the union type rather than the Location
		/// subclass.
		/// </summary>
		[DebuggerNonUserCode]
		[CompilationMapping(SourceConstructFlags.UnionCase, 0)]
		public static SelectedTarget NewLocation(MlocationDetail item)
		{
			return new Location(item);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DebuggerNonUserCode]
		public bool IsLocation => this is Location;

		[DebuggerNonUserCode]
		[CompilationMapping(SourceConstructFlags.UnionCase, 1)]
		public static SelectedTarget NewPlace(LocationPlace item)
		{
			return new Place(item);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DebuggerNonUserCode]
		public bool IsPlace => this is Place;

		/// <summary>
		/// Any instance that is not a Place is a Location, so the tag is 1 for Place and 0
		/// otherwise; the ordering below depends on these values.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DebuggerNonUserCode]
		public int Tag
		{
			[DebuggerNonUserCode]
			get
			{
				if (this is Place)
				{
					return 1;
				}
				return 0;
			}
		}

		[DebuggerNonUserCode]
		internal object __DebugDisplay()
		{
			// Uses F# structured %A formatting to print the case name and payload for the debugger
			// display.
			return PrintFormatToString(new PrintfFormat<FSharpFunc<SelectedTarget, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
		}

		public override string ToString()
		{
			return PrintFormatToString(new PrintfFormat<FSharpFunc<SelectedTarget, string>, Unit, string, string, SelectedTarget>("%+A")).Invoke(this);
		}

		/// <summary>
		/// Orders by case first, then by payload. A non-null value sorts after null (returns 1).
		/// </summary>
		public int CompareTo(SelectedTarget obj)
		{
			if (this != null)
			{
				if (obj != null)
				{
					SelectedTarget selectedTarget = this;
					int num;
					if (selectedTarget is Place)
					{
						num = 1;
					}
					else
					{
						num = 0;
					}
					SelectedTarget selectedTarget2 = obj;
					int num2;
					if (selectedTarget2 is Place)
					{
						num2 = 1;
					}
					else
					{
						num2 = 0;
					}
					int num3 = num;
					int num4 = num2;
					// Within the same case the payload decides, using F# generic comparison as the
					// comparer.
					if (num3 == num4)
					{
						if (this is Location)
						{
							Location location = (Location)this;
							Location location2 = (Location)obj;
							IComparer genericComparer = LanguagePrimitives.GenericComparer;
							MlocationDetail item = location.item;
							MlocationDetail item2 = location2.item;
							return item.CompareTo(item2, genericComparer);
						}
						Place place = (Place)this;
						Place place2 = (Place)obj;
						IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
						LocationPlace item3 = place.item;
						LocationPlace item4 = place2.item;
						return item3.CompareTo(item4, genericComparer2);
					}
					// The case decides the order. For example, a Location (0) compared to a Place
					// (1) gives 0 - 1 = -1, so every Location sorts before every Place.
					return num3 - num4;
				}
				return 1;
			}
			if (obj != null)
			{
				return -1;
			}
			return 0;
		}

		public int CompareTo(object obj)
		{
			// The cast throws InvalidCastException when obj is a non-null object of another type;
			// a null obj passes the cast and compares as null.
			return CompareTo((SelectedTarget)obj);
		}

		/// <summary>
		/// Same ordering as CompareTo(SelectedTarget), but the supplied comparer is passed down to
		/// the payload instead of GenericComparer.
		/// </summary>
		public int CompareTo(object obj, IComparer comp)
		{
			SelectedTarget selectedTarget = (SelectedTarget)obj;
			if (this != null)
			{
				if ((SelectedTarget)obj != null)
				{
					SelectedTarget selectedTarget2 = this;
					int num;
					if (selectedTarget2 is Place)
					{
						num = 1;
					}
					else
					{
						num = 0;
					}
					SelectedTarget selectedTarget3 = selectedTarget;
					int num2;
					if (selectedTarget3 is Place)
					{
						num2 = 1;
					}
					else
					{
						num2 = 0;
					}
					int num3 = num;
					int num4 = num2;
					if (num3 == num4)
					{
						if (this is Location)
						{
							Location location = (Location)this;
							Location location2 = (Location)(object)selectedTarget;
							MlocationDetail item = location.item;
							MlocationDetail item2 = location2.item;
							return item.CompareTo(item2, comp);
						}
						Place place = (Place)this;
						Place place2 = (Place)(object)selectedTarget;
						LocationPlace item3 = place.item;
						LocationPlace item4 = place2.item;
						return item3.CompareTo(item4, comp);
					}
					return num3 - num4;
				}
				return 1;
			}
			if ((SelectedTarget)obj != null)
			{
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// Mixes the payload hash with the case tag so that equal payloads in different cases hash
		/// differently.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp)
		{
			if (this != null)
			{
				int num = 0;
				if (this is Location)
				{
					Location location = (Location)this;
					num = 0;
					// With tag 0 the shift term is (0<<6)+(0>>2) = 0, so the result is -1640531527
					// plus the payload hash.
					return (-1640531527 + (location.item.GetHashCode(comp) + ((num << 6) + (num >> 2)))) | 0;
				}
				Place place = (Place)this;
				num = 1;
				// With tag 1 the shift term is (1<<6)+(1>>2) = 64+0 = 64, which adds 64 compared
				// with a Location whose payload has the same hash.
				return (-1640531527 + (place.item.GetHashCode(comp) + ((num << 6) + (num >> 2)))) | 0;
			}
			return 0;
		}

		/// <summary>
		/// Sealed so that subclasses keep the hash consistent with the sealed Equals(object) below.
		/// </summary>
		public sealed override int GetHashCode()
		{
			return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		}

		/// <summary>
		/// Values in different cases are never equal, even if their payloads could compare equal.
		/// </summary>
		public bool Equals(SelectedTarget obj, IEqualityComparer comp)
		{
			if (this != null)
			{
				if (obj != null)
				{
					SelectedTarget selectedTarget = this;
					int num;
					if (selectedTarget is Place)
					{
						num = 1;
					}
					else
					{
						num = 0;
					}
					SelectedTarget selectedTarget2 = obj;
					int num2;
					if (selectedTarget2 is Place)
					{
						num2 = 1;
					}
					else
					{
						num2 = 0;
					}
					int num3 = num;
					int num4 = num2;
					if (num3 == num4)
					{
						if (this is Location)
						{
							Location location = (Location)this;
							Location location2 = (Location)obj;
							MlocationDetail item = location.item;
							MlocationDetail item2 = location2.item;
							return item.Equals(item2, comp);
						}
						Place place = (Place)this;
						Place place2 = (Place)obj;
						LocationPlace item3 = place.item;
						LocationPlace item4 = place2.item;
						return item3.Equals(item4, comp);
					}
					return false;
				}
				return false;
			}
			return obj == null;
		}

		/// <summary>
		/// Returns false for null or for any object that is not a SelectedTarget.
		/// </summary>
		public bool Equals(object obj, IEqualityComparer comp)
		{
			SelectedTarget selectedTarget = obj as SelectedTarget;
			if (selectedTarget != null)
			{
				return Equals(selectedTarget, comp);
			}

			return false;
		}

		/// <summary>
		/// Unlike the comparer overload, this calls the payload's Equals without a comparer.
		/// </summary>
		public bool Equals(SelectedTarget obj)
		{
			if (this != null)
			{
				if (obj != null)
				{
					SelectedTarget selectedTarget = this;
					int num;
					if (selectedTarget is Place)
					{
						num = 1;
					}
					else
					{
						num = 0;
					}
					SelectedTarget selectedTarget2 = obj;
					int num2;
					if (selectedTarget2 is Place)
					{
						num2 = 1;
					}
					else
					{
						num2 = 0;
					}
					if (num == num2)
					{
						if (this is Location)
						{
							Location location = (Location)this;
							Location location2 = (Location)obj;
							return location.item.Equals(location2.item);
						}
						Place place = (Place)this;
						Place place2 = (Place)obj;
						return place.item.Equals(place2.item);
					}
					return false;
				}
				return false;
			}
			return obj == null;
		}

		public sealed override bool Equals(object obj)
		{
			SelectedTarget selectedTarget = obj as SelectedTarget;
			if (selectedTarget != null)
			{
				return Equals(selectedTarget);
			}
			return false;
		}
	}

	/// <summary>
	/// A record with one optional field. Two configs are equal, and compare, by that option alone,
	/// and the F# generic comparison sorts None before any Some.
	/// </summary>
	[Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class DuploTransferConfig : IEquatable<DuploTransferConfig>, IComparable<DuploTransferConfig>, IComparable, IStructuralEquatable, IStructuralComparable
	{
		/// <summary>
		/// Null here is the F# None, meaning no location has been recorded.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly FSharpOption<string> lastTargetLocationOption;

		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public FSharpOption<string> LastTargetLocation
		{
			[DebuggerNonUserCode]
			get
			{
				return lastTargetLocationOption;
			}
		}

		[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DuploTransferConfig))]
		public DuploTransferConfig(FSharpOption<string> lastTargetLocation)
		{
			lastTargetLocationOption = lastTargetLocation;
		}

		public override string ToString()
		{
			return PrintFormatToString(new PrintfFormat<FSharpFunc<DuploTransferConfig, string>, Unit, string, string, DuploTransferConfig>("%+A")).Invoke(this);
		}

		/// <summary>
		/// A non-null instance is greater than null (returns 1); otherwise the result is the F#
		/// generic comparison of the two option fields.
		/// </summary>
		public int CompareTo(DuploTransferConfig obj)
		{
			if (this != null)
			{
				if (obj != null)
				{
					return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, lastTargetLocationOption, obj.lastTargetLocationOption);
				}
				return 1;
			}
			if (obj != null)
			{
				return -1;
			}
			return 0;
		}

		public int CompareTo(object obj)
		{
			return CompareTo((DuploTransferConfig)obj);
		}

		/// <summary>
		/// The cast throws InvalidCastException for a non-null object of another type.
		/// </summary>
		public int CompareTo(object obj, IComparer comp)
		{
			DuploTransferConfig duploTransferConfig = (DuploTransferConfig)obj;
			if (this != null)
			{
				if ((DuploTransferConfig)obj != null)
				{
					return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, lastTargetLocationOption, duploTransferConfig.lastTargetLocationOption);
				}
				return 1;
			}
			if ((DuploTransferConfig)obj != null)
			{
				return -1;
			}
			return 0;
		}

		public int GetHashCode(IEqualityComparer comp)
		{
			if (this != null)
			{
				int num = 0;
				// There is a single field at index 0, so the shift term is 0 and the hash is
				// -1640531527 plus the option's hash under comp.
				return (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, lastTargetLocationOption) + ((num << 6) + (num >> 2)))) | 0;
			}
			return 0;
		}

		public sealed override int GetHashCode()
		{
			return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		}

		public bool Equals(DuploTransferConfig obj, IEqualityComparer comp)
		{
			if (this != null)
			{
				if (obj != null)
				{
					return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, lastTargetLocationOption, obj.lastTargetLocationOption);
				}
				return false;
			}
			return obj == null;
		}

		public bool Equals(object obj, IEqualityComparer comp)
		{
			DuploTransferConfig duploTransferConfig = obj as DuploTransferConfig;
			if (duploTransferConfig != null)
			{
				return Equals(duploTransferConfig, comp);
			}

			return false;
		}

		/// <summary>
		/// Builds a new instance with None on every read; callers get a fresh value rather than a
		/// shared one.
		/// </summary>
		public static DuploTransferConfig DefaultValue
		{
			get
			{
				FSharpOption<string> text = null;
				return new DuploTransferConfig(text);
			}
		}

		/// <summary>
		/// A fixed string; every read returns the same literal, so any code that looks values up by
		/// this key stays in step.
		/// </summary>
		public static string StoreKey
		{
			get
			{
				return "duplo-transfer-config";
			}
		}

		public bool Equals(DuploTransferConfig obj)
		{
			if (this != null)
			{
				if (obj != null)
				{
					// The option fields are compared with F# ER equality, so two Some values are
					// equal when their strings are equal.
					return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(lastTargetLocationOption, obj.lastTargetLocationOption);
				}
				return false;
			}
			return obj == null;
		}

		public sealed override bool Equals(object obj)
		{
			DuploTransferConfig duploTransferConfig = obj as DuploTransferConfig;
			if (duploTransferConfig != null)
			{
				return Equals(duploTransferConfig);
			}
			return false;
		}
	}
}

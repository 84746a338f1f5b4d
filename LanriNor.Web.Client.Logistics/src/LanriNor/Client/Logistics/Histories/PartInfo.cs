/*
 * Holds one part record of nine values: the optional integers Id and Unr, the strings Mid, Uid and
 * Descript, an optional Umdate timestamp, the optional flags Uactiv and Cutter, and an optional
 * WearPart number. Values are fixed in the constructor and read back through properties. Hashing
 * and both equality paths hand the actual work to RecordComparer in App.Ordering, so the rules for
 * which fields count and how they match live there. The type itself only screens out nulls and
 * foreign types first.
 */
using App.Ordering;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace LanriNor.Client.Logistics.Histories;

[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class PartInfo: IEquatable<PartInfo>, IStructuralEquatable
{
	/// <summary>
	/// Backing values are hidden from debugger views and set once in the constructor.
	/// </summary>
	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int? idValue { get; }

	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int? unrValue { get; }

	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string midValue { get; }

	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string uidValue { get; }

	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string descriptValue { get; }

	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal DateTime? umdateValue { get; }

	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool? uactivValue { get; }

	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool? cutterValue { get; }

	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int? wearPartValue { get; }

	[CompilationMapping(SourceConstructFlags.Field, 0)]
	public int? Id
	{
		[DebuggerNonUserCode]
		get
		{
			return idValue;
		}
	}

	[CompilationMapping(SourceConstructFlags.Field, 1)]
	public int? Unr
	{
		[DebuggerNonUserCode]
		get
		{
			return unrValue;
		}
	}

	[CompilationMapping(SourceConstructFlags.Field, 2)]
	public string Mid
	{
		[DebuggerNonUserCode]
		get
		{
			return midValue;
		}
	}

	[CompilationMapping(SourceConstructFlags.Field, 3)]
	public string Uid
	{
		[DebuggerNonUserCode]
		get
		{
			return uidValue;
		}
	}

	[CompilationMapping(SourceConstructFlags.Field, 4)]
	public string Descript
	{
		[DebuggerNonUserCode]
		get
		{
			return descriptValue;
		}
	}

	[CompilationMapping(SourceConstructFlags.Field, 5)]
	public DateTime? Umdate
	{
		[DebuggerNonUserCode]
		get
		{
			return umdateValue;
		}
	}

	[CompilationMapping(SourceConstructFlags.Field, 6)]
	public bool? Uactiv
	{
		[DebuggerNonUserCode]
		get
		{
			return uactivValue;
		}
	}

	[CompilationMapping(SourceConstructFlags.Field, 7)]
	public bool? Cutter
	{
		[DebuggerNonUserCode]
		get
		{
			return cutterValue;
		}
	}

	[CompilationMapping(SourceConstructFlags.Field, 8)]
	public int? WearPart
	{
		[DebuggerNonUserCode]
		get
		{
			return wearPartValue;
		}
	}

	/// <summary>
	/// Stores all nine values as given with no validation, so null strings are kept;
	/// DynamicDependency keeps the fields and properties available to reflection after trimming.
	/// </summary>
	[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LanriNor.Client.Logistics.Histories.PartInfo))]
	public PartInfo(int? id, int? unr, string mid, string uid, string descript, DateTime? umdate, bool? uactiv, bool? cutter, int? wearPart)
	{
		idValue = id;
		unrValue = unr;
		midValue = mid;
		uidValue = uid;
		descriptValue = descript;
		umdateValue = umdate;
		uactivValue = uactiv;
		cutterValue = cutter;
		wearPartValue = wearPart;
	}

	/// <summary>
	/// Structured %+A rendering of all nine fields by name.
	/// </summary>
	public override string ToString()
	{
		return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LanriNor.Client.Logistics.Histories.PartInfo, string>>(new PrintfFormat<FSharpFunc<LanriNor.Client.Logistics.Histories.PartInfo, string>, Unit, string, string, LanriNor.Client.Logistics.Histories.PartInfo>("%+A")).Invoke(this);
	}

	/// <summary>
	/// The hash is computed by RecordComparer.GetPartInfoHash with the supplied comparer; any
	/// change to which fields it reads must be matched in PartInfoComparerEquals and PartInfoEquals
	/// so that equal parts still hash alike.
	/// </summary>
	public int GetHashCode(IEqualityComparer comp)
	{
		if (this != null)
		{
			return RecordComparer.GetPartInfoHash(comp, this, null);
		}
		return 0;
	}

	public sealed override int GetHashCode()
	{
		return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
	}

	/// <summary>
	/// A null obj is rejected here before RecordComparer.PartInfoComparerEquals is called, so that
	/// method only receives two instances from this path.
	/// </summary>
	public bool Equals(LanriNor.Client.Logistics.Histories.PartInfo obj, IEqualityComparer comp)
	{
		if (this != null)
		{
			if ((object)obj != null)
			{
				return RecordComparer.PartInfoComparerEquals(this, obj, comp, null);
			}
			return false;
		}
		return (object)obj == null;
	}

	public bool Equals(object obj, IEqualityComparer comp)
	{
		LanriNor.Client.Logistics.Histories.PartInfo obj2 = obj as LanriNor.Client.Logistics.Histories.PartInfo;
		if (obj2 != null)
		{
			return Equals(obj2, comp);
		}
		return false;
	}

	public static int MaxFieldCount
	{
		get
		{
			return 9;
		}
	}

	/// <summary>
	/// A new instance on each read, with empty strings and every nullable value left null; it is
	/// not equal to a part whose strings are null.
	/// </summary>
	public static LanriNor.Client.Logistics.Histories.PartInfo DefaultValue
	{
		get
		{
			int? iD = null;
			int? uNR = null;
			string mID = string.Empty;
			string uID = string.Empty;
			string descript = string.Empty;
			DateTime? uMDATE = null;
			bool? uACTIV = null;
			bool? cUTTER = null;
			int? wEARPART = null;
			return new LanriNor.Client.Logistics.Histories.PartInfo(iD, uNR, mID, uID, descript, uMDATE, uACTIV, cUTTER, wEARPART);
		}
	}

	/// <summary>
	/// Unlike the comparer overload, this passes obj on to RecordComparer.PartInfoEquals even when
	/// it is null, so the null case is decided there.
	/// </summary>
	public bool Equals(LanriNor.Client.Logistics.Histories.PartInfo obj)
	{
		if (this != null)
		{
			return RecordComparer.PartInfoEquals(this, obj, null);
		}
		return (object)obj == null;
	}

	/// <summary>
	/// Null or non-PartInfo objects are unequal; all others go to the typed Equals above.
	/// </summary>
	public sealed override bool Equals(object obj)
	{
		LanriNor.Client.Logistics.Histories.PartInfo obj2 = obj as LanriNor.Client.Logistics.Histories.PartInfo;
		if (obj2 != null)
		{
			return Equals(obj2);
		}
		return false;
	}
}

/*
 * Models a report template as an F# union with two cases, Pdf and Excel, each carrying one string.
 * Values are created through NewPdf and NewExcel because every constructor is internal, and Tag,
 * IsPdf and IsExcel tell the cases apart. Equality, hashing and ordering all look at the case
 * first and the string second, so two values match only when both agree. ToString and the debugger
 * display use F# structured printing.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;


namespace LanriNor.Client.Components.Report;

/// <summary>
/// The two nested classes below are the cases, and the internal constructor keeps other assemblies
/// from adding more.
/// </summary>
[System.Serializable]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.SumType)]
public abstract class ReportTemplate : IEquatable<ReportTemplate>, System.Collections.IStructuralEquatable, System.IComparable<ReportTemplate>, System.IComparable, System.Collections.IStructuralComparable
{
	[System.Serializable]
	[System.Runtime.CompilerServices.SpecialName]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	[DebuggerTypeProxy(typeof(PdfDebugProxy))]
	public class Pdf : ReportTemplate
	{
		/// <summary>
		/// This field is hidden from the debugger's field view, and the proxy shows it as Item
		/// instead.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly string item;

		/// <summary>
		/// DynamicDependency tells the .NET trimmer to keep ReportTemplate's fields and properties
		/// whenever this constructor is kept, so reflection-based printing still finds them.
		/// </summary>
		[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReportTemplate))]
		[DebuggerNonUserCode]
		internal Pdf(string item)
		{
			this.item = item;
		}

		/// <summary>
		/// CompilationMapping marks this property as field 0 of case 0, so F# reflection can map it
		/// back to the union case.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Field, 0, 0)]
		[DebuggerNonUserCode]
		public string Item
		{
			[DebuggerNonUserCode]
			get
			{
				return item;
			}
		}
	}

	[System.Serializable]
	[System.Runtime.CompilerServices.SpecialName]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	[DebuggerTypeProxy(typeof(ExcelDebugProxy))]
	public class Excel : ReportTemplate
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly string item;

		[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReportTemplate))]
		[DebuggerNonUserCode]
		internal Excel(string item)
		{
			this.item = item;
		}

		[CompilationMapping(SourceConstructFlags.Field, 1, 0)]
		[DebuggerNonUserCode]
		public string Item
		{
			[DebuggerNonUserCode]
			get
			{
				return item;
			}
		}
	}

	/// <summary>
	/// Because of DebuggerTypeProxy on Pdf, the debugger shows this object's Item in place of the
	/// raw fields.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal class PdfDebugProxy
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Pdf _obj;

		[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReportTemplate))]
		[DebuggerNonUserCode]
		public PdfDebugProxy(Pdf obj)
		{
			_obj = obj;
		}

		[CompilationMapping(SourceConstructFlags.Field, 0, 0)]
		[DebuggerNonUserCode]
		public string Item
		{
			[DebuggerNonUserCode]
			get
			{
				return _obj.item;
			}
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal class ExcelDebugProxy
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Excel _obj;

		[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReportTemplate))]
		[DebuggerNonUserCode]
		public ExcelDebugProxy(Excel obj)
		{
			_obj = obj;
		}

		[CompilationMapping(SourceConstructFlags.Field, 1, 0)]
		[DebuggerNonUserCode]
		public string Item
		{
			[DebuggerNonUserCode]
			get
			{
				return _obj.item;
			}
		}
	}

	[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReportTemplate))]
	[DebuggerNonUserCode]
	internal ReportTemplate()
	{
	}

	/// <summary>
	/// This is the public way to create case 0, and it stores a null string as is.
	/// </summary>
	[CompilationMapping(SourceConstructFlags.UnionCase, 0)]
	[DebuggerNonUserCode]
	public static ReportTemplate NewPdf(string item)
	{
		return new Pdf(item);
	}

	[DebuggerNonUserCode]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public bool IsPdf
	{
		[DebuggerNonUserCode]
		get
		{
			return this is Pdf;
		}
	}

	[CompilationMapping(SourceConstructFlags.UnionCase, 1)]
	[DebuggerNonUserCode]
	public static ReportTemplate NewExcel(string item)
	{
		return new Excel(item);
	}

	[DebuggerNonUserCode]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public bool IsExcel
	{
		[DebuggerNonUserCode]
		get
		{
			return this is Excel;
		}
	}

	/// <summary>
	/// Gives 0 for Pdf and 1 for Excel. Any instance that is not Excel reports 0, so this depends
	/// on Pdf and Excel being the only subclasses.
	/// </summary>
	[DebuggerNonUserCode]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Tag
	{
		[DebuggerNonUserCode]
		get
		{
			if (!(this is Excel))
			{
				return 0;
			}
			return 1;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	[DebuggerNonUserCode]
	internal object __DebugDisplay()
	{
		// The debugger text uses the F# format %+0.8A on this value, and the DebuggerDisplay
		// attributes above call this method.
		return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReportTemplate, string>>(new PrintfFormat<FSharpFunc<ReportTemplate, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
	}

	public override string ToString()
	{
		return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReportTemplate, string>>(new PrintfFormat<FSharpFunc<ReportTemplate, string>, Unit, string, string, ReportTemplate>("%+A")).Invoke(this);
	}

	/// <summary>
	/// Orders null before any value, Pdf before Excel, and values of the same case by ordinal
	/// string comparison. For example, Pdf "b" against Excel "a" gives 0 - 1 = -1, because the case
	/// decides the result before the strings are compared.
	/// </summary>
	public int CompareTo(ReportTemplate obj)
	{
		if (this != null)
		{
			if (obj != null)
			{
				if (((this is Excel) ? 1 : 0) == ((obj is Excel) ? 1 : 0))
				{
					if (this is Pdf)
					{
						Pdf pdf = (Pdf)this;
						Pdf pdf2 = (Pdf)obj;
						// Ordinal comparison does not depend on culture and can return any
						// negative or positive int, not just -1 or 1. A null item sorts before a
						// non-null one.
						return string.CompareOrdinal(pdf.item, pdf2.item);
					}
					Excel excel = (Excel)this;
					Excel excel2 = (Excel)obj;
					return string.CompareOrdinal(excel.item, excel2.item);
				}
				return ((this is Excel) ? 1 : 0) - ((obj is Excel) ? 1 : 0);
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
		// A non-null argument of another type makes this cast throw InvalidCastException, while
		// null passes through and sorts first.
		return CompareTo((ReportTemplate)obj);
	}

	public int CompareTo(object obj, System.Collections.IComparer comp)
	{
		ReportTemplate other = (ReportTemplate)obj;
		if (this != null)
		{
			if ((ReportTemplate)obj != null)
			{
				if (((this is Excel) ? 1 : 0) == ((other is Excel) ? 1 : 0))
				{
					if (this is Pdf)
					{
						Pdf pdf = (Pdf)this;
						Pdf pdf2 = (Pdf)other;
						return string.CompareOrdinal(pdf.item, pdf2.item);
					}
					Excel excel = (Excel)this;
					Excel excel2 = (Excel)other;
					return string.CompareOrdinal(excel.item, excel2.item);
				}
				return ((this is Excel) ? 1 : 0) - ((other is Excel) ? 1 : 0);
			}
			return 1;
		}
		if ((ReportTemplate)obj != null)
		{
			return -1;
		}
		return 0;
	}

	/// <summary>
	/// The hash adds a fixed constant, the item's string hash (0 for a null item) and a term taken
	/// from the case number. For Pdf that term is (0 &lt;&lt; 6) + (0 &gt;&gt; 2) = 0, and for
	/// Excel it is (1 &lt;&lt; 6) + (1 &gt;&gt; 2) = 64 + 0 = 64, so the same string hashes 64
	/// apart in the two cases.
	/// </summary>
	public int GetHashCode(IEqualityComparer comp)
	{
		if (this != null)
		{
			int num = 0;
			if (this is Pdf pdf)
			{
				num = 0;
				int num2 = -1640531527;
				string value = pdf.item;
				return num2 + ((value != null) ? value.GetHashCode() : 0) + (num << 6) + (num >> 2);
			}
			Excel excel = (Excel)this;
			num = 1;
			int num3 = -1640531527;
			string value2 = excel.item;
			return num3 + ((value2 != null) ? value2.GetHashCode() : 0) + (num << 6) + (num >> 2);
		}
		return 0;
	}

	/// <summary>
	/// Sealed so that subclasses cannot change hashing and break its agreement with Equals; it
	/// routes through the comparer overload with F#'s generic equality comparer.
	/// </summary>
	public sealed override int GetHashCode()
	{
		return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
	}

	/// <summary>
	/// Two values are equal only when both are null, or when both are the same case and
	/// string.Equals matches their items, which is ordinal and treats two null items as equal.
	/// </summary>
	public bool Equals(ReportTemplate obj, IEqualityComparer comp)
	{
		if (this != null)
		{
			if (obj != null)
			{
				if (((this is Excel) ? 1 : 0) == ((obj is Excel) ? 1 : 0))
				{
					if (this is Pdf)
					{
						Pdf pdf = (Pdf)this;
						Pdf pdf2 = (Pdf)obj;
						return string.Equals(pdf.item, pdf2.item);
					}
					Excel excel = (Excel)this;
					Excel excel2 = (Excel)obj;
					return string.Equals(excel.item, excel2.item);
				}
				return false;
			}
			return false;
		}
		return obj == null;
	}

	/// <summary>
	/// Anything that is not a ReportTemplate, null included, compares unequal here.
	/// </summary>
	public bool Equals(object obj, IEqualityComparer comp)
	{
		ReportTemplate reportTemplate = this;
		if (obj is ReportTemplate obj2)
		{
			return reportTemplate.Equals(obj2, comp);
		}
		return false;
	}

	public bool Equals(ReportTemplate obj)
	{
		if (this != null)
		{
			if (obj != null)
			{
				if (((this is Excel) ? 1 : 0) == ((obj is Excel) ? 1 : 0))
				{
					if (this is Pdf)
					{
						Pdf pdf = (Pdf)this;
						Pdf pdf2 = (Pdf)obj;
						return string.Equals(pdf.item, pdf2.item);
					}
					Excel excel = (Excel)this;
					Excel excel2 = (Excel)obj;
					return string.Equals(excel.item, excel2.item);
				}
				return false;
			}
			return false;
		}
		return obj == null;
	}

	/// <summary>
	/// Sealed like GetHashCode so the two stay consistent, and a null or foreign object gives
	/// false.
	/// </summary>
	public sealed override bool Equals(object obj)
	{
		if (obj is ReportTemplate other)
		{
			return Equals(other);
		}
		return false;
	}
}

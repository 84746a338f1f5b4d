/*
 * ToolDuploWidgetConfig is an immutable record with one optional string, PresettingFileForAutoRun,
 * and structural equality, ordering and hashing over that one field. Construction stores the
 * option as given. DefaultValue gives a fresh instance holding None. Its comparison and equality
 * overloads check for null first, then pass the option to the F# generic comparison, equality or
 * hash helpers, either with a supplied comparer or with the generic default.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace LanriNor.Client.Process.ToolDuplo
{
	[Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class ToolDuploWidgetConfig : IEquatable<ToolDuploWidgetConfig>, IComparable<ToolDuploWidgetConfig>, IComparable, IStructuralEquatable, IStructuralComparable
	{
		/// <summary>
		/// Null here is the F# None, meaning no presetting file is set.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly FSharpOption<string> autoRunPresettingFile;

		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public FSharpOption<string> PresettingFileForAutoRun
		{
			[DebuggerNonUserCode]
			get
			{
				return autoRunPresettingFile;
			}
		}

		[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ToolDuploWidgetConfig))]
		public ToolDuploWidgetConfig(FSharpOption<string> presettingFileForAutoRun)
		{
			autoRunPresettingFile = presettingFileForAutoRun;
		}

		public override string ToString()
		{
			return PrintFormatToString(new PrintfFormat<FSharpFunc<ToolDuploWidgetConfig, string>, Unit, string, string, ToolDuploWidgetConfig>("%+A")).Invoke(this);
		}

		/// <summary>
		/// A non-null instance compares greater than null. Otherwise the two options are compared,
		/// and None sorts before any Some.
		/// </summary>
		public int CompareTo(ToolDuploWidgetConfig obj)
		{
			if (this != null)
			{
				if (obj != null)
				{
					return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, autoRunPresettingFile, obj.autoRunPresettingFile);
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
			return CompareTo((ToolDuploWidgetConfig)obj);
		}

		public int CompareTo(object obj, IComparer comp)
		{
			// The cast throws InvalidCastException when obj is a non-null object of another type.
			ToolDuploWidgetConfig toolDuploWidgetConfig = (ToolDuploWidgetConfig)obj;
			if (this != null)
			{
				if ((ToolDuploWidgetConfig)obj != null)
				{
					return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, autoRunPresettingFile, toolDuploWidgetConfig.autoRunPresettingFile);
				}
				return 1;
			}
			if ((ToolDuploWidgetConfig)obj != null)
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
				// There is one field, so the shift term is 0 and the hash is -1640531527 plus the
				// option's hash under comp.
				return (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, autoRunPresettingFile) + ((num << 6) + (num >> 2)))) | 0;
			}
			return 0;
		}

		public sealed override int GetHashCode()
		{
			return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		}

		public bool Equals(ToolDuploWidgetConfig obj, IEqualityComparer comp)
		{
			if (this != null)
			{
				if (obj != null)
				{
					return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, autoRunPresettingFile, obj.autoRunPresettingFile);
				}
				return false;
			}
			return obj == null;
		}

		public bool Equals(object obj, IEqualityComparer comp)
		{
			ToolDuploWidgetConfig toolDuploWidgetConfig = obj as ToolDuploWidgetConfig;
			if (toolDuploWidgetConfig != null)
			{
				return Equals(toolDuploWidgetConfig, comp);
			}

			return false;
		}

		/// <summary>
		/// Returns a new instance holding None on every read.
		/// </summary>
		public static ToolDuploWidgetConfig DefaultValue
		{
			get
			{
				FSharpOption<string> text = null;
				return new ToolDuploWidgetConfig(text);
			}
		}

		public bool Equals(ToolDuploWidgetConfig obj)
		{
			if (this != null)
			{
				if (obj != null)
				{
					// Equality depends only on the option field, so two configs with equal
					// strings, or both None, are equal.
					return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(autoRunPresettingFile, obj.autoRunPresettingFile);
				}
				return false;
			}
			return obj == null;
		}

		/// <summary>
		/// Returns false for null or for any object that is not a ToolDuploWidgetConfig.
		/// </summary>
		public sealed override bool Equals(object obj)
		{
			ToolDuploWidgetConfig toolDuploWidgetConfig = obj as ToolDuploWidgetConfig;
			if (toolDuploWidgetConfig != null)
			{
				return Equals(toolDuploWidgetConfig);
			}
			return false;
		}
	}
}

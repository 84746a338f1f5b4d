/*
 * Defines two immutable F# record types with value semantics. The first holds three integers: a
 * tool number, a job id and a count. The second holds an integer duplo id plus three optional
 * integers. Each type stores its data in internal fields that the constructor assigns, and exposes
 * them through read-only properties. Equality, hashing and ordering all walk the fields in
 * declaration order, so instances can serve as keys in dictionaries, sets, F# maps and sorted
 * collections. The comparer-taking overloads of the second type hand their comparer on to its
 * option fields.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Share.Process {
    /// <summary>
    /// Record of three integers. The type exposes no setters, and all three fields are assigned
    /// together in the constructor.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class PredictedFactoryNewDuploResultItem : IEquatable<PredictedFactoryNewDuploResultItem>, IComparable<PredictedFactoryNewDuploResultItem>, IComparable, IStructuralEquatable, IStructuralComparable {
        /// <summary>
        /// Backing fields are internal and hidden from the debugger's variable view, so only the
        /// public read-only properties show up while debugging.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int ToolNrValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int JobIdValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int CountValue;

        /// <summary>
        /// Field index 0 in the record mapping. The ordering methods use the same sequence of
        /// fields, with ToolNr compared first.
        /// </summary>
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int ToolNr => ToolNrValue;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int JobId => JobIdValue;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int Count => CountValue;

        /// <summary>
        /// DynamicDependency keeps this type's fields and properties when the assembly is trimmed.
        /// F# structured printing and similar reflection-based code reach them through reflection.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PredictedFactoryNewDuploResultItem))]
        public PredictedFactoryNewDuploResultItem(int toolNr, int jobId, int count) {
            ToolNrValue = toolNr;
            JobIdValue = jobId;
            CountValue = count;
        }

        /// <summary>
        /// Formats the value with F# "%+A" structured printing, which renders the record with its
        /// field names and values. The format object is built anew on every call.
        /// </summary>
        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PredictedFactoryNewDuploResultItem, string>>(new PrintfFormat<FSharpFunc<PredictedFactoryNewDuploResultItem, string>, Unit, string, string, PredictedFactoryNewDuploResultItem>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders lexicographically: ToolNr first, then JobId, then Count, each reduced to -1, 0 or
        /// 1. For example, comparing (5, 7, 1) against (5, 9, 0) gives 0 on ToolNr and -1 on JobId,
        /// so the result is -1 and Count is never examined. A null argument sorts before any
        /// instance, so the result is 1.
        /// </summary>
        public int CompareTo(PredictedFactoryNewDuploResultItem obj) {
            if (this != null) {
                if (obj != null) {
                    // Subtracting the two boolean tests yields the sign without computing
                    // ToolNrValue - obj.ToolNrValue, which could overflow for values near
                    // int.MinValue or int.MaxValue.
                    int num = (ToolNrValue > obj.ToolNrValue ? 1 : 0) - (ToolNrValue < obj.ToolNrValue ? 1 : 0);
                    if (num < 0) {
                        return num;
                    } else if (num > 0) {
                        return num;
                    } else {
                        // Reached only when ToolNr ties, so JobId decides the order among items
                        // with the same tool number.
                        num = (JobIdValue > obj.JobIdValue ? 1 : 0) - (JobIdValue < obj.JobIdValue ? 1 : 0);
                        if (num < 0) {
                            return num;
                        } else if (num > 0) {
                            return num;
                        } else {
                            // This is the last tie-breaker. A 0 here means all three fields match,
                            // which keeps ordering consistent with Equals.
                            return (CountValue > obj.CountValue ? 1 : 0) - (CountValue < obj.CountValue ? 1 : 0);
                        }
                    }
                } else {
                    return 1;
                }
            } else if (obj != null) {
                return -1;
            } else {
                return 0;
            }
        }

        /// <summary>
        /// A null argument casts to null and yields 1. An argument of any other type makes the cast
        /// throw InvalidCastException.
        /// </summary>
        public int CompareTo(object obj) {
            return CompareTo((PredictedFactoryNewDuploResultItem)obj);
        }

        /// <summary>
        /// Gives the same ordering as the typed CompareTo. The comparer is not consulted because
        /// every field is a plain integer.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            PredictedFactoryNewDuploResultItem x = (PredictedFactoryNewDuploResultItem)obj;
            if (this != null) {
                if (x != null) {
                    int num = (ToolNrValue > x.ToolNrValue ? 1 : 0) - (ToolNrValue < x.ToolNrValue ? 1 : 0);
                    if (num < 0) {
                        return num;
                    } else if (num > 0) {
                        return num;
                    } else {
                        num = (JobIdValue > x.JobIdValue ? 1 : 0) - (JobIdValue < x.JobIdValue ? 1 : 0);
                        if (num < 0) {
                            return num;
                        } else if (num > 0) {
                            return num;
                        } else {
                            return (CountValue > x.CountValue ? 1 : 0) - (CountValue < x.CountValue ? 1 : 0);
                        }
                    }
                } else {
                    return 1;
                }
            } else if (x != null) {
                return -1;
            } else {
                return 0;
            }
        }

        /// <summary>
        /// Folds the fields into one hash, starting from Count and ending with ToolNr. Each step
        /// adds the field to a shifted mix of the running value, plus a fixed constant. With Count
        /// = 2, the first step gives -1640531527 + 2 = -1640531525, and the JobId and ToolNr steps
        /// then shift and add on top of that.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if (this != null) {
                int num = 0;
                num = -1640531527 + (CountValue + ((num << 6) + (num >> 2)));
                num = -1640531527 + (JobIdValue + ((num << 6) + (num >> 2)));
                return -1640531527 + (ToolNrValue + ((num << 6) + (num >> 2)));
            } else {
                return 0;
            }
        }

        /// <summary>
        /// Routes through the F# generic equality comparer, so the hash agrees with Equals when
        /// items are used as Dictionary or HashSet keys.
        /// </summary>
        public override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares field by field and stops at the first mismatch. The comparer is unused because
        /// the fields are integers.
        /// </summary>
        public bool Equals(PredictedFactoryNewDuploResultItem obj, IEqualityComparer comp) {
            if (this != null) {
                if (obj != null) {
                    return (ToolNrValue == obj.ToolNrValue) ? ((JobIdValue == obj.JobIdValue) ? (CountValue == obj.CountValue) : false) : false;
                } else {
                    return false;
                }
            } else {
                return obj == null;
            }
        }

        /// <summary>
        /// Any object that is not this record type, including null, yields false instead of
        /// throwing.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if (obj is PredictedFactoryNewDuploResultItem) {
                return Equals((PredictedFactoryNewDuploResultItem)obj, comp);
            } else {
                return false;
            }
        }

        /// <summary>
        /// Runs the same test as the comparer overload. Callers that go through IEquatable, such as
        /// Dictionary, reach this overload.
        /// </summary>
        public bool Equals(PredictedFactoryNewDuploResultItem obj) {
            if (this != null) {
                if (obj != null) {
                    return (ToolNrValue == obj.ToolNrValue) ? ((JobIdValue == obj.JobIdValue) ? (CountValue == obj.CountValue) : false) : false;
                } else {
                    return false;
                }
            } else {
                return obj == null;
            }
        }

        public override bool Equals(object obj) {
            if (obj is PredictedFactoryNewDuploResultItem) {
                return Equals((PredictedFactoryNewDuploResultItem)obj);
            } else {
                return false;
            }
        }
    }

    /// <summary>
    /// Record of a required integer id and three optional integers, where an absent value is F#
    /// None.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class JobDuploCuo : IEquatable<JobDuploCuo>, IComparable<JobDuploCuo>, IComparable, IStructuralEquatable, IStructuralComparable {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int DuploIdValue;

        /// <summary>
        /// F# represents None as null, so this field and the two option fields after it can
        /// legitimately hold null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> ToolListToolNrValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> PlanLocValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> PlanPlaceValue;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int DuploId => DuploIdValue;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<int> ToolListToolNr => ToolListToolNrValue;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<int> PlanLoc => PlanLocValue;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpOption<int> PlanPlace => PlanPlaceValue;

        /// <summary>
        /// The option arguments are stored as given; passing null stores None.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(JobDuploCuo))]
        public JobDuploCuo(int duploId, FSharpOption<int> toolListToolNr, FSharpOption<int> planLoc, FSharpOption<int> planPlace) {
            DuploIdValue = duploId;
            ToolListToolNrValue = toolListToolNr;
            PlanLocValue = planLoc;
            PlanPlaceValue = planPlace;
        }

        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<JobDuploCuo, string>>(new PrintfFormat<FSharpFunc<JobDuploCuo, string>, Unit, string, string, JobDuploCuo>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Compares DuploId first, then ToolListToolNr, PlanLoc and PlanPlace, using F# generic
        /// comparison for the options. None orders before Some, and two Some values compare their
        /// contents. For example, with ids equal at 3 and ToolListToolNr tied, PlanLoc None against
        /// PlanLoc Some 1 returns a negative value.
        /// </summary>
        public int CompareTo(JobDuploCuo obj) {
            if (this != null) {
                if (obj != null) {
                    int num = (DuploIdValue > obj.DuploIdValue ? 1 : 0) - (DuploIdValue < obj.DuploIdValue ? 1 : 0);
                    if (num < 0) {
                        return num;
                    } else if (num > 0) {
                        return num;
                    } else {
                        // Uses the default generic comparer no matter who calls. The IComparer
                        // overload below passes its own comparer instead.
                        num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, ToolListToolNrValue, obj.ToolListToolNrValue);
                        if (num < 0) {
                            return num;
                        } else if (num > 0) {
                            return num;
                        } else {
                            // Reached only when DuploId and ToolListToolNr both tie. PlanPlace,
                            // compared after this, is the final tie-breaker.
                            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, PlanLocValue, obj.PlanLocValue);
                            if (num < 0) {
                                return num;
                            } else if (num > 0) {
                                return num;
                            } else {
                                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, PlanPlaceValue, obj.PlanPlaceValue);
                            }
                        }
                    }
                } else {
                    return 1;
                }
            } else if (obj != null) {
                return -1;
            } else {
                return 0;
            }
        }

        /// <summary>
        /// A null argument yields 1, and a non-JobDuploCuo argument throws InvalidCastException
        /// from the cast.
        /// </summary>
        public int CompareTo(object obj) {
            return CompareTo((JobDuploCuo)obj);
        }

        /// <summary>
        /// Entry point for structural comparison, for example when F# compare orders lists or
        /// tuples that contain this record. The supplied comparer is passed into each option
        /// comparison.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            JobDuploCuo x = (JobDuploCuo)obj;
            if (this != null) {
                if (x != null) {
                    int num = (DuploIdValue > x.DuploIdValue ? 1 : 0) - (DuploIdValue < x.DuploIdValue ? 1 : 0);
                    if (num < 0) {
                        return num;
                    } else if (num > 0) {
                        return num;
                    } else {
                        num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, ToolListToolNrValue, x.ToolListToolNrValue);
                        if (num < 0) {
                            return num;
                        } else if (num > 0) {
                            return num;
                        } else {
                            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, PlanLocValue, x.PlanLocValue);
                            if (num < 0) {
                                return num;
                            } else if (num > 0) {
                                return num;
                            } else {
                                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, PlanPlaceValue, x.PlanPlaceValue);
                            }
                        }
                    }
                } else {
                    return 1;
                }
            } else if (x != null) {
                return -1;
            } else {
                return 0;
            }
        }

        /// <summary>
        /// Hashes PlanPlace first and DuploId last, using the same shift-and-add mixing as the
        /// other record. Each option's contribution comes from the supplied comparer, so hashing
        /// stays consistent with the comparer-based Equals.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if (this != null) {
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, PlanPlaceValue) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, PlanLocValue) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ToolListToolNrValue) + ((num << 6) + (num >> 2)));
                return -1640531527 + (DuploIdValue + ((num << 6) + (num >> 2)));
            } else {
                return 0;
            }
        }

        /// <summary>
        /// Uses the F# generic equality comparer, matching how the parameterless Equals compares
        /// the option fields.
        /// </summary>
        public override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Stops at the first differing field. Options are compared with the supplied comparer, so
        /// None equals only None, and two Some values are equal when their integers are.
        /// </summary>
        public bool Equals(JobDuploCuo obj, IEqualityComparer comp) {
            if (this != null) {
                if (obj != null) {
                    return (DuploIdValue == obj.DuploIdValue) ? ((LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ToolListToolNrValue, obj.ToolListToolNrValue)) ? (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, PlanLocValue, obj.PlanLocValue) ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, PlanPlaceValue, obj.PlanPlaceValue) : false) : false) : false;
                } else {
                    return false;
                }
            } else {
                return obj == null;
            }
        }

        public bool Equals(object obj, IEqualityComparer comp) {
            if (obj is JobDuploCuo) {
                return Equals((JobDuploCuo)obj, comp);
            } else {
                return false;
            }
        }

        /// <summary>
        /// Uses equivalence-relation equality for the options. For integer contents this gives the
        /// same answer as the comparer overload.
        /// </summary>
        public bool Equals(JobDuploCuo obj) {
            if (this != null) {
                if (obj != null) {
                    return (DuploIdValue == obj.DuploIdValue) ? ((LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(ToolListToolNrValue, obj.ToolListToolNrValue)) ? (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(PlanLocValue, obj.PlanLocValue) ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(PlanPlaceValue, obj.PlanPlaceValue) : false) : false) : false;
                } else {
                    return false;
                }
            } else {
                return obj == null;
            }
        }

        /// <summary>
        /// Anything that is not a JobDuploCuo, null included, compares unequal without throwing.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj is JobDuploCuo) {
                return Equals((JobDuploCuo)obj);
            } else {
                return false;
            }
        }
    }
}

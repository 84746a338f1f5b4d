/*
 * Defines two data types that compare by value. ToolImageQuery carries three optional integers for
 * width, height and quality. It has settable properties, a parameterless constructor and a default
 * of 400, 300 and 100. Equality and hashing use those three values, so queries with the same
 * numbers are interchangeable as dictionary keys. ToolListToolUpdateDto is a read-only record of
 * three required integers and eighteen F# option values, where null stands for None. Its equality
 * and ordering check the leading integers inline and pass the remaining work, and all of its
 * hashing, to BriefEquality methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Comparers;
namespace LanriNor.Share.Tool;
        /// <summary>
        /// CLIMutable supplies the parameterless constructor and the settable properties that
        /// serializers need to fill an instance field by field.
        /// </summary>
        [CLIMutable]
        [Serializable]
        public sealed class ToolImageQuery : IEquatable<ToolImageQuery>, IStructuralEquatable
        {
            /// <summary>
            /// Internal rather than private, so the Equals and hash methods can read another
            /// instance's values directly; null means the value was not given.
            /// </summary>
            internal Nullable<int> width;
            internal Nullable<int> height;
            internal Nullable<int> quality;

            public Nullable<int> Width
            {
                get { return width; }
                set { width = value; }
            }

            public Nullable<int> Height
            {
                get { return height; }
                set { height = value; }
            }

            public Nullable<int> Quality
            {
                get { return quality; }
                set { quality = value; }
            }

            /// <summary>
            /// Stores the three values as given, with no range checks, so zero, negative or null
            /// values are all accepted.
            /// </summary>
            public ToolImageQuery(Nullable<int> width, Nullable<int> height, Nullable<int> quality)
            {
                this.width = width;
                this.height = height;
                this.quality = quality;
            }

            public ToolImageQuery()
            {
            }

            public override string ToString()
            {
                // Uses the FSharp.Core "%+A" structured format, so the text lists each property
                // with its value instead of the type name.
                var format = new PrintfFormat<FSharpFunc<ToolImageQuery, string>, Unit, string, string, ToolImageQuery>("%+A");
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolImageQuery, string>>(format).Invoke(this);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                // Folds the three values in reverse order, quality first and width last, mixing
                // the running hash with its own shifts at each step. On the first step hash is 0,
                // so both shifts give 0 and the result is -1640531527 plus the hash of quality.
                hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, quality) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, height) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, width) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            /// <summary>
            /// Uses the F# generic comparer so the plain hash agrees with the plain Equals below.
            /// </summary>
            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Comparer-aware overload for IStructuralEquatable. A null argument is never equal,
            /// and the fields are compared in the order width, height, quality, stopping at the
            /// first mismatch.
            /// </summary>
            public bool Equals(ToolImageQuery obj, IEqualityComparer comp)
            {
                if (obj == null)
                {
                    return false;
                }
                return LanguagePrimitives.GenericEqualityWithComparer(comp, width, obj.width)
                    && LanguagePrimitives.GenericEqualityWithComparer(comp, height, obj.height)
                    && LanguagePrimitives.GenericEqualityWithComparer(comp, quality, obj.quality);
            }

            /// <summary>
            /// Any object that is not a ToolImageQuery, null included, compares unequal instead of
            /// throwing.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                ToolImageQuery other = obj as ToolImageQuery;
                if (other != null)
                {
                    return Equals(other, comp);
                }
                return false;
            }

            /// <summary>
            /// Builds a new instance on every read, so a caller that changes the returned query's
            /// properties does not change the default seen by others.
            /// </summary>
            public static ToolImageQuery defaultValue
            {
                get
                {
                    Nullable<int> width = 400;
                    Nullable<int> height = 300;
                    Nullable<int> quality = 100;
                    return new ToolImageQuery(width, height, quality);
                }
            }

            /// <summary>
            /// Two nulls in the same field count as equal, while null against 0 does not, so an
            /// unset width differs from a width of 0.
            /// </summary>
            public bool Equals(ToolImageQuery obj)
            {
                if (obj == null)
                {
                    return false;
                }
                return LanguagePrimitives.GenericEqualityER(width, obj.width)
                    && LanguagePrimitives.GenericEqualityER(height, obj.height)
                    && LanguagePrimitives.GenericEqualityER(quality, obj.quality);
            }

            public override bool Equals(object obj)
            {
                ToolImageQuery other = obj as ToolImageQuery;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }
        }

        /// <summary>
        /// Has no setters and no parameterless constructor, so every field is fixed by the
        /// constructor.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class ToolListToolUpdateDto : IEquatable<ToolListToolUpdateDto>, IStructuralEquatable, IComparable<ToolListToolUpdateDto>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// These three integers are always present and lead every comparison and equality
            /// check.
            /// </summary>
            internal int nr;
            internal int toolListNr;
            internal int toolNr;
            /// <summary>
            /// Each option is null for None, so readers must null-check before using Value.
            /// </summary>
            internal FSharpOption<bool> movePosDown;
            internal FSharpOption<int> type;
            internal FSharpOption<string> rem;
            internal FSharpOption<string> how;
            internal FSharpOption<double> time;
            internal FSharpOption<double> operatingTime;
            internal FSharpOption<double> toolQuantity;
            internal FSharpOption<int> diameter;
            internal FSharpOption<int> diameter2;
            internal FSharpOption<int> diameter3;
            internal FSharpOption<int> height;
            internal FSharpOption<int> height2;
            internal FSharpOption<int> height3;
            internal FSharpOption<short> speed;
            internal FSharpOption<double> size;
            internal FSharpOption<short> revolver;
            internal FSharpOption<int> station;
            internal FSharpOption<int> orientation;

            /// <summary>
            /// The index numbers 0 to 20 give the field order, which matches the constructor's
            /// parameter order.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int Nr => nr;
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public int ToolListNr => toolListNr;
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public int ToolNr => toolNr;
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public FSharpOption<bool> MovePosDown => movePosDown;
            /// <summary>
            /// The property names T, D, D2, D3, H, H2, H3 and S differ from the field names they
            /// expose, so the property names and field names cannot be used interchangeably in
            /// lookups.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public FSharpOption<int> T => type;
            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public FSharpOption<string> Rem => rem;
            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public FSharpOption<string> How => how;
            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public FSharpOption<double> Time => time;
            [CompilationMapping(SourceConstructFlags.Field, 8)]
            public FSharpOption<double> OperatingTime => operatingTime;
            [CompilationMapping(SourceConstructFlags.Field, 9)]
            public FSharpOption<double> ToolQuantity => toolQuantity;
            [CompilationMapping(SourceConstructFlags.Field, 10)]
            public FSharpOption<int> D => diameter;
            [CompilationMapping(SourceConstructFlags.Field, 11)]
            public FSharpOption<int> D2 => diameter2;
            [CompilationMapping(SourceConstructFlags.Field, 12)]
            public FSharpOption<int> D3 => diameter3;
            [CompilationMapping(SourceConstructFlags.Field, 13)]
            public FSharpOption<int> H => height;
            [CompilationMapping(SourceConstructFlags.Field, 14)]
            public FSharpOption<int> H2 => height2;
            [CompilationMapping(SourceConstructFlags.Field, 15)]
            public FSharpOption<int> H3 => height3;
            [CompilationMapping(SourceConstructFlags.Field, 16)]
            public FSharpOption<short> S => speed;
            [CompilationMapping(SourceConstructFlags.Field, 17)]
            public FSharpOption<double> Size => size;
            [CompilationMapping(SourceConstructFlags.Field, 18)]
            public FSharpOption<short> Revolver => revolver;
            [CompilationMapping(SourceConstructFlags.Field, 19)]
            public FSharpOption<int> Station => station;
            [CompilationMapping(SourceConstructFlags.Field, 20)]
            public FSharpOption<int> Orientation => orientation;

            /// <summary>
            /// Assigns every argument unchanged; options may be null and strings inside them are
            /// not checked.
            /// </summary>
            public ToolListToolUpdateDto(
                int nr,
                int toolListNr,
                int toolNr,
                FSharpOption<bool> movePosDown,
                FSharpOption<int> type,
                FSharpOption<string> rem,
                FSharpOption<string> how,
                FSharpOption<double> time,
                FSharpOption<double> operatingTime,
                FSharpOption<double> toolQuantity,
                FSharpOption<int> diameter,
                FSharpOption<int> diameter2,
                FSharpOption<int> diameter3,
                FSharpOption<int> height,
                FSharpOption<int> height2,
                FSharpOption<int> height3,
                FSharpOption<short> speed,
                FSharpOption<double> size,
                FSharpOption<short> revolver,
                FSharpOption<int> station,
                FSharpOption<int> orientation)
            {
                this.nr = nr;
                this.toolListNr = toolListNr;
                this.toolNr = toolNr;
                this.movePosDown = movePosDown;
                this.type = type;
                this.rem = rem;
                this.how = how;
                this.time = time;
                this.operatingTime = operatingTime;
                this.toolQuantity = toolQuantity;
                this.diameter = diameter;
                this.diameter2 = diameter2;
                this.diameter3 = diameter3;
                this.height = height;
                this.height2 = height2;
                this.height3 = height3;
                this.speed = speed;
                this.size = size;
                this.revolver = revolver;
                this.station = station;
                this.orientation = orientation;
            }

            public override string ToString()
            {
                var format = new PrintfFormat<FSharpFunc<ToolListToolUpdateDto, string>, Unit, string, string, ToolListToolUpdateDto>("%+A");
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolListToolUpdateDto, string>>(format).Invoke(this);
            }

            /// <summary>
            /// Orders by nr, then toolListNr, then toolNr. For example, nr 1 against nr 2 returns
            /// -1 at once. A negative toolNr result is returned directly. A zero or positive result
            /// is passed to BriefEquality together with both instances, which produces the final
            /// value. A null argument sorts before this instance, giving 1.
            /// </summary>
            public int CompareTo(ToolListToolUpdateDto obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                int result = nr.CompareTo(obj.nr);
                if (result != 0)
                {
                    return result;
                }
                result = toolListNr.CompareTo(obj.toolListNr);
                if (result != 0)
                {
                    return result;
                }
                result = toolNr.CompareTo(obj.toolNr);
                if (result < 0)
                {
                    return result;
                }
                return BriefEquality.ToolUpdateDtoCompareTextGroup(this, obj, result, null);
            }

            /// <summary>
            /// The cast throws InvalidCastException for any other type, while a null argument
            /// reaches the typed overload and yields 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((ToolListToolUpdateDto)obj);
            }

            /// <summary>
            /// Repeats the typed ordering but passes the caller's comparer on to BriefEquality, so
            /// the same three integers decide order before any comparer-dependent fields.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                ToolListToolUpdateDto other = (ToolListToolUpdateDto)obj;
                if (other == null)
                {
                    return 1;
                }
                int result = nr.CompareTo(other.nr);
                if (result != 0)
                {
                    return result;
                }
                result = toolListNr.CompareTo(other.toolListNr);
                if (result != 0)
                {
                    return result;
                }
                result = toolNr.CompareTo(other.toolNr);
                if (result < 0)
                {
                    return result;
                }
                return BriefEquality.ToolUpdateDtoCompareTextGroupWithComparer(comp, this, other, result, null);
            }

            /// <summary>
            /// The whole hash, including the required integers, comes from BriefEquality, so the
            /// parts of equality handled here are not mirrored in this method.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                return BriefEquality.ToolUpdateDtoHashCode(comp, this, null);
            }

            /// <summary>
            /// Routes through the F# generic comparer, as ToolImageQuery does, so both types hash
            /// in the same way by default.
            /// </summary>
            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Comparer-aware overload. It checks the three integers and the movePosDown and type
            /// options directly, so cheap mismatches end the check before the BriefEquality call.
            /// Two None options compare equal.
            /// </summary>
            public bool Equals(ToolListToolUpdateDto obj, IEqualityComparer comp)
            {
                if (obj == null)
                {
                    return false;
                }
                return nr == obj.nr
                    && toolListNr == obj.toolListNr
                    && toolNr == obj.toolNr
                    && LanguagePrimitives.GenericEqualityWithComparer(comp, movePosDown, obj.movePosDown)
                    && LanguagePrimitives.GenericEqualityWithComparer(comp, type, obj.type)
                    && BriefEquality.AreToolUpdatesEqualWithComparer(this, obj, comp, null);
            }

            /// <summary>
            /// Uses an "as" cast, so a wrong type or null gives false, unlike CompareTo(object),
            /// which throws.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                ToolListToolUpdateDto other = obj as ToolListToolUpdateDto;
                if (other != null)
                {
                    return Equals(other, comp);
                }
                return false;
            }

            /// <summary>
            /// Creates a fresh record on each access with every integer at 0 and every option at
            /// None.
            /// </summary>
            public static ToolListToolUpdateDto DefaultValue =>
                new ToolListToolUpdateDto(
                    nr: 0,
                    toolListNr: 0,
                    toolNr: 0,
                    movePosDown: null,
                    type: null,
                    rem: null,
                    how: null,
                    time: null,
                    operatingTime: null,
                    toolQuantity: null,
                    diameter: null,
                    diameter2: null,
                    diameter3: null,
                    height: null,
                    height2: null,
                    height3: null,
                    speed: null,
                    size: null,
                    revolver: null,
                    station: null,
                    orientation: null);

            /// <summary>
            /// Checks only nr and toolListNr inline before handing both instances to BriefEquality,
            /// which gives the final answer.
            /// </summary>
            public bool Equals(ToolListToolUpdateDto obj)
            {
                if (obj == null)
                {
                    return false;
                }
                return nr == obj.nr
                    && toolListNr == obj.toolListNr
                    && BriefEquality.AreToolUpdatesEqual(this, obj, null);
            }

            /// <summary>
            /// A non-matching type or null returns false, which keeps the object overload
            /// consistent with the typed one.
            /// </summary>
            public override bool Equals(object obj)
            {
                ToolListToolUpdateDto other = obj as ToolListToolUpdateDto;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }
        }

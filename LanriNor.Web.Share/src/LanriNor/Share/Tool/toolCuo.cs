/*
 * Holds one tool record as a mutable class with structural equality and ordering, carrying 35
 * values: identity and machine or class numbers, optional text fields, two flags, weight and
 * price, optional geometry dimensions, three annotations, two optional dates and two code strings.
 * Each value sits in a hidden backing field behind a get/set property, and each property's
 * CompilationMapping index matches its parameter position in the full constructor, which fills the
 * fields in that order. The parameterless constructor and defaultValue give two different empty
 * starting points. Ordering and equality test number directly first, then delegate the rest to
 * helpers in Comparers.BriefEquality, as all hashing does.
 */
namespace LanriNor.Share.Tool
{
    using global::System;
    using global::System.Collections;
    using global::System.Diagnostics;
    using global::System.Diagnostics.CodeAnalysis;
    using global::Microsoft.FSharp.Core;

    /// <summary>
    /// CLIMutable, from FSharp.Core, is what provides the parameterless constructor and public
    /// setters that serializers and data mappers need, so instances are mutable. An instance placed
    /// in a hashed or sorted collection can still be changed through any setter afterwards, which
    /// may move it out of its bucket or sort position.
    /// </summary>
    [Serializable]
    [CLIMutable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ToolCuo : IEquatable<ToolCuo>, IStructuralEquatable, IComparable<ToolCuo>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Backing fields are hidden from the debugger view so only the properties show. number is
        /// the one field that every CompareTo and Equals overload below reads directly as its first
        /// test, before any helper is called.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int number;

        // The tool entity and the record's constructor name this field Nr.
        [System.Text.Json.Serialization.JsonPropertyName("Nr")]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Number
        {
            // DebuggerNonUserCode on each accessor lets the debugger step over these plain get and
            // set bodies when only user code is being debugged.
            [DebuggerNonUserCode]
            get
            {
                return number;
            }
            [DebuggerNonUserCode]
            set
            {
                number = value;
            }
        }

        /// <summary>
        /// Besides number, machineNumber is the only field that Equals(ToolCuo, IEqualityComparer)
        /// compares itself, using the passed comparer; as an option, None (a null reference at
        /// runtime) and Some 0 are different values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> machineNumber;

        /// <summary>
        /// Each CompilationMapping index equals the matching constructor parameter's position, here
        /// 1 for machineNr; adding or reordering a field means keeping these indices and the
        /// constructor in step.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<int> MachineNr
        {
            [DebuggerNonUserCode]
            get
            {
                return machineNumber;
            }
            [DebuggerNonUserCode]
            set
            {
                machineNumber = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> classNumber;

        /// <summary>
        /// Optional like MachineNr; code reading it must treat a null value as None rather than as
        /// a missing object.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<int> ClassNr
        {
            [DebuggerNonUserCode]
            get
            {
                return classNumber;
            }
            [DebuggerNonUserCode]
            set
            {
                classNumber = value;
            }
        }

        /// <summary>
        /// The text fields from descript to keyWord are optional strings: None means no value,
        /// while Some of an empty string is a separate, present value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> descript;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpOption<string> Descript
        {
            [DebuggerNonUserCode]
            get
            {
                return descript;
            }
            [DebuggerNonUserCode]
            set
            {
                descript = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> design;

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpOption<string> Design
        {
            [DebuggerNonUserCode]
            get
            {
                return design;
            }
            [DebuggerNonUserCode]
            set
            {
                design = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> sort;

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpOption<string> Sort
        {
            [DebuggerNonUserCode]
            get
            {
                return sort;
            }
            [DebuggerNonUserCode]
            set
            {
                sort = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> oldName;

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public FSharpOption<string> OldName
        {
            [DebuggerNonUserCode]
            get
            {
                return oldName;
            }
            [DebuggerNonUserCode]
            set
            {
                oldName = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> keyWord;

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public FSharpOption<string> KeyWord
        {
            [DebuggerNonUserCode]
            get
            {
                return keyWord;
            }
            [DebuggerNonUserCode]
            set
            {
                keyWord = value;
            }
        }

        /// <summary>
        /// The backing field is coolant, but the property and constructor parameter are named
        /// Coolent, and the property name is what reflection-based serializers use when no
        /// JsonPropertyName is given.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool coolant;

        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public bool Coolent
        {
            [DebuggerNonUserCode]
            get
            {
                return coolant;
            }
            [DebuggerNonUserCode]
            set
            {
                coolant = value;
            }
        }

        /// <summary>
        /// Plain bool, not an option, so an instance built without this value reads false and
        /// cannot express an unknown state.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool centerCut;

        [CompilationMapping(SourceConstructFlags.Field, 9)]
        public bool CenterCut
        {
            [DebuggerNonUserCode]
            get
            {
                return centerCut;
            }
            [DebuggerNonUserCode]
            set
            {
                centerCut = value;
            }
        }

        /// <summary>
        /// Weight and Price are plain doubles, so an unset value reads 0.0, unlike the geometry
        /// fields below where None and 0.0 are kept apart.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal double weight;

        [CompilationMapping(SourceConstructFlags.Field, 10)]
        public double Weight
        {
            [DebuggerNonUserCode]
            get
            {
                return weight;
            }
            [DebuggerNonUserCode]
            set
            {
                weight = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal double price;

        [CompilationMapping(SourceConstructFlags.Field, 11)]
        public double Price
        {
            [DebuggerNonUserCode]
            get
            {
                return price;
            }
            [DebuggerNonUserCode]
            set
            {
                price = value;
            }
        }

        /// <summary>
        /// Stored as remark, exposed as Rem and filled from the constructor parameter rem.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> remark;

        [CompilationMapping(SourceConstructFlags.Field, 12)]
        public FSharpOption<string> Rem
        {
            [DebuggerNonUserCode]
            get
            {
                return remark;
            }
            [DebuggerNonUserCode]
            set
            {
                remark = value;
            }
        }

        /// <summary>
        /// Optional tool number exposed as TNumber; it is separate from the required Number, which
        /// every instance has and which is 0 when not supplied.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> toolNumber;

        [CompilationMapping(SourceConstructFlags.Field, 13)]
        public FSharpOption<int> TNumber
        {
            [DebuggerNonUserCode]
            get
            {
                return toolNumber;
            }
            [DebuggerNonUserCode]
            set
            {
                toolNumber = value;
            }
        }

        /// <summary>
        /// Geometry values are C# float (System.Single), as the tool entity's columns are. None
        /// means the dimension is not given, which is different from 0.0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<float> diameter;

        // The tool entity and the record's constructor name this field Dmc.
        [System.Text.Json.Serialization.JsonPropertyName("Dmc")]
        [CompilationMapping(SourceConstructFlags.Field, 14)]
        public FSharpOption<float> Diameter
        {
            [DebuggerNonUserCode]
            get
            {
                return diameter;
            }
            [DebuggerNonUserCode]
            set
            {
                diameter = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<float> cutLength;

        /// <summary>
        /// From here to AngleB the properties carry short names matching the constructor parameters
        /// (cLength, rColl, lColl, cRadius, cmainArc, length, angleA, angleB); without a
        /// JsonPropertyName attribute they are serialized under the property name unless a naming
        /// policy changes it.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 15)]
        public FSharpOption<float> CLength
        {
            [DebuggerNonUserCode]
            get
            {
                return cutLength;
            }
            [DebuggerNonUserCode]
            set
            {
                cutLength = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<float> rightCollar;

        [CompilationMapping(SourceConstructFlags.Field, 16)]
        public FSharpOption<float> RColl
        {
            [DebuggerNonUserCode]
            get
            {
                return rightCollar;
            }
            [DebuggerNonUserCode]
            set
            {
                rightCollar = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<float> leftCollar;

        [CompilationMapping(SourceConstructFlags.Field, 17)]
        public FSharpOption<float> LColl
        {
            [DebuggerNonUserCode]
            get
            {
                return leftCollar;
            }
            [DebuggerNonUserCode]
            set
            {
                leftCollar = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<float> cornerRadius;

        [CompilationMapping(SourceConstructFlags.Field, 18)]
        public FSharpOption<float> CRadius
        {
            [DebuggerNonUserCode]
            get
            {
                return cornerRadius;
            }
            [DebuggerNonUserCode]
            set
            {
                cornerRadius = value;
            }
        }

        /// <summary>
        /// mainArcLength and arcLength are two independent optional values with their own
        /// constructor parameters, cmainArc and cArc.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<float> mainArcLength;

        [CompilationMapping(SourceConstructFlags.Field, 19)]
        public FSharpOption<float> CmainArc
        {
            [DebuggerNonUserCode]
            get
            {
                return mainArcLength;
            }
            [DebuggerNonUserCode]
            set
            {
                mainArcLength = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<float> arcLength;

        // The tool entity and the record's constructor name this field CArc.
        [System.Text.Json.Serialization.JsonPropertyName("CArc")]
        [CompilationMapping(SourceConstructFlags.Field, 20)]
        public FSharpOption<float> ArcLength
        {
            [DebuggerNonUserCode]
            get
            {
                return arcLength;
            }
            [DebuggerNonUserCode]
            set
            {
                arcLength = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<float> pitch;

        // The tool entity and the record's constructor name this field P.
        [System.Text.Json.Serialization.JsonPropertyName("P")]
        [CompilationMapping(SourceConstructFlags.Field, 21)]
        public FSharpOption<float> Pitch
        {
            [DebuggerNonUserCode]
            get
            {
                return pitch;
            }
            [DebuggerNonUserCode]
            set
            {
                pitch = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<float> lengthValue;

        [CompilationMapping(SourceConstructFlags.Field, 22)]
        public FSharpOption<float> Length
        {
            [DebuggerNonUserCode]
            get
            {
                return lengthValue;
            }
            [DebuggerNonUserCode]
            set
            {
                lengthValue = value;
            }
        }

        /// <summary>
        /// startX, startZ and startRadius are set and stored independently, so any one may be None
        /// while the others hold values; code combining them must check each.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<float> startX;

        // The tool entity and the record's constructor name this field X1.
        [System.Text.Json.Serialization.JsonPropertyName("X1")]
        [CompilationMapping(SourceConstructFlags.Field, 23)]
        public FSharpOption<float> StartX
        {
            [DebuggerNonUserCode]
            get
            {
                return startX;
            }
            [DebuggerNonUserCode]
            set
            {
                startX = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<float> startZ;

        // The tool entity and the record's constructor name this field Z1.
        [System.Text.Json.Serialization.JsonPropertyName("Z1")]
        [CompilationMapping(SourceConstructFlags.Field, 24)]
        public FSharpOption<float> StartZ
        {
            [DebuggerNonUserCode]
            get
            {
                return startZ;
            }
            [DebuggerNonUserCode]
            set
            {
                startZ = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<float> startRadius;

        // The tool entity and the record's constructor name this field R1.
        [System.Text.Json.Serialization.JsonPropertyName("R1")]
        [CompilationMapping(SourceConstructFlags.Field, 25)]
        public FSharpOption<float> StartRadius
        {
            [DebuggerNonUserCode]
            get
            {
                return startRadius;
            }
            [DebuggerNonUserCode]
            set
            {
                startRadius = value;
            }
        }

        /// <summary>
        /// Stored as entryAngle and exitAngle but exposed as AngleA and AngleB, filled from angleA
        /// and angleB.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<float> entryAngle;

        [CompilationMapping(SourceConstructFlags.Field, 26)]
        public FSharpOption<float> AngleA
        {
            [DebuggerNonUserCode]
            get
            {
                return entryAngle;
            }
            [DebuggerNonUserCode]
            set
            {
                entryAngle = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<float> exitAngle;

        [CompilationMapping(SourceConstructFlags.Field, 27)]
        public FSharpOption<float> AngleB
        {
            [DebuggerNonUserCode]
            get
            {
                return exitAngle;
            }
            [DebuggerNonUserCode]
            set
            {
                exitAngle = value;
            }
        }

        /// <summary>
        /// The three annotation fields are filled from awv1, awv2 and awv3 in that order and are
        /// each independently optional.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> annotation1;

        // The tool entity and the record's constructor name this field Awv1.
        [System.Text.Json.Serialization.JsonPropertyName("Awv1")]
        [CompilationMapping(SourceConstructFlags.Field, 28)]
        public FSharpOption<string> Annotation1
        {
            [DebuggerNonUserCode]
            get
            {
                return annotation1;
            }
            [DebuggerNonUserCode]
            set
            {
                annotation1 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> annotation2;

        // The tool entity and the record's constructor name this field Awv2.
        [System.Text.Json.Serialization.JsonPropertyName("Awv2")]
        [CompilationMapping(SourceConstructFlags.Field, 29)]
        public FSharpOption<string> Annotation2
        {
            [DebuggerNonUserCode]
            get
            {
                return annotation2;
            }
            [DebuggerNonUserCode]
            set
            {
                annotation2 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> annotation3;

        // The tool entity and the record's constructor name this field Awv3.
        [System.Text.Json.Serialization.JsonPropertyName("Awv3")]
        [CompilationMapping(SourceConstructFlags.Field, 30)]
        public FSharpOption<string> Annotation3
        {
            [DebuggerNonUserCode]
            get
            {
                return annotation3;
            }
            [DebuggerNonUserCode]
            set
            {
                annotation3 = value;
            }
        }

        /// <summary>
        /// Both dates are optional and exposed as Gdate and Mdate; only the constructor and the
        /// setters assign them, so nothing in this type records a creation or change time
        /// automatically.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<System.DateTime> createdDate;

        [CompilationMapping(SourceConstructFlags.Field, 31)]
        public FSharpOption<System.DateTime> Gdate
        {
            [DebuggerNonUserCode]
            get
            {
                return createdDate;
            }
            [DebuggerNonUserCode]
            set
            {
                createdDate = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<System.DateTime> modifiedDate;

        [CompilationMapping(SourceConstructFlags.Field, 32)]
        public FSharpOption<System.DateTime> Mdate
        {
            [DebuggerNonUserCode]
            get
            {
                return modifiedDate;
            }
            [DebuggerNonUserCode]
            set
            {
                modifiedDate = value;
            }
        }

        /// <summary>
        /// groupCode and machineCode are plain strings, not options, so they may be null: the
        /// parameterless constructor leaves them null, while defaultValue sets both to empty
        /// strings.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string groupCode;

        [CompilationMapping(SourceConstructFlags.Field, 33)]
        public string Gsign
        {
            [DebuggerNonUserCode]
            get
            {
                return groupCode;
            }
            [DebuggerNonUserCode]
            set
            {
                groupCode = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string machineCode;

        [CompilationMapping(SourceConstructFlags.Field, 34)]
        public string Msign
        {
            [DebuggerNonUserCode]
            get
            {
                return machineCode;
            }
            [DebuggerNonUserCode]
            set
            {
                machineCode = value;
            }
        }

        /// <summary>
        /// DynamicDependency tells the .NET trimmer to keep all public and non-public fields and
        /// properties of ToolCuo whenever this constructor is kept, so reflection-based
        /// serialization still finds them in a trimmed build.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ToolCuo))]
        public ToolCuo(int nr, FSharpOption<int> machineNr, FSharpOption<int> classNr, FSharpOption<string> descript, FSharpOption<string> design, FSharpOption<string> sort, FSharpOption<string> oldName, FSharpOption<string> keyWord, bool coolent, bool centerCut, double weight, double price, FSharpOption<string> rem, FSharpOption<int> tNumber, FSharpOption<float> dmc, FSharpOption<float> cLength, FSharpOption<float> rColl, FSharpOption<float> lColl, FSharpOption<float> cRadius, FSharpOption<float> cmainArc, FSharpOption<float> cArc, FSharpOption<float> p, FSharpOption<float> length, FSharpOption<float> x1, FSharpOption<float> z1, FSharpOption<float> r1, FSharpOption<float> angleA, FSharpOption<float> angleB, FSharpOption<string> awv1, FSharpOption<string> awv2, FSharpOption<string> awv3, FSharpOption<System.DateTime> gdate, FSharpOption<System.DateTime> mdate, string gsign, string msign)
        {
            // Each parameter goes straight into its field with no validation; parameters use the
            // short names (nr, dmc, x1, awv1) while fields use long ones (number, diameter,
            // startX, annotation1), so a new field needs a parameter, an assignment and a property
            // index that all agree.
            this.number = nr;
            this.machineNumber = machineNr;
            this.classNumber = classNr;
            this.descript = descript;
            this.design = design;
            this.sort = sort;
            this.oldName = oldName;
            this.keyWord = keyWord;
            this.coolant = coolent;
            this.centerCut = centerCut;
            this.weight = weight;
            this.price = price;
            this.remark = rem;
            this.toolNumber = tNumber;
            this.diameter = dmc;
            this.cutLength = cLength;
            this.rightCollar = rColl;
            this.leftCollar = lColl;
            this.cornerRadius = cRadius;
            this.mainArcLength = cmainArc;
            this.arcLength = cArc;
            this.pitch = p;
            this.lengthValue = length;
            this.startX = x1;
            this.startZ = z1;
            this.startRadius = r1;
            this.entryAngle = angleA;
            this.exitAngle = angleB;
            this.annotation1 = awv1;
            this.annotation2 = awv2;
            this.annotation3 = awv3;
            this.createdDate = gdate;
            this.modifiedDate = mdate;
            this.groupCode = gsign;
            this.machineCode = msign;
        }

        /// <summary>
        /// Serves consumers that create an empty instance and then set properties. Every
        /// default(FSharpOption&lt;T&gt;) is null, which is None, numbers are 0 and bools false,
        /// and default(string) leaves Gsign and Msign null.
        /// </summary>
        public ToolCuo()
            : this(default(int), default(FSharpOption<int>), default(FSharpOption<int>), default(FSharpOption<string>), default(FSharpOption<string>), default(FSharpOption<string>), default(FSharpOption<string>), default(FSharpOption<string>), default(bool), default(bool), default(double), default(double), default(FSharpOption<string>), default(FSharpOption<int>), default(FSharpOption<float>), default(FSharpOption<float>), default(FSharpOption<float>), default(FSharpOption<float>), default(FSharpOption<float>), default(FSharpOption<float>), default(FSharpOption<float>), default(FSharpOption<float>), default(FSharpOption<float>), default(FSharpOption<float>), default(FSharpOption<float>), default(FSharpOption<float>), default(FSharpOption<float>), default(FSharpOption<float>), default(FSharpOption<string>), default(FSharpOption<string>), default(FSharpOption<string>), default(FSharpOption<System.DateTime>), default(FSharpOption<System.DateTime>), default(string), default(string))
        {
        }

        /// <summary>
        /// Builds a new instance on every read, so a caller can change the result without affecting
        /// later reads. It matches new ToolCuo() except that Gsign and Msign are empty strings
        /// instead of null; each null argument is None for its option field.
        /// </summary>
        public static ToolCuo defaultValue
        {
            get
            {
                return new ToolCuo(0, null, null, null, null, null, null, null, false, false, 0.0, 0.0,
                    null, null,
                    null, null, null, null, null, null, null, null, null, null, null, null, null, null,
                    null, null, null,
                    null, null,
                    "", "");
            }
        }

        /// <summary>
        /// Produces text with F#'s structured %+A formatting through PrintFormatToString, the same
        /// machinery as sprintf, applied to this instance.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolCuo, string>>(new PrintfFormat<FSharpFunc<ToolCuo, string>, Unit, string, string, ToolCuo>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by number first: number 3 against number 7 gives a negative value from
        /// Int32.CompareTo that is returned at once, and only when both numbers are equal does
        /// CompareIntsAndStrings decide. A null argument returns 1, so null sorts before any
        /// instance.
        /// </summary>
        public int CompareTo(ToolCuo obj)
        {
            if (obj == null)
            {
                return 1;
            }

            int result = number.CompareTo(obj.number);
            if (result != 0)
            {
                return result;
            }

            return Comparers.BriefEquality.CompareIntsAndStrings(this, obj, null);
        }

        /// <summary>
        /// Uses a direct cast, unlike the as in Equals(object): a non-null object of another type
        /// throws InvalidCastException, while null casts to null and yields 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((ToolCuo)obj);
        }

        /// <summary>
        /// Comparison with a caller-supplied IComparer; null again yields 1. Only a negative number
        /// ordering returns here; when result is zero or positive it goes, together with comp, to
        /// CompareIntsAndKeyStrings, which then sets the return value. For numbers 7 and 3, result
        /// is 1 and is handed to the helper rather than returned.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            ToolCuo other = (ToolCuo)obj;
            if (other == null)
            {
                return 1;
            }

            int result = number.CompareTo(other.number);
            if (result < 0)
            {
                return result;
            }

            return Comparers.BriefEquality.CompareIntsAndKeyStrings(comp, this, other, result, null);
        }

        /// <summary>
        /// The whole hash comes from ComputeFieldHash with the given comparer, and number is not
        /// mixed in here, so any change to what the Equals overloads compare has to be matched
        /// there for equal instances to keep equal hashes.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            return Comparers.BriefEquality.ComputeFieldHash(comp, this, null);
        }

        /// <summary>
        /// Passes F#'s generic equality comparer, so this override and
        /// GetHashCode(IEqualityComparer) agree when that same comparer is supplied.
        /// </summary>
        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// A null argument gives false. number is compared with ==, then machineNumber through
        /// GenericEqualityWithComparerIntrinsic using comp, where two None values count as equal;
        /// CuoBaseEquals decides the rest. The &amp;&amp; chain stops at the first mismatch, so
        /// different numbers skip both later calls.
        /// </summary>
        public bool Equals(ToolCuo obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }

            return number == obj.number
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, machineNumber, obj.machineNumber)
                && Comparers.BriefEquality.CuoBaseEquals(this, obj, comp, null);
        }

        /// <summary>
        /// Uses as, so null or an object of another type yields false instead of throwing.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            ToolCuo other = obj as ToolCuo;
            return other != null && Equals(other, comp);
        }

        /// <summary>
        /// The IEquatable overload, which EqualityComparer&lt;ToolCuo&gt;.Default and collections
        /// such as Dictionary use. After number it hands everything to AreToolsEqual, not to
        /// CuoBaseEquals, and does not test machineNumber itself.
        /// </summary>
        public bool Equals(ToolCuo obj)
        {
            if (obj == null)
            {
                return false;
            }

            return number == obj.number && Comparers.BriefEquality.AreToolsEqual(this, obj, null);
        }

        /// <summary>
        /// Routes through Equals(ToolCuo), so null or any object that is not a ToolCuo gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            ToolCuo other = obj as ToolCuo;
            return other != null && Equals(other);
        }
    }

}

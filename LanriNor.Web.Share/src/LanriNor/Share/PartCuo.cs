/*
 * Holds one part's catalogue data as a mutable, serializable F# record with about forty fields:
 * identifiers, descriptive text, dimensions, remarks, nine custom text slots, package size,
 * weight, two date stamps and two sign strings. Most fields are optional through FSharpOption,
 * where a null reference stands for None. Each field sits behind one get/set property tagged with
 * its position, and a 39-argument constructor fills the fields in that same order. A parameterless
 * constructor lets serializers create the object first and set properties afterwards. Ordering
 * compares Id first, while equality checks a leading group of fields inline and then hands the
 * rest, and the hash code, to Comparers.BriefEquality.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace LanriNor.Share
{
    namespace Tool
    {
        /// <summary>
        /// 白鋼刀
        /// </summary>
        [Serializable]
        [CLIMutable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class PartCuo : IEquatable<PartCuo>, IStructuralEquatable, IComparable<PartCuo>, IComparable,
            IStructuralComparable
        {
            /// <summary>
            /// These fields are the object's only state, and each is read and written through one
            /// public property whose name may differ from it: externalId is behind Uid, classCode
            /// behind Uclass, isActive behind Uactiv and followCount behind Following. Because the
            /// fields are internal, other code in the assembly can set them directly without going
            /// through the properties.
            /// </summary>
            internal int id;
            internal int number;
            internal string mid;
            /// <summary>
            /// In every FSharpOption field, a null reference is how F# represents None. An object
            /// built by the parameterless constructor therefore holds None here, not Some of an
            /// empty value.
            /// </summary>
            internal FSharpOption<string> externalId;
            internal FSharpOption<int> externalNumber;
            internal FSharpOption<string> descript;
            internal FSharpOption<string> design;
            internal FSharpOption<string> sort;
            internal FSharpOption<string> adapt;
            /// <summary>
            /// wearPart is a plain int rather than an option, so it always has a value and starts
            /// at 0.
            /// </summary>
            internal int wearPart;
            internal FSharpOption<int> classCode;
            internal bool isActive;
            /// <summary>
            /// diameter, cutLength and length are plain doubles that are always present, while
            /// cornerRadius and mainArc below are optional doubles.
            /// </summary>
            internal double diameter;
            internal double cutLength;
            internal double length;
            internal FSharpOption<double> cornerRadius;
            internal FSharpOption<double> mainArc;
            internal FSharpOption<string> remarkText;
            internal FSharpOption<string> remark1;
            internal FSharpOption<string> remark2;
            internal FSharpOption<string> dinStandard;
            internal FSharpOption<string> isoStandard;
            internal bool hasCutter;
            /// <summary>
            /// custom1 through custom9 are nine optional text slots, serialized under the JSON
            /// names "U1" to "U9" instead of their property names.
            /// </summary>
            internal FSharpOption<string> custom1;
            internal FSharpOption<string> custom2;
            internal FSharpOption<string> custom3;
            internal FSharpOption<string> custom4;
            internal FSharpOption<string> custom5;
            internal FSharpOption<string> custom6;
            internal FSharpOption<string> custom7;
            internal FSharpOption<string> custom8;
            internal FSharpOption<string> custom9;
            /// <summary>
            /// followCount is a short, so values set through Following must fit in -32768 to 32767.
            /// </summary>
            internal short followCount;
            /// <summary>
            /// packageSize is the one option that defaultValue sets to Some 0 instead of None.
            /// </summary>
            internal FSharpOption<int> packageSize;
            internal double weight;
            /// <summary>
            /// The two date stamps are optional. The two sign strings after them are plain strings,
            /// which stay null after the parameterless constructor.
            /// </summary>
            internal FSharpOption<DateTime> groupDate;
            internal FSharpOption<DateTime> updateDate;
            internal string groupSign;
            internal string userSign;

            /// <summary>
            /// ID
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int Id { get { return id; } set { id = value; } }

            /// <summary>
            /// POSNR
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            [System.Text.Json.Serialization.JsonPropertyName("Nr")] public int Number { get { return number; } set { number = value; } }

            /// <summary>
            /// MATNR
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string Mid { get { return mid; } set { mid = value; } }

            /// <summary>
            /// WERKS
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public FSharpOption<string> Uid { get { return externalId; } set { externalId = value; } }

            /// <summary>
            /// LGORT
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 4)]
            [System.Text.Json.Serialization.JsonPropertyName("Unr")] public FSharpOption<int> ExternalNumber { get { return externalNumber; } set { externalNumber = value; } }

            /// <summary>
            /// MAKTX
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public FSharpOption<string> Descript { get { return descript; } set { descript = value; } }

            /// <summary>
            /// ZGH
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public FSharpOption<string> Design { get { return design; } set { design = value; } }

            /// <summary>
            /// ZPXLB 1件刀/2件刀
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public FSharpOption<string> Sort { get { return sort; } set { sort = value; } }

            /// <summary>
            /// ZSYCD 适用床
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 8)]
            public FSharpOption<string> Adapt { get { return adapt; } set { adapt = value; } }

            /// <summary>
            /// ZCXXWJ
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 9)]
            public int WearPart { get { return wearPart; } set { wearPart = value; } }

            /// <summary>
            /// ZESSION
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 10)]
            public FSharpOption<int> Uclass { get { return classCode; } set { classCode = value; } }

            /// <summary>
            /// ZZT
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 11)]
            public bool Uactiv { get { return isActive; } set { isActive = value; } }

            /// <summary>
            /// ZYJJG
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 12)]
            [System.Text.Json.Serialization.JsonPropertyName("Dmc")] public double Diameter { get { return diameter; } set { diameter = value; } }

            /// <summary>
            /// ZZXCD
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 13)]
            public double Clength { get { return cutLength; } set { cutLength = value; } }

            /// <summary>
            /// ZTGCD
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 14)]
            public double Length { get { return length; } set { length = value; } }

            /// <summary>
            /// ZRJ
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 15)]
            public FSharpOption<double> Cradius { get { return cornerRadius; } set { cornerRadius = value; } }

            /// <summary>
            /// ZQXJ
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 16)]
            public FSharpOption<double> CmainArc { get { return mainArc; } set { mainArc = value; } }

            /// <summary>
            /// 寿命
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 17)]
            public FSharpOption<string> Urem { get { return remarkText; } set { remarkText = value; } }

            /// <summary>
            /// 1章备注
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 18)]
            public FSharpOption<string> Rem1 { get { return remark1; } set { remark1 = value; } }

            /// <summary>
            /// 2章备注
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 19)]
            public FSharpOption<string> Rem2 { get { return remark2; } set { remark2 = value; } }

            /// <summary>
            /// ZDINB2
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 20)]
            public FSharpOption<string> Dinnorm { get { return dinStandard; } set { dinStandard = value; } }

            /// <summary>
            /// ZISOB2
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 21)]
            public FSharpOption<string> Isonorm { get { return isoStandard; } set { isoStandard = value; } }

            /// <summary>
            /// ZDDJ
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 22)]
            public bool Cutter { get { return hasCutter; } set { hasCutter = value; } }

            /// <summary>
            /// ZTOR 安装扭矩
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 23)]
            [System.Text.Json.Serialization.JsonPropertyName("U1")] public FSharpOption<string> Custom1 { get { return custom1; } set { custom1 = value; } }

            /// <summary>
            /// ZRESY 刀架刀片
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 24)]
            [System.Text.Json.Serialization.JsonPropertyName("U2")] public FSharpOption<string> Custom2 { get { return custom2; } set { custom2 = value; } }

            /// <summary>
            /// ZRACE1 滚道
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 25)]
            [System.Text.Json.Serialization.JsonPropertyName("U3")] public FSharpOption<string> Custom3 { get { return custom3; } set { custom3 = value; } }

            /// <summary>
            /// ZRACE2 丝母
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 26)]
            [System.Text.Json.Serialization.JsonPropertyName("U4")] public FSharpOption<string> Custom4 { get { return custom4; } set { custom4 = value; } }

            /// <summary>
            /// ZSZYT
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 27)]
            [System.Text.Json.Serialization.JsonPropertyName("U5")] public FSharpOption<string> Custom5 { get { return custom5; } set { custom5 = value; } }

            /// <summary>
            /// ZJHYT
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 28)]
            [System.Text.Json.Serialization.JsonPropertyName("U6")] public FSharpOption<string> Custom6 { get { return custom6; } set { custom6 = value; } }

            /// <summary>
            /// ZDQN 底切槽数
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 29)]
            [System.Text.Json.Serialization.JsonPropertyName("U7")] public FSharpOption<string> Custom7 { get { return custom7; } set { custom7 = value; } }

            /// <summary>
            /// ZDQD
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 30)]
            [System.Text.Json.Serialization.JsonPropertyName("U8")] public FSharpOption<string> Custom8 { get { return custom8; } set { custom8 = value; } }

            /// <summary>
            /// ZQGCS 前导角
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 31)]
            [System.Text.Json.Serialization.JsonPropertyName("U9")] public FSharpOption<string> Custom9 { get { return custom9; } set { custom9 = value; } }

            /// <summary>
            /// CHART
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 32)]
            public short Following { get { return followCount; } set { followCount = value; } }

            /// <summary>
            /// ZGG 包装规格
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 33)]
            public FSharpOption<int> PackageSize { get { return packageSize; } set { packageSize = value; } }

            /// <summary>
            /// ZJLZL 重量
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 34)]
            public double Weight { get { return weight; } set { weight = value; } }

            /// <summary>
            /// ERDAT
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 35)]
            public FSharpOption<DateTime> Gdate { get { return groupDate; } set { groupDate = value; } }

            /// <summary>
            /// Udate
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 36)]
            public FSharpOption<DateTime> Umdate { get { return updateDate; } set { updateDate = value; } }

            /// <summary>
            /// ERNAM
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 37)]
            public string Gsign { get { return groupSign; } set { groupSign = value; } }

            /// <summary>
            /// UZNAM
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 38)]
            public string Usign { get { return userSign; } set { userSign = value; } }

            /// <summary>
            /// DynamicDependency tells the IL trimmer to keep all public and non-public fields and
            /// properties of PartCuo whenever this constructor is kept. Reflection-based JSON
            /// serialization and the '%+A' printer can then still find them in a trimmed app.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
                System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(PartCuo)
            )]
            public PartCuo(
                int id,
                int nr,
                string mid,
                FSharpOption<string> uid,
                FSharpOption<int> unr,
                FSharpOption<string> descript,
                FSharpOption<string> design,
                FSharpOption<string> sort,
                FSharpOption<string> adapt,
                int wearPart,
                FSharpOption<int> uclass,
                bool uactiv,
                double dmc,
                double clength,
                double length,
                FSharpOption<double> cradius,
                FSharpOption<double> cmainArc,
                FSharpOption<string> urem,
                FSharpOption<string> rem1,
                FSharpOption<string> rem2,
                FSharpOption<string> dinnorm,
                FSharpOption<string> isonorm,
                bool cutter,
                FSharpOption<string> u1,
                FSharpOption<string> u2,
                FSharpOption<string> u3,
                FSharpOption<string> u4,
                FSharpOption<string> u5,
                FSharpOption<string> u6,
                FSharpOption<string> u7,
                FSharpOption<string> u8,
                FSharpOption<string> u9,
                short following,
                FSharpOption<int> packageSize,
                double weight,
                FSharpOption<DateTime> gdate,
                FSharpOption<DateTime> umdate,
                string gsign,
                string usign)
            {
                // Each argument is stored through its property in the same order as the
                // CompilationMapping indexes 0 to 38. Several parameter names follow the JSON
                // names, not the property names: nr for Number, unr for ExternalNumber, dmc for
                // Diameter and u1 to u9 for Custom1 to Custom9. A positional call must follow this
                // list exactly, because neighbouring parameters often share a type and a swap
                // would still compile.
                this.Id = id;
                this.Number = nr;
                this.Mid = mid;
                // uid feeds the Uid property, whose backing field is externalId.
                this.Uid = uid;
                this.ExternalNumber = unr;
                this.Descript = descript;
                this.Design = design;
                this.Sort = sort;
                this.Adapt = adapt;
                this.WearPart = wearPart;
                // uclass and uactiv land in classCode and isActive through Uclass and Uactiv.
                this.Uclass = uclass;
                this.Uactiv = uactiv;
                // dmc becomes Diameter, which is serialized as "Dmc".
                this.Diameter = dmc;
                this.Clength = clength;
                this.Length = length;
                this.Cradius = cradius;
                this.CmainArc = cmainArc;
                this.Urem = urem;
                this.Rem1 = rem1;
                this.Rem2 = rem2;
                this.Dinnorm = dinnorm;
                this.Isonorm = isonorm;
                this.Cutter = cutter;
                // u1 to u9 become Custom1 to Custom9, serialized as "U1" to "U9".
                this.Custom1 = u1;
                this.Custom2 = u2;
                this.Custom3 = u3;
                this.Custom4 = u4;
                this.Custom5 = u5;
                this.Custom6 = u6;
                this.Custom7 = u7;
                this.Custom8 = u8;
                this.Custom9 = u9;
                // following lands in followCount through the Following property.
                this.Following = following;
                this.PackageSize = packageSize;
                this.Weight = weight;
                this.Gdate = gdate;
                this.Umdate = umdate;
                this.Gsign = gsign;
                this.Usign = usign;
            }

            /// <summary>
            /// Used by the CLIMutable pattern and by serializers that create an empty object and
            /// then set properties. Here every option and string field stays null and every number
            /// stays zero. That differs from defaultValue, where Mid, Gsign and Usign are empty
            /// strings and PackageSize is Some 0.
            /// </summary>
            public PartCuo()
            {
            }

            public override string ToString()
            {
                // Formats the whole record with F#'s structured '%+A' printer, so the text lists
                // the fields by name with their option values.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PartCuo, string>>(
                    new PrintfFormat<FSharpFunc<PartCuo, string>, Unit, string, string, PartCuo>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by Id ascending, and asks Comparers.BriefEquality.ComparePartHeaders for the
            /// result only when the Ids are equal. Id therefore always outranks every other field
            /// in a sort.
            /// </summary>
            public int CompareTo(PartCuo obj)
            {
                if (this != (null)) //同类型，非空
                {
                    // A non-null instance sorts after a null argument, so the method returns 1
                    // when obj is null.
                    if (obj != null)
                    {
                        //具体对比字段
                        int num = 0; //临时变量
                        // The Ids are compared with relational operators instead of subtraction,
                        // so extreme values such as int.MinValue against 1 cannot overflow into
                        // the wrong sign.
                        var thisf = Id;
                        var objf = obj.Id;
                        // The conditional binds as thisf > objf ? 1 : (0 - (thisf < objf ? 1 : 0))
                        // and yields 1, -1 or 0. For example, Id 3 against 5 gives 0 - 1 = -1, Id
                        // 9 against 5 gives 1, and 7 against 7 gives 0 - 0 = 0.
                        num = thisf > objf ? 1 : 0 - (thisf < objf ? 1 : 0);
                        // Both nonzero branches return num unchanged, so only a tie on Id falls
                        // through to the helper.
                        if (num < 0)
                        {
                            return num;
                        }
                        else if (num > 0)
                        {
                            return num;
                        }

                        // Reached only when the Ids match; the helper's result is returned as is.
                        return Comparers.BriefEquality.ComparePartHeaders(this, obj, null);
                    }

                    return 1;
                }
                else if (obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Non-generic IComparable entry point. The cast throws InvalidCastException for any
            /// object that is not a PartCuo, while a null argument casts to null and the typed
            /// overload returns 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((PartCuo)obj);
            }

            /// <summary>
            /// Uses the same Id-first ordering as CompareTo(PartCuo). A tie on Id is resolved by
            /// ComparePartHeader with the caller's IComparer, so structural comparison can apply
            /// that comparer to the remaining fields.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                // The cast happens before any check, so a non-PartCuo argument throws here, just
                // as it does in the single-argument object overload.
                PartCuo newObj = (PartCuo)(obj);
                if (this != (null)) //同类型，非空
                {
                    if ((PartCuo)(obj) != null)
                    {
                        //具体对比字段
                        int num = 0; //临时变量
                        var thisf = Id;
                        var objf = newObj.Id;
                        // Same three-way sign as in CompareTo(PartCuo); for example, Id 2 against
                        // 2 gives 0 and moves on to the comparer-based helper.
                        num = thisf > objf ? 1 : 0 - (thisf < objf ? 1 : 0);
                        if (num < 0)
                        {
                            return num;
                        }
                        else if (num > 0)
                        {
                            return num;
                        }

                        // The caller's comparer is passed through together with both instances.
                        return Comparers.BriefEquality.ComparePartHeader(comp, this, newObj, null);
                    }

                    return 1;
                }
                else if ((PartCuo)(obj) != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Structural hash used through IStructuralEquatable. Whatever GetPartHashCode combines
            /// must agree with both Equals overloads, because two objects that are equal must
            /// produce the same hash.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != (null)) //同类型，非空
                {
                    return Comparers.BriefEquality.GetPartHashCode(comp, this, null);
                }

                return 0;
            }

            /// <summary>
            /// The ordinary hash goes through the structural one with F#'s GenericEqualityComparer.
            /// Dictionary and HashSet keys therefore get the same hash that F# structural code
            /// sees.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return
                    GetHashCode(LanguagePrimitives
                        .GenericEqualityComparer);
            }

            /// <summary>
            /// Structural equality with a supplied comparer. Id and Number are compared directly
            /// and Mid ordinally, then Uid, ExternalNumber and Descript are compared through comp.
            /// Only if all six match is PartEquals asked about the remaining fields, and the first
            /// mismatch returns false without looking further.
            /// </summary>
            public bool Equals(PartCuo obj, IEqualityComparer comp)
            {
                if (this != (null)) //同类型，非空
                {
                    if (obj != null)
                    {
                        //具体对比字段
                        if (Id == obj.Id)
                        {
                            if (Number == obj.Number)
                            {
                                // The ordinal comparison makes "ABC" and "abc" different, while
                                // two null Mid values count as equal.
                                if (string.Equals(Mid, obj.Mid, StringComparison.Ordinal))
                                {
                                    // Since null stands for None, two None values compare equal
                                    // here, and None never equals a Some.
                                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Uid,
                                            obj.Uid))
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp,
                                                ExternalNumber, obj.ExternalNumber))
                                        {
                                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(
                                                    comp, Descript, obj.Descript))
                                            {
                                                // PartEquals receives the same comparer and decides
                                                // every field after Descript.
                                                return Comparers.BriefEquality.PartEquals(this, obj, comp, null);
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }

                    // A non-null instance never equals a null argument.
                    return false;
                }
                else
                {
                    return !(obj != null);
                }
            }

            /// <summary>
            /// Non-generic structural entry point. Any object that is not a PartCuo, including
            /// null, gives false instead of throwing, unlike CompareTo(object), which casts.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                var thisco = this; //not null
                // The type pattern both filters the argument and binds the typed value for the
                // comparer-aware overload.
                return (obj is PartCuo newObj) ? (thisco.Equals(newObj, comp)) : (false);
            }

            /// <summary>
            /// This expression-bodied static property builds a new instance on every read, so a
            /// caller may change the result without affecting later reads. Every option field is
            /// None except PackageSize, which is Some 0, every number is zero, and Mid, Gsign and
            /// Usign are empty strings rather than null.
            /// </summary>
            public static PartCuo defaultValue => new(
                id: 0,
                nr: 0,
                mid: "",
                uid: (FSharpOption<string>)null!,
                unr: (FSharpOption<int>)null!,
                descript: (FSharpOption<string>)null!,
                design: (FSharpOption<string>)null!,
                sort: (FSharpOption<string>)null!,
                adapt: (FSharpOption<string>)null!,
                wearPart: 0,
                uclass: (FSharpOption<int>)null!,
                uactiv: false,
                dmc: 0.0,
                clength: 0.0,
                length: 0.0,
                cradius: (FSharpOption<double>)null!,
                cmainArc: (FSharpOption<double>)null!,
                urem: (FSharpOption<string>)null!,
                rem1: (FSharpOption<string>)null!,
                rem2: (FSharpOption<string>)null!,
                dinnorm: (FSharpOption<string>)null!,
                isonorm: (FSharpOption<string>)null!,
                cutter: false,
                u1: (FSharpOption<string>)null!,
                u2: (FSharpOption<string>)null!,
                u3: (FSharpOption<string>)null!,
                u4: (FSharpOption<string>)null!,
                u5: (FSharpOption<string>)null!,
                u6: (FSharpOption<string>)null!,
                u7: (FSharpOption<string>)null!,
                u8: (FSharpOption<string>)null!,
                u9: (FSharpOption<string>)null!,
                following: 0,
                packageSize: FSharpOption<int>.Some(0),
                weight: 0.0,
                gdate: (FSharpOption<DateTime>)null!,
                umdate: (FSharpOption<DateTime>)null!,
                gsign: "",
                usign: "");

            /// <summary>
            /// IEquatable equality, used by generic collections. It checks the same six leading
            /// fields as the comparer overload, then Design and Sort inline, before ArePartsEqual
            /// decides the rest. Options are compared with F#'s ER equality, under which NaN equals
            /// NaN, instead of a supplied comparer.
            /// </summary>
            public bool Equals(PartCuo obj)
            {
                if (this != (null)) //同类型，非空
                {
                    if (obj != null)
                    {
                        //具体对比字段
                        if (Id == obj.Id)
                        {
                            if (Number == obj.Number)
                            {
                                // Mid is again compared ordinally, so a difference in case alone
                                // makes the parts unequal.
                                if (string.Equals(Mid, obj.Mid, StringComparison.Ordinal))
                                {
                                    // Compares the option contents: None (null) equals only None,
                                    // and Some "x" equals only Some "x".
                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Uid, obj.Uid))
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(ExternalNumber,
                                                obj.ExternalNumber))
                                        {
                                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Descript,
                                                    obj.Descript))
                                            {
                                                // Design and Sort are checked here but are not among
                                                // the inline checks of the comparer-based overload.
                                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Design,
                                                        obj.Design))
                                                {
                                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Sort,
                                                            obj.Sort))
                                                    {
                                                        // Reached only after all eight inline checks pass;
                                                        // the helper decides the remaining fields.
                                                        return Comparers.BriefEquality.ArePartsEqual(this, obj, null);
                                                    }

                                                    return false;
                                                }
                                                else
                                                {
                                                    return false;
                                                }
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }

                    // As in the comparer overload, a non-null instance never equals a null
                    // argument.
                    return false;
                }
                else
                {
                    return !(obj != null);
                }
            }

            /// <summary>
            /// The Object.Equals override delegates to the typed overload for a PartCuo and returns
            /// false for null or any other type. It is sealed, like GetHashCode, so the pair cannot
            /// be overridden separately in this sealed class.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                return (obj is PartCuo newObj) ? (this.Equals(newObj)) : (false);
            }
        }
    }
}

/*
 * Implements field-by-field equality for several record types: PartCuo, ToolCuo, ToolListCuo,
 * ToolListToolUpdateDto, CutDataCuo and PartBrief. Each comparison splits its field list across a
 * chain of methods. The entry method checks its own fields and, only if all match, hands the same
 * pair to the next method, down to a last link that returns the final field test. The chains are
 * ArePartsEqual → ArePartDimensionsEqual → ArePartHeadersEqual → ArePartDetailsEqual,
 * AreToolsEqual → AreToolSettingsEqual → AreToolMetricsEqual → AreToolDetailsEqual,
 * AreToolUpdatesEqual → AreToolUpdateFieldsEqual, AreCutDataEqual → AreCutDataMeasuresEqual →
 * AreCutDataDetailsEqual, and ArePartBriefsEqual → ArePartBriefNamesEqual. AreToolListsEqual
 * stands alone. The first mismatch returns false at once, so later fields and later links are
 * never read for that pair.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Share.Tool;

namespace Comparers
{
	internal static partial class BriefEquality
	{
		/// <summary>
		/// Last link of the PartCuo chain, reached from ArePartHeadersEqual once every earlier
		/// field has matched. Its result is the result of the whole part comparison.
		/// </summary>
		internal static bool ArePartDetailsEqual(PartCuo @this, PartCuo obj, Unit unitVar)
		{
			// Option fields are compared with F# equality-relation semantics. None against None is
			// equal, None against Some is not, and two Some values are compared by their contents.
			if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.custom9, obj.custom9))
			{
				if (@this.followCount == obj.followCount)
				{
					if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.packageSize, obj.packageSize))
					{
						double d = @this.weight;
						double d2 = obj.weight;
						// This test counts two doubles as equal when == holds or when both are
						// NaN. For example, NaN vs NaN gives true through the second branch, NaN
						// vs 2.5 gives false, and 0.0 vs -0.0 gives true because == treats them as
						// equal.
						if ((d == d2) ? true : ((d != d) ? (d2 != d2) : false))
						{
							if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(@this.groupDate, obj.groupDate))
							{
								if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(@this.updateDate, obj.updateDate))
								{
									// The static string.Equals does an ordinal comparison and
									// tolerates null. Two nulls are equal, but null and "" are
									// not.
									if (string.Equals(@this.groupSign, obj.groupSign))
									{
										// Reaching this return means every earlier PartCuo field
										// matched, so userSign alone decides the outcome.
										return string.Equals(@this.userSign, obj.userSign);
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

		/// <summary>
		/// Third link of the PartCuo chain. It checks hasCutter and then the eight custom string
		/// options in numeric order before delegating to the details step.
		/// </summary>
		internal static bool ArePartHeadersEqual(PartCuo @this, PartCuo obj, Unit unitVar)
		{
			if (@this.hasCutter == obj.hasCutter)
			{
				if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.custom1, obj.custom1))
				{
					if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.custom2, obj.custom2))
					{
						if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.custom3, obj.custom3))
						{
							if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.custom4, obj.custom4))
							{
								if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.custom5, obj.custom5))
								{
									if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.custom6, obj.custom6))
									{
										if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.custom7, obj.custom7))
										{
											if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.custom8, obj.custom8))
											{
												// The Unit argument is passed as null. Whatever
												// ArePartDetailsEqual returns becomes the result
												// here and in every caller above.
												return BriefEquality.ArePartDetailsEqual(@this, obj, null);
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

		/// <summary>
		/// Second link of the PartCuo chain, reached from ArePartsEqual. It starts with the raw
		/// length double, then checks the double options, the remark options and the two
		/// standard-name options.
		/// </summary>
		internal static bool ArePartDimensionsEqual(PartCuo @this, PartCuo obj, Unit unitVar)
		{
			double d = @this.length;
			double d2 = obj.length;
			// Same NaN-aware test as in the details step. Two parts whose length is NaN still
			// pass, while plain == would reject them.
			if ((d == d2) ? true : ((d != d) ? (d2 != d2) : false))
			{
				// Under equality-relation semantics, Some NaN against Some NaN counts as equal,
				// which keeps the optional doubles consistent with the inline NaN test above.
				if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<double>>(@this.cornerRadius, obj.cornerRadius))
				{
					if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<double>>(@this.mainArc, obj.mainArc))
					{
						if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.remarkText, obj.remarkText))
						{
							if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.remark1, obj.remark1))
							{
								if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.remark2, obj.remark2))
								{
									if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.dinStandard, obj.dinStandard))
									{
										if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.isoStandard, obj.isoStandard))
										{
											// Every dimension field has matched, so the outcome
											// now depends on the header and detail fields further
											// down the chain.
											return BriefEquality.ArePartHeadersEqual(@this, obj, null);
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

		/// <summary>
		/// Entry point for comparing two PartCuo values. It checks adapt, wearPart, classCode,
		/// isActive, diameter and cutLength, then passes to the dimensions step. For example, two
		/// parts that differ only in custom5 get through this method and the dimensions step and
		/// fail inside ArePartHeadersEqual.
		/// </summary>
		internal static bool ArePartsEqual(PartCuo @this, PartCuo obj, Unit unitVar)
		{
			if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.adapt, obj.adapt))
			{
				if (@this.wearPart == obj.wearPart)
				{
					if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.classCode, obj.classCode))
					{
						if (@this.isActive == obj.isActive)
						{
							double d = @this.diameter;
							double d2 = obj.diameter;
							// The NaN-aware double test is applied to diameter first. The locals d
							// and d2 are then reused for cutLength.
							if ((d == d2) ? true : ((d != d) ? (d2 != d2) : false))
							{
								d = @this.cutLength;
								d2 = obj.cutLength;
								if ((d == d2) ? true : ((d != d) ? (d2 != d2) : false))
								{
									// A true result needs every field in all four PartCuo methods
									// to match.
									return BriefEquality.ArePartDimensionsEqual(@this, obj, null);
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

		/// <summary>
		/// Last link of the ToolCuo chain, reached from AreToolMetricsEqual. Here float is
		/// System.Single, so the angle and radius options hold single-precision values.
		/// </summary>
		internal static bool AreToolDetailsEqual(ToolCuo @this, ToolCuo obj, Unit unitVar)
		{
			// Option comparison follows equality-relation rules, so a Some NaN on both sides is
			// equal and None on both sides is equal.
			if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<float>>(@this.startRadius, obj.startRadius))
			{
				if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<float>>(@this.entryAngle, obj.entryAngle))
				{
					if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<float>>(@this.exitAngle, obj.exitAngle))
					{
						if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.annotation1, obj.annotation1))
						{
							if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.annotation2, obj.annotation2))
							{
								if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.annotation3, obj.annotation3))
								{
									if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(@this.createdDate, obj.createdDate))
									{
										if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(@this.modifiedDate, obj.modifiedDate))
										{
											// groupCode and machineCode are plain strings compared
											// ordinally, with two nulls counted as equal.
											if (string.Equals(@this.groupCode, obj.groupCode))
											{
												return string.Equals(@this.machineCode, obj.machineCode);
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

		/// <summary>
		/// Third link of the ToolCuo chain. It compares nine optional single-precision measurements
		/// in a fixed order before handing off to the details step.
		/// </summary>
		internal static bool AreToolMetricsEqual(ToolCuo @this, ToolCuo obj, Unit unitVar)
		{
			if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<float>>(@this.rightCollar, obj.rightCollar))
			{
				if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<float>>(@this.leftCollar, obj.leftCollar))
				{
					if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<float>>(@this.cornerRadius, obj.cornerRadius))
					{
						if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<float>>(@this.mainArcLength, obj.mainArcLength))
						{
							if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<float>>(@this.arcLength, obj.arcLength))
							{
								if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<float>>(@this.pitch, obj.pitch))
								{
									if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<float>>(@this.lengthValue, obj.lengthValue))
									{
										if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<float>>(@this.startX, obj.startX))
										{
											if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<float>>(@this.startZ, obj.startZ))
											{
												// Reached only when all nine measurements match. The
												// remaining annotation, date and code fields are
												// checked by AreToolDetailsEqual.
												return BriefEquality.AreToolDetailsEqual(@this, obj, null);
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

		/// <summary>
		/// Second link of the ToolCuo chain, reached from AreToolsEqual. weight and price are raw
		/// doubles and use the inline NaN-aware test. The rest of the fields here are options.
		/// </summary>
		internal static bool AreToolSettingsEqual(ToolCuo @this, ToolCuo obj, Unit unitVar)
		{
			double d = @this.weight;
			double d2 = obj.weight;
			if ((d == d2) ? true : ((d != d) ? (d2 != d2) : false))
			{
				d = @this.price;
				d2 = obj.price;
				// The locals d and d2 now hold price values. NaN on both sides passes, NaN on one
				// side fails.
				if ((d == d2) ? true : ((d != d) ? (d2 != d2) : false))
				{
					if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.remark, obj.remark))
					{
						if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.toolNumber, obj.toolNumber))
						{
							if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<float>>(@this.diameter, obj.diameter))
							{
								if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<float>>(@this.cutLength, obj.cutLength))
								{
									// Only after these settings match is the metrics step called,
									// so a weight mismatch skips every later method.
									return BriefEquality.AreToolMetricsEqual(@this, obj, null);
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

		/// <summary>
		/// Entry point for comparing two ToolCuo values. It compares the number and text options,
		/// then coolant and centerCut with ==, then moves on to the settings step.
		/// </summary>
		internal static bool AreToolsEqual(ToolCuo @this, ToolCuo obj, Unit unitVar)
		{
			if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.machineNumber, obj.machineNumber))
			{
				if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.classNumber, obj.classNumber))
				{
					if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.descript, obj.descript))
					{
						if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.design, obj.design))
						{
							if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.sort, obj.sort))
							{
								if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.oldName, obj.oldName))
								{
									if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.keyWord, obj.keyWord))
									{
										// coolant and centerCut are compared with plain == rather
										// than option equality, so they take no None case.
										if (@this.coolant == obj.coolant)
										{
											if (@this.centerCut == obj.centerCut)
											{
												return BriefEquality.AreToolSettingsEqual(@this, obj, null);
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

		/// <summary>
		/// Compares two ToolListCuo values in one method without delegating. It checks fields ki
		/// through kr in order and returns false at the first mismatch.
		/// </summary>
		internal static bool AreToolListsEqual(ToolListCuo @this, ToolListCuo obj, Unit unitVar)
		{
			if (@this.ki == obj.ki)
			{
				if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.kj, obj.kj))
				{
					// kk, kq and kr are compared with ordinal string.Equals. The other fields go
					// through option or direct equality.
					if (string.Equals(@this.kk, obj.kk))
					{
						if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.kl, obj.kl))
						{
							if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.km, obj.km))
							{
								if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.kn, obj.kn))
								{
									if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(@this.ko, obj.ko))
									{
										if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(@this.kp, obj.kp))
										{
											if (string.Equals(@this.kq, obj.kq))
											{
												// The last field decides the result once all earlier
												// list fields have matched.
												return string.Equals(@this.kr, obj.kr);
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

		/// <summary>
		/// Last link of the ToolListToolUpdateDto chain, reached from AreToolUpdatesEqual. It
		/// compares the second and third diameters, the heights, speed, size, revolver, station and
		/// orientation, all as options.
		/// </summary>
		internal static bool AreToolUpdateFieldsEqual(ToolListToolUpdateDto @this, ToolListToolUpdateDto obj, Unit unitVar)
		{
			if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.diameter2, obj.diameter2))
			{
				if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.diameter3, obj.diameter3))
				{
					if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.height, obj.height))
					{
						if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.height2, obj.height2))
						{
							if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.height3, obj.height3))
							{
								// speed and revolver are options over short and size is an option
								// over double. Each is compared by value inside Some.
								if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<short>>(@this.speed, obj.speed))
								{
									if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<double>>(@this.size, obj.size))
									{
										if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<short>>(@this.revolver, obj.revolver))
										{
											if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.station, obj.station))
											{
												// orientation is the final field, so its comparison
												// alone gives the result once everything before it
												// has matched.
												return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.orientation, obj.orientation);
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

		/// <summary>
		/// Entry point for comparing two ToolListToolUpdateDto values. toolNr is compared directly,
		/// and the optional fields follow in order before the remaining fields step.
		/// </summary>
		internal static bool AreToolUpdatesEqual(ToolListToolUpdateDto @this, ToolListToolUpdateDto obj, Unit unitVar)
		{
			if (@this.toolNr == obj.toolNr)
			{
				// movePosDown is an optional bool, so None, Some true and Some false are three
				// distinct values here.
				if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<bool>>(@this.movePosDown, obj.movePosDown))
				{
					if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.type, obj.type))
					{
						if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.rem, obj.rem))
						{
							if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.how, obj.how))
							{
								if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<double>>(@this.time, obj.time))
								{
									if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<double>>(@this.operatingTime, obj.operatingTime))
									{
										if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<double>>(@this.toolQuantity, obj.toolQuantity))
										{
											if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.diameter, obj.diameter))
											{
												// Every field checked here has matched, so the
												// dimensional and placement fields decide the rest.
												return BriefEquality.AreToolUpdateFieldsEqual(@this, obj, null);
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

		/// <summary>
		/// Last link of the CutDataCuo chain, reached from AreCutDataMeasuresEqual. feedRate,
		/// length and toolCorrection are raw single-precision values and use the NaN-aware test,
		/// while teeth and metric use ==.
		/// </summary>
		internal static bool AreCutDataDetailsEqual(CutDataCuo @this, CutDataCuo obj, Unit unitVar)
		{
			float num = @this.feedRate;
			float num2 = obj.feedRate;
			// The locals num and num2 are reused for each single-precision field in turn. A NaN on
			// both sides passes, and a NaN on one side fails.
			if ((num == num2) ? true : ((num != num) ? (num2 != num2) : false))
			{
				if (@this.teeth == obj.teeth)
				{
					num = @this.length;
					num2 = obj.length;
					if ((num == num2) ? true : ((num != num) ? (num2 != num2) : false))
					{
						num = @this.toolCorrection;
						num2 = obj.toolCorrection;
						if ((num == num2) ? true : ((num != num) ? (num2 != num2) : false))
						{
							if (@this.metric == obj.metric)
							{
								// coolentType and typeOfCut are integer options. None on both
								// sides matches, and None against Some 0 does not.
								if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.coolentType, obj.coolentType))
								{
									return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.typeOfCut, obj.typeOfCut);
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

		/// <summary>
		/// Second link of the CutDataCuo chain. It compares four single-precision rates and
		/// measures with the NaN-aware test, then spindleSpeed with ==.
		/// </summary>
		internal static bool AreCutDataMeasuresEqual(CutDataCuo @this, CutDataCuo obj, Unit unitVar)
		{
			float num = @this.cuttingSpeed;
			float num2 = obj.cuttingSpeed;
			if ((num == num2) ? true : ((num != num) ? (num2 != num2) : false))
			{
				num = @this.feedPerTooth;
				num2 = obj.feedPerTooth;
				if ((num == num2) ? true : ((num != num) ? (num2 != num2) : false))
				{
					num = @this.time;
					num2 = obj.time;
					if ((num == num2) ? true : ((num != num) ? (num2 != num2) : false))
					{
						num = @this.power;
						num2 = obj.power;
						if ((num == num2) ? true : ((num != num) ? (num2 != num2) : false))
						{
							if (@this.spindleSpeed == obj.spindleSpeed)
							{
								// Control reaches the details step only when all five measure
								// fields match.
								return BriefEquality.AreCutDataDetailsEqual(@this, obj, null);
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

		/// <summary>
		/// Entry point for comparing two CutDataCuo values. It checks matClassNumber, then
		/// cutDepth, radialWidth and diameter with the NaN-aware test, then the remark option. For
		/// example, two entries that differ only in power pass this method and fail in
		/// AreCutDataMeasuresEqual.
		/// </summary>
		internal static bool AreCutDataEqual(CutDataCuo @this, CutDataCuo obj, Unit unitVar)
		{
			if (@this.matClassNumber == obj.matClassNumber)
			{
				float num = @this.cutDepth;
				float num2 = obj.cutDepth;
				if ((num == num2) ? true : ((num != num) ? (num2 != num2) : false))
				{
					num = @this.radialWidth;
					num2 = obj.radialWidth;
					if ((num == num2) ? true : ((num != num) ? (num2 != num2) : false))
					{
						num = @this.diameter;
						num2 = obj.diameter;
						if ((num == num2) ? true : ((num != num) ? (num2 != num2) : false))
						{
							if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.remark, obj.remark))
							{
								// Reached only after the remark option matches. The remaining rate
								// and detail fields are checked further down the chain.
								return BriefEquality.AreCutDataMeasuresEqual(@this, obj, null);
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

		/// <summary>
		/// Last link of the PartBrief chain, reached from ArePartBriefsEqual. It compares u1
		/// through u9 as ordinal strings, then the optional list of site parts.
		/// </summary>
		internal static bool ArePartBriefNamesEqual(PartBrief @this, PartBrief obj, Unit unitVar)
		{
			if (string.Equals(@this.u1, obj.u1))
			{
				if (string.Equals(@this.u2, obj.u2))
				{
					if (string.Equals(@this.u3, obj.u3))
					{
						if (string.Equals(@this.u4, obj.u4))
						{
							if (string.Equals(@this.u5, obj.u5))
							{
								if (string.Equals(@this.u6, obj.u6))
								{
									if (string.Equals(@this.u7, obj.u7))
									{
										if (string.Equals(@this.u8, obj.u8))
										{
											if (string.Equals(@this.u9, obj.u9))
											{
												// An F# list is compared element by element in
												// order. Lists of different length are unequal, and
												// so are the same items in a different order. None
												// on both sides is equal.
												return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<FSharpList<LanriNor.Share.SitePart.SitePartBrief>>>(@this.siteParts, obj.siteParts);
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

		/// <summary>
		/// Entry point for comparing two PartBrief values. Unlike the other record types, these
		/// fields use Nullable rather than F# options. Two instances without a value are equal, and
		/// one without a value never equals one with a value.
		/// </summary>
		internal static bool ArePartBriefsEqual(PartBrief @this, PartBrief obj, Unit unitVar)
		{
			if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<double?>(@this.cradius, obj.cradius))
			{
				if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<double?>(@this.cmainArc, obj.cmainArc))
				{
					if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<bool?>(@this.uactiv, obj.uactiv))
					{
						if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<bool?>(@this.cutter, obj.cutter))
						{
							if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int?>(@this.wearPart, obj.wearPart))
							{
								if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTime?>(@this.umdate, obj.umdate))
								{
									if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTime?>(@this.gdate, obj.gdate))
									{
										// infoLink2 is a plain string compared ordinally before
										// the optional history list.
										if (string.Equals(@this.infoLink2, obj.infoLink2))
										{
											// rcparts is an optional F# list, compared element by
											// element in order, like siteParts in the names step.
											if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<FSharpList<LanriNor.Share.RCHistory>>>(@this.rcparts, obj.rcparts))
											{
												return BriefEquality.ArePartBriefNamesEqual(@this, obj, null);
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
	}
}

/*
 * Orders state-target cases and history records field by field, and maps short state codes to
 * display values. The state-target comparers switch on the case tag of the left operand and
 * compare the int item of both operands. The history comparers walk a fixed field sequence and
 * stop at the first field that differs. The two FSharpFunc subclasses each expose a shared
 * Instance that turns a state code into either a pair of CSS variable references or a one-letter
 * string.
 */
namespace Comparers;

internal static class CompareHelpers
{
    /// <summary>
    /// Both arguments must hold the same case, because the right operand is cast to the left
    /// operand's case type and a mismatch throws InvalidCastException. Tags 0 to 3 select Part,
    /// Tool, ToolList and NCFolder, and every other tag is handled as NCFile. Within a case only
    /// the int item is compared, so the result is always -1, 0 or 1.
    /// </summary>
    internal static int CompareStateTargets(global::LanriNor.Share.RCStateTarget __this, global::LanriNor.Share.RCStateTarget obj, Microsoft.FSharp.Core.Unit unitVar)
    {
        switch (__this.Tag)
        {
            case 0:
                {
                    global::LanriNor.Share.RCStateTarget.Part part = (global::LanriNor.Share.RCStateTarget.Part)__this;
                    global::LanriNor.Share.RCStateTarget.Part y = (global::LanriNor.Share.RCStateTarget.Part)obj;
                    // Subtracting two 0/1 flags gives the sign without subtracting the items
                    // themselves, which could overflow (int.MinValue minus 1, for example). For
                    // items 3 and 7 this gives 0 - 1 = -1, and for 7 and 7 it gives 0.
                    return ((part.item > y.item) ? 1 : 0) - ((part.item < y.item) ? 1 : 0);
                }
            case 1:
                {
                    global::LanriNor.Share.RCStateTarget.Tool tool = (global::LanriNor.Share.RCStateTarget.Tool)__this;
                    global::LanriNor.Share.RCStateTarget.Tool y2 = (global::LanriNor.Share.RCStateTarget.Tool)obj;
                    return ((tool.item > y2.item) ? 1 : 0) - ((tool.item < y2.item) ? 1 : 0);
                }
            case 2:
                {
                    global::LanriNor.Share.RCStateTarget.ToolList toolList = (global::LanriNor.Share.RCStateTarget.ToolList)__this;
                    global::LanriNor.Share.RCStateTarget.ToolList y3 = (global::LanriNor.Share.RCStateTarget.ToolList)obj;
                    return ((toolList.item > y3.item) ? 1 : 0) - ((toolList.item < y3.item) ? 1 : 0);
                }
            case 3:
                {
                    global::LanriNor.Share.RCStateTarget.NCFolder nCFolder = (global::LanriNor.Share.RCStateTarget.NCFolder)__this;
                    global::LanriNor.Share.RCStateTarget.NCFolder y4 = (global::LanriNor.Share.RCStateTarget.NCFolder)obj;
                    return ((nCFolder.item > y4.item) ? 1 : 0) - ((nCFolder.item < y4.item) ? 1 : 0);
                }
            // Tag 4, and any value not listed above, lands here and is read as NCFile.
            default:
                {
                    global::LanriNor.Share.RCStateTarget.NCFile nCFile = (global::LanriNor.Share.RCStateTarget.NCFile)__this;
                    global::LanriNor.Share.RCStateTarget.NCFile y5 = (global::LanriNor.Share.RCStateTarget.NCFile)obj;
                    return ((nCFile.item > y5.item) ? 1 : 0) - ((nCFile.item < y5.item) ? 1 : 0);
                }
        }
    }

    /// <summary>
    /// Gives the same results as CompareStateTargets and has the same same-case precondition. The
    /// only difference is that it copies each item into a local before the sign test.
    /// </summary>
    internal static int CompareStateTargetsDirect(global::LanriNor.Share.RCStateTarget __this, global::LanriNor.Share.RCStateTarget objTemp, Microsoft.FSharp.Core.Unit unitVar)
    {
        switch (__this.Tag)
        {
            case 0:
                {
                    global::LanriNor.Share.RCStateTarget.Part part = (global::LanriNor.Share.RCStateTarget.Part)__this;
                    global::LanriNor.Share.RCStateTarget.Part part2 = (global::LanriNor.Share.RCStateTarget.Part)objTemp;
                    int item = part.item;
                    int item2 = part2.item;
                    return ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
                }
            case 1:
                {
                    global::LanriNor.Share.RCStateTarget.Tool tool = (global::LanriNor.Share.RCStateTarget.Tool)__this;
                    global::LanriNor.Share.RCStateTarget.Tool tool2 = (global::LanriNor.Share.RCStateTarget.Tool)objTemp;
                    int item = tool.item;
                    int item2 = tool2.item;
                    return ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
                }
            case 2:
                {
                    global::LanriNor.Share.RCStateTarget.ToolList toolList = (global::LanriNor.Share.RCStateTarget.ToolList)__this;
                    global::LanriNor.Share.RCStateTarget.ToolList toolList2 = (global::LanriNor.Share.RCStateTarget.ToolList)objTemp;
                    int item = toolList.item;
                    int item2 = toolList2.item;
                    return ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
                }
            case 3:
                {
                    global::LanriNor.Share.RCStateTarget.NCFolder nCFolder = (global::LanriNor.Share.RCStateTarget.NCFolder)__this;
                    global::LanriNor.Share.RCStateTarget.NCFolder nCFolder2 = (global::LanriNor.Share.RCStateTarget.NCFolder)objTemp;
                    int item = nCFolder.item;
                    int item2 = nCFolder2.item;
                    return ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
                }
            default:
                {
                    global::LanriNor.Share.RCStateTarget.NCFile nCFile = (global::LanriNor.Share.RCStateTarget.NCFile)__this;
                    global::LanriNor.Share.RCStateTarget.NCFile nCFile2 = (global::LanriNor.Share.RCStateTarget.NCFile)objTemp;
                    int item = nCFile.item;
                    int item2 = nCFile2.item;
                    return ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
                }
        }
    }

    /// <summary>
    /// A non-zero n (the earlier field's result) is returned unchanged, and the fields are not
    /// compared in that case. Otherwise the order is reasonText, then fromStateCode, then
    /// toStateCode, then userName, and the first field that differs decides.
    /// </summary>
    internal static int CompareHistory(global::LanriNor.Share.RCHistory __this, global::LanriNor.Share.RCHistory obj, int n, Microsoft.FSharp.Core.Unit unitVar)
    {
        if (n != 0) return n;
        // reasonText is an optional string, so it goes through F# generic comparison with the
        // default GenericComparer instead of string.CompareOrdinal. changedOn is not read anywhere
        // in this method.
        int num = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, __this.reasonText, obj.reasonText);
        // Returning on either sign and falling through only on 0 builds the tie-break chain, and
        // any non-zero value is passed back unchanged.
        if (num < 0) return num;
        if (num > 0) return num;
        short num2 = __this.fromStateCode;
        short num3 = obj.fromStateCode;
        // Example: fromStateCode 2 against 5 gives 0 - 1 = -1, so the record with the lower
        // fromStateCode sorts first and the later fields are never read.
        int num4 = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
        if (num4 < 0) return num4;
        if (num4 > 0) return num4;
        num2 = __this.toStateCode;
        short num5 = obj.toStateCode;
        int num6 = ((num2 > num5) ? 1 : 0) - ((num2 < num5) ? 1 : 0);
        if (num6 < 0) return num6;
        if (num6 > 0) return num6;
        // userName is the last tie-breaker. Two records that are equal in every field compared
        // here return 0, even if their changedOn values differ.
        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, __this.userName, obj.userName);
    }

    /// <summary>
    /// Unlike CompareHistory, this one starts with changedOn and takes no carried-in result. comp
    /// is used only for the two optional-string fields, while the date and the state codes are
    /// compared directly.
    /// </summary>
    internal static int CompareHistoryWithComparer(System.Collections.IComparer comp, global::LanriNor.Share.RCHistory __this, global::LanriNor.Share.RCHistory objTemp, Microsoft.FSharp.Core.Unit unitVar)
    {
        // DateTime.Compare orders by tick count alone, so the earlier changedOn sorts first
        // whatever the Kind of either value.
        int num = System.DateTime.Compare(__this.changedOn, objTemp.changedOn);
        if (num < 0) return num;
        if (num > 0) return num;
        int num2 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, __this.reasonText, objTemp.reasonText);
        if (num2 < 0) return num2;
        if (num2 > 0) return num2;
        short num3 = __this.fromStateCode;
        short num4 = objTemp.fromStateCode;
        // Same sign pattern as above: equal fromStateCode values 3 and 3 give 0, and control moves
        // on to toStateCode.
        int num5 = ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
        if (num5 < 0) return num5;
        if (num5 > 0) return num5;
        num3 = __this.toStateCode;
        num4 = objTemp.toStateCode;
        int num6 = ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
        if (num6 < 0) return num6;
        if (num6 > 0) return num6;
        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, __this.userName, objTemp.userName);
    }

    /// <summary>
    /// Maps a state code to a (background, text) pair of CSS var() references. Codes 1 to 4 each
    /// have their own pair, and every other value, including 0 and negatives, gets the
    /// background/text-primary pair. Each call builds a new Tuple.
    /// </summary>
    [System.Serializable]
    internal sealed class PaletteColorSelector : Microsoft.FSharp.Core.FSharpFunc<short, System.Tuple<string, string>>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal PaletteColorSelector()
        {
        }
        
        public override System.Tuple<string, string> Invoke(short State)
        {
            return State switch
            {
                1 => new System.Tuple<string, string>("var(--mud-palette-primary)", "var(--mud-palette-primary-text)"),
                2 => new System.Tuple<string, string>("var(--mud-palette-success)", "var(--mud-palette-success-text)"),
                3 => new System.Tuple<string, string>("var(--mud-palette-error)", "var(--mud-palette-success-text)"),
                4 => new System.Tuple<string, string>("var(--mud-palette-dark)", "var(--mud-palette-dark-text)"),
                _ => new System.Tuple<string, string>("var(--mud-palette-background)", "var(--mud-palette-text-primary)")
            };
        }
        
        /// <summary>
        /// The class holds no state, so this single shared instance serves every caller.
        /// </summary>
        internal static readonly PaletteColorSelector Instance = new PaletteColorSelector();
    }

    /// <summary>
    /// Maps a state code to a one-letter string. Code 1 and any unlisted code both give "E", so "E"
    /// alone does not show which case matched; for example, 3 gives "L" and 9 gives "E".
    /// </summary>
    [System.Serializable]
    internal sealed class LetterCodeSelector : Microsoft.FSharp.Core.FSharpFunc<short, string>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal LetterCodeSelector()
        {
        }
        
        public override string Invoke(short State)
        {
            return State switch
            {
                1 => "E",
                2 => "R",
                3 => "L",
                4 => "A",
                _ => "E"
            };
        }
        
        /// <summary>
        /// Like PaletteColorSelector.Instance, one shared object is enough because the class has no
        /// fields that calls could change.
        /// </summary>
        internal static readonly LetterCodeSelector Instance = new LetterCodeSelector();
    }
}

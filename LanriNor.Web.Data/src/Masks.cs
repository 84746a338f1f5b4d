/*
 * Mask record: a short number, a code and a text, then a long run of string members ending in Cmt,
 * including nine numbered U1cmt to U9cmt, plus collections of MasksSub, Parts, PartsDefaults,
 * PartsValidation and Tools. Nothing here computes a value; each member returns what was last
 * assigned to it.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class Masks
{
    /// <summary>
    /// The key is a short, so it ranges from -32768 to 32767; MasksSub.MaskNr uses the same short
    /// type to refer back to it.
    /// </summary>
    public short Nr { get; set; }

    public string Code { get; set; }

    public string Text { get; set; }

    /// <summary>
    /// Each Cmt member is an independent string that starts as null; none is derived from another,
    /// so adding one means adding another property here.
    /// </summary>
    public string Midcmt { get; set; }

    public string KeyWordCmt { get; set; }

    public string DesignCmt { get; set; }

    public string SortCmt { get; set; }

    public string AdaptCmt { get; set; }

    public string StandardCmt { get; set; }

    public string CutterCmt { get; set; }

    public string AddOnCmt { get; set; }

    public string NameGivingCmt { get; set; }

    public string AdapterCmt { get; set; }

    public string ClutchCmt { get; set; }

    public string MultiCcmt { get; set; }

    public string MatchCcmt { get; set; }

    public string Dmccmt { get; set; }

    public string AdjDmcmt { get; set; }

    public string DmchangeCmt { get; set; }

    public string DmminCmt { get; set; }

    public string DmmaxCmt { get; set; }

    public string ClengthCmt { get; set; }

    public string LengthCmt { get; set; }

    public string ZinfluenceCmt { get; set; }

    public string AdjZcmt { get; set; }

    public string ZminCmt { get; set; }

    public string ZmaxCmt { get; set; }

    public string CwidthCmt { get; set; }

    public string XinfluenceCmt { get; set; }

    public string AdjArcCmt { get; set; }

    public string CmainArcCmt { get; set; }

    public string CfreeArcCmt { get; set; }

    public string CradiusCmt { get; set; }

    public string CarcCmt { get; set; }

    public string ArcInfluenceCmt { get; set; }

    public string DmnoseCmt { get; set; }

    public string ZnoseCmt { get; set; }

    public string TeethCmt { get; set; }

    public string SenseCmt { get; set; }

    public string CoolentCmt { get; set; }

    /// <summary>
    /// Nine numbered members, U1cmt through U9cmt, declared as separate properties rather than an
    /// indexed collection.
    /// </summary>
    public string U1cmt { get; set; }

    public string U2cmt { get; set; }

    public string U3cmt { get; set; }

    public string U4cmt { get; set; }

    public string U5cmt { get; set; }

    public string U6cmt { get; set; }

    public string U7cmt { get; set; }

    public string U8cmt { get; set; }

    public string U9cmt { get; set; }

    public string SpinArcCmt { get; set; }

    public string SpinDirCmt { get; set; }

    public string NeckDiaCmt { get; set; }

    public string UseLengthCmt { get; set; }

    public string ZconflictCmt { get; set; }

    public string DmconflictCmt { get; set; }

    public string MaxSpindleSpeedCmt { get; set; }

    public string GearRatioInCmt { get; set; }

    public string GearRatioOutCmt { get; set; }

    public string GearReverseCmt { get; set; }

    /// <summary>
    /// Collections start as empty List instances, so code can add to a new object's collections
    /// without a null check.
    /// </summary>
    public virtual ICollection<MasksSub> MasksSub { get; set; } = new List<MasksSub>();

    public virtual ICollection<Parts> Parts { get; set; } = new List<Parts>();

    public virtual ICollection<PartsDefaults> PartsDefaults { get; set; } = new List<PartsDefaults>();

    public virtual ICollection<PartsValidation> PartsValidation { get; set; } = new List<PartsValidation>();

    public virtual ICollection<Tools> Tools { get; set; } = new List<Tools>();
}

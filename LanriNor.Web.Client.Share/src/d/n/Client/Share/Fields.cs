/*
 * Holds a shared session level and triggers another type's static initialization.
 */
namespace d.n.Client.Share;

static class Fields
{
    internal static int GlobalSessionLevel;

    static Fields()
    {
        // The value is discarded; the read only forces that type to initialize.
        _ = global::LanriNor.Client.Share.Fields.ShallowUInt64PairEquality.Instance;
    }
}

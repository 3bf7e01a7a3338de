/*
 * Declares a three-value glass state enum in the FingerSnap namespace.
 */
namespace FingerSnap
{
    public enum GlassState
    {
        Normal,
        Fall,
        Delete
    }
}

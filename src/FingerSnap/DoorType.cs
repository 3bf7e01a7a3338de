namespace FingerSnap
{
    /// <summary>
    /// ドアの種類用
    /// </summary>
    public enum DoorType
    {
        /// <summary>
        /// Picks between the two door kinds.
        /// </summary>
        Normal,//!<通常ドア
        Big,//!<大ドア
    }
}

namespace FingerSnap
{
    /// <summary>
    /// 鍵の状態
    /// </summary>
    public enum KeyState
    {
        /// <summary>
        /// Whether a key is placed or held.
        /// </summary>
        Putting,
        Hold,
    }
}

namespace FingerSnap
{
    /// <summary>
    /// セーブ状況管理用　列挙体
    /// </summary>
    public enum SavingState
    {
        /// <summary>
        /// Progress of a save, in order.
        /// </summary>
        Not,//!<まだ何もしていない状態
        Change,//!<セーブしているとき
        Sava,//!<セーブ完了
    }
}

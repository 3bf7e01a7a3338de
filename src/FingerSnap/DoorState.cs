/*
 * Lists door states; TunigManager waits for Lock, then switches to Close.
 */
namespace FingerSnap
{
    /// <summary>
    /// ドアの状態用
    /// </summary>
    public enum DoorState
    {
        Open,
        Close,
        Lock,
        Move,
    }
}

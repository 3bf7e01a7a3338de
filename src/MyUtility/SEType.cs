/*
 * Each value's number indexes AudioManager's seClips, so the order must match that list.
 */
namespace MyUtility
{
    /// <summary>
    /// 効果音の種類。AudioManagerのクリップ一覧はこの順番
    /// </summary>
    public enum SEType
    {
        Snap,
        Sensor,
        Attack,
        Door,
        Door_Wood,
        Door_Lock,
        GETKEY,
        ITEMGET,
        KeyJanna,
    }
}

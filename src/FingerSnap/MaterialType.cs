/*
 * Declares four material kinds used to tell sonar materials apart.
 */
namespace FingerSnap
{
    /// <summary>
    /// マテリアルのタイプ判別
    /// </summary>
    public enum MaterialType
    {
        RedTransparentSonar,
        BlueTransparentSonar,
        RedOpaqueSonar,
        KeySonar,
    }
}

namespace MyUtility
{
    /// <summary>
    /// BGMの種類。AudioManagerのクリップ一覧はこの順番
    /// </summary>
    public enum BGMType
    {
        Event,
    }
}

/// <summary>
/// 比較タイプ
/// </summary> 
public enum ComparisionType
{
    /// <summary>
    /// Starts at 1, so MORE is 2 and BELOW is 3; 0 is not a member.
    /// </summary>
    MATCH = 1,  // イコール
    MORE,       // 以上
    BELOW,      // 以下
};

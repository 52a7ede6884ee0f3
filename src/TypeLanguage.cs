/// <summary>
/// 言語列挙体
/// </summary>
public enum TypeLanguage
{
    /// <summary>
    /// No explicit values, so the order fixes JP = 0 through CNT = 4.
    /// </summary>
    JP,     // 日本語
    EN,     // 英語
    KO,     // 韓国語
    CNS,    // 中国語簡体字
    CNT,    // 中国語繁体字
};

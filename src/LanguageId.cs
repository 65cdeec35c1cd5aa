/// <summary>
/// 语言Id，数值与 UnityEngine.SystemLanguage 一致，None 表示未设置
/// 没有对应 SystemLanguage 的地区语言用 100 + 该语言的数值
/// </summary>
public enum LanguageId
{
    None = -1,
    Arabic = 1,
    Chinese = 6,
    English = 10,
    French = 14,
    German = 15,
    Japanese = 22,
    Korean = 23,
    Portuguese = 28,
    Russian = 30,
    Spanish = 34,
    Thai = 36,
    Ukrainian = 38,
    ChineseTraditional = 41,
    PortugueseBrazil = 128,
    SpanishLatinAmerica = 134,
}

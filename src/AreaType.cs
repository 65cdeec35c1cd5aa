public enum AreaType
{
    /// <summary>
    /// none = 0 is what an unassigned AreaType field holds.
    /// </summary>
    none = 0,
    Carpet = 1,         /// 地毯
    Dirt = 2,           /// 泥土
    Stairs = 3,         /// 台阶
    Wood = 4,           /// 木头
    Concrete = 5,       /// 水泥
}

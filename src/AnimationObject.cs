/// <summary>
/// 受物理作用区域（PhyEffectorArea）作用的物体
/// </summary>
public class AnimationObject : BaseObject
{
}

/// <summary>
/// 关卡的门：创建后通知关卡，由关卡判断主角是否从这扇门出来
/// </summary>
public class Door : BaseObject
{
    public DoorId curDoor;

    protected override void OnStart()
    {
        base.OnStart();
        // Registers with the level at start so it can decide whether the hero exits here.
        Visitor.MonsterLevel.DoorShowed(this);
    }

    /// <summary>
    /// 主角从门口出来
    /// </summary>
    public void HeroOut(Hero hero)
    {
        hero.SetPosition(transform.position);
    }
}

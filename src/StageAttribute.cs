/// <summary>
/// Stage kinds; values follow declaration order, so Speical is 0 and Normal 2.
/// </summary>
public enum StageAttribute
{
    Speical,    //特殊
    Hide,      //隐式
    Normal     //普通
}

/// <summary>
/// Stage lock and progress states, numbered 0 to 3 in declaration order.
/// </summary>
public enum StageStateType
{
    LockUI,
    UnlockUI,
    Pass,
    AllOpen
}

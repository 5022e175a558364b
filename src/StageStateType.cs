/// <summary>
/// Stage lock and progress states, numbered 0 to 3 in declaration order. LaterOpen, after
/// them, marks a stage kept for later that stage select does not count as opened.
/// </summary>
public enum StageStateType
{
    LockUI,
    UnlockUI,
    Pass,
    AllOpen,
    LaterOpen
}

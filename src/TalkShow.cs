// 对话框显示
public enum TalkShow
{
    /// <summary>
    /// Values run 0 to 3 in declaration order, starting at LeftShow.
    /// </summary>
    LeftShow,
    RightShow,
    MiddleShow,
    CGshow
}

/// <summary>
/// Layers numbered in declared order, so SceneLevel is 0 and MessageLevel 5.
/// </summary>
public enum UILayer
{
    SceneLevel,//背景层
    GameLevel,//游戏层
    HudLevel,//HUD层
    TalkLevel,//对话层
    SystemLevel,//系统层
    MessageLevel //消息提示层
}

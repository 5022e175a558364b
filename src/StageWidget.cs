/*
 * One cell of stage select. RefreshState shows the stage's number, its portrait and whether it is
 * locked. Its button starts an open stage through LevelManager; where the stage names a talk
 * event, the dialogue runs first and the level starts when it ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageWidget : WidgetBase
{
    public Stage Stage;
    private DSGameButton StageDSGameButton;
    private Image LockUI;
    private Image RoleImage;
    private Text StageID;

    public void RefreshState(Stage _Stage)
    {
        Stage = _Stage;
        StageDSGameButton = transform.Find("StageDSGameButton").GetComponent<DSGameButton>();
        LockUI = transform.Find("LockImage").GetComponent<Image>();
        RoleImage = transform.Find("StageDSGameButton/RoleImage").GetComponent<Image>();
        StageID = transform.Find("Text").GetComponent<Text>();

        StageID.text = Stage.StageID.ToString();
        RoleImage.sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(ResourcePath.CGImageBundleName, ResourcePath.StageHeadRole + Stage.CGShow.cGAnimation_Data.ID);
        bool isLock = Stage.StageStateType == StageStateType.LockUI || Stage.StageStateType == StageStateType.LaterOpen;
        LockUI.enabled = isLock;
        StageDSGameButton.enabled = !isLock;
        StageDSGameButton.AddEvent(() =>
        {
            Singletone<TalkManager>.Instance.EnterTalkState(Stage.TalkEventID, false, () =>
            {
                Singletone<LevelManager>.Instance.StartGameForSelectStage(Stage.StageID);
            });
        });
    }
}

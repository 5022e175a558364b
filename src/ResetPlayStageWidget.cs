/*
 * Shows one stage in the replay list. Init parses the GameObject's name as the slot ID and caches
 * the child images, text and button. Refresh, which needs Init to have run first, loads the
 * portrait, sets the lock overlay from the stage state and wires the button to start that stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetPlayStageWidget : WidgetBase
{
    [HideInInspector]
    public DSGameButton StageDSGameButton;
    [HideInInspector]
    public int ID;

    public Stage Stage;
    private Image LockUI;
    private Image LockRoleImage;
    private Image RoleImage;
    private Text StageID;
    public void Init()
    {
        // Convert.ToInt32 throws FormatException unless the name is an integer; for example, "12"
        // gives 12.
        ID = System.Convert.ToInt32(gameObject.name);
        LockUI = transform.Find("LockImage").GetComponent<Image>();
        LockRoleImage = transform.Find("LockImage/LockRoleImage").GetComponent<Image>();
        RoleImage = transform.Find("StageDSGameButton/RoleImage").GetComponent<Image>();
        StageDSGameButton = transform.Find("StageDSGameButton").GetComponent<DSGameButton>();
        StageID = transform.Find("Text").GetComponent<Text>();
    }

    public void Refresh(Stage _Stage)
    {
        Stage = _Stage;
        // The label shows the ID taken from the object name, not Stage.StageID.
        StageID.text = ID.ToString();

        // Stages without a CGShow share the special portrait. Otherwise the portrait path ends in
        // the CG animation's ID.
        if (Stage.CGShow!=null)
        {
            RoleImage.sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(ResourcePath.CGImageBundleName,ResourcePath.StageHeadRole+Stage.CGShow.cGAnimation_Data.ID);
            LockRoleImage.sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(ResourcePath.CGImageBundleName, ResourcePath.StageHeadRole + Stage.CGShow.cGAnimation_Data.ID);
        }
        else
        {
            RoleImage.sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(ResourcePath.CGImageBundleName, ResourcePath.StageHeadRole_Special);
            LockRoleImage.sprite = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(ResourcePath.CGImageBundleName, ResourcePath.StageHeadRole_Special);
        }


        if (Stage.StageStateType == StageStateType.Pass || Stage.StageStateType == StageStateType.AllOpen)
        {
            LockUI.enabled = false;
            LockRoleImage.enabled = false;
        }
        else
        {
            LockUI.enabled = true;
            LockRoleImage.enabled = true;
        }

        // The handler is added whether or not the lock overlay shows. It reads the Stage field at
        // click time, so it uses the stage from the latest Refresh.
        StageDSGameButton.AddEvent(() =>
        {
            
            Singletone<LevelManager>.Instance.StartGameForSelectStage(Stage.StageID);
        });
    }
}

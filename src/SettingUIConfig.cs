/*
 * Pairs a left tab button with its right-side panel so one call shows or hides both together.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置界面的设置
/// </summary>
public class SettingUIConfig
{
    public DSSelectGameButton LeftBtn;
    public Transform RightTran;
    public void Hide()
    {
        LeftBtn.DisableClickImage();
        RightTran.gameObject.SetActive(false);
    }
    public void Show()
    {
        LeftBtn.EnableClickImage();
        RightTran.gameObject.SetActive(true);
    }
}

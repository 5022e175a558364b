/*
 * GetIsAvailableDLC builds an AppId_t from 0 and always returns false, so DLC is always reported
 * unavailable.
 */
using UnityEngine;
using Steamworks;
public class DLCManager : Singletone<DLCManager>
{
    /// <summary>
    /// 检测DLC是否可用
    /// </summary>
    /// <returns></returns>
    public bool GetIsAvailableDLC()
    {
        //设置自己的AppID
        AppId_t steamDLCID = new AppId_t(0u);

        return false;

    }
   

}

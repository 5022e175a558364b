/*
 * Counts total play time from the saved seconds and formats it as hh:mm:ss. Each frame it also
 * drives the talk or level update when a window is open, controller handling, audio and any due
 * delayed actions. Delayed actions are kept by ID: AddDely ignores delays of zero or less and IDs
 * already queued, and LoopCheckAction runs and removes at most one due action per frame. Time only
 * counts after InitTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 统计游戏运行时长
/// </summary>
public class TimeManager : Singletone<TimeManager>
{
    public Dictionary<string,UpdateDaleyEvent> GameDelyDic = new Dictionary<string,UpdateDaleyEvent>();

    bool IsInit;
    float DTime;

    int hour;
    int minute;
    int second;

    public void InitTime()
    {
        IsInit = true;
        // Resumes from the saved total, so play time carries across sessions.
        DTime = Singletone<SaveLoad>.Instance.CurrentSaveObject.AllSecond;
    }


    public string GetUIGameTime()
    {
        return $"{hour:D2}:{minute:D2}:{second:D2}";
    }

    public int GetAllSecond()
    {
        // Rebuilt from the truncated fields, so fractions of a second are dropped.
        return hour*3600+minute*60+second;
    }

    bool TimeOutDelay;

    public void Update()
    {

        if (IsInit)
        {
            // Unscaled time keeps counting while Time.timeScale is 0.
            DTime += Time.unscaledDeltaTime;
            // Example: DTime 3725.4 gives hour 1, minute 2 and second 5, and the fraction stays in
            // DTime.
            hour = (int)DTime / 3600;
            minute = ((int)DTime- hour * 3600) / 60;
            second = (int)DTime - hour * 3600-minute * 60;
        }

        if (Singletone<UIManager>.Instance!=null && Singletone<UIManager>.Instance.m_WindowBase!=null)
        {
            //主游戏界面启用Talk
            if (Singletone<TalkManager>.Instance!=null && Singletone<TalkManager>.Instance.IsRunTalking)
            {
                Singletone<TalkManager>.Instance.Update();

            }
            else if (Singletone<LevelManager>.Instance != null)
            {
                Singletone<LevelManager>.Instance.Update();
            }
        }
        Singletone<HandleManager>.Instance.HandleGameController();

        Singletone<AudioManager>.Instance.Update();

        LoopCheckAction();
    }

    void LoopCheckAction()
    {
        // TimeOutDelay is only true inside AddDely and StopDaly.
        if (GameDelyDic.Count > 0 && !TimeOutDelay)
        {
            string DeleteKey="";
            foreach (var item in GameDelyDic)
            {
                // Due times use scaled Time.time, unlike the play time above.
                if (Time.time>=item.Value.EndTime)
                {
                    DeleteKey = item.Key;
                    // Only the first due entry runs this frame. It is removed after the loop
                    // because a dictionary cannot change while it is being enumerated, and
                    // before its action runs, so the action can queue itself again.
                    break;
                }
            }

            if (GameDelyDic.ContainsKey(DeleteKey))
            {
                UpdateDaleyEvent dueEvent = GameDelyDic[DeleteKey];
                GameDelyDic.Remove(DeleteKey);
                dueEvent.ExcuteAction();
            }
        }
    }

    public void StopDaly(string ID)
    {
        TimeOutDelay = true;
        if (ID!=null && ID!="" && GameDelyDic.ContainsKey(ID))
        {
            GameDelyDic.Remove(ID);
        }
        TimeOutDelay = false;

    }

    public void AddDely(string ID, Action DelyAction,float DelyTime)
    {
        TimeOutDelay = true;
        if (DelyTime>0 && !GameDelyDic.ContainsKey(ID))
        {
            UpdateDaleyEvent updateDaleyEvent = new UpdateDaleyEvent();
            updateDaleyEvent.ID = ID;
            updateDaleyEvent.ExcuteAction = DelyAction;
            updateDaleyEvent.DelayTime = DelyTime;
            updateDaleyEvent.StartTime = Time.time;
            updateDaleyEvent.EndTime = Time.time + DelyTime;
            GameDelyDic.Add(ID, updateDaleyEvent);
        }
        TimeOutDelay = false;
    }
}

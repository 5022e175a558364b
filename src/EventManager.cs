/*
 * Keeps a static map from event name to a multicast delegate, so any code can subscribe handlers
 * to a name, remove them, and raise the name with any arguments. Raising a name that has no
 * handlers does nothing. EventTypeName lists the names the game uses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 事件管理器
/// </summary>
public class EventManager
{
    /// <summary>
    /// Arguments arrive as a single object array, and each handler casts the items itself.
    /// </summary>
    public delegate void GameEvent(params System.Object[] obj);
    public delegate void GameEventHandler();
    public static Dictionary<string, GameEvent> EventDict = new Dictionary<string, GameEvent>();

    public static void RegisterEvent(string eventname, GameEvent Onevent)
    {
        if (EventDict.ContainsKey(eventname))
        {
            // Registering the same handler twice makes it run twice on each send.
            EventDict[eventname] = (GameEvent)Delegate.Combine(EventDict[eventname], Onevent);
        }
        else
        {
            // Combining with null yields the handler itself, so the first registration stores it
            // directly.
            EventDict.Add(eventname, null);
            EventDict[eventname] = (GameEvent)Delegate.Combine(EventDict[eventname], Onevent);
        }
    }

    public static void UnRgisterEvent(string eventname, GameEvent Onevent)
    {
        if (!EventDict.ContainsKey(eventname))
        {
            return;
        }
        if (EventDict[eventname] == null)
        {
            return;
        }
        if (EventDict.ContainsKey(eventname))
        {
            // Removing the last handler leaves null under the key, which SendEvent's null check
            // skips.
            EventDict[eventname] = (GameEvent)Delegate.Remove(EventDict[eventname], Onevent);
        }
    }
    public static void SendEvent(string eventname, params System.Object[] obj)
    {
        if (EventDict.ContainsKey(eventname))
        {
            EventDict.TryGetValue(eventname, out GameEvent Event);
            if (Event != null)
            {
                // Handlers run synchronously in registration order; one that throws stops the
                // handlers after it.
                Event(obj);
            }
        }
    }
}
public class EventTypeName
{
    public static string PageEvent = "PageEvent";

    public static string TalkPageView_Event = "TalkPageView";

    public static string CGShowPageView_Event = "CGShowPageView";

    public static string SettingPageView_Event = "SettingPageView";

    public static string SaveInfomationPageView_Event = "SaveInfomationPageView";

    public static string BattlePageView_Event = "BattlePageView";

    public static string Label_Event = "Label_Event";

    public static string Escape_Event = "Escape_Event";

    public static string Tab_Event = "Tab_Event";
}

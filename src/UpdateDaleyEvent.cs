/*
 * Holds one delayed action with its ID, delay, start and end times.
 */
using System;

public class UpdateDaleyEvent
{
    public string ID;
    public Action ExcuteAction;
    public float DelayTime;
    public float StartTime;
    public float EndTime;
}

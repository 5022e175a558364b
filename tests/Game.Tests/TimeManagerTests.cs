/*
 * TimeManager's delayed actions: one runs once when its time is due; a repeated ID, a delay of
 * zero and a stopped ID never run; one that queues itself again when it runs keeps repeating.
 */
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class TimeManagerTests
{
    [Fact]
    public void DelayedActionRunsOnceWhenDueAndRepeatedZeroAndStoppedOnesNever()
    {
        Engine.Reset();
        TimeManager timeManager = new TimeManager();
        int due = 0, never = 0, repeats = 0;
        System.Action repeat = null;
        repeat = () => { repeats++; timeManager.AddDely("repeat", repeat, 0.3f); };
        timeManager.AddDely("repeat", repeat, 0.3f);
        timeManager.AddDely("due", () => due++, 0.5f);
        timeManager.AddDely("due", () => never++, 0.1f);
        timeManager.AddDely("zero", () => never++, 0f);
        timeManager.AddDely("stopped", () => never++, 0.2f);
        timeManager.StopDaly("stopped");

        for (int i = 0; i < 10; i++) { Engine.Frame(); timeManager.Update(); }
        Assert.Equal(0, due);

        for (int i = 0; i < 20; i++) { Engine.Frame(); timeManager.Update(); }
        Assert.Equal(1, due);
        Assert.Equal(0, never);
        Assert.Equal(3, repeats);
        Assert.Single(timeManager.GameDelyDic);
    }
}

/*
 * Shows the outcome of a finished stage: the refresh reads a win flag, and after a one-second
 * delay a win records progress, unlocks achievements, opens the CG page, autosaves and ends the
 * level, while a loss plays its sound and, a second later, restarts the same stage.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayEndPageView : PageViewBase
{
    public Image WinView;
    public Image LoseView;

    /// <summary>
    /// Set from the refresh option and read again by both coroutines after their delays.
    /// </summary>
    private bool IsWin = false;

    public override void Init(params object[] option)
    {
        base.Init(option);
        WinView = transform.Find("WinView").GetComponent<Image>();
        LoseView = transform.Find("LoseView").GetComponent<Image>();
    }

    protected override void OnRefreshUI(params object[] option)
    {
        WinView.enabled = false;
        LoseView.enabled = false;
        base.OnRefreshUI(option);
        // option[0] must be a boxed bool; any other type makes this cast throw.
        IsWin = (bool)option[0];
        if (IsWin)
        {
            WinView.enabled = true;
        }
        StartCoroutine(DaleyShow());
    }

    IEnumerator DaleyShow()
    {
        yield return new WaitForSeconds(1f);
        if (IsWin)
        {
            WinView.enabled = true;
            Singletone<AudioManager>.Instance.PlaySound(AudioType.ChallengeWin);
            Singletone<AchivementManager>.Instance.StageUnlockAchivement(Singletone<StageManager>.Instance.CureentStage);
            Singletone<LevelManager>.Instance.PassCount++;
            Singletone<StageManager>.Instance.CureentStage.ChageStageState(StageStateType.Pass);
            Singletone<UIManager>.Instance.GoPage<CGShowPageView, PageControlBase>(UILayer.TalkLevel);
            Singletone<SaveWrite>.Instance.AutoSave();
            Singletone<LevelManager>.Instance.LevelEnd();
        }
        else
        {
            LoseView.enabled = true;
            Singletone<AudioManager>.Instance.PlaySound(AudioType.ChallengeLose);
            // A loss waits twice: one second before the lose image and sound, then another second
            // before the stage restarts.
            StartCoroutine(DaleyGoNext());
        }
    }

    IEnumerator DaleyGoNext()
    {
        yield return new WaitForSeconds(1f);
        if (!IsWin)
        {
            Singletone<LevelManager>.Instance.LevelEnd();
            Singletone<UIManager>.Instance.CloseWindow();
            Singletone<LevelManager>.Instance.StartGame(Singletone<StageManager>.Instance.CureentStage.StageID);
            Singletone<LevelManager>.Instance.AddReplay();
        }
    }
}

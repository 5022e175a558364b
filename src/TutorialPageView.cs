/*
 * Shows one tutorial step at a time by setting the alpha of the CanvasGroup found under
 * "BG/BG/Tutorial" plus the step ID. Init maps every step in TutorialManager's list to its panel.
 * A refresh raises the current step to full alpha, and ClosePage hides it again and calls
 * CloseTutorial. The close button, wired in OpenPage, skips or closes the tutorial according to
 * the toggle, then closes the page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialPageView : PageViewBase
{
    private Dictionary<int, CanvasGroup> TutorialCanvasGroupList = new Dictionary<int, CanvasGroup>();

    private DSGameButton CloseTutorial;
    private Toggle SkipTutorial;

    public override void Init(params object[] option)
    {
        base.Init(option);
        for (int i = 0; i < Singletone<TutorialManager>.Instance.TutorialList.Count; i++)
        {
            int ID = Singletone<TutorialManager>.Instance.TutorialList[i].Tutorial_Step_ID;
            CanvasGroup canvasGroup = transform.Find("BG/BG/Tutorial" + ID).GetComponent<CanvasGroup>();
            // Every panel starts hidden; a refresh raises the current step's.
            canvasGroup.alpha = 0f;

            // A duplicate step ID keeps the first panel. Find still runs for every entry, so each
            // listed ID needs a matching child.
            if (!TutorialCanvasGroupList.ContainsKey(ID))
            {
                TutorialCanvasGroupList.Add(ID, canvasGroup);
            }
        }

        SkipTutorial = transform.Find("BG/BG/Toggle").GetComponent<Toggle>();
        SkipTutorial.isOn = false;
        CloseTutorial = transform.Find("BG/BG/Button").GetComponent<DSGameButton>();
    }

    public override void OpenPage(params object[] option)
    {
        base.OpenPage();
        CloseTutorial.AddEvent(() =>
        {
            if (SkipTutorial.isOn)
            {
                Singletone<TutorialManager>.Instance.SkipToturial();
            }
            else
            {
                Singletone<TutorialManager>.Instance.CloseTutorial();
            }

            Singletone<UIManager>.Instance.ClosePage(null);
        });
    }

    protected override void OnRefreshUI(params object[] option)
    {
        base.OnRefreshUI(option);
        // Throws KeyNotFoundException if the current step's ID was not in the list when Init ran.
        TutorialCanvasGroupList[Singletone<TutorialManager>.Instance.CurrentTutorial.Tutorial_Step_ID].alpha = 1.0f;
    }

    public override void ClosePage()
    {
        TutorialCanvasGroupList[Singletone<TutorialManager>.Instance.CurrentTutorial.Tutorial_Step_ID].alpha = 0.00f;
        Singletone<TutorialManager>.Instance.CloseTutorial();
        base.ClosePage();
    }
}

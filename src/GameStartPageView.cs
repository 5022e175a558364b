/*
 * Title screen. OpenPage plays the page BGM, enables loading only when the first save slot file
 * exists, and wires the new game, quit, settings, load and about buttons. StartGame stops the BGM
 * and hands over to SaveLoad for a new game. AboutImageShow slides the about image back to the
 * position recorded in Init.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class GameStartPageView : PageViewBase
{
    private DSGameButton Start;
    private DSGameButton SettingButton;
    private DSGameButton LoadButton;
    private DSGameButton Quit;

    private Image AboutImage;
    private DSGameButton AboutButton;

    private Transform AboutTrans;
    /// <summary>
    /// World position of the about image captured in Init, used as the place it returns to.
    /// </summary>
    private Vector3 OAboutV;

    public override void Init(params object[] option)
    {
        base.Init(option);
        Start = gameObject.transform.Find("Button").GetComponent<DSGameButton>();
        SettingButton = gameObject.transform.Find("SettingButton").GetComponent<DSGameButton>();
        LoadButton = gameObject.transform.Find("LoadButton").GetComponent<DSGameButton>();
        Quit = gameObject.transform.Find("Quit").GetComponent<DSGameButton>();

        AboutImage = gameObject.transform.Find("About").GetComponent<Image>();
        AboutButton= gameObject.transform.Find("About/AboutButton").GetComponent<DSGameButton>();

        AboutTrans = gameObject.transform.Find("AboutTran");

        OAboutV = AboutImage.transform.position;

        
    }
    public override void OpenPage(params object[] option)
    {
        //播放BGM
        Singletone<AudioManager>.Instance.PlayBGM(AudioType.BGM+AudioType.PageBGM);

        base.OpenPage();
        // Checked on every open, so a save file created since the last open enables the button.
        if (!Singletone<SaveLoad>.Instance.IsHaveData("SaveData/Save0.sav"))
        {
            LoadButton.enabled = false;
        }
        else
        {
            LoadButton.enabled = true;
        }
        Start.AddEvent(delegate ()
        {
            
            StartGame();
        });
        Quit.AddEvent(delegate ()
        {
            // Quit asks for confirmation in a two-button message box; only the confirm callback
            // quits, and the second callback is null.
            Singletone<UIManager>.Instance.OPenMessage(MessageBoxType.Double, 1, 19000,delegate () {
                Application.Quit();
            }, null);
        });
        SettingButton.AddEvent(delegate ()
        {
            Singletone<UIManager>.Instance.OptionPage(true);
        });
        LoadButton.AddEvent(delegate ()
        {
            LoadSave();
        });
        AboutButton.AddEvent(delegate ()
        {
            // The about image slides out from where Init found it, and back on the next click.
            if (AboutImage.transform.position == OAboutV) EnterAbout(); else AboutImageShow();
        });
    }

    public void StartGame()
    {
        Singletone<AudioManager>.Instance.InterruptBGMSound();
        Singletone<SaveLoad>.Instance.EnterNewGameHandleSave();
    }

    public void AboutImageShow()
    {
        AboutImage.transform.DOKill();
        // Only when the image object is active does it slide back over 0.3 s, and its Image
        // component is disabled once the move completes.
        if (AboutImage.gameObject.activeSelf)
        {
            AboutImage.transform.DOMove(OAboutV, 0.3f).OnComplete(delegate () 
            {
                AboutImage.enabled = false;
            });
        }
    }
    private void EnterAbout()
    {
        AboutImage.transform.DOKill();
        AboutImage.enabled = true;
        AboutImage.transform.DOMove(AboutTrans.position, 0.3f).OnComplete(delegate () 
        {
            
        });
    }

    private void LoadSave()
    {
        // The file is checked again at click time, so the save information page opens only if the
        // slot file still exists.
        if (Singletone<SaveLoad>.Instance.IsHaveData("SaveData/Save0.sav"))
        {
            Singletone<UIManager>.Instance.AddPage<SaveInfomationPageView,NoAnimationPageControl>();
        }
    }
}

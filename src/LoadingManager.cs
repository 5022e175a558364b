/*
 * The loading screen between the title and a save's progress: it shows UIManager's loading image,
 * runs the first callback (loading the save), fills the slider over a second, then hides the image
 * and runs the second callback (opening the next page).
 */
using System;

public class LoadingManager : Singletone<LoadingManager>
{
    private const float LoadingTime = 1f;

    public void OpenLoading(Action LoadAction, Action CompleteAction)
    {
        UIManager ui = Singletone<UIManager>.Instance;
        ui.LoadingImage.gameObject.SetActive(true);
        ui.LoadingSlider.value = 0;
        ui.loadProgress.text = "0%";
        LoadAction?.Invoke();
        ui.LoadingSlider.value = 0.5f;
        ui.loadProgress.text = "50%";
        Singletone<TimeManager>.Instance.AddDely("Loading", () =>
        {
            ui.LoadingSlider.value = 1;
            ui.loadProgress.text = "100%";
            ui.LoadingImage.gameObject.SetActive(false);
            CompleteAction?.Invoke();
        }, LoadingTime);
    }
}

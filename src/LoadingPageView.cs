/// <summary>
/// Loading page that turns off the bottom key notice before opening.
/// </summary>
public class LoadingPageView : PageViewBase
{
    public override void OpenPage(params object[] option)
    {
        IsHaveBottomKeyNotice = false;
        base.OpenPage();
    }
}

/// <summary>
/// One tutorial step: its stage, step ID, use state and trigger tile.
/// </summary>
public class Tutorial
{
    public int ID;
    public int TutorialPhase;
    public int Tutorial_Step_ID;
    public TutorialType tutorialType;
    public int Tutorial_X;
    public int Tutorial_Y;
}

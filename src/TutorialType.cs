/// <summary>
/// Two-state flag where None is 0, the default for unset fields.
/// </summary>
public enum TutorialType
{
    None,
    Used
}

/// <summary>
/// Three selection positions, numbered in declaration order: Left 0, Middle 1, Right 2.
/// </summary>
public enum SelectState
{
    Left,
    Middle,
    Right,
}

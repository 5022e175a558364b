/// <summary>
/// Pairs a tile with a SceneDirectType value; SceneBase keeps these in AdjoinScBList.
/// </summary>
public class DirectScene
{
	public SceneBase directScene;

	public SceneDirectType sceneDirectType;
}

/*
 * The enums the game's scripts name, with the members their users read. RoleAnimationStateType
 * follows the property order of RoleAnimation_Data after AnimationName, and MapType follows the
 * LandPiece numbers of MapPiece_Data, where ChangeMap turns a Pitfull into 1 and an Unlan into 2.
 * CGState runs in the order the CG page's switch buttons step through it: the third step reaches
 * ALLAnimaiton, where CGShow stops and passes the stage; CGYT is only played by its button.
 */
public enum MoveDirect { None, Up, Down, Left, Right }

public enum SceneDirectType { Up, Down, Left, Right }

public enum MapType { Lan = 1, Pitfull = 2, Unlan = 3, Wall = 4, Fin = 5 }

public enum CGState { CGJT, CGCY, CGLT, ALLAnimaiton, CGYT }

public enum RoleAnimationStateType
{
    ForwardIdle, LeftIdle, RightIdle, BackIdle,
    LeftMove, RightMove, UpMove, DownMove,
    LeftPush, RightPush, UpPush, DownPush,
    LeftAttack, RightAttack, UpAttack, DownAttack,
    Death
}

public enum MessageBoxType { Single, Double }

public enum Key_UI_KeyType { Escap, Tab }

public enum Key_UI_UIType { Setting, CloseSetting, Back, BackBattle, BackToStart, CloseAddPage }

public enum EnemyState { Idle, AIMove, AIMoved, EnemyDeath, EnemyWin }

public enum AIState { Search, Battle }

public enum PlayerAniState { None, Idle, Move, Push }

public enum PlayState { Progressing, End }

public enum GuideType { Tech, Guide }

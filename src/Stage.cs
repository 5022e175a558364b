/// <summary>
/// Holds one stage's progress and flags: its state, gold, special or hidden attribute and linked
/// back and forward stages. IsSpecial and IsHideWithUI are derived from StageAttribute.
/// </summary>
public class Stage
{
	public int StageID;

	public int TalkEventID;

	public int TalkEventID2;

	public Stage_Data stage_Data;

	public CGShow CGShow;

	public Stage BackStage;

	public Stage ForwardStage;

	public bool IsHaveGold;

	public bool IsSpecial
	{
		get
		{
			if (StageAttribute == StageAttribute.Speical)
			{
				return true;
			}
			return false;
		}
	}

	public bool IsHideWithUI
	{
		get
		{
			if (StageAttribute == StageAttribute.Hide)
			{
				return true;
			}
			return false;
		}
	}

	public int GoldID;

	public StageStateType StageStateType;

	public StageAttribute StageAttribute = StageAttribute.Normal;

	public bool IsOpenSkipMessage;

	/// <summary>
	/// Takes the first level config row for this stage with a nonzero IsGold and stores that value
	/// as GoldID. If no such row exists, IsHaveGold becomes false and GoldID keeps its previous
	/// value.
	/// </summary>
	public void InitIsGold()
	{
		LevelConfig_Data levelConfig_Data = DataToObject<LevelConfig_Data>.GetDataAllList().Find((LevelConfig_Data p) => p.LevelID == StageID && p.IsGold != 0);
		if (levelConfig_Data != null)
		{
			GoldID = levelConfig_Data.IsGold;
			IsHaveGold = true;
		}
		else
		{
			IsHaveGold = false;
		}
	}

	public void ChageStageState(StageStateType stageStateType)
	{
		// The state only moves forward in enum order, and an equal or lower value is ignored. For
		// example, a stage already at Pass keeps it when a lower state is passed in.
		if (StageStateType >= stageStateType)
		{
			return;
		}
		StageStateType = stageStateType;
	}

	public void ChangeStageAttribute(StageAttribute _stageAttribute)
	{
		StageAttribute = _stageAttribute;
	}
}

namespace AnimationOrTween
{
	/// <summary>
	/// Values are signed: -1 is reverse, 1 is forward and zero toggles.
	/// </summary>
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Values match Direction, so -1 pairs with Reverse and 1 with Forward.
	/// </summary>
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}

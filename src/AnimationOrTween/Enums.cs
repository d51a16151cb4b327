namespace AnimationOrTween
{
	public enum DisableCondition
	{
		/// <summary>
		/// Negative values match Direction.Reverse and positive values match Direction.Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// What action should PlayTween(s, isForward) function take if the tween is disabled?
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// Each tween can have up to two direction modes: forward-only, or forward-and-reverse.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Toggle is zero, between the two signed directions.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
	
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}

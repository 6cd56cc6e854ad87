namespace AnimationOrTween
{
	/// <summary>
	/// What to do with the game object when Tween is disabled.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Each value matches the Direction of the same sign.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}

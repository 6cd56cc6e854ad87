namespace AnimationOrTween
{
	/// <summary>
	/// What to do when Tween is enabled.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Zero leaves an object disabled when its tween is enabled.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}

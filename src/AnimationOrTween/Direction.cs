namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the animation should be played in.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The values are signed so that -1 and 1 can act as playback multipliers.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}

namespace AnimationOrTween
{
	/// <summary>
	/// Animation direction: forward, reverse, or toggle.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Play the tween in reverse.
		/// </summary>

		Reverse = -1,

		/// <summary>
		/// Toggle the tween's state.
		/// </summary>

		Toggle = 0,

		/// <summary>
		/// Play the tween forward.
		/// </summary>

		Forward = 1,
	}
}

namespace AnimationOrTween
{
	/// <summary>
	/// What to do if the target game object is currently disabled?
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Do absolutely nothing if the target game object is currently disabled.
		/// </summary>

		DoNothing,

		/// <summary>
		/// Temporarily enable the game object, play the tween, and then disable it. The game object must have an Animation component.
		/// </summary>

		EnableThenPlay,

		/// <summary>
		/// Ignore the disabled state entirely and just force the tween to update.
		/// </summary>

		IgnoreDisabledState,
	}
}

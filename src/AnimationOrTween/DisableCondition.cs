namespace AnimationOrTween
{
	/// <summary>
	/// What to do with the collider after this tween completes?
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Do not change collider's enabled status.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// Disable the collider upon completion.
		/// </summary>

		DisableAfterForward = 1,

		/// <summary>
		/// Disable the collider when tweening in reverse.
		/// </summary>

		DisableAfterReverse = -1,
	}
}

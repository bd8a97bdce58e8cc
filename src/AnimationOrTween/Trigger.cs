namespace AnimationOrTween
{
	/// <summary>
	/// Event that triggers the tween.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Values are implicit from 0 in listed order, so inserting a member renumbers the ones
		/// after it.
		/// </summary>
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

namespace AnimationOrTween
{
	/// <summary>
	/// When a Tween is supposed to start playing.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Values are implicit from 0, so inserting a member renumbers the ones after it.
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

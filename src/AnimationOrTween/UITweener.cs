using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Animation direction.
	/// </summary>

	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }

	/// <summary>
	/// Some animations should be disabled, such as TweenColor components attached to the widget that has
	/// been hover-highlighted or pressed-down. Such animations should use DisableCondition.DisableAfterForward,
	/// allowing them to be disabled only when moving in a forward direction.
	/// </summary>

	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1, }

	/// <summary>
	/// Sometimes certain logic should be ignored or used depending on whether we are disabling the object.
	/// For example, the tween isn't actually stopped if it's moving forward while the object is being disabled.
	/// </summary>

	public enum EnableCondition { DoNothing = 0, EnableThenPlay = 1, IgnoreDisabledState = 2, }

	/// <summary>
	/// Play only a certain group of tweeners.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Entries without explicit values are numbered from 0 in order, so inserting one shifts
		/// the integer of every entry after it.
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
} // namespace AnimationOrTween

namespace Ralviria.Unity.UI.Constants
{
	/// <summary>
	/// Screen show transition.
	/// </summary>
	public enum ScreenShowTransition
	{
		/// <summary>
		/// Shown and Added differ from the slide-in replace transitions.
		/// </summary>
		Added,
		Shown,
		ReplaceFromRight,
		ReplaceFromLeft
	};

	/// <summary>
	/// Screen remove transitions.
	/// </summary>
	public enum ScreenRemoveTransitions
	{
		Hidden,
		Removed,
		RemovedToLeft,
		RemovedToRight
	};

	/// <summary>
	/// Popup states.
	/// </summary>
	public enum PopupStates
	{
		/// <summary>
		/// A popup goes from Showing to Shown, then from Hiding to Hidden.
		/// </summary>
		Showing,
		Shown,
		Hiding,
		Hidden
	};
}

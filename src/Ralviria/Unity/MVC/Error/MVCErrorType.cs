namespace Ralviria.Unity.MVC.Error
{
	/// <summary>
	/// MVC error type.
	/// </summary>
	public enum MVCErrorType
	{
		/// <summary>
		/// Values are returned to callers; appending new ones keeps the existing codes stable.
		/// </summary>
		CanNotFindMediationBindingForViewType,
		SignalAlreadyBinded
	}
}

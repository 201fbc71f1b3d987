namespace Ralviria.Unity.MVC.Mediation
{
	/// <summary>
	/// Returned by ToMediator so As can narrow the binding to an interface.
	/// </summary>
	public interface IMediationOptions : IMediationBinding
	{
		/// <summary>
		/// Sets the binding to.
		/// The specified T is the interface type to which the binding should apply as.
		/// </summary>
		/// <returns>The bindings interface to which the binding was applied to.</returns>
		/// <typeparam name="T">T.</typeparam>
		IMediationBinding As<T>();
	}

	public interface IMediationBinding
	{
		IMediationOptions ToMediator<T>();
	}
}

namespace Ralviria.Unity.MVC.Signaling
{
	/// <summary>
	/// Signal interface.
	/// </summary>
	public interface ISignal
	{
		#region Methods
		
		/// <summary>
		/// Bind the command to the signal.
		/// </summary>
		/// <param name="command">Command.</param>
		void BindCommand(ICommand command);
	
		#endregion
	}
}

namespace Ralviria.Unity.MVC.Signaling
{
	/// <summary>
	/// Signal command binding interface.
	/// </summary>
	public interface ISignalCommandBinding<TCommand> where TCommand: ICommand, new()
	{
		#region Methods
		
		/// <summary>
		/// Binds the specified command type.
		/// </summary>
		/// <returns>The command binding.</returns>
		/// <typeparam name="TBoundCommand">The command type.</typeparam>
		ISignalCommandBinding<TCommand> ToCommand<TBoundCommand>() where TBoundCommand: TCommand, new();		
	
		#endregion
	}
}

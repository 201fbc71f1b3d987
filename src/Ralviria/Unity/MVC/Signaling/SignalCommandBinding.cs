namespace Ralviria.Unity.MVC.Signaling
{
	/// <summary>
	/// Binds commands to one signal, in the order they are given.
	/// </summary>
	public class SignalCommandBinding<TCommand> : ISignalCommandBinding<TCommand> where TCommand : ICommand, new()
	{
		#region Fields

		private SignalCommandBinder _Binder;
		private ISignal _Signal;

		#endregion


		#region Constructors

		public SignalCommandBinding(SignalCommandBinder binder, ISignal signal)
		{
			_Binder = binder;
			_Signal = signal;
		}

		#endregion


		#region Methods

		/// <summary>
		/// One command instance is made here and reused for every dispatch.
		/// </summary>
		public ISignalCommandBinding<TCommand> ToCommand<TBoundCommand>() where TBoundCommand : TCommand, new()
		{
			_Binder.BindCommand(_Signal, new TBoundCommand());
			return this;
		}

		#endregion
	}
}

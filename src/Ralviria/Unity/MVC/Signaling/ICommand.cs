using Minic.DI;

namespace Ralviria.Unity.MVC.Signaling
{
	/// <summary>
	/// Command interface. A command is bound to a signal as one instance that serves every dispatch.
	/// </summary>
	public interface ICommand
	{
		#region Methods

		/// <summary>
		/// Gives the command the injector that fills its [Inject] members before its first
		/// execution, so a command may use bindings added after it was bound.
		/// </summary>
		/// <param name="injector">Injector.</param>
		void SetInjector(IInjector injector);

		#endregion
	}
}

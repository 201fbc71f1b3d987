using System;
using System.Collections.Generic;
using Minic.DI;
using Ralviria.Unity.MVC.Error;

namespace Ralviria.Unity.MVC.Signaling
{
	/// <summary>
	/// Makes one signal per signal type, binds it in the injector so it can be injected, and binds
	/// commands to it.
	/// </summary>
	public class SignalCommandBinder
	{
		#region Fields

		private IInjector _Injector;
		private Action<MVCErrorType, string> _AddError;
		private Dictionary<Type, ISignal> _Signals;
		private HashSet<Type> _CommandTypes;

		#endregion


		#region Constructors

		public SignalCommandBinder(IInjector injector, Action<MVCErrorType, string> addError)
		{
			_Injector = injector;
			_AddError = addError;
			_Signals = new Dictionary<Type, ISignal>();
			_CommandTypes = new HashSet<Type>();
		}

		#endregion


		#region Methods

		/// <summary>
		/// Binding a signal type again returns a binding on the same signal, so its commands are
		/// added after the ones already bound.
		/// </summary>
		/// <returns>The binding that takes the commands.</returns>
		/// <typeparam name="TSignal">The signal type.</typeparam>
		/// <typeparam name="TCommand">The signal's own command type, which the bound commands extend.</typeparam>
		public ISignalCommandBinding<TCommand> BindSignal<TSignal, TCommand>() where TSignal : ISignal, new() where TCommand : ICommand, new()
		{
			ISignal signal;
			if (_Signals.TryGetValue(typeof(TSignal), out signal) == false)
			{
				signal = new TSignal();
				_Signals.Add(typeof(TSignal), signal);
				_Injector.AddBinding<TSignal>().ToValue(signal);
			}
			return new SignalCommandBinding<TCommand>(this, signal);
		}

		/// <summary>
		/// A command type is bound once; binding it again would run it twice on every dispatch.
		/// </summary>
		internal void BindCommand(ISignal signal, ICommand command)
		{
			if (_CommandTypes.Add(command.GetType()) == false)
			{
				_AddError(MVCErrorType.SignalAlreadyBinded, "Command " + command.GetType() + " is already bound to " + signal.GetType());
				return;
			}
			command.SetInjector(_Injector);
			signal.BindCommand(command);
		}

		#endregion
	}
}

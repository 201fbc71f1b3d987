using System;
using System.Collections.Generic;
using Minic.DI;

namespace Ralviria.Unity.MVC.Signaling
{
	/// <summary>
	/// A signal without arguments. Dispatch is synchronous: it runs the bound commands in the order
	/// they were bound, then calls the listeners.
	/// </summary>
	public class Signal : ISignal
	{
		/// <summary>
		/// Base of the commands bound to this signal. Each command is injected once, before its first
		/// execution, when every binding exists.
		/// </summary>
		public class CommandBase : ICommand
		{
			private IInjector _Injector;

			public void SetInjector(IInjector injector)
			{
				_Injector = injector;
			}

			internal void Execute()
			{
				if (_Injector != null)
				{
					IInjector injector = _Injector;
					_Injector = null;
					injector.InjectInto(this);
				}
				ExecuteMethod();
			}

			protected virtual void ExecuteMethod()
			{
			}
		}


		#region Fields

		private List<CommandBase> _Commands = new List<CommandBase>();
		private Action _Listeners;

		#endregion


		#region Methods

		public void BindCommand(ICommand command)
		{
			_Commands.Add((CommandBase)command);
		}

		public void AddListener(Action listener)
		{
			_Listeners += listener;
		}

		/// <summary>
		/// Removing a listener that is not added does nothing.
		/// </summary>
		public void RemoveListener(Action listener)
		{
			_Listeners -= listener;
		}

		public void Dispatch()
		{
			foreach (CommandBase command in _Commands)
			{
				command.Execute();
			}
			if (_Listeners != null)
			{
				_Listeners();
			}
		}

		#endregion
	}

	/// <summary>
	/// A signal with one argument. See <see cref="Signal"/>.
	/// </summary>
	public class Signal<T> : ISignal
	{
		/// <summary>
		/// Base of the commands bound to this signal. Each command is injected once, before its first
		/// execution, when every binding exists.
		/// </summary>
		public class CommandBase : ICommand
		{
			private IInjector _Injector;

			public void SetInjector(IInjector injector)
			{
				_Injector = injector;
			}

			internal void Execute(T arg)
			{
				if (_Injector != null)
				{
					IInjector injector = _Injector;
					_Injector = null;
					injector.InjectInto(this);
				}
				ExecuteMethod(arg);
			}

			protected virtual void ExecuteMethod(T arg)
			{
			}
		}


		#region Fields

		private List<CommandBase> _Commands = new List<CommandBase>();
		private Action<T> _Listeners;

		#endregion


		#region Methods

		public void BindCommand(ICommand command)
		{
			_Commands.Add((CommandBase)command);
		}

		public void AddListener(Action<T> listener)
		{
			_Listeners += listener;
		}

		public void RemoveListener(Action<T> listener)
		{
			_Listeners -= listener;
		}

		public void Dispatch(T arg)
		{
			foreach (CommandBase command in _Commands)
			{
				command.Execute(arg);
			}
			if (_Listeners != null)
			{
				_Listeners(arg);
			}
		}

		#endregion
	}

	/// <summary>
	/// A signal with two arguments. See <see cref="Signal"/>.
	/// </summary>
	public class Signal<T1, T2> : ISignal
	{
		/// <summary>
		/// Base of the commands bound to this signal. Each command is injected once, before its first
		/// execution, when every binding exists.
		/// </summary>
		public class CommandBase : ICommand
		{
			private IInjector _Injector;

			public void SetInjector(IInjector injector)
			{
				_Injector = injector;
			}

			internal void Execute(T1 arg1, T2 arg2)
			{
				if (_Injector != null)
				{
					IInjector injector = _Injector;
					_Injector = null;
					injector.InjectInto(this);
				}
				ExecuteMethod(arg1, arg2);
			}

			protected virtual void ExecuteMethod(T1 arg1, T2 arg2)
			{
			}
		}


		#region Fields

		private List<CommandBase> _Commands = new List<CommandBase>();
		private Action<T1, T2> _Listeners;

		#endregion


		#region Methods

		public void BindCommand(ICommand command)
		{
			_Commands.Add((CommandBase)command);
		}

		public void AddListener(Action<T1, T2> listener)
		{
			_Listeners += listener;
		}

		public void RemoveListener(Action<T1, T2> listener)
		{
			_Listeners -= listener;
		}

		public void Dispatch(T1 arg1, T2 arg2)
		{
			foreach (CommandBase command in _Commands)
			{
				command.Execute(arg1, arg2);
			}
			if (_Listeners != null)
			{
				_Listeners(arg1, arg2);
			}
		}

		#endregion
	}

	/// <summary>
	/// A signal with three arguments. See <see cref="Signal"/>.
	/// </summary>
	public class Signal<T1, T2, T3> : ISignal
	{
		/// <summary>
		/// Base of the commands bound to this signal. Each command is injected once, before its first
		/// execution, when every binding exists.
		/// </summary>
		public class CommandBase : ICommand
		{
			private IInjector _Injector;

			public void SetInjector(IInjector injector)
			{
				_Injector = injector;
			}

			internal void Execute(T1 arg1, T2 arg2, T3 arg3)
			{
				if (_Injector != null)
				{
					IInjector injector = _Injector;
					_Injector = null;
					injector.InjectInto(this);
				}
				ExecuteMethod(arg1, arg2, arg3);
			}

			protected virtual void ExecuteMethod(T1 arg1, T2 arg2, T3 arg3)
			{
			}
		}


		#region Fields

		private List<CommandBase> _Commands = new List<CommandBase>();
		private Action<T1, T2, T3> _Listeners;

		#endregion


		#region Methods

		public void BindCommand(ICommand command)
		{
			_Commands.Add((CommandBase)command);
		}

		public void AddListener(Action<T1, T2, T3> listener)
		{
			_Listeners += listener;
		}

		public void RemoveListener(Action<T1, T2, T3> listener)
		{
			_Listeners -= listener;
		}

		public void Dispatch(T1 arg1, T2 arg2, T3 arg3)
		{
			foreach (CommandBase command in _Commands)
			{
				command.Execute(arg1, arg2, arg3);
			}
			if (_Listeners != null)
			{
				_Listeners(arg1, arg2, arg3);
			}
		}

		#endregion
	}
}

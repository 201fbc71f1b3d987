using System.Collections.Generic;
using Minic.DI;
using Ralviria.Unity.MVC.Error;
using Ralviria.Unity.MVC.Mediation;
using Ralviria.Unity.MVC.Signaling;

namespace Ralviria.Unity.MVC.Context
{
	/// <summary>
	/// Holds the injector and the two binders that share it. InitBindings runs first and Launch
	/// after it, both started by the context view. MVC errors are thrown as MVCException when
	/// injection errors are thrown, else recorded.
	/// </summary>
	public class MVCContext
	{
		#region Fields

		protected IInjector _Injector;
		protected SignalCommandBinder _SignalCommandBinder;
		protected MediationBinder _MediationBinder;

		private bool _ThrowErrors;
		private List<MVCError> _Errors;

		#endregion


		#region Constructors

		public MVCContext(MVCContextView contextView, bool throwInjectionErrors)
		{
			ContextView = contextView;
			_ThrowErrors = throwInjectionErrors;
			_Errors = new List<MVCError>();
			_Injector = new Injector(throwInjectionErrors);
			_SignalCommandBinder = new SignalCommandBinder(_Injector, AddError);
			_MediationBinder = new MediationBinder(_Injector, AddError);
		}

		#endregion


		#region Properties

		public MVCContextView ContextView { get; private set; }
		public int ErrorCount { get { return _Errors.Count; } }
		/// <summary>
		/// Views reach their mediators through it.
		/// </summary>
		internal MediationBinder MediationBinder { get { return _MediationBinder; } }

		#endregion


		#region Methods

		/// <summary>
		/// Read errors by index, from 0 to ErrorCount - 1.
		/// </summary>
		public MVCError GetError(int index)
		{
			return _Errors[index];
		}

		internal void Initialize()
		{
			InitBindings();
		}

		internal void Start()
		{
			Launch();
		}

		/// <summary>
		/// Adds every binding. Nothing may be injected here, since injection closes the bindings.
		/// </summary>
		protected virtual void InitBindings()
		{
		}

		protected virtual void Launch()
		{
		}

		private void AddError(MVCErrorType error, string message)
		{
			if (_ThrowErrors)
			{
				throw new MVCException(error, message);
			}
			_Errors.Add(new MVCError(error, message));
		}

		#endregion
	}
}

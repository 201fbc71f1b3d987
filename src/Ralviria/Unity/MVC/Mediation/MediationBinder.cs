using System;
using System.Collections.Generic;
using Minic.DI;
using Ralviria.Unity.MVC.Error;

namespace Ralviria.Unity.MVC.Mediation
{
	/// <summary>
	/// Binds view types to mediator types, and gives each registered view its mediators.
	/// </summary>
	public class MediationBinder
	{
		#region Fields

		private IInjector _Injector;
		private Action<MVCErrorType, string> _AddError;
		private Dictionary<Type, MediationBinding> _Bindings;

		#endregion


		#region Constructors

		public MediationBinder(IInjector injector, Action<MVCErrorType, string> addError)
		{
			_Injector = injector;
			_AddError = addError;
			_Bindings = new Dictionary<Type, MediationBinding>();
		}

		#endregion


		#region Methods

		public IMediationBinding BindView<TView>() where TView : ViewBase
		{
			MediationBinding binding;
			if (_Bindings.TryGetValue(typeof(TView), out binding) == false)
			{
				binding = new MediationBinding(typeof(TView));
				_Bindings.Add(typeof(TView), binding);
			}
			return binding;
		}

		/// <summary>
		/// Adds each bound mediator to the view's GameObject, injects it with the view and
		/// registers it. Each view component gets its own mediators, so several views on one
		/// GameObject each get theirs.
		/// </summary>
		/// <param name="mediators">Receives the mediators, each before its OnRegister, so the view
		/// removes them even if OnRegister does not finish.</param>
		internal void RegisterView(ViewBase view, List<MediatorBase> mediators)
		{
			MediationBinding binding;
			if (_Bindings.TryGetValue(view.GetType(), out binding) == false)
			{
				_AddError(MVCErrorType.CanNotFindMediationBindingForViewType, "Can not find mediation binding for " + view.GetType());
				return;
			}

			ViewMemberInjector viewInjector = new ViewMemberInjector(view, binding.ViewAsType);
			foreach (Type mediatorType in binding.MediatorTypes)
			{
				MediatorBase mediator = (MediatorBase)view.gameObject.AddComponent(mediatorType);
				mediators.Add(mediator);
				_Injector.InjectInto(mediator, viewInjector);
				mediator.OnRegister();
			}
		}

		#endregion
	}
}

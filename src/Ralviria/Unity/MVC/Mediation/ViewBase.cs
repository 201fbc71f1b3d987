using System.Collections.Generic;
using Ralviria.Unity.MVC.Context;
using UnityEngine;

namespace Ralviria.Unity.MVC.Mediation
{
	/// <summary>
	/// A view gets its mediators from the context found up its parents, on Awake, so they are
	/// registered before Instantiate returns; they are removed when the view is destroyed.
	/// </summary>
	public class ViewBase : MonoBehaviour
	{
		#region Fields

		private List<MediatorBase> _Mediators;

		#endregion


		#region Methods

		private void Awake()
		{
			// A view outside any initialised context, such as a prefab template, gets no mediator,
			// and a clone does not keep its original's list.
			MVCContextView contextView = GetComponentInParent<MVCContextView>();
			_Mediators = null;
			if (contextView != null && contextView.Context != null)
			{
				_Mediators = new List<MediatorBase>();
				contextView.Context.MediationBinder.RegisterView(this, _Mediators);
			}
		}

		private void OnDestroy()
		{
			if (_Mediators != null)
			{
				foreach (MediatorBase mediator in _Mediators)
				{
					mediator.OnRemove();
				}
			}
		}

		#endregion
	}
}

using UnityEngine;

namespace Ralviria.Unity.MVC.Mediation
{
	/// <summary>
	/// Added by the mediation binder to its view's GameObject, injected, and then registered.
	/// </summary>
	public class MediatorBase : MonoBehaviour
	{
		#region Methods

		/// <summary>
		/// Called once the mediator is injected, its view included.
		/// </summary>
		public virtual void OnRegister()
		{
		}

		/// <summary>
		/// Called when the view is destroyed, even if OnRegister did not finish.
		/// </summary>
		public virtual void OnRemove()
		{
		}

		#endregion
	}
}

using UnityEngine;

namespace Ralviria.Unity.MVC.Context
{
	/// <summary>
	/// The scene object that owns a context; views under it find the context here.
	/// </summary>
	public class MVCContextView : MonoBehaviour
	{
		#region Properties

		public MVCContext Context { get; private set; }

		#endregion


		#region Methods

		/// <summary>
		/// Stores the context and runs its bindings.
		/// </summary>
		protected void InitContext(MVCContext context)
		{
			Context = context;
			Context.Initialize();
		}

		/// <summary>
		/// Launches the context that InitContext stored.
		/// </summary>
		protected void StartContext()
		{
			Context.Start();
		}

		#endregion
	}
}

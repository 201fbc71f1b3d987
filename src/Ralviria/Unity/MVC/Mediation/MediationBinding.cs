using System;
using System.Collections.Generic;

namespace Ralviria.Unity.MVC.Mediation
{
	/// <summary>
	/// The mediator types bound to one view type, and the type the view is injected as.
	/// </summary>
	public class MediationBinding : IMediationOptions
	{
		#region Fields

		public readonly List<Type> MediatorTypes;

		#endregion


		#region Constructors

		public MediationBinding(Type viewType)
		{
			MediatorTypes = new List<Type>();
			ViewAsType = viewType;
		}

		#endregion


		#region Properties

		public Type ViewAsType { get; private set; }

		#endregion


		#region Methods

		public IMediationOptions ToMediator<T>()
		{
			MediatorTypes.Add(typeof(T));
			return this;
		}

		public IMediationBinding As<T>()
		{
			ViewAsType = typeof(T);
			return this;
		}

		#endregion
	}
}

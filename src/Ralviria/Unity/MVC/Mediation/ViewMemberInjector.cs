using System;
using System.Reflection;
using Minic.DI;

namespace Ralviria.Unity.MVC.Mediation
{
	/// <summary>
	/// Injects the view into a mediator's [Inject] members of a type the view is bound as;
	/// other members are left to the injector's bindings.
	/// </summary>
	public class ViewMemberInjector : IMemberInjector
	{
		#region Fields

		private ViewBase _View;
		private Type _ViewAsType;

		#endregion


		#region Constructors

		public ViewMemberInjector(ViewBase view, Type viewAsType)
		{
			_View = view;
			_ViewAsType = viewAsType;
		}

		#endregion


		#region Methods

		public bool InjectIntoField(FieldInfo fieldInfo, object container)
		{
			if (fieldInfo.FieldType.IsAssignableFrom(_ViewAsType) == false)
			{
				return false;
			}
			fieldInfo.SetValue(container, _View);
			return true;
		}

		public bool InjectIntoProperty(PropertyInfo propertyInfo, object container)
		{
			if (propertyInfo.PropertyType.IsAssignableFrom(_ViewAsType) == false)
			{
				return false;
			}
			propertyInfo.SetValue(container, _View);
			return true;
		}

		#endregion
	}
}

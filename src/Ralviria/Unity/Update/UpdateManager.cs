using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ralviria.Unity.Update
{
	/// <summary>
	/// Calls registered methods from one kept GameObject's Update: every frame, once on the next
	/// frame, or once when a delay has passed. Methods are grouped by owner so an owner's methods
	/// can be removed together.
	/// </summary>
	public static class UpdateManager
	{
		#region Fields

		private static UpdateManagerComponent _Component;

		private static List<MethodOwner> _Owners = new List<MethodOwner>();

		/// <summary>
		/// Owner of the methods added with AddOnce.
		/// </summary>
		private static readonly object _DefaultOwner = new object();

		#endregion

		#region Methods

		/// <summary>
		/// Calls the method every frame until its owner is removed.
		/// </summary>
		public static void Add(Action method, object owner)
		{
			GetMethodOwner(owner).Methods.Add(method);
		}

		/// <summary>
		/// Calls the method once on the next frame.
		/// </summary>
		public static void AddOnce(Action method)
		{
			GetMethodOwner(_DefaultOwner).OnceMethods.Add(method);
		}

		/// <summary>
		/// Calls the method once on the first frame after the delay has passed.
		/// </summary>
		public static void AddDelayed(Action method, TimeSpan delay, object owner)
		{
			GetMethodOwner(owner).DelayedMethods.Add(DateTime.Now + delay, method);
		}

		/// <summary>
		/// Removes every method of the owner, pending once and delayed calls included.
		/// </summary>
		public static void Remove(object owner)
		{
			MethodOwner methodOwner = _Owners.Find(item => item.Owner == owner);

			if (methodOwner != null)
			{
				methodOwner.Methods.Clear();
				methodOwner.OnceMethods.Clear();
				methodOwner.DelayedMethods.Clear();

				_Owners.Remove(methodOwner);
			}
		}

		private static MethodOwner GetMethodOwner(object owner)
		{
			if (_Component == null)
			{
				Init();
			}

			MethodOwner methodOwner = _Owners.Find(item => item.Owner == owner);

			if (methodOwner == null)
			{
				methodOwner = new MethodOwner(owner);
				_Owners.Add(methodOwner);
			}

			return methodOwner;
		}

		private static void Init()
		{
			GameObject gameObject = new GameObject("[UpdateManager]");
			GameObject.DontDestroyOnLoad(gameObject);

			_Component = gameObject.AddComponent<UpdateManagerComponent>();
			_Component.Init(RunUpdates);
		}

		/// <summary>
		/// Runs over copies, so called methods may add or remove entries; a method removed by an
		/// earlier one in the same frame is not called.
		/// </summary>
		private static void RunUpdates()
		{
			DateTime now = DateTime.Now;

			foreach (MethodOwner methodOwner in _Owners.ToArray())
			{
				foreach (Action method in methodOwner.Methods.ToArray())
				{
					if (methodOwner.Methods.Contains(method))
					{
						method();
					}
				}

				Action[] onceMethods = methodOwner.OnceMethods.ToArray();
				methodOwner.OnceMethods.Clear();

				foreach (Action method in onceMethods)
				{
					method();
				}

				while (methodOwner.DelayedMethods.Count > 0 && methodOwner.DelayedMethods.Keys[0] <= now)
				{
					Action method = methodOwner.DelayedMethods.Values[0];
					methodOwner.DelayedMethods.RemoveAt(0);

					method();
				}
			}
		}

		#endregion
	}
}

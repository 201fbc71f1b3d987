using System;
using System.Collections.Generic;

namespace Ralviria.Unity.Update
{
	/// <summary>
	/// Groups methods by the owner.  This allows methods to be removed
	/// when the owner is destroyed.  It also allows OnUpdatesComplete
	/// to be called atomically across multiple methods.
	/// </summary>
	internal class MethodOwner
	{
		public MethodOwner(object owner)
		{
          
			Owner = owner;
			Methods = new List<Action>();
			OnceMethods = new List<Action>();
            // SortedList keeps delayed methods ordered by time, earliest first. Keys must be
            // unique, so two delayed methods with the identical DateTime cannot both be stored.
            DelayedMethods = new SortedList<DateTime, Action>();
		}

		/// <summary>
		/// Reference to the instance that owns the methods.
		/// </summary>
		public readonly object Owner;

		/// <summary>
		/// Methods that belong to an owner that need to be called on every
		/// RunUpdates.
		/// </summary>
		public readonly List<Action> Methods;
		
		/// <summary>
		/// Methods that belong to an owner that need to be called only
		/// once on the next RunUpdates.
		/// </summary>
		public readonly List<Action> OnceMethods;

        /// <summary>
        /// Methods that belong to an owner that need to be called only
        /// once at a specific DateTime.
        /// </summary>
        public readonly SortedList<DateTime, Action> DelayedMethods;
	}
}

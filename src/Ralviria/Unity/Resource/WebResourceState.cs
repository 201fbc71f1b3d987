using UnityEngine;

namespace Ralviria.Unity.Resource
{
	/// <summary>
	/// Web resource state.
	/// </summary>
	public enum WebResourceState
	{
		/// <summary>
		/// Loading goes to either Loaded or LoadFailed.
		/// </summary>
		Loading,
		Loaded,
		LoadFailed
	};
}

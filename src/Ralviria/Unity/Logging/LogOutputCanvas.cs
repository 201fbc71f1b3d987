using UnityEngine;
using UnityEngine.UI;

namespace Ralviria.Unity.Logging
{
	/// <summary>
	/// On-screen log: each message becomes a line of the text, in its logger's colour. Inactive
	/// means the canvas is hidden.
	/// </summary>
	public class LogOutputCanvas : MonoBehaviour, ILogOutput
	{
		#region Editor Fields

		[SerializeField] private Text _Text;

		#endregion

		#region ILogOutput implementation

		public bool IsActive
		{
			get { return gameObject.activeSelf; }
			set { gameObject.SetActive(value); }
		}

		public void Log(string message, IBaseLogger logger)
		{
			_Text.text += "<color=" + ((BaseLogger)logger).Color + ">[" + logger.Name + "] " + message + "</color>\n";
		}

		#endregion
	}
}

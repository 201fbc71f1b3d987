using UnityEngine;

namespace Ralviria.Unity.Logging
{
	/// <summary>
	/// Receives the messages of every added logger and writes them to the output while it is
	/// active, and to the console when the logger outputs to console.
	/// </summary>
	public class LoggerManager
	{
		#region Fields

		private ILogOutput _Output;

		#endregion

		#region Constructors

		public LoggerManager(ILogOutput output)
		{
			_Output = output;
		}

		#endregion

		#region Methods

		public void AddLogger(IBaseLogger logger)
		{
			logger.Initialize(OnLog);
		}

		private void OnLog(string message, IBaseLogger logger)
		{
			if (_Output.IsActive)
			{
				_Output.Log(message, logger);
			}

			if (logger.OutputsToConsole)
			{
				Debug.Log("[" + logger.Name + "] " + message);
			}
		}

		#endregion
	}
}

using System;

namespace Ralviria.Unity.Logging
{
	/// <summary>
	/// Shared part of the loggers: a message is forwarded to the manager's handler only while the
	/// logger is active.
	/// </summary>
	public class BaseLogger : IBaseLogger
	{
		#region Fields

		private Action<string, IBaseLogger> _LogHandler;

		#endregion

		#region Properties

		public string Name { get; private set; }

		/// <summary>
		/// Colour name the output writes this logger's lines in.
		/// </summary>
		public string Color { get; private set; }

		public bool OutputsToConsole { get; private set; }

		/// <summary>
		/// False until set, so a logger stays silent until it is switched on.
		/// </summary>
		public bool IsActive { get; set; }

		#endregion

		#region Constructors

		public BaseLogger(string name, string color, bool outputsToConsole)
		{
			Name = name;
			Color = color;
			OutputsToConsole = outputsToConsole;
		}

		#endregion

		#region IBaseLogger implementation

		public void Initialize(Action<string, IBaseLogger> logHandler)
		{
			_LogHandler = logHandler;
		}

		public void Log(string message)
		{
			if (IsActive && _LogHandler != null)
			{
				_LogHandler(message, this);
			}
		}

		#endregion
	}
}

namespace Ralviria.Unity.Logging
{
	/// <summary>
	/// Logger for information messages.
	/// </summary>
	public class InfoLogger : BaseLogger
	{
		public InfoLogger(string color, bool outputsToConsole) : base("Info", color, outputsToConsole) { }
	}
}

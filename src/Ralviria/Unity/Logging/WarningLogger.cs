namespace Ralviria.Unity.Logging
{
	/// <summary>
	/// Logger for warnings; they always go to the console as well.
	/// </summary>
	public class WarningLogger : BaseLogger
	{
		public WarningLogger(string color) : base("Warning", color, true) { }
	}
}

namespace Ralviria.Unity.Logging
{	
	/// <summary>
	/// Log output interface.
	/// </summary>
	public interface ILogOutput
	{								
		#region Properties		
		
		///<summary>
		/// Gets or sets a value indicating whether this <see cref="Ralviria.Unity.Logging.ILogOutput"/> is active.
		///</summary>
		///<value><c>true</c> if is active; otherwise, <c>false</c>.</value>
		bool IsActive { get; set; }

		#endregion
					
		#region Methods	
		
		/// <summary>
		/// Log the specified message and logger.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="logger">Logger.</param>
		void Log(string message, IBaseLogger logger);
		
		#endregion
	}
}

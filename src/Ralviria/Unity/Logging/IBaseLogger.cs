using System;

namespace Ralviria.Unity.Logging
{
	/// <summary>
	/// Each logger forwards its messages to the handler given in Initialize, passing itself as the
	/// source.
	/// </summary>
	public interface IBaseLogger
	{										
		
		#region Properties		
							
		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <value>The name.</value>
		string Name { get; }
		
		/// <summary>
		/// Gets a value indicating whether this <see cref="Ralviria.Unity.Logging.IBaseLogger"/> outputs to console.
		/// </summary>
		/// <value><c>true</c> if outputs to console; otherwise, <c>false</c>.</value>
		bool OutputsToConsole { get; }
						
		#endregion	
		
		#region Methods	
		
		/// <summary>
		/// Initialize the specified logHandler.
		/// </summary>
		/// <param name="logHandler">Log handler.</param>
		void Initialize(Action<string, IBaseLogger> logHandler);
		
		/// <summary>
		/// Log the specified message.
		/// </summary>
		/// <param name="message">Message.</param>
		void Log(string message);
		
		#endregion
	}
}

/*
 * Declares the argument-less signal that TutorialCommands.ContinueTutorial answers by resuming the
 * tutorial.
 */
using Ralviria.Unity.MVC.Signaling;

namespace Com.Talletor.Idlemayor.Tutorial.Signals
{
	public class TutorialSignals
	{
		public class ContinueTutorial : Signal
		{
			public class Command : CommandBase
			{}
		}
	}
}

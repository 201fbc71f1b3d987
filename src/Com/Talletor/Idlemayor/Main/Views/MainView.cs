/*
 * Empty view; MainMediator receives it through injection and holds all the behaviour.
 */
using Ralviria.Unity.MVC.Mediation;

namespace Com.Talletor.Idlemayor.Main.Views
{
	public class MainView : ViewBase
	{
	}
}

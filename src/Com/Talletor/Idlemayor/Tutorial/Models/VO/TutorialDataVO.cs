/*
 * Carries one tutorial's definition: its type, four game queries and the VM program to run.
 * TutorialDataModel stores these instances keyed by Tutorial. Every field is readonly and is set
 * only by the constructor.
 */
using Com.Talletor.Idlemayor.Game.Query.Data;
using Com.Talletor.Idlemayor.Main.VM.Data;
using Com.Talletor.Idlemayor.Tutorial.Constants;

namespace Com.Talletor.Idlemayor.Tutorial.Models.VO
{
	public class TutorialDataVO
	{
		public readonly TutorialTypes Tutorial;
		public readonly GameQueryData StartQuery;
		public readonly GameQueryData PostponeQuery;
		public readonly GameQueryData SkipQuery;
		public readonly GameQueryData LateStartQuery;
		public readonly VMProgramData Program;
		
		public TutorialDataVO(TutorialTypes tutorial, GameQueryData startQuery, GameQueryData postponeQuery, GameQueryData skipQuery, GameQueryData lateStartQuery, VMProgramData program)
		{
			Tutorial = tutorial;
			StartQuery = startQuery;
			PostponeQuery = postponeQuery;
			SkipQuery = skipQuery;
			LateStartQuery = lateStartQuery;
			Program = program;
		}
	}
}

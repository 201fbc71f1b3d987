/*
 * Holds tutorial state in two models. TutorialDataModel is a lookup of static tutorial
 * definitions. TutorialModel tracks the running tutorial, a postponed queue and per-tutorial
 * completion flags, and must be given the completion dictionary through Init before completion is
 * read or written.
 */
using System.Collections.Generic;
using Com.Talletor.Idlemayor.Tutorial.Constants;
using Com.Talletor.Idlemayor.Tutorial.Models.VO;

namespace Com.Talletor.Idlemayor.Tutorial.Models.Impl
{
	public class TutorialDataModel
	{
		/// <summary>
		/// Keyed by each definition's own Tutorial field, so at most one definition per tutorial
		/// type.
		/// </summary>
		private Dictionary<TutorialTypes, TutorialDataVO> _Tutorials;
			
		public TutorialDataModel()
		{
			_Tutorials = new Dictionary<TutorialTypes, TutorialDataVO>();
		}

		public void AddTutorial(TutorialDataVO tutorial)
		{
			// Dictionary.Add throws ArgumentException if a definition for the same tutorial type
			// was already added.
			_Tutorials.Add(tutorial.Tutorial, tutorial);
		}
		
		public TutorialDataVO GetTutorial(TutorialTypes tutorial)
		{
			// Throws KeyNotFoundException for a type that was never added.
			return _Tutorials[tutorial];
		}
	}
	
	public class TutorialModel
	{
		/// <summary>
		/// Holds the caller's own dictionary, not a copy, so SetTutorialAsCompleted writes straight
		/// into the caller's data.
		/// </summary>
		private Dictionary<TutorialTypes, bool> _IsTutorialCompleted;
		private List<TutorialTypes> _PostponedTutorials;

		public TutorialTypes ActiveTutorial { get; private set; }
		public int PostponedCount { get { return _PostponedTutorials.Count; } }
		
		public TutorialModel()
		{
			ActiveTutorial = TutorialTypes.None;
			_PostponedTutorials = new List<TutorialTypes>();
		}

		/// <summary>
		/// Clears the active tutorial and the postponed list, so calling it again starts a session
		/// over.
		/// </summary>
		public void Init(Dictionary<TutorialTypes, bool> isTutorialCompleted)
		{
			ActiveTutorial = TutorialTypes.None;
			_IsTutorialCompleted = isTutorialCompleted;
			_PostponedTutorials = new List<TutorialTypes>();
		}

		/// <summary>
		/// Once this runs, GetIsTutorialCompleted and SetTutorialAsCompleted throw
		/// NullReferenceException until Init runs again.
		/// </summary>
		public void Uninit()
		{
			_IsTutorialCompleted = null;
		}

		public void Start(TutorialTypes tutorial)
		{
			ActiveTutorial = tutorial;
		}
		
		public void End()
		{
			ActiveTutorial = TutorialTypes.None;
		}

		public bool IsPostponed(TutorialTypes tutorial)
		{
			return _PostponedTutorials.Contains(tutorial);
		}

		public void AddPostpone(TutorialTypes tutorial)
		{
			// Duplicates are not filtered, and RemovePostponed removes only the first match.
			_PostponedTutorials.Add(tutorial);
		}

		/// <summary>
		/// Valid indices run from 0 to PostponedCount - 1, in the order the tutorials were
		/// postponed.
		/// </summary>
		public TutorialTypes GetPostponed(int index)
		{
			return _PostponedTutorials[index];
		}

		public void RemovePostponed(TutorialTypes tutorial)
		{
			_PostponedTutorials.Remove(tutorial);
		}
		
		public bool GetIsTutorialCompleted(TutorialTypes tutorial)
		{
			return _IsTutorialCompleted[tutorial];
		}
		
		public void SetTutorialAsCompleted(TutorialTypes tutorial)
		{
			_IsTutorialCompleted[tutorial] = true;
		}
	}
}

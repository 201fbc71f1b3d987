using System.Collections.Generic;
using Ralviria.Unity.Localization.Models.Api;
using Ralviria.Unity.Localization.Models.VO;
using UnityEngine;

namespace Ralviria.Unity.Localization.Models.Impl
{
	/// <summary>
	/// Localization model over languages added in code. A language must be added before it is set.
	/// </summary>
	public class StaticLocalizationModel : ILocalizationModel
	{
		#region Fields

		private List<LocalizedContentVO> _Languages;
		private LocalizedContentVO _ActiveContent;

		#endregion

		#region Constructors

		public StaticLocalizationModel()
		{
			_Languages = new List<LocalizedContentVO>();
		}

		#endregion

		#region Methods

		public void AddLanguage(LocalizedContentVO content)
		{
			_Languages.Add(content);
		}

		#endregion

		#region ILocalizationModel implementation

		public string ActiveLanguage { get { return _ActiveContent.LanguageKey; } }

		public void SetLanguage(string key)
		{
			_ActiveContent = _Languages.Find(content => content.LanguageKey == key);
		}

		/// <summary>
		/// The language added after the active one, wrapping round to the first.
		/// </summary>
		public string GetNextLanguageKey()
		{
			int index = _Languages.IndexOf(_ActiveContent);

			return _Languages[(index + 1) % _Languages.Count].LanguageKey;
		}

		public string GetString(string key)
		{
			return _ActiveContent.Strings[key];
		}

		public Sprite GetSprite(string key)
		{
			return _ActiveContent.Sprites[key];
		}

		#endregion
	}
}

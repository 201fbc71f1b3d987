using System.Collections.Generic;
using UnityEngine;

namespace Ralviria.Unity.Localization.Models.VO
{
	/// <summary>
	/// The strings and sprites of one language, under its language key. A null dictionary given
	/// to the constructor starts empty.
	/// </summary>
	public class LocalizedContentVO
	{
		public readonly string LanguageKey;
		public readonly Dictionary<string, string> Strings;
		public readonly Dictionary<string, Sprite> Sprites;

		public LocalizedContentVO(string languageKey, Dictionary<string, string> strings, Dictionary<string, Sprite> sprites)
		{
			LanguageKey = languageKey;
			Strings = strings ?? new Dictionary<string, string>();
			Sprites = sprites ?? new Dictionary<string, Sprite>();
		}
	}
}

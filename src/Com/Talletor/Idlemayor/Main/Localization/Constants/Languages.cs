/*
 * Holds language codes. Default is an alias of English, so both give "en".
 */
using UnityEngine;

namespace Com.Talletor.Idlemayor.Main.Localization.Constants
{
	public static class Languages
	{
		public const string English = "en";
		public const string Turkish = "tr";

		public const string Default = English;
	}
}

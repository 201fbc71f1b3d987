/*
 * Serializable game settings record that adds nothing to the base settings fields.
 */
using System;
using Ralviria.Unity.UI.Models.VO;

namespace Com.Talletor.Idlemayor.Main.Settings.Models.VO
{
	[Serializable]
	public class IdlemayorSettingsVO_V0 : UISettingsVO_V0
	{
	}
}

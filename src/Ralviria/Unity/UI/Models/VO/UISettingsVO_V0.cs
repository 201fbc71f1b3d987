/*
 * Serializable settings record whose defaults are an empty language and both sound switches on.
 */
using System;

namespace Ralviria.Unity.UI.Models.VO
{
    [Serializable]
    public class UISettingsVO_V0
    {
        public string Language = string.Empty;
        public bool IsUISoundEffectsEnabled = true;
        public bool IsUIBackgroundMusicEnabled = true;
    }
}

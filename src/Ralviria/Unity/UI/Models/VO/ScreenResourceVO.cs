/*
 * Describes a screen for UIResourceModel: its name, the navigation it uses, its prefab and an
 * optional preShow callback. Name, navigation and prefab are fixed. PreShow is null unless given,
 * and UIResourceModel.SetScreenPreShow can replace it later through SetPreShow.
 */
using UnityEngine;

namespace Ralviria.Unity.UI.Models.VO
{
    public class ScreenResourceVO
    {
        public readonly string Name;
        public readonly string NavigationName;
        public readonly GameObject Prefab;
        public System.Action PreShow { get; private set; }

        public ScreenResourceVO(string name, string navigationName, GameObject prefab, System.Action preShow = null)
        {
            Name = name;
            NavigationName = navigationName;
            Prefab = prefab;
            PreShow = preShow;
        }

        public void SetPreShow(System.Action preShow)
        {
            PreShow = preShow;
        }
    }
}

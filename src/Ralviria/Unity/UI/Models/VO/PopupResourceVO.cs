/*
 * Pairs a popup name with its prefab, which UIResourceModel stores under Name.
 */
using UnityEngine;

namespace Ralviria.Unity.UI.Models.VO
{
    public class PopupResourceVO
    {
        public readonly string Name;
        public readonly GameObject Prefab;

        public PopupResourceVO(string name, GameObject prefab)
        {
            Name = name;
            Prefab = prefab;
        }
    }
}

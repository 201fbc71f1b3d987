/*
 * Pairs a navigation name with its prefab, which UIResourceModel stores under Name.
 */
using UnityEngine;

namespace Ralviria.Unity.UI.Models.VO
{
    public class NavigationResourceVO
    {
        public readonly string Name;
        public readonly GameObject Prefab;

        public NavigationResourceVO(string name, GameObject prefab)
        {
            Name = name;
            Prefab = prefab;
        }
    }
}

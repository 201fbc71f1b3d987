/*
 * Pairs an overlay name with the prefab that CreateOverlay instantiates; UIResourceModel stores it
 * under Name.
 */
using UnityEngine;

namespace Ralviria.Unity.UI.Models.VO
{
    public class OverlayResourceVO
    {
        public readonly string Name;
        public readonly GameObject Prefab;

        public OverlayResourceVO(string name, GameObject prefab)
        {
            Name = name;
            Prefab = prefab;
        }
    }
}

/*
 * Changes only the alpha of the thumbnail image and keeps its colour channels, so a locked
 * construction item can show its building dimmed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Com.Talletor.Idlemayor.UI.Building.Elements
{
    public class BuildingThumbnailScript : MonoBehaviour
    {
        #region Prefab References
        [SerializeField]
        private Image _Image;
        #endregion
        public void SetAlpha(float alpha)
        {
            _Image.color = new Color(_Image.color.r, _Image.color.g, _Image.color.b, alpha);
        }
    }
}

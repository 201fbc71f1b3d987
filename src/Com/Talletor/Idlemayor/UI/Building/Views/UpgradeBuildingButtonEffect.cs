/*
 * Plays a one-shot float-and-fade: on Start it tweens its anchored position to (0, 50) over 0.5
 * seconds, destroying itself when that move completes, while fading the image out with an ease-in
 * curve.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Com.Talletor.Idlemayor.UI.Building.Views
{
    public class UpgradeBuildingButtonEffect : MonoBehaviour
    {
        //---------------------Consts----------------------

        private const float DURATION = 0.5F;

        //---------------------Configuration----------------------

        [SerializeField]
        private Image _Sprite;

        //--------------------Methods----------------------

        private void Start()
        {
            ((RectTransform)transform).DOAnchorPos(new Vector2(0, 50), DURATION).OnComplete(() =>
            {
                Destroy(gameObject);
            });
            _Sprite.DOFade(0, DURATION).SetEase(Ease.InCirc);
        }
    }
}

/*
 * Animates flying money or gold icons across the overlay. Both public methods convert world
 * positions into this overlay's local UI space and pass them to FlyObject. FlyObject spawns the
 * prefab as a child, tweens its anchored position from start to end with DOTween, and on arrival
 * runs the callback and destroys the copy.
 */
using Ralviria.Unity.UI.Views;
using DG.Tweening;
using UnityEngine;
using System;

namespace Com.Talletor.Idlemayor.UI.Effects.Views
{
    public class UIEffectsOverlayView : UIViewBase
    {
        /// <summary>
        /// Used for both money and gold flights.
        /// </summary>
        private const float FLY_MONEY_DURATION = 0.35f;

        [SerializeField]
        private GameObject _FlyingMoneyPrefab;

        [SerializeField]
        private GameObject _FlyingGoldPrefab;

        public void Initialize()
        {
        }

        public void Uninitialize()
        {
        }

        #region Public Methods

        public void FlyMoney(Vector3 startWorldPosition, Vector3 endWorldPosition, Action onComplete)
        {
            Vector2 startUIPosition = GetUIPosition(startWorldPosition);
            Vector2 endUIPosition = GetUIPosition(endWorldPosition);

            FlyObject(_FlyingMoneyPrefab, startUIPosition, endUIPosition, onComplete);
        }

        public void FlyGold(Vector3 startWorldPosition, Vector3 endWorldPosition, Action onComplete)
        {
            Vector2 startUIPosition = GetUIPosition(startWorldPosition);
            Vector2 endUIPosition = GetUIPosition(endWorldPosition);

            FlyObject(_FlyingGoldPrefab, startUIPosition, endUIPosition, onComplete);
        }

        #endregion

        #region Private Methods

        private void FlyObject(GameObject prefab, Vector2 startPosition, Vector2 endPosition, Action onComplete)
        {
            GameObject flyingObject = Instantiate(prefab, transform);
            RectTransform flyingObjectRectTransform = (RectTransform)flyingObject.transform;
            flyingObjectRectTransform.anchoredPosition = startPosition;

            // X and Y are tweened separately so that an ease on x alone bends the path: y uses the
            // tween's default ease while x starts slowly with InSine.
            flyingObjectRectTransform.DOAnchorPosY(endPosition.y, FLY_MONEY_DURATION);
            // Only the x tween carries the completion handler; both tweens share the same
            // duration, so it fires when the icon reaches the end point, and the icon is destroyed
            // right after the callback returns.
            flyingObjectRectTransform.DOAnchorPosX(endPosition.x, FLY_MONEY_DURATION).SetEase(Ease.InSine).OnComplete(() =>
            {
                if (onComplete != null)
                {
                    onComplete();
                }

                DestroyImmediate(flyingObject);
            });
        }

        private Vector2 GetUIPosition(Vector3 worldPosition)
        {
            // Going through screen space maps a world point from any canvas onto this overlay's
            // rect; Camera.main is used for both steps, so the main camera must be the one that
            // renders the overlay.
            Vector3 screenPosition = Camera.main.WorldToScreenPoint(worldPosition);
            Vector2 uiPosition;
            
            RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)transform, screenPosition, Camera.main, out uiPosition);
            
            return uiPosition;
        }

        #endregion
    }
}

using System;
using UnityEngine;
using Ralviria.Unity.Resource;
using Ralviria.Unity.UI.Constants;

using DG.Tweening;

namespace Ralviria.Unity.UI.Views
{
    /// <summary>
    /// Indicates that the component is a view and can be injected.
    /// </summary>
    public class UIPopupViewBase : UIViewBase
    {
        // Constants
        private const float SHOW_TRANSITION_DURATION = 0.25f;
        private const Ease SHOW_TRANSITION_EASE = Ease.OutQuad;
        private const float HIDE_TRANSITION_DURATION = 0.25f;
        private const Ease HIDE_TRANSITION_EASE = Ease.InQuad;

        /// <summary>
        /// Show the popup with the appropriate animation.
        /// </summary>
        public void ShowPopup(Action onShowComplete)
        {
            // Only the primary view animates. Any other view completes at once.
            if (_IsPrimary)
            {
                RectTransform transf = (RectTransform)this.transform;
                // Starts one parent height below and slides up to 0. With a parent 1080 high, it
                // moves from -1080 to 0 over 0.25 s.
                float height = ((RectTransform)this.transform.parent).rect.height;
                transf.anchoredPosition = new UnityEngine.Vector2(0.0f, -height);
                var tween = transf.DOAnchorPosY(0.0f, SHOW_TRANSITION_DURATION);
                tween.SetEase(SHOW_TRANSITION_EASE);
                tween.onComplete = () =>
                {
                    onShowComplete();
                };
            }
            else
            {
                onShowComplete();
            }
        }

        /// <summary>
        /// Hide the popup with the appropriate animation and call the complete method when done.
        /// </summary>
        public void HidePopup(Action onHideComplete)
        {
            if (_IsPrimary)
            {
                RectTransform transf = (RectTransform)this.transform;
                float height = ((RectTransform)this.transform.parent).rect.height;

                // Slides back down to one parent height below. The object is left in place, not
                // destroyed.
                var tween = transf.DOAnchorPosY(-height, HIDE_TRANSITION_DURATION);
                tween.SetEase(HIDE_TRANSITION_EASE);
                tween.onComplete = () =>
                {
                    onHideComplete();
                };
            }
            else
            {
                onHideComplete();
            }
        }
    }
}

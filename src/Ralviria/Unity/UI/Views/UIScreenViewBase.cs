/*
 * Slides a screen view horizontally inside its parent when it joins or leaves the screen stack,
 * using DOTween anchored-position tweens lasting a quarter second. Only the primary view moves.
 * Showing places the view one parent-width off to one side and tweens it to x = 0. Removing tweens
 * it one width off to one side and destroys its game object once the tween completes.
 * UISystemUtils calls these methods on every UIScreenViewBase component of a screen instance.
 */
using UnityEngine;

using Ralviria.Unity.UI.Constants;

using DG.Tweening;

namespace Ralviria.Unity.UI.Views
{
    /// <summary>
    /// Indicates that the component is a view and can be injected.
    /// </summary>
    public class UIScreenViewBase : UIViewBase
    {
        // Constants
        private const float TRANSITION_DURATION = 0.25f;

        /// <summary>
        /// Add a screen to the screen stack.
        /// </summary>
        public void ShowScreen(ScreenShowTransition transition)
        {
            // Other views on the same object skip this, so only one component animates the shared
            // transform.
            if (_IsPrimary)
            {
                float width = ((RectTransform)this.transform.parent).rect.width;
                RectTransform transf = (RectTransform)this.transform;

                switch (transition)
                {
                    case ScreenShowTransition.Added:
                    case ScreenShowTransition.ReplaceFromRight:
                        // Example: with a parent 800 wide, the screen starts at x = 800, fully
                        // past the right edge, and slides to 0.
                        transf.anchoredPosition = new Vector2(width, 0.0f);
                        transf.DOAnchorPosX(0.0f, TRANSITION_DURATION);
                        break;
                    case ScreenShowTransition.Shown:
                    case ScreenShowTransition.ReplaceFromLeft:
                        transf.anchoredPosition = new Vector2(-width, 0.0f);
                        transf.DOAnchorPosX(0.0f, TRANSITION_DURATION);
                        break;
                }
            }
        }

        /// <summary>
        /// Remove a screen from the screen stack.
        /// </summary>
        public void RemoveScreen(ScreenRemoveTransitions transition)
        {
            if (_IsPrimary)
            {
                float width = ((RectTransform)this.transform.parent).rect.width;
                RectTransform transf = (RectTransform)this.transform;

                switch (transition)
                {
                    case ScreenRemoveTransitions.Hidden:
                    case ScreenRemoveTransitions.RemovedToLeft:
                        // The object is destroyed only in onComplete, so it stays alive and
                        // visible until the slide ends.
                        var tweenLeft = transf.DOAnchorPosX(-width, TRANSITION_DURATION);
                        tweenLeft.onComplete = () =>
                        {
                            // Hide definitely off screen
                            Object.Destroy(this.gameObject);
                        };
                        break;
                    case ScreenRemoveTransitions.Removed:
                    case ScreenRemoveTransitions.RemovedToRight:
                        // The exit to the right mirrors the entry from the right used for Added.
                        var tweenRight = transf.DOAnchorPosX(width, TRANSITION_DURATION);
                        tweenRight.onComplete = () =>
                        {
                            // Hide definitely off screen
                            Object.Destroy(this.gameObject);
                        };
                        break;
                }

            }
        }
    }
}

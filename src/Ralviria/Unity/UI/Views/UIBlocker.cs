using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

namespace Ralviria.Unity.UI.Views
{
    public class UIBlocker : MonoBehaviour
    {
        // Configuration
        private const bool FADE_DEFAULT = true;
        private const float FADE_DURATION_DEFAULT = 0.35f;

        // Editor fields
        [SerializeField] Image _Background;
        [SerializeField] bool _Fade = FADE_DEFAULT;
        [SerializeField] float _FadeDuration = FADE_DURATION_DEFAULT;

        // Members
        protected bool _IsVisible;
        private Color _BackgroundInitialColor;
        private float _BackgroundTargetAlpha;

        /// <summary>
        /// Initialize the internal systems.
        /// </summary>
        private void Awake()
        {
            // The background's editor color is split into a fully transparent start color and the
            // alpha to fade to. Show always fades from 0 up to that alpha.
            _BackgroundInitialColor = new Color(_Background.color.r, _Background.color.g, _Background.color.b, 0.0f);
            _BackgroundTargetAlpha = _Background.color.a;
        }

        /// <summary>
        /// Show the blocker immediately or over a set time, in seconds.
        /// </summary>
        public virtual void Show()
        {
            // Repeated Show calls while visible are ignored, so the fade is not restarted.
            if (_IsVisible)
            {
                return;
            }

            _IsVisible = true;

            gameObject.SetActive(true);
            _Background.raycastTarget = true;
            _Background.color = _BackgroundInitialColor;

            // Killing without completing stops a running hide fade before its onComplete can
            // deactivate the object again.
            DOTween.Kill(_Background, false);
            _Background.DOFade(_BackgroundTargetAlpha, _Fade ? _FadeDuration : 0.0f);
        }

        /// <summary>
        /// Hide the blocker immediately or over a set time, in seconds.
        /// </summary>
        public virtual void Hide()
        {
            if (!_IsVisible)
            {
                return;
            }

            _IsVisible = false;
            
            DOTween.Kill(_Background, false);
            // The object stays active and keeps blocking raycasts until the fade ends. A Show
            // during the fade kills this tween, so OnHideComplete never runs.
            _Background.DOFade(0.0f, _Fade ? _FadeDuration : 0.0f).onComplete = OnHideComplete;
        }

        /// <summary>
        /// Complete the hide animation.
        /// </summary>
        private void OnHideComplete()
        {
            gameObject.SetActive(false);
            _Background.raycastTarget = false;
        }
    }
}

// Stand-in for DOTween: the UI tween shortcuts (RectTransform anchored position, Image alpha).

using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        /// <summary>Tween anchoredPosition to endValue.</summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 start = new Vector2();
            return DOTween.Add(new Tweener(target, duration,
                () => start = target.anchoredPosition,
                t => target.anchoredPosition = new Vector2(Tweener.Lerp(start.x, endValue.x, t), Tweener.Lerp(start.y, endValue.y, t))));
        }

        /// <summary>Tween anchoredPosition.x only; y keeps whatever it is at each step.</summary>
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            float start = 0.0f;
            return DOTween.Add(new Tweener(target, duration,
                () => start = target.anchoredPosition.x,
                t => target.anchoredPosition = new Vector2(Tweener.Lerp(start, endValue, t), target.anchoredPosition.y)));
        }

        /// <summary>Tween anchoredPosition.y only; x keeps whatever it is at each step.</summary>
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            float start = 0.0f;
            return DOTween.Add(new Tweener(target, duration,
                () => start = target.anchoredPosition.y,
                t => target.anchoredPosition = new Vector2(target.anchoredPosition.x, Tweener.Lerp(start, endValue, t))));
        }

        /// <summary>Tween the alpha of the image's color; r, g, b keep whatever they are.</summary>
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float start = 0.0f;
            return DOTween.Add(new Tweener(target, duration,
                () => start = target.color.a,
                t =>
                {
                    Color color = target.color;
                    color.a = Tweener.Lerp(start, endValue, t);
                    target.color = color;
                }));
        }
    }
}

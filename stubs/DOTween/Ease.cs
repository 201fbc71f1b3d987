// Stand-in for DOTween: the ease curves the project names, worked out for real.

using System;

namespace DG.Tweening
{
    /// <summary>
    /// The ease curves a tween can follow.
    /// </summary>
    public enum Ease
    {
        InSine,
        InQuad,
        OutQuad,
        OutCubic,
        InCirc,
        OutCirc,
        OutElastic
    }

    /// <summary>
    /// Maps a linear time fraction (0 to 1) to the eased fraction of the way from start to end.
    /// Both ends map to exactly 0 and 1; OutElastic overshoots in between.
    /// </summary>
    internal static class EaseCurves
    {
        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0.0f)
            {
                return 0.0f;
            }
            if (t >= 1.0f)
            {
                return 1.0f;
            }

            switch (ease)
            {
                case Ease.InSine:
                    return 1.0f - MathF.Cos(t * MathF.PI * 0.5f);
                case Ease.InQuad:
                    return t * t;
                case Ease.OutCubic:
                    return 1.0f - (1.0f - t) * (1.0f - t) * (1.0f - t);
                case Ease.InCirc:
                    return 1.0f - MathF.Sqrt(1.0f - t * t);
                case Ease.OutCirc:
                    return MathF.Sqrt(1.0f - (t - 1.0f) * (t - 1.0f));
                case Ease.OutElastic:
                    // Decaying sine with a period of 0.3 of the duration around the end value.
                    return MathF.Pow(2.0f, -10.0f * t) * MathF.Sin((t - 0.075f) * 2.0f * MathF.PI / 0.3f) + 1.0f;
                default:
                    // OutQuad, DOTween's default ease.
                    return t * (2.0f - t);
            }
        }
    }
}

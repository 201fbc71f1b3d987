// Stand-in for DOTween: the callback type of tween events.

namespace DG.Tweening
{
    /// <summary>
    /// Called by a tween when it reaches one of its events (here only completion).
    /// </summary>
    public delegate void TweenCallback();
}

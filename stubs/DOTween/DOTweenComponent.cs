// Stand-in for DOTween: the hidden component whose Update drives every tween.

using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Lives on the "[DOTween]" GameObject and steps the tweens each frame by Time.deltaTime.
    /// </summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}

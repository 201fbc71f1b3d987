/*
 * Context view type that UIMVCContext requires in its constructor and casts back through
 * UIContextView.
 */
using Ralviria.Unity.MVC.Context;

namespace Ralviria.Unity.UI.Context
{
    public class UIMVCContextView : MVCContextView
    {
        public UIMVCContextView() { }
    }
}

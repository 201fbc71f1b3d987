/*
 * Base for entries placed by UIBasicList. Width and height come from the inspector and drive the
 * list's layout, and the list wires the optional button to its selection callback. Subclasses
 * assign ItemId, which that callback receives.
 */
using Ralviria.Unity.UI.Elements;
using UnityEngine;
using UnityEngine.UI;

namespace Com.Talletor.Idlemayor.UI.Common.Elements
{
    public class UIBasicListItem : UIElementBase
    {
        //---------------------Configuration----------------------

        [Header("Item base")]

        [SerializeField]
        private float _ItemWidth;

        [SerializeField]
        private float _ItemHeight;

        [SerializeField]
        private Button _ItemButton;

        //----------------------Properties------------

        public long ItemId
        {
            get; protected set;
        }

        public float ItemWidth
        {
            get { return _ItemWidth; }
        }

        public float ItemHeight
        {
            get { return _ItemHeight; }
        }

        public Button ItemButton
        {
            get { return _ItemButton; }
        }
    }
}

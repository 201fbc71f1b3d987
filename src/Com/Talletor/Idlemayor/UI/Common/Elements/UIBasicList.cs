/*
 * Lays out UIBasicListItem objects inside a ScrollRect's content by setting their anchored
 * positions and resizing the content to fit. SetupAsVertical or SetupAsHorizontal must be called
 * first, since they create the item list and choose the layout. AddItem then places each item
 * after the previous ones and wires its button to the selection callback. Vertical mode fills rows
 * left to right, either with a fixed number of items per row or wrapping at the list width, and
 * stacks rows downward; horizontal mode lines items up in a single row. ClearItems destroys all
 * content children and resets every layout counter.
 */
using System.Collections.Generic;
using Ralviria.Unity.UI.Elements;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Com.Talletor.Idlemayor.UI.Common.Elements
{
    public class UIBasicList : UIElementBase
    {
        //---------------------Configuration----------------------

        [SerializeField]
        private ScrollRect _List;

        //----------------------Vars---------------------

        private bool _IsVertical;
        /// <summary>
        /// Called with the clicked item's ItemId; when null, AddItem attaches no click handlers.
        /// </summary>
        private UnityAction<long> _OnItemSelectedListener;

        private List<UIBasicListItem> _Items;

        /// <summary>
        /// Total height of the closed rows above the current one; the current row's height is kept
        /// separately in _RowHeight until that row is closed.
        /// </summary>
        private float _PreviousContentHeight;

        private float _RowWidth;
        private float _RowHeight;

        /// <summary>
        /// Items per row in vertical mode; zero or less switches to wrapping by ListWidth.
        /// </summary>
        private int _RowItemLimit;
        private int _RowItemCount;

        /// <summary>
        /// Running width of the horizontal layout, which is the x position of the next item.
        /// </summary>
        private float _ContentWidth;

        //----------------------Properties----------------

        public GameObject Content
        {
            get { return _List.content.gameObject; }
        }

        public float ContentWidth
        {
            get { return _List.content.sizeDelta.x; }
        }

        public float ContentHeight
        {
            get { return _List.content.sizeDelta.y; }
        }

        public float ListWidth
        {
            get { return ((RectTransform)_List.transform).rect.width; }
        }

        public float ListHeight
        {
            get { return ((RectTransform)_List.transform).rect.height; }
        }

        public int ItemCount
        {
            // Counts items placed through AddItem; reset only by ClearItems.
            get; private set;
        }

        //-----------------Public View Control------------------

        public void SetupAsVertical(UnityAction<long> onItemSelectedListener, int rowItemLimit = 1)
        {
            _IsVertical = true;
            _OnItemSelectedListener = onItemSelectedListener;
            _Items = new List<UIBasicListItem>();
            _RowItemLimit = rowItemLimit;
        }

        public void SetupAsHorizontal(UnityAction<long> onItemSelectedListener)
        {
            _IsVertical = false;
            _OnItemSelectedListener = onItemSelectedListener;
            _Items = new List<UIBasicListItem>();
            _RowItemLimit = 1;
        }

        public void SetScrolling(bool state)
        {
            if (_IsVertical)
            {
                _List.vertical = state;
            }
            else
            {
                _List.horizontal = state;
            }
        }

        /// <summary>
        /// Shifts every existing child down by height and grows the closed-row height to match. The
        /// content size then covers the current row plus the new space.
        /// </summary>
        public void AddSpaceToTop(float height)
        {
            _PreviousContentHeight += height;

            int childCount = _List.content.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                RectTransform rt = (RectTransform)_List.content.transform.GetChild(i).transform;
                rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, rt.anchoredPosition.y - height);
            }

            _List.content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _PreviousContentHeight + _RowHeight);
        }

        /// <summary>
        /// Closes the current row and adds height below it, so the next item starts a fresh row at
        /// the new offset.
        /// </summary>
        public void AddSpaceToBottom(float height)
        {
            _PreviousContentHeight += _RowHeight + height;

            _RowWidth = 0;
            _RowHeight = 0;
            _RowItemCount = 0;
            _List.content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _PreviousContentHeight);
        }

        public void AddItem(UIBasicListItem item)
        {
            if (_OnItemSelectedListener != null && item.ItemButton != null)
            {
                // The lambda reads item.ItemId when the click happens, so an id set after adding
                // is the one reported.
                item.ItemButton.onClick.AddListener(() =>
                {
                    _OnItemSelectedListener(item.ItemId);
                });
            }

            _Items.Add(item);

            if (_IsVertical)
            {
                AddItemVertical(item);
            }
            else
            {
                AddItemHorizontal(item);
            }
        }

        public UIBasicListItem GetItem(int index)
        {
            // An index outside 0 to Count - 1 throws, as List indexing does.
            return _Items[index];
        }

        public void ClearItems()
        {
            _Items = new List<UIBasicListItem>();

            // Child 0 is removed on each pass because DestroyImmediate takes it out of the
            // hierarchy at once, lowering childCount. With Destroy, which defers removal,
            // childCount would not fall inside the loop.
            while (_List.content.transform.childCount > 0)
            {
                DestroyImmediate(_List.content.transform.GetChild(0).gameObject);
            }

            _PreviousContentHeight = 0;
            _RowWidth = 0;
            _RowHeight = 0;
            _RowItemCount = 0;
            ItemCount = 0;

            _ContentWidth = 0;
        }

        //----------------------Utility------------

        private void AddItemVertical(UIBasicListItem item)
        {
            // Example with limit 2 and items 200 wide, 100 and 120 high: the first two go to (0,
            // 0) and (200, 0), and the row height becomes 120. The third item sees a full row,
            // closes it and goes to (0, -120).
            if (_RowItemLimit > 0)
            {
                if (_RowItemCount == _RowItemLimit)
                {
                    _PreviousContentHeight += _RowHeight;

                    _RowWidth = 0;
                    _RowHeight = 0;
                    _RowItemCount = 0;
                }
            }
            else
            {
                // The _RowItemCount > 0 check lets a row's first item be placed even when it is
                // wider than the list.
                if (_RowItemCount > 0 && _RowWidth + item.ItemWidth > ListWidth)
                {
                    _PreviousContentHeight += _RowHeight;

                    _RowWidth = 0;
                    _RowHeight = 0;
                    _RowItemCount = 0;
                }
            }

            RectTransform rt = (RectTransform)item.gameObject.transform;
            // Y is the negated closed-row height, so each new row sits below the previous ones.
            rt.anchoredPosition = new Vector2(_RowWidth, -_PreviousContentHeight);

            //Set dimensions
            _RowWidth += item.ItemWidth;
            _RowHeight = Mathf.Max(_RowHeight, item.ItemHeight);

            //Set item count
            _RowItemCount++;
            ItemCount++;

            // The content height covers the closed rows plus the open row; in the example above it
            // is 120 + 100 = 220 after the third item.
            _List.content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _PreviousContentHeight + _RowHeight);
        }

        private void AddItemHorizontal(UIBasicListItem item)
        {
            RectTransform rt = (RectTransform)item.gameObject.transform;
            // Horizontal items all share y 0, and their heights are not measured.
            rt.anchoredPosition = new Vector2(_ContentWidth, 0);

            _ContentWidth += item.ItemWidth;
            ItemCount++;

            _List.content.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _ContentWidth);
        }
    }
}

/*
 * Runtime UI state: a stack of screens, a FIFO queue of waiting popups, the active popup, the
 * current navigation and overlays by name. Commands read and change it in step with UISystemUtils.
 * For example, ShowPopup checks ActivePopupInstance to choose between creating and queueing, and
 * PopupStateChanged dequeues only when PopupQueueCount is above zero. It stores names and
 * GameObject references and creates or destroys no objects itself.
 */
using Ralviria.Unity.UI.Models.Api;
using System.Collections.Generic;
using UnityEngine;

namespace Ralviria.Unity.UI.Models.Impl
{
    public class UISystemModel : IUISystemModel
    {
        private Stack<ScreenStackItem> _ScreenStack;
        private Queue<PopupQueueItem> _PopupQueue;
        private Dictionary<string, OverlayItem> _Overlays;

        public UISystemModel()
        {
            _ScreenStack = new Stack<ScreenStackItem>();
            _PopupQueue = new Queue<PopupQueueItem>();
            _Overlays = new Dictionary<string, OverlayItem>();
        }

        public int ScreenStackCount => _ScreenStack.Count;
        /// <summary>
        /// Peek throws InvalidOperationException on an empty stack, so callers check
        /// ScreenStackCount first.
        /// </summary>
        public string TopScreenName => _ScreenStack.Peek().Name;
        public GameObject TopScreenInstance => _ScreenStack.Peek().Instance;
        /// <summary>
        /// NavigationName, ActivePopupName and their instances are null until they are set.
        /// </summary>
        public string NavigationName { get; private set; }
        public GameObject NavigationInstance { get; private set; }
        public int PopupQueueCount => _PopupQueue.Count;
        public string ActivePopupName { get; private set; }
        public GameObject ActivePopupInstance { get; private set; }

        public void AddScreenToTop(string name, GameObject instance)
        {
            _ScreenStack.Push(new ScreenStackItem(name, instance));
        }

        public void RemoveTopScreen()
        {
            _ScreenStack.Pop();
        }

        /// <summary>
        /// Keeps the top entry and its name but clears its instance, so TopScreenName still reads
        /// the name while TopScreenInstance is null.
        /// </summary>
        public void RemoveTopScreenInstance()
        {
            _ScreenStack.Peek().Instance = null;
        }

        public void SetNavigation(string name, GameObject instance)
        {
            NavigationName = name;
            NavigationInstance = instance;
        }

        public void AddPopupToQueue(string name, System.Action preShow)
        {
            _PopupQueue.Enqueue(new PopupQueueItem(name, preShow));
        }

        public void RemovePopupFromQueue(out string name, out System.Action preShow)
        {
            // Dequeue throws InvalidOperationException on an empty queue; PopupStateChanged checks
            // PopupQueueCount before calling.
            var item = _PopupQueue.Dequeue();
            name = item.Name;
            preShow = item.PreShow;
        }

        public void SetActivePopup(string name, GameObject instance)
        {
            ActivePopupName = name;
            ActivePopupInstance = instance;
        }

        /// <summary>
        /// Also resets the active popup to an empty name and a null instance, so the next ShowPopup
        /// creates a popup instead of queueing it.
        /// </summary>
        public void ClearPopupsQueue()
        {
            _PopupQueue.Clear();
            ActivePopupName = string.Empty;
            ActivePopupInstance = null;
        }

        public void AddOverlay(string name, GameObject instance)
        {
            // The indexer overwrites an existing name instead of throwing, unlike the Add calls in
            // UIResourceModel.
            _Overlays[name] = new OverlayItem(name, instance);
        }

        public GameObject GetOverlay(string overlayName)
        {
            // An unknown name throws KeyNotFoundException.
            return _Overlays[overlayName].Instance;
        }
    }

    internal class ScreenStackItem
    {
        public readonly string Name;
        /// <summary>
        /// Instance is writable so RemoveTopScreenInstance can clear it, while Name stays fixed.
        /// </summary>
        public GameObject Instance;

        public ScreenStackItem(string name, GameObject instance)
        {
            Name = name;
            Instance = instance;
        }
    }

    internal class PopupQueueItem
    {
        public readonly string Name;
        public readonly System.Action PreShow;

        public PopupQueueItem(string name, System.Action preShow)
        {
            Name = name;
            PreShow = preShow;
        }
    }

    internal class OverlayItem
    {
        public readonly string Name;
        public GameObject Instance;

        public OverlayItem(string name, GameObject instance)
        {
            Name = name;
            Instance = instance;
        }
    }
}

/*
 * Tracks UI state: a stack of screens, one navigation, a queue of popups with one active popup,
 * and overlays looked up by name. A popup is queued with a name and a preShow action, and
 * RemovePopupFromQueue hands both back through out parameters. The counts, names and GameObject
 * instances of the top screen and the active popup are exposed as properties.
 */
using System;
using UnityEngine;

namespace Ralviria.Unity.UI.Models.Api
{
    public interface IUISystemModel
    {
        int ScreenStackCount { get; }
        string TopScreenName { get; }
        GameObject TopScreenInstance { get; }

        string NavigationName { get; }
        GameObject NavigationInstance { get; }

        int PopupQueueCount { get; }
        string ActivePopupName { get; }
        GameObject ActivePopupInstance { get; }

        void AddScreenToTop(string name, GameObject instance);
        void RemoveTopScreen();
        void RemoveTopScreenInstance();

        void SetNavigation(string name, GameObject instance);

        void AddPopupToQueue(string name, Action preShow);
        void RemovePopupFromQueue(out string name, out Action preShow);
        void SetActivePopup(string name, GameObject instance);
        void ClearPopupsQueue();
        
        void AddOverlay(string name, GameObject instance);
        GameObject GetOverlay(string overlayName);
    }
}

/*
 * Static front end for UnityWebRequest: it starts requests, tracks them until they finish, and
 * calls a success or error handler with the response text. Each tracked request is appended to a
 * linked list. When a requester object is given, the request is also indexed under that object so
 * CancelAllFromRequester can abort the whole group. On first use, a persistent GameObject with a
 * WebRequestUpdater is created and calls Update every frame. Update polls the list in order, drops
 * canceled items and dispatches finished ones. All state is static and shared across scenes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace Ralviria.Unity.Web
{
    public static class WebManager
    {
        #region Properties

        /// <summary>
        /// Counts items still in the list, including canceled ones until the next Update removes
        /// them.
        /// </summary>
        public static int ActiveRequestCount => _Requests.Count;
        
        #endregion
        

        #region Fields

        /// <summary>
        /// Created lazily by Init; it stays null until the first request is tracked.
        /// </summary>
        private static WebRequestUpdater _Updater;
        
        /// <summary>
        /// Pending items in the order they were added; Update walks this list each frame.
        /// </summary>
        private static LinkedList<WebRequestItem> _Requests = new LinkedList<WebRequestItem>();
        /// <summary>
        /// Groups pending items by requester. An entry is removed once its list empties or its
        /// requester is canceled.
        /// </summary>
        private static Dictionary<object, List<WebRequestItem>> _RequestsByRequester = new Dictionary<object, List<WebRequestItem>>();
        
        #endregion


        #region Methods

        /// <summary>
        /// Builds a GET request, applies the headers and sends it. The returned request lets the
        /// caller inspect or abort it directly.
        /// </summary>
        public static UnityWebRequest Get(string url, Dictionary<string, string> headers, Action<UnityWebRequest, string> successHandler, Action<UnityWebRequest, string> errorHandler, object requester = null)
        {
            UnityWebRequest request = UnityWebRequest.Get(url);
            
            WebRequestItem requestItem = new WebRequestItem(request, successHandler, errorHandler, requester);
            
            Send(requestItem, headers);
            
            return request;
        }

        /// <summary>
        /// No custom headers are applied to texture requests.
        /// </summary>
        public static UnityWebRequest GetTexture(string url, Action<UnityWebRequest, string> successHandler, Action<UnityWebRequest, string> errorHandler, object requester = null)
        {
            UnityWebRequest request = UnityWebRequestTexture.GetTexture(url);
            
            WebRequestItem requestItem = new WebRequestItem(request, successHandler, errorHandler, requester);
            
            Send(requestItem, null);
            
            return request;
        }

        /// <summary>
        /// The three Post overloads differ only in how the body is built: a raw string, a field
        /// dictionary or a WWWForm.
        /// </summary>
        public static UnityWebRequest Post(string url, string data, Dictionary<string, string> headers, Action<UnityWebRequest, string> successHandler, Action<UnityWebRequest, string> errorHandler, object requester = null)
        {
            UnityWebRequest request = UnityWebRequest.Post(url, data);
            
            WebRequestItem requestItem = new WebRequestItem(request, successHandler, errorHandler, requester);
            
            Send(requestItem, headers);
            
            return request;
        }
        
        public static UnityWebRequest Post(string url, Dictionary<string, string> fieldData, Dictionary<string, string> headers, Action<UnityWebRequest, string> successHandler, Action<UnityWebRequest, string> errorHandler, object requester = null)
        {
            UnityWebRequest request = UnityWebRequest.Post(url, fieldData);
            
            WebRequestItem requestItem = new WebRequestItem(request, successHandler, errorHandler, requester);
            
            Send(requestItem, headers);
            
            return request;
        }
        
        public static UnityWebRequest Post(string url, WWWForm formData, Dictionary<string, string> headers, Action<UnityWebRequest, string> successHandler, Action<UnityWebRequest, string> errorHandler, object requester = null)
        {
            UnityWebRequest request = UnityWebRequest.Post(url, formData);
            
            WebRequestItem requestItem = new WebRequestItem(request, successHandler, errorHandler, requester);
            
            Send(requestItem, headers);
            
            return request;
        }
        
        /// <summary>
        /// Unlike Send, this neither sets headers nor calls SendWebRequest. The request is only
        /// tracked and reported once Update finds it done.
        /// </summary>
        public static void AddRequest(UnityWebRequest request, Action<UnityWebRequest, string> successHandler, Action<UnityWebRequest, string> errorHandler, object requester = null)
        {
            WebRequestItem requestItem = new WebRequestItem(request, successHandler, errorHandler, requester);
            
            _Requests.AddLast(requestItem);
            
            AddItemByRequester(requestItem);
            
            if (_Updater == null)
            {
                Init();
            }
        }

        /// <summary>
        /// Aborts every pending item registered under requester and drops the requester entry. The
        /// aborted items stay in _Requests, flagged as canceled, until Update discards them without
        /// calling either handler. Unknown requesters are ignored.
        /// </summary>
        public static void CancelAllFromRequester(object requester)
        {
            List<WebRequestItem> requestItems;
            
            if (_RequestsByRequester.TryGetValue(requester, out requestItems))
            {
                foreach (var item in requestItems)
                {
                    item.Cancel();
                }
                
                _RequestsByRequester.Remove(requester);
            }
        }
        
        private static void Send(WebRequestItem requestItem, Dictionary<string, string> headers)
        {
            if (headers != null)
            {
                foreach (string key in headers.Keys)
                {
                    requestItem.Request.SetRequestHeader(key, headers[key]);
                }
            }
            
            // Handlers are never called from inside Send; they run later, from Update.
            requestItem.Request.SendWebRequest();
            
            _Requests.AddLast(requestItem);
            
            AddItemByRequester(requestItem);
            
            if (_Updater == null)
            {
                Init();
            }
        }
        
        private static void Init()
        {
            GameObject gameObject = new GameObject("[WebRequestUpdater]");
            // DontDestroyOnLoad keeps the updater object, and so the polling, alive across scene
            // loads.
            GameObject.DontDestroyOnLoad(gameObject);

            _Updater = gameObject.AddComponent<WebRequestUpdater>();
            // Registers the static Update as the per-frame callback.
            _Updater.Init(Update);
        }
        
        private static void Update()
        {
            LinkedListNode<WebRequestItem> node = _Requests.First;
            
            while (node != null)
            {
                WebRequestItem requestItem = node.Value;
                
                // CancelAllFromRequester has already removed the requester entry, so only the list
                // node is removed here.
                if (requestItem.IsCanceled)
                {
                    // Next is read before Remove because a removed node's Next is cleared.
                    var next = node.Next;
                    _Requests.Remove(node);
                    node = next;
                    
                    continue;
                }
                
                if (requestItem.Request.isDone)
                {
                    // The requester entry is removed before the handler runs, so a handler that
                    // cancels its requester no longer reaches this finished item.
                    RemoveItemByRequester(requestItem);

                    // An HTTP status of 400 or higher, or a transport failure, selects the error
                    // handler. Either handler receives the response body as text.
                    if (requestItem.Request.isHttpError || requestItem.Request.isNetworkError)
                    {
                        if (requestItem.ErrorHandler != null)
                        {
                            requestItem.ErrorHandler(requestItem.Request, requestItem.Request.downloadHandler.text);
                        }
                    }
                    else
                    {
                        if (requestItem.SuccessHandler != null)
                        {
                            requestItem.SuccessHandler(requestItem.Request, requestItem.Request.downloadHandler.text);
                        }
                    }
                    
                    var next = node.Next;
                    _Requests.Remove(node);
                    node = next;
                                        
                    continue;
                }
                
                // Items that are still running stay in place and are checked again on the next
                // frame.
                node = node.Next;
            }
        }

        private static void AddItemByRequester(WebRequestItem item)
        {
            // Items without a requester are tracked only in _Requests and cannot be canceled as a
            // group.
            if (item.Requester != null)
            {
                List<WebRequestItem> requestItems;
                
                if (!_RequestsByRequester.TryGetValue(item.Requester, out requestItems))
                {
                    requestItems = new List<WebRequestItem>();
                    _RequestsByRequester.Add(item.Requester, requestItems);
                }
                
                requestItems.Add(item);
            }
        }
        
        private static void RemoveItemByRequester(WebRequestItem item)
        {
            if (item.Requester != null)
            {
                // The indexer assumes the entry exists. It does for items registered through
                // AddItemByRequester whose requester has not been canceled.
                List<WebRequestItem> requestItems = _RequestsByRequester[item.Requester];
                
                requestItems.Remove(item);

                // Dropping empty lists keeps the dictionary from holding requester objects that
                // have no pending work.
                if (requestItems.Count == 0)
                {
                    _RequestsByRequester.Remove(item.Requester);
                }
            }
        }

        #endregion
    }
}

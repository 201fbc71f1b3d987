/*
 * Bundles one UnityWebRequest with its success and error handlers and an optional requester key.
 * It also records cancellation, so the manager's polling loop can drop the item without calling a
 * handler.
 */
using System;
using UnityEngine.Networking;

namespace Ralviria.Unity.Web
{
    internal class WebRequestItem
    {
        public readonly UnityWebRequest Request;
        public readonly Action<UnityWebRequest, string> SuccessHandler;
        public readonly Action<UnityWebRequest, string> ErrorHandler;
        public readonly object Requester;
        
        public bool IsCanceled { get; private set; }
        
        public WebRequestItem(UnityWebRequest request, Action<UnityWebRequest, string> successHandler, Action<UnityWebRequest, string> errorHandler, object requester)
        {
            Request = request;
            SuccessHandler = successHandler;
            ErrorHandler = errorHandler;
            Requester = requester;

            IsCanceled = false;
        }

        public void Cancel()
        {
            // This flag is what makes the polling loop discard the item instead of calling a
            // handler.
            IsCanceled = true;
            
            Request.Abort();
        }
    }
}

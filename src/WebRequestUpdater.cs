/*
 * Calls the callback passed to Init once per frame; each Init call replaces the previous callback.
 */
using System;
using UnityEngine;

public class WebRequestUpdater : MonoBehaviour
{
    private Action _updateMethod;

    public void Init(Action updateMethod)
    {
        _updateMethod = updateMethod;
    }
    
    private void Update()
    {
        _updateMethod();
    }
}

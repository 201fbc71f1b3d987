/*
 * Forwards Unity's per-frame Update to a callback set through Init; only the first non-null Init
 * call takes effect.
 */
using System;
using UnityEngine;

namespace Ralviria.Unity.Update
{
    public class UpdateManagerComponent : MonoBehaviour
    {
        private Action _updateMethod;

        public void Init(Action updateMethod)
        {
            if (_updateMethod == null)
            {
                _updateMethod = updateMethod;
            }
        }
        
        private void Update()
        {
            _updateMethod();
        }
    }
}

/*
 * Exposes a GameElements value set in the Inspector, read-only from code, marking what this object
 * is.
 */
using Com.Talletor.Idlemayor.Game.Constants;
using UnityEngine;

namespace Com.Talletor.Idlemayor.Game.Views
{
    public class GameElementScript : MonoBehaviour
    {
        [SerializeField]
        private GameElements _ElementType;

        public GameElements ElementType
        {
            get
            {
                return _ElementType;
            }
        }
    }
}

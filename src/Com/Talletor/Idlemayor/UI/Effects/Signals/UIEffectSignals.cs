/*
 * Declares the requests to fly money or gold from a world position; each request carries that
 * position and a callback that is invoked once the flight ends.
 */
using System;
using Ralviria.Unity.MVC.Signaling;
using UnityEngine;

namespace Com.Talletor.Idlemayor.UI.Effects.Signals
{
    public class UIEffectSignals{
        public class Request
        {
            public class FlyMoney : Signal<Vector3, Action>
            {
                public class Command : CommandBase
                {
                }
            }

            public class FlyGold : Signal<Vector3, Action>
            {
                public class Command : CommandBase
                {
                }
            }
        }
    }
}

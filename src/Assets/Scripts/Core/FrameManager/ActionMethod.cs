/*
 * Plain record pairing an Action with a delay, a counter for that delay that starts at zero, and a
 * debug flag.
 */
using System;

namespace Assets.Scripts.Core.FrameManager
{
    internal class ActionMethod
    {
        public Action Act;

        public float Delay;

        public float CurrDelayCnt;

        public bool DoDebug;

        public ActionMethod(Action act, float delay, bool doDebug)
        {
            Act = act;
            Delay = delay;
            CurrDelayCnt = 0;
            DoDebug = doDebug;
        }
    }
}

/*
 * Throttles Twitch session refreshes: however often UpdateUserList is called, it sends a request
 * only after more than refreshRate seconds of real time have passed.
 */
using App.Server;
using App.View;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    public class UpdateUserListController : MonoBehaviour
    {
        private long lastRequest;
        private long refreshRate = 2;

        public void Init()
        {
            lastRequest = (long) Time.realtimeSinceStartup;
        }

        public void Destruct()
        {
        }

        public void UpdateUserList()
        {
          
            // lastRequest is truncated to whole seconds, so a request at 10.9 s stores 10 and the
            // next one can go out just after 12 s.
            if (lastRequest + refreshRate < Time.realtimeSinceStartup)
            {
                lastRequest = (long)Time.realtimeSinceStartup;
                ServerRequest.UpdateTwitchSession();
            }
        }
    }
}

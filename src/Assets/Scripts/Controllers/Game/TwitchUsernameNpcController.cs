/*
 * Shows a Twitch username over an NPC and, while a name is set, rewards that user through the
 * server every 15 seconds of accumulated frame time, with a "+10pt" bubble on the NPC. Init must
 * run before SetName or DisableName, which use the label and clip it looks up. SetName starts the
 * AddPoints callback, and DisableName or Destruct removes it.
 */
using System;
using App.Server;
using App.View;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    public class TwitchUsernameNpcController : MonoBehaviour
    {
        private NpcBase npc;

        private GameObject _clip;
        private TKText _message;
        private bool hasName = false;
        private float timer;

        private string name = string.Empty;

        private float requestPeriod = 15f;

        public void Init(NpcBase aNpc)
        {
            npc = aNpc;
            _clip = gameObject;
            _clip.SetActive(false);
            _message = new TKText(GOManager.GetChildByName(_clip, "Message"));
            _message.SetText(String.Empty);
        }

        public void Destruct()
        {
            _message = null;

            FrameCreator.RemoveNormal(AddPoints);

            GOManager.Destroy(_clip);
        }

        public void SetName(String text)
        {
            name = text;
            _message.SetText(text.ToUpper());
            _clip.SetActive(true);

            hasName = true;

            FrameCreator.AddNormal(AddPoints, 0.0f, false);
        }

        public void DisableName()
        {
            _message.SetText(String.Empty);
            _clip.SetActive(false);

            hasName = false;

            FrameCreator.RemoveNormal(AddPoints);
        }

        public bool HasName()
        {
            return hasName;
        }

        private void AddPoints()
        {
            // timer is not reset by SetName or DisableName, so partial time carries over; for
            // example, 10 s under one name leaves 5 s before the first reward under the next.
            timer += Time.deltaTime; 
            if (timer >= requestPeriod)
            {
                timer = 0;
                ServerRequest.AddPointsToExistedUser(name);
                npc.GetDialogController().ShowDialogTextAndRemoveOnTimer("+10pt", 150);
            }
        }

        public string GetTwitchUserName()
        {
            return name;
        }
    }
}

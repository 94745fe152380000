// The game's controller of the lighting device (the keyboard and case lights that follow the
// game). The device cannot be had here: its side is a plain stand-in that logs (Debug.Log) the
// light effect it would show.
using UnityEngine;

namespace Assets.Scripts.Controllers.Engine
{
    /// <summary>
    /// Logs each light effect it is asked for; effects ask nothing of the device until Init.
    /// </summary>
    public class AlienFXLightsController
    {
        private static AlienFXLightsController _instance;

        public static AlienFXLightsController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AlienFXLightsController();
                }
                return _instance;
            }
        }

        public bool IsInit;

        public void Init()
        {
            IsInit = true;
        }

        public void PlayPoliceLight()
        {
            Show("police");
        }

        public void PlayKillLight()
        {
            Show("kill");
        }

        public void PlayDanceLight()
        {
            Show("dance");
        }

        public void PlayWinLight()
        {
            Show("win");
        }

        private void Show(string light)
        {
            if (!IsInit)
            {
                return;
            }
            Debug.Log("AlienFX light: " + light);
        }
    }
}

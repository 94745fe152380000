/*
 * A blood pool that fades in, later fades out and removes itself. It also has a static helper that
 * raises suspicion. Init sets a faster search refresh, locks the object and schedules Disepear
 * after 2500. It also stores the clip's instance id and fades the clip in from alpha 0. Disepear
 * fades out and then asks UObjectsController to destruct this object. AddSuspiciousUseBlood raises
 * suspicion only in NPCs near the player who have not yet recorded the given blood id.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Npc;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjBloodAi : UObjectBase
    {
        int _id;

        /// <summary>
        /// The delay before the fade-out starts, in AddTimer units.
        /// </summary>
        int _disepearTimer = 2500;
        int _suspValueAdd = 10;

        public UObjBloodAi()
        {
           
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            RefreshRateSearch = 20;

            SetLocked(true);

            AddTimer(_disepearTimer, Disepear, false);
            //инициализируем маску, всех, кроме майка
            SearchMask = 6656;

            _id = Clip.GetInstanceID();

            Alpha alpha = new Alpha(Clip);
            alpha.SetAlpha(0);
            alpha.FadeIn(1, 20, true, 0);
        }

        public static void AddSuspiciousUseBlood(int bloodId, int value)
        {
            //cписок все, кто в радиусе игрока на данный момент
            List<NpcBase> foundNpcListNearPlayer = NpcController.GetSuspListNearPlayer();

            foreach (var npc in foundNpcListNearPlayer)
            {
                //видел ли он уже эту кровь
                if(!npc.StatusData.SpotedBloodInstancesList.Contains(bloodId))
                {
                    //повысим подозрительность
                    NpcController.ChangeSuspicionVal(npc, value);
                    npc.StatusData.SpotedBloodInstancesList.Add(bloodId);
                }
            }
        }

        private void Disepear()
        {   
            Alpha alpha = new Alpha(Clip);
            // The handler is set before FadeOut starts, so it is in place when the fade ends.
            alpha.OnFadeOut = () => UObjectsController.DestructUObject(this);
            alpha.FadeOut(0,  30, 0);   
        }

        public override void Use()
        {
            base.Use();
        }
        
        public void LaunchSearchVictimProcess()
        {
            DeleteTimers();
        }

        void OnDestroy()
        {
            Destruct();
        }
    }
}

/*
 * Queues score popups above a face object and shows them one at a time. AddPointsToLine builds a
 * PlayerPoints from the prefab, queues it and calls Show. Show starts only the head of the queue,
 * then blocks further starts until that popup's first tween completes and calls ShowNext. Each
 * popup destroys itself through DestroyShownPoints when its fade-out ends.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    public class PlayerPointsController : MonoBehaviour
    {
        private GameObject Clip;
        private int counter;
		private List<PlayerPoints> playerPointsList = new List<PlayerPoints>();
		/// <summary>
		/// False while a popup is in its first tween leg; ShowNext sets it back to true.
		/// </summary>
		private  bool canShowNext = true;

		
        public void Init(GameObject face)
        {
            Clip = new GameObject();
            Clip.SetActive(true);
            GOManager.SetParent(face, Clip, true);
            GOManager.SetZ(Clip, -15);
            GOManager.SetY(Clip, 55);
        }


        public void AddPointsToLine(int score, string text,PlayerPoints.PointsTypeE pointsType =PlayerPoints.PointsTypeE.regular)
        {
            var playerPoints = Instantiate(NpcCompsFarm.Instance.PlayerPoints);


            playerPoints.Init();
			if (pointsType.Equals(PlayerPoints.PointsTypeE.regular))
			{
				playerPoints.SetRegularPointsToShow(score, text);
			}
			else if (pointsType.Equals(PlayerPoints.PointsTypeE.combo))
			{
				playerPoints.SetComboPointsToShow(score, text);
			}

         
            playerPoints.SetOnShow(ShowNext);
            playerPoints.SetOnComplete(DestroyShownPoints);

            playerPointsList.Add(playerPoints);
			
            GOManager.SetParent(Clip, playerPoints.gameObject);
            // Scale is reset after parenting, so the popup keeps unit scale under the container.
            playerPoints.transform.localScale = Vector3.one;
            Show();
        }

		public void ShowNext()
		{
			canShowNext = true;
			Show();
		}

        public void Show()
        {
			if (canShowNext) {
			    if (playerPointsList.Count>0) {
					canShowNext = false;
					playerPointsList[0].ShowPoints();
					// Removed as soon as it starts, so the list only ever holds popups that have
					// not been shown yet.
					playerPointsList.RemoveAt(0);
				}
			}
			
        }

        public void DestroyShownPoints(PlayerPoints playerpoints)
        {
            if (playerpoints != null)
            {
                playerpoints.Destruct();
	            if (playerpoints.gameObject != null)
	            {
					GOManager.Destroy(playerpoints.gameObject);
				}
                
            }
        }

        public void Destruct()
        {
            // Only popups still waiting are visited; popups already shown were removed from the
            // list by Show.
            foreach (var playerPoints in playerPointsList)
            {
                if (playerPoints != null)
                {
                    DestroyShownPoints(playerPoints);
                }
            }
            GOManager.Destroy(Clip);
        }
    }
}

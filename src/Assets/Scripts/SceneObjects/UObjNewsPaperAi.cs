/*
 * A newspaper the player can read as often as they like: each Use toggles a tip panel in
 * GameController, and leaving range hides it again. The tip is a random NewsTipE value picked once
 * in Init, so one paper shows the same tip for its whole life.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers.Game;
using static Assets.Scripts.Controllers.Game.NewspaperMessage;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Localization;
using UnityEngine;

namespace Assets.Scripts.SceneObjects {
  public class UObjNewsPaperAi : UObjectBase {
    private GameObject _NewsPrefab = null;
    private bool _isShowed = false;
    private NewsTipE _currtip = NewsTipE.news_agents;

    public UObjNewsPaperAi() {
    }

    public override void Init(GameObject clip) {
      base.Init(clip);
      // Reading the paper adds no suspicion.
      SuspicionsValueAdd = 0;
      Normal.SetActive(true);
      HighLight.SetActive(false);
      SetInfinityAmmount();
      AddTimer(RefreshRateSearch, SearchPlayerInRange);
      // Runs when the range search finds no player, hiding an open tip and restoring the Normal
      // look.
      OnNoPlayerList.Add(() => {
                         if (_isShowed) {
                         GameController.Instance.HideNewsPaperTip();
                         _isShowed = false;
                         Normal.SetActive(true);
                         HighLight.SetActive(false);
                         }
                         });
      StatusBarText = Lang.Transl("READ PAPER");
      _currtip = GetTipByLevel();
    }

    public override void Use() {
      base.Use();
      _isShowed = !_isShowed;
      if (_isShowed) {
        GameController.Instance.SetNewsPaperTip(_currtip);
        GameController.Instance.ShowNewsPaperTip();
      }
      else {
        GameController.Instance.HideNewsPaperTip();
      }
    }

    private NewsTipE GetTipByLevel()
    {
      NewsTipE tip = NewsTipE.news_agents;
      List <NewsTipE> array = new List<NewsTipE>();
      foreach (NewsTipE item in Enum.GetValues(typeof(NewsTipE))) {
        array.Add(item);
      }
      // Random.Range with ints excludes the upper bound, so with four enum values the index is 0
      // to 3; the level plays no part in the choice.
      tip = array[UnityEngine.Random.Range(0, array.Count)];
      return tip;
    }


    private void OnDestroy() {
      Destruct();
    }

  }
}

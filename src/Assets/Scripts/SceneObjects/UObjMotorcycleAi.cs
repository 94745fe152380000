/*
 * Breaks down a motorcycle. Use switches it to the Used state, plays the motorcycle sound at its
 * position, and sends every NPC whose name contains Biker off on the BikersRunToBikeRanch
 * behaviour tree.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects {
  public class UObjMotorcycleAi : UObjectBase {

    public override void Init(GameObject clip) {
      base.Init(clip);
      SetUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjTargetSign.ToString());
      StatusBarText = Lang.Transl("break down");
    }

    public override void Use() {
      base.Use();
      HighLight.SetActive(false);
      Normal.SetActive(false);
      Used.SetActive(true);
      AudioController.Instance.PlayAudio(AudioController.Instance.S_MOTORCYCLE, AudioController.ChannelTypeE.Effects);
      AudioController.Instance.SetSoundProps(AudioController.Instance.S_MOTORCYCLE, Clip.transform.position, 100, 50, Clip);

      List<NpcBase> target = NpcController.GetNpcListByNamePart("Biker");
      // With no Biker NPC in the scene no behaviour is launched; only the visual and sound change
      // happen.
      if (target.Count > 0){
        LaunchNewBeheviourToNpcList(BehaviourController.TreeBehE.BikersRunToBikeRanch, 0, target);
      }

    }

    private void OnDestroy() {
      Destruct();
    }

  }
}

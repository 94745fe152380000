/*
 * After each render of the camera this script sits on, updates the face angle of every NPC that
 * NpcController lists.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using UnityEngine;

public class FaceUpdate : MonoBehaviour {

    void OnPostRender()
    {
        List<NpcBase> npcList = NpcController.GetNpcList();

        foreach (var item in npcList)
        {
            item.UpdateFaceAngle();
        }
    }
}

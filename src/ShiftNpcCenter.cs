/*
 * Action that offsets the raycast centre of every NPC in a shared list by CenterShift, or resets
 * it to Vector3.zero when ShiftToDefault is set.
 */
using System.Collections.Generic;
using Assets.Scripts.Npc;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;


public class ShiftNpcCenter : Action
{
    public SharedVariable Cache;
    public SharedVector3 CenterShift;
    public bool ShiftToDefault;
    private List<NpcBaseAi> _aiCompList;

    public override void OnStart()
    {
        // The list is read fresh from Cache on each start. Cache must hold a List<NpcBaseAi> or
        // the cast throws, and a null list ends the start early.
        _aiCompList = (List<NpcBaseAi>)Cache.GetValue();

        if (_aiCompList == null)
        {
            return;
        }

        foreach (NpcBaseAi npcBaseAi in _aiCompList)
        {
            if (npcBaseAi != null && npcBaseAi.Npc != null)
            {
                ProcessNpc(npcBaseAi.Npc);
            }
        }

    }

    private void ProcessNpc(NpcBase npc)
    {
        if (ShiftToDefault)
        {
            npc.ShiftRayCastCenter(Vector3.zero);
        }
        else
        {
            if(CenterShift != null)
                npc.ShiftRayCastCenter(CenterShift.Value);
        }
        
    }
   
}

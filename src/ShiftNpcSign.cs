/*
 * Action that moves the sign of every NPC in a shared list by CenterShift, or puts it back with
 * ResetSignPosition when ShiftToDefault is set.
 */
using System.Collections.Generic;
using Assets.Scripts.Npc;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;


public class ShiftNpcSign : Action
{
    public SharedVariable Cache;
    public SharedVector3 CenterShift;
    public bool ShiftToDefault;
    private List<NpcBaseAi> _aiCompList;

    public override void OnStart()
    {
        _aiCompList = (List<NpcBaseAi>)Cache.GetValue();

        if (_aiCompList == null)
        {
            return;
        }

        // Null entries and entries without an Npc are skipped rather than failing the loop.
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
            npc.ResetSignPosition();
        }
        else
        {
            // When CenterShift is not assigned and ShiftToDefault is off, the NPC's sign is left
            // unchanged.
            if (CenterShift != null)
                npc.ShiftSignPosition(CenterShift.Value);
        }

    }

}

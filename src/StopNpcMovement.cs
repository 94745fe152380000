/*
 * Action that halts every NPC in the list held by the shared variable named NpcCacheVar, reading
 * the list in OnAwake and stopping each entry in OnStart.
 */
using System.Collections.Generic;
using Assets.Runtime.Variables;
using Assets.Scripts.Npc;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("NpcAi")]
public class StopNpcMovement : Action
{

    private SharedNpcBaseAi _sharedAiComp;
    public string NpcCacheVar = "NpcBaseScript";
    private List<NpcBaseAi> _aiCompList;

    public override void OnAwake()
    {
        _sharedAiComp = (SharedNpcBaseAi)Owner.GetVariable(NpcCacheVar);
        _aiCompList = _sharedAiComp.Value;
    }

    public override void OnStart()
    {
        ProcessList(_aiCompList);
    }

    /// <summary>
    /// Public and static, so it can stop a single NPC without a task. It sets the speed to No,
    /// writes a log line, plays the Stand animation, then has the NPC occupy its current target.
    /// </summary>
    public static void Stopcharacter(NpcBase npc)
    {
            npc.SetCurrSpeed(NpcParamsData.SpeedE.No);
            npc.AddLog("Stopcharacter");
            npc.LaunchAnimation(NpcBase.AnimationTypeE.Stand);
            npc.OccupyCurrentTarget();
    }

    private void ProcessList(List<NpcBaseAi> aiCompList)
    {
        if (aiCompList == null)
        {
            return;
        }

        foreach (var npcBaseAi in aiCompList)
        {
            ProcessNpc(npcBaseAi);
        }
    }

    private void ProcessNpc(NpcBaseAi npcAi)
    {
        Stopcharacter(npcAi.Npc);
    }
}

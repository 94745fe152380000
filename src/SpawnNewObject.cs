/*
 * Action that, on each start, asks SpawnerController.Instance to launch the custom spawner for
 * every name in spawnerNameList, in array order.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using BehaviorDesigner.Runtime.Tasks;

[TaskIcon("Assets/Library/BehaviourIcons/Behavior Designer Scene Icon.png")]
[TaskCategory("NpcAi")]
public class SpawnNewObject : Action
{

    public string[] spawnerNameList;

    public override void OnAwake()
    {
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
    }

    public override void OnStart()
    {
        // spawnerNameList must be assigned: a null array throws here, while an empty one launches
        // nothing.
        foreach (var spawnerName in spawnerNameList)
        {
            SpawnerController.Instance.LaunchCustomSpawner(spawnerName);
        }

    }

}

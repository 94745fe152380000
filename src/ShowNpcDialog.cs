/*
 * Action that makes every NPC in the shared list named by NpcCacheVar play a dialog line through
 * NpcController. The line comes either from the tree variable "DialogTask" or from a random
 * localised entry of DialogDataList.
 */
using System.Collections.Generic;
using Assets.Runtime.Variables;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using BehaviorDesigner.Runtime.ObjectDrawers;
using BehaviorDesigner.Runtime.Tasks;
using static Localisator;
using UnityEngine;

[TaskCategory("NpcAi")]
[TaskIcon("Assets/Library/BehaviourIcons/dialog.png")]
public class ShowNpcDialog : Action
{  
    private SharedNpcBaseAi _sharedAiComp;
    private List<NpcBaseAi> _aiCompList;
    public int DialogFilter;
    public string NpcCacheVar = "NpcBaseScript";
    public bool UseStringFromTask;
    public bool IsFlood;
    [LocalizationEnum]
    public List<LocalisationData> DialogDataList = new List<LocalisationData>();

    private string _dialogFromTask = string.Empty;

    public override void OnAwake()
    {
        _sharedAiComp = (SharedNpcBaseAi)Owner.GetVariable(NpcCacheVar);
        _aiCompList = _sharedAiComp.Value;
    }

    public override void OnStart()
    {
        // The list is looked up again here, so a value assigned to the shared variable after
        // OnAwake is seen.
        _sharedAiComp = (SharedNpcBaseAi)Owner.GetVariable(NpcCacheVar);
        _aiCompList = _sharedAiComp.Value;

        // If "DialogTask" is absent, the text from an earlier start is reused; it starts out as an
        // empty string.
        if (UseStringFromTask && Owner.GetVariable("DialogTask") != null)
            _dialogFromTask = (string)Owner.GetVariable("DialogTask").GetValue();
        
        ProcessList(_aiCompList);
    }

    private void ProcessList(List<NpcBaseAi> aiCompList)
    {
        foreach (NpcBaseAi npcBaseAi in aiCompList)
        {
            ProcessNpc(npcBaseAi);
        }
    }

    private void ProcessNpc(NpcBaseAi npcAi)
    {
        if (UseStringFromTask)
        {
            // Task-supplied text is always played with the flood flag off, whatever IsFlood says.
            NpcController.PlayCharDialog(npcAi.Npc, _dialogFromTask, false, DialogFilter);
        }
        else
        {
            // Each NPC gets its own pick, so two NPCs can speak different lines. With an empty
            // list, Random.Range(0, 0) returns 0, the Count check fails and no dialog plays.
            int rangeIndex = Random.Range(0, DialogDataList.Count);
            if (DialogDataList.Count > rangeIndex)
                NpcController.PlayCharDialog(npcAi.Npc, DialogDataList[rangeIndex].TranslateWithUrl(), IsFlood, DialogFilter);
        }
    }

}

/*
 * Behavior tree action that, when it starts, plays or stops a sound for every NPC in the list held
 * by the owner's shared variable. OnAwake reads that list once, and OnStart passes each NPC to
 * ProcessNpc, which acts only when at least one sound entry is set.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Runtime.Variables;
using Object = UnityEngine.Object;

[TaskCategory("NpcAi")]
public class PlaySound: Action
{
    public enum SoundActionE
    {
        Play,
        Stop,
    };

    public SoundActionE action;
    public string[] sound;

    public bool loop;
    public bool isFlood;
    public int DialogFilter;

    //Properties
    public string NpcCacheVar = "NpcBaseScript";

    private bool isInit;
    private SharedNpcBaseAi _sharedAiComp;
    private List<NpcBaseAi> _aiCompList;

    //Inited
    public override void OnAwake()
    {
        _sharedAiComp = (SharedNpcBaseAi)Owner.GetVariable(NpcCacheVar);
        _aiCompList = _sharedAiComp.Value;
    }

    private void ProcessList(List<NpcBaseAi> aiCompList)
    {
        foreach (var aiComp in aiCompList)
        {
            ProcessNpc(aiComp);
        }
    }

    private void ProcessNpc(NpcBaseAi npcAi)
    {
        if (sound.Length > 0)
        {
            switch (action)
            {
                case SoundActionE.Play:
                    NpcController.PlaySoundDialog(npcAi.Npc, sound, isFlood, DialogFilter, loop);
                    break;
                case SoundActionE.Stop:
                    // Stop treats sound[0] as the name of a field on AudioController, reads that
                    // field's string array from the singleton through reflection and stops it. The
                    // other entries are ignored, and this repeats once per NPC in the list.
                    var soundName = (string[]) typeof(AudioController).GetField(sound[0]).
                        GetValue(AudioController.Instance);
                    AudioController.Instance.StopAudio(soundName);
                    break;
                default:
                    break;
            }
        }
    }
    public override void OnStart()
    {
        ProcessList(_aiCompList);
    }
}

namespace Assets.Scripts.CustomBehaviour
{
    public class PlaySoundString : MonoBehaviour
    {

        public string sound;
    }
}

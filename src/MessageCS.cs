/*
 * Conditional task that picks one localised text from DialogDataList and shows it upper-cased
 * through CutsceneTextController, using per-character and pause frame timings. It returns Running
 * until IsShown is true.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime.ObjectDrawers;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using Assets.Scripts.Cutscene.Controllers;
using static Localisator;

[TaskCategory("Cutscene")]
[TaskIcon("Assets/Library/BehaviourIcons/CutsceneMessage.png")]
public class MessageCS : Conditional
{
    [LocalizationEnum]
    public List<LocalisationData> DialogDataList = new List<LocalisationData>();

    private string Message = string.Empty;
    public int FramePerChar = 75;
    public int FramePauseMessage = 150;
    public int PhaseLength = 0;
    

    private bool _actIsCompleted;

    public override void OnStart()
    {
        if (!_actIsCompleted)
        {
            // Needs at least one entry. With more than one, the index comes from Random.Range(0,
            // Count), so three entries give 0, 1 or 2.
            Message = DialogDataList.Count == 1 ? DialogDataList[0].TranslateWithUrl() : DialogDataList[Random.Range(0, DialogDataList.Count)].TranslateWithUrl();
            // The node comment keeps the translated text in its original case, since upper-casing
            // happens after this line.
            NodeData.Comment = Message;
            Message = Message.ToUpper();
            CutsceneTextController.ShowMessage(Message, FramePerChar, FramePauseMessage, PhaseLength);
        }
        _actIsCompleted = true;
    }

    public override TaskStatus OnUpdate()
    {
        return CutsceneTextController.IsShown ? TaskStatus.Success : TaskStatus.Running;
    }
}

/*
 * Behavior Designer tasks for NPC AI that share a list of NpcBaseAi components through a tree
 * variable, "NpcBaseScript" by default. SaveNpcCacheVar builds that list from one of several
 * sources, filters it and writes it into the variable. The other tasks take the same list object
 * in OnAwake, or read a SharedVariable in OnStart, and act on each listed NPC: setting area or
 * node targets, stepping through tracks, swapping the default tree, freezing an animation frame or
 * flipping the sprite. Because SaveNpcCacheVar clears and refills that list in place, a task that
 * runs after it sees the new selection. SelectArea must run before SelectInAreaNpcTarget, because
 * the second one reads the call-in areas that the first stores in AreaManager.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Runtime.Variables;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.RayCaster;
using Assets.Scripts.Npc;
using Assets.Scripts.Workshop;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// Uses one source: the first of GetNpcByName, GetNpcListFromNode, GetAllNpc, GetRandomNpc and
/// GetNpcFromCurrentTarget that is set. If none is set, _aiCompList is not cleared and the previous
/// run's picks are saved again.
/// </summary>
[TaskIcon("Assets/Library/BehaviourIcons/saveCacheIcon.png")]
[TaskCategory("NpcAi")]
public class SaveNpcCacheVar : Conditional
{
    // Название переменной у одного из NPC для хранения переменной.
    public string        NpcCacheTarget = "NpcBaseScript";
    // Запомнить одного NPC или всех.
    public CountToSaveE  SaveType       = CountToSaveE.All;
    // Если указан, то применяем к фильтру NPC по имени.
    public string        GetNpcByName   = string.Empty;
    /// <summary>
    /// Label passed to TargetController.GetTargetListByLabel; the NPC currently bound to each
    /// returned target is taken.
    /// </summary>
    public string        GetNpcListFromNode   = string.Empty;
    public bool          GetAllNpc;
    // Выбирает одного случайого NPC под все условия.
    public bool          GetRandomNpc;
    // Игнорировать NPC от которго запущен this.
    public bool          IgnoreSelf;
    /// <summary>
    /// True by default; NPCs whose StatusData.IsSpecial is set are removed from the saved list
    /// after selection.
    /// </summary>
    public bool          IgnoreSpecial  = true;
    // Выборка NPC от значения их текущего состояния.
    public List<NpcStatusDataController.StatusE> CompareToStatusList = new List<NpcStatusDataController.StatusE>();
    // Получить NPC из текущих таргетов сохранённых NPC.
    public bool          GetNpcFromCurrentTarget;
    // Проверить NPC на видимость из будущенго массива.
    public bool          CheckVisibility;
    // Ограничить кол-во NPC.
    public int           MaxNpcCount;
    // Проверка дистанции.
    public int           DistanceVar;
    /// <summary>
    /// Compared strictly against DistanceVar; see CheckDistance.
    /// </summary>
    public DistanceE     DistanceCheckType;
    // Дистанция отсчета начинается с NPC или его текущего таргета.
    public GetDistanceFromE DistanceStartFrom;
    // Не добавлять игрока  список для дальнейшего сохранения
    public bool          IgnorePlayer;
    /// <summary>
    /// Set at the end of OnStart and read by OnUpdate to choose Success or Running.
    /// </summary>
    private bool         _actIsCompleted;
    private bool         _isConditionSetted;
    /// <summary>
    /// Resolved once in OnAwake from the variable named NpcCacheTarget.
    /// </summary>
    private SharedNpcBaseAi    _sharedAiComp;
    /// <summary>
    /// Working list for one OnStart; its contents, not the list itself, are copied into the shared
    /// variable.
    /// </summary>
    private List<NpcBaseAi> _aiCompList = new List<NpcBaseAi>();
    // Временный список для хранения NPC.
    private List<NpcBaseAi> _aiTempCompList = new List<NpcBaseAi>();

    /// <summary>
    /// With One, a branch stops at the first NPC that AddToList accepts. The random and
    /// current-target branches don't read this setting.
    /// </summary>
    public enum CountToSaveE
    {
        One,
        All
    }
    
    /// <summary>
    /// No passes any candidate once the reference object is found; LessThen and MoreThen use strict
    /// comparisons.
    /// </summary>
    public enum DistanceE
    {
        No,
        LessThen,
        MoreThen
    }
    
    /// <summary>
    /// Chooses the distance origin: the reference NPC's Clip, or that NPC's current target.
    /// </summary>
    public enum GetDistanceFromE
    {
        Self,
        CurrentTarget
    }

    /// <summary>
    /// Explicit cast: a null variable stays null, but a variable of another type throws
    /// InvalidCastException.
    /// </summary>
    public override void OnAwake()
    {
        _sharedAiComp = (SharedNpcBaseAi) Owner.GetVariable(NpcCacheTarget);
    }

    public override void OnStart()
    {
        // Получить по имени.
        if (GetNpcByName != string.Empty) {
            _aiCompList.Clear();
            var allNpc = NpcController.GetNpcList();
            var nextNpc = false;
            foreach (NpcBase npcData in allNpc) {
                // The filter is a prefix match on the Clip object's name, and invisible NPCs are
                // skipped before any other check.
                if (npcData.GetNpcCompsData().Clip.name.StartsWith(GetNpcByName) && !npcData.StatusData.Invisible) {
                    // Uses continue rather than break, so the rest of the list is still walked but
                    // nothing more is added once MaxNpcCount (when above 0) is reached.
                    if(MaxNpcCount > 0 && _aiCompList.Count >= MaxNpcCount)
                        continue;
                    
                    nextNpc = AddToList(npcData);
                    if (SaveType == CountToSaveE.One && nextNpc)
                        break;
                }
            }
        }
        // Получить npc из nodeTarget out var.
        else if (GetNpcListFromNode != string.Empty) {
            _aiCompList.Clear();
            var targetList = TargetController.GetTargetListByLabel(GetNpcListFromNode);
            var nextNpc = false;
            foreach (TargetMono target in targetList) {
                // Targets with no bound NPC are skipped and leave nextNpc at its last value.
                if(target.CurrentNpc != null)
                    nextNpc = AddToList(target.CurrentNpc);
                if (SaveType == CountToSaveE.One && nextNpc)
                    break;
            }
        }
        // Получить всех ненах из списка NPC.
        else if (GetAllNpc) {
            _aiCompList.Clear();
            var next = false;
            foreach (NpcBase npc in NpcController.GetNpcList()) {
                // Unlike the by-name branch, this one stops on the limit. For example, with
                // MaxNpcCount 2 it breaks right after the second NPC is accepted.
                next = AddToList(npc);
                if (SaveType == CountToSaveE.One && next)
                    break;
                if(MaxNpcCount > 0 && _aiCompList.Count >= MaxNpcCount)
                    break;
            }
        }
        // Случайный NPC. Выборка ненах послдений и одно рандомное значние.
        else if (GetRandomNpc) {
            _aiCompList.Clear();
            _aiTempCompList.Clear();
            var found = false;
            foreach (NpcBase npc in NpcController.GetNpcList()) {
                // The random branch applies only the distance and status filters; visibility,
                // IgnorePlayer and MaxNpcCount are not used here.
                if (!CheckDistance(npc.GetNpcCompsData().Clip) ||
                    !CheckForStatus(npc)) continue;
                else {
                    _aiTempCompList.Add(npc.BaseAiComp);
                    found = true;
                }
            }

            if (found) {
                // The integer Random.Range excludes its upper bound, so with 3 candidates the
                // index is 0, 1 or 2.
                _aiCompList.Add(_aiTempCompList[Random.Range(0, _aiTempCompList.Count)]);
                _aiTempCompList.Clear();
            }
        }
        else if (GetNpcFromCurrentTarget) {
            // Reads the previously saved selection and replaces it with each NPC's current target;
            // targets without an NpcBaseAi component are skipped.
            _aiCompList.Clear();
            foreach (NpcBaseAi variable in _sharedAiComp.Value) {
                if (variable.Npc.GetCurrentTarget() != null) {
                    var targetAi = variable.Npc.GetCurrentTarget().gameObject
                            .GetComponent<NpcBaseAi>();
                    if (targetAi != null)
                        _aiCompList.Add(targetAi);
                }
            }
        }

        // Clear plus AddRange refills the existing list in place, which keeps the references held
        // by the other tasks valid.
        _sharedAiComp.Value.Clear();
        _sharedAiComp.Value.AddRange(_aiCompList);
        
        // Matches the candidate's Clip object against this tree's owner GameObject by instance id.
        if(IgnoreSelf)
            _sharedAiComp.Value.RemoveAll(x=>x.Npc.GetNpcCompsData().Clip.gameObject.GetInstanceID() == gameObject.GetInstanceID());

        if(IgnoreSpecial)
            _sharedAiComp.Value.RemoveAll(x=>x.Npc.StatusData.IsSpecial);

        // Counted on _aiCompList before the IgnoreSelf and IgnoreSpecial removals, so the saved
        // list can end shorter than this count suggests.
        _actIsCompleted = _aiCompList.Count>0;
        
        
    }

    /// <summary>
    /// Returns true only when the NPC was added, and the One mode breaks use that result. An NPC is
    /// excluded as the player when its Clip name starts with "Player" and IgnorePlayer is set.
    /// </summary>
    private bool AddToList(NpcBase npc) {
        
        if(npc.GetNpcCompsData().Clip.name.StartsWith("Player") && IgnorePlayer)
            return false;
        
        // The && order means the raycast in CheckVisible only runs for NPCs that already passed
        // the distance and status checks.
        if(CheckDistance(npc.GetNpcCompsData().Clip) && CheckForStatus(npc) && CheckVisible(npc)) {
            _aiCompList.Add(npc.BaseAiComp);
            return true;
        }

        return false;
    }

    // Проверяем видимость npc.
    private bool CheckVisible(NpcBase npcToCheck) {
        if(!CheckVisibility)
            return true;
        
        var owner = (SharedNpcBaseAi) Owner.GetVariable("NpcBaseScript");
        if (owner == null || !owner.Value.First()) {
            return false;
        }
        if (RaycastHelper.RaycastPingOneObject(owner.Value.First().Npc.GetReyCastPosition(), npcToCheck.GetReyCastPosition(), npcToCheck.GetNpcCompsData().Clip.transform, 6656) && NpcController.PropperDirection(owner.Value.First().Npc, npcToCheck.GetNpcCompsData().Clip.transform.position)) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The statuses are ANDed, so the NPC must match every listed one; an empty list lets every NPC
    /// through.
    /// </summary>
    private bool CheckForStatus(NpcBase npc) {
        if (CompareToStatusList.Count == 0)
            return true;

        foreach (NpcStatusDataController.StatusE statusE in CompareToStatusList) {
            if (!NpcStatusDataController.CompareToStatus(npc, statusE))
                return false;
        }
        
        return true;
    }

    /// <summary>
    /// The reference NPC is element 0 of "NpcBaseScript" as it stands during selection, which is
    /// the previous saved list. If that list is null or empty, every candidate fails, even with
    /// DistanceE.No.
    /// </summary>
    private bool CheckDistance(GameObject targetToCheck) {
        var sharedList = (SharedNpcBaseAi) Owner.GetVariable("NpcBaseScript");
        if (sharedList == null || targetToCheck == null || sharedList.Value == null || sharedList.Value.Count <= 0) {
            return false;
        }

        var ownerNpc = sharedList.Value[0].Npc;
        GameObject targetInHierarchy = null;
        // With CurrentTarget and no current target, targetInHierarchy stays null and the check
        // fails.
        if (DistanceStartFrom == GetDistanceFromE.Self) {
            targetInHierarchy = ownerNpc.GetNpcCompsData().Clip;
        }
        else {
            var currentTarget = ownerNpc.GetCurrentTarget();
            if (currentTarget != null)
                targetInHierarchy = currentTarget.gameObject;
        }

        if (targetInHierarchy == null)
            return false;
        
        // No only passes after the reference object was found above.
        if (DistanceCheckType == DistanceE.No)
            return true;
        
        if (DistanceCheckType == DistanceE.MoreThen) {
            // The Vector3 positions convert to Vector2, so z is ignored. For example, (0,0) to
            // (3,4) is 5; with DistanceVar 5 both MoreThen and LessThen fail.
            return Vector2.Distance(targetInHierarchy.transform.position, targetToCheck.transform.position) >
                   DistanceVar;
        }
        
        if (DistanceCheckType == DistanceE.LessThen) {
            var dist = Vector2.Distance(targetInHierarchy.transform.position, targetToCheck.transform.position);
            return dist < DistanceVar;
        }

        return false;
    }

    /// <summary>
    /// Selection runs only in OnStart, so a task that picked nobody keeps returning Running.
    /// </summary>
    public override TaskStatus OnUpdate()
    {
        if (_actIsCompleted)
            return TaskStatus.Success;

        return TaskStatus.Running;
    }
}

/// <summary>
/// Gives each cached NPC an area target: the player's area when playerArea is set, otherwise
/// another area through SetNpcAnotherAreaTarget, with ignoreLocked passed on.
/// </summary>
[TaskCategory("NpcAi")]
public class SelectAnotherAreaNpcTarget : Conditional {

    public bool        ignoreLocked;
    // Выбрать группу NPC из выборки в игрока.
    public bool        playerArea;

    private bool                  _returnCondition;
    private string                _name=string.Empty;
    public  string                NpcCacheVar="NpcBaseScript";
    private SharedNpcBaseAi       _sharedAiComp;
    private List<NpcBaseAi>       _aiCompList;


    public override void OnAwake()
    {
        // Keeps a reference to the shared list, so OnStart acts on whatever the list holds at that
        // time.
        _sharedAiComp=(SharedNpcBaseAi) Owner.GetVariable(NpcCacheVar);
        _aiCompList = _sharedAiComp.Value;
    }
    public override void OnStart()
    {
        ProcessList(_aiCompList);
    }

    private void ProcessList(List<NpcBaseAi> aiCompList)
    {
        foreach (var npcAi in aiCompList) {
            ProcessNpc(npcAi);
        }
    }

    private void ProcessNpc(NpcBaseAi npcAi)
    {
        npcAi.Npc.AddLog("OnStart Beh");
        npcAi.Npc.AddLog("_name: " + _name);

        if (playerArea) {
            // Replaces AreaManager's global call-in areas with only the player's current area,
            // then targets that same set. This runs once for each NPC.
            AreaManager.SetCallInAreas(new AreaManager.Areas[] { NpcController.GetPlayer().GetArea() });
            NpcController.SetNpcAreaTarget(npcAi.Npc, AreaManager.isCorrectCount, AreaManager.GetCallInAreas());
        }
        else {
            _returnCondition = NpcController.SetNpcAnotherAreaTarget(npcAi.Npc, ignoreLocked);
        }
        
        _returnCondition = true;

    }

	public  override TaskStatus OnUpdate (){
        return _returnCondition	?	TaskStatus.Success	:	TaskStatus.Running;
	}
}

/// <summary>
/// Stores areas as AreaManager's call-in areas, which SelectInAreaNpcTarget and the playerArea
/// branch later pass to SetNpcAreaTarget.
/// </summary>
[TaskCategory("NpcAi")]
public class SelectArea : Action {

    private          SharedNpcBaseAi _sharedAiComp;
    private          List<NpcBaseAi> _aiCompList;
    public string    NpcCacheVar="NpcBaseScript";
    
  
	public          AreaManager.Areas[] areas;
    
    
    public override void OnAwake()
    {
        _sharedAiComp =(SharedNpcBaseAi) Owner.GetVariable(NpcCacheVar);
        _aiCompList = _sharedAiComp.Value;
    }


    public override void OnStart()
    {
        // Looks the variable up again at start, so the list in use is the variable's value at that
        // moment.
        _sharedAiComp =(SharedNpcBaseAi) Owner.GetVariable(NpcCacheVar);
        _aiCompList = _sharedAiComp.Value;
        ProcessList(_aiCompList);
    }

    private void ProcessList(List<NpcBaseAi> aiCompList)
    {
        foreach (var npcAi in aiCompList) {
            ProcessNpc(npcAi);
        }
    }

    /// <summary>
    /// The NPC argument is not used: the same areas are set once per listed NPC, and an empty list
    /// leaves the call-in areas unchanged.
    /// </summary>
    private void ProcessNpc(NpcBaseAi npcAi) {
        AreaManager.SetCallInAreas(areas);
    }
}

/// <summary>
/// Targets each cached NPC into the call-in areas last stored in AreaManager, together with
/// AreaManager.isCorrectCount.
/// </summary>
[TaskCategory("NpcAi")]
public class SelectInAreaNpcTarget : Conditional {

    private bool                  _returnCondition;
    private string                _name=string.Empty;
    public  string                NpcCacheVar="NpcBaseScript";
    private SharedNpcBaseAi       _sharedAiComp;
    private List<NpcBaseAi>       _aiCompList;


    public override void OnAwake()
    {

        _sharedAiComp=(SharedNpcBaseAi) Owner.GetVariable(NpcCacheVar);
        _aiCompList = _sharedAiComp.Value;
    }
    public override void OnStart()
    {
        ProcessList(_aiCompList);
    }

    private void ProcessList(List<NpcBaseAi> aiCompList)
    {
        aiCompList.ForEach(ProcessNpc);
    }

    private void ProcessNpc(NpcBaseAi npcAi)
    {
        npcAi.Npc.AddLog("OnStart Beh");
        npcAi.Npc.AddLog("_name: " + _name);

        _returnCondition = NpcController.SetNpcAreaTarget(npcAi.Npc,AreaManager.isCorrectCount, AreaManager.GetCallInAreas());

        _returnCondition = true;

    }

    public override TaskStatus OnUpdate()
    {
        return _returnCondition ? TaskStatus.Success : TaskStatus.Running;
    }
}


/// <summary>
/// Moves each cached NPC one step along its track list. CurrTrack indexes TrackIdList and
/// CurrNodeInTrack indexes the nodes of a Nodes track. The tree variables IsDialog and
/// WaitGlobalTime are written on the owner, so with several NPCs the last one processed sets them.
/// </summary>
[TaskCategory("NpcAi")]
public class SelectNextInTrackTarget : Conditional {

    private bool                  _returnCondition;
    private string                _name=string.Empty;
    public string                 NpcCacheVar="NpcBaseScript";
    private SharedNpcBaseAi       _sharedAiComp;
    private List<NpcBaseAi>       _aiCompList;


    public override void OnAwake()
    {

        _sharedAiComp=(SharedNpcBaseAi) Owner.GetVariable(NpcCacheVar);
        _aiCompList = _sharedAiComp.Value;
    }
    private void ProcessList(List<NpcBaseAi> aiCompList)
    {
        foreach (var npcAi in aiCompList) {
            ProcessNpc(npcAi);
        }
    }
    /// <summary>
    /// Address to another target in track
    /// </summary>
    /// <param name="npcAi"></param>
    private void ProcessNpc(NpcBaseAi npcAi)
    {
        // Reset for each NPC, so the result reflects the last NPC in the list.
        _returnCondition = false;

        // does not exist target
        if (npcAi.Npc.TrackIdList.Count < npcAi.Npc.CurrTrack + 1) {
           
            OncompleteTracks(npcAi);

            return;
        }

        var track = TrackController.GetTrack(npcAi.Npc.TrackIdList[npcAi.Npc.CurrTrack]);

        var pause = new SharedFloat();
        pause.SetValue(0f);

        var isDialog = new SharedBool();
        isDialog.SetValue(track.TypeTrack == WorkshopTrackData.TypeTrackE.Dialog);
        Owner.SetVariable("IsDialog", isDialog);
        
        // Pause1, Pause5 and Pause10 map to 1, 5 and 10 seconds; any other type leaves 0.
        if (track.TypeTrack == WorkshopTrackData.TypeTrackE.Pause1) {
            pause.SetValue(1f);

        }
        else if (track.TypeTrack == WorkshopTrackData.TypeTrackE.Pause5) {
            pause.SetValue(5f);

        }
        else if (track.TypeTrack == WorkshopTrackData.TypeTrackE.Pause10) {
            pause.SetValue(10f);

        }

        Owner.SetVariable("WaitGlobalTime", pause);

        // A Nodes track whose nodes are used up moves on. For example, with 2 nodes and
        // CurrNodeInTrack 2, CurrTrack goes up, the node index resets and the new track is handled
        // in this same call.
        if (track.TypeTrack == WorkshopTrackData.TypeTrackE.Nodes && track.NodesList.Count <= npcAi.Npc.CurrNodeInTrack) {
            npcAi.Npc.CurrTrack++;
            npcAi.Npc.CurrNodeInTrack = 0;
            if (npcAi.Npc.TrackIdList.Count <= npcAi.Npc.CurrTrack) {
                OncompleteTracks(npcAi);

                return;
            }
            track = TrackController.GetTrack(npcAi.Npc.TrackIdList[npcAi.Npc.CurrTrack]);
        }
        
        
        // Nodes
        if (track.TypeTrack == WorkshopTrackData.TypeTrackE.Nodes) {
            if (track.NodesList.Count > npcAi.Npc.CurrNodeInTrack) {
                var label = track.NodesList[npcAi.Npc.CurrNodeInTrack].Name;

                var target = TargetController.GetTargetByLabel(label);
                
                TargetController.SetTargetNpc(target, npcAi.Npc);
                
                npcAi.Npc.CurrNodeInTrack++;
                _returnCondition = true;
            }
        }

        // Target Node
        else if (track.TypeTrack == WorkshopTrackData.TypeTrackE.Node) {
            // A Node track binds the target labelled with the track's name, then moves straight to
            // the next track.
            var target = TargetController.GetTargetByLabel(track.Name);
            TargetController.SetTargetNpc(target, npcAi.Npc);
            
            npcAi.Npc.CurrTrack++;

            _returnCondition = true;
        }
        else {
            // Dialog
            if (track.TypeTrack == WorkshopTrackData.TypeTrackE.Dialog) {
               // The bool says whether the track's sound type is Stilly.
               NpcController.PlayCharDialog(npcAi.Npc, track.Dialog, track.TypeSound == WorkshopTrackData.TypeSoundE.Stilly, 0);

               _returnCondition = true;
            }
            // flip left
            else if (track.TypeTrack == WorkshopTrackData.TypeTrackE.FlipLeft) {
                // Left is a 180° turn about z and right resets z to 0. Flip and pause steps leave
                // _returnCondition false.
                npcAi.transform.eulerAngles = new Vector3(0,0,180f);
            }
            // flip right
            else if (track.TypeTrack == WorkshopTrackData.TypeTrackE.FlipRight) {
                npcAi.transform.eulerAngles = new Vector3(0,0,0f);
            }
            
            // Dialog, flip, pause and any other non-node type all advance one track per call.
            npcAi.Npc.CurrTrack++;
        }
        
        
    }

    /// <summary>
    /// Next changes nothing. Repeat only rewinds both indexes, and the first track runs on the next
    /// call. Default also loads DefaultForAllBeh as the default tree and launches it. In each case
    /// _returnCondition stays false.
    /// </summary>
    private void OncompleteTracks(NpcBaseAi npc) {
        if (npc.Npc.OnCompleteTracks == WorkshopEditItemData.OnCompleteTracksE.Next) {
            // return condition defaults
            return;
        }
        
        if (npc.Npc.OnCompleteTracks == WorkshopEditItemData.OnCompleteTracksE.Repeat) {
            npc.Npc.CurrTrack = 0;
            npc.Npc.CurrNodeInTrack = 0;
            return;
        }

        if (npc.Npc.OnCompleteTracks == WorkshopEditItemData.OnCompleteTracksE.Default) {
            npc.Npc.CurrTrack = 0;
            npc.Npc.CurrNodeInTrack = 0;
            npc.SetDefaultBeh(BehaviourController.LoadTree(BehaviourController.TreeBehE.DefaultForAllBeh));
            npc.LaunchDefaultBeh();
            
            return;
        }
    }
    public override void OnStart()
    {
        ProcessList(_aiCompList);
    }

    public override TaskStatus OnUpdate()
    {
        return _returnCondition ? TaskStatus.Success : TaskStatus.Running;
    }
}


/// <summary>
/// Chooses a target source by priority: NodeTarget, then NodeLabel, then a random entry of
/// NodeTargetList, then a random entry of NodeLabelList.
/// </summary>
[TaskCategory("NpcAi")]
public class SelectNpcTarget : Conditional {

    public  bool          IgnoreBusy;
    /// <summary>
    /// IgnoreBusy, IgnoreLocked, AreaCondition and RadiusMask are passed unchanged to
    /// NpcController.SetNpcTarget.
    /// </summary>
    public  bool          IgnoreLocked=true;
    public  TargetConditionE TargetCondition;
    public  string        NpcCacheVar="NpcBaseScript";
    public  string        NodeLabel=string.Empty;
    public  Transform     NodeTarget;
    public  AreaManager.Areas   AreaCondition;
    public  int RadiusMask;
    public Transform[]        NodeTargetList;
    public string[]           NodeLabelList;
    /// <summary>
    /// Not reset between runs, so if no source applies the previous value is kept. With several
    /// NPCs, the last NPC's result wins.
    /// </summary>
    private bool                  _returnCondition;
    private SharedNpcBaseAi       _sharedAiComp;
    private List<NpcBaseAi>       _aiCompList;
    
    public enum TargetConditionE  {
        No, IsBusy, IsLocket, IsOccupied
    }
    
    public override void OnAwake()
    {
        _sharedAiComp =(SharedNpcBaseAi) Owner.GetVariable(NpcCacheVar);
        _aiCompList = _sharedAiComp.Value;
    }

    private void ProcessList(List<NpcBaseAi> aiCompList)
    {
        // A null list leaves _returnCondition untouched.
        if (aiCompList == null)
        {
            return;
        }
        foreach (var npcAi in aiCompList) {
            ProcessNpc(npcAi);
        }
    }

    private void ProcessNpc(NpcBaseAi npcAi)
    {
        // первоначально назначение таргета по настройкам


        if (NodeTarget != null) {
           _returnCondition = NpcController.SetNpcTarget(npcAi.Npc, NodeTarget.gameObject,IgnoreBusy,IgnoreLocked, AreaCondition, RadiusMask);
        }
        else if (NodeLabel != string.Empty) {
           _returnCondition = NpcController.SetNpcTarget(npcAi.Npc,NodeLabel,IgnoreBusy,IgnoreLocked, AreaCondition, RadiusMask);
        }else if (NodeTargetList.Length > 0) {
            var rnd = Random.Range(0, NodeTargetList.Length);
            // A null entry picked at random skips the call, and the result stays as before.
            if(NodeTargetList[rnd] != null)
                _returnCondition = NpcController.SetNpcTarget(npcAi.Npc, NodeTargetList[rnd].gameObject,IgnoreBusy,IgnoreLocked, AreaCondition, RadiusMask);
        }else if (NodeLabelList.Length > 0) {
            var rnd = Random.Range(0, NodeLabelList.Length);
            // Null and empty labels are skipped in the same way.
            if(NodeLabelList[rnd] != null && NodeLabelList[rnd] != string.Empty)
                _returnCondition = NpcController.SetNpcTarget(npcAi.Npc, NodeLabelList[rnd], IgnoreBusy, IgnoreLocked, AreaCondition, RadiusMask);
        }

        // второй. Если состояние таргета не соотвествует указанному - вернутся на <False>
        var condition = true;
        if (TargetCondition == TargetConditionE.IsOccupied) {
            // Checks the target assigned just above, through the NPC's current target.
            if (!npcAi.Npc.GetCurrentTarget().IsOccupied) {
                condition = false;
            }
        }
        if (TargetCondition != TargetConditionE.No) {
            // The condition is ANDed with the assignment result only when a condition is chosen.
            _returnCondition = _returnCondition && condition;
        }
    }


    public override void OnStart()
    {
        
        ProcessList(_aiCompList);
    }

	public override TaskStatus OnUpdate()
    {
        return _returnCondition	?	TaskStatus.Success 
		    :	TaskStatus.Running;
	}
}


/// <summary>
/// Gives each cached NPC a random target; only the last NPC's result decides Success.
/// </summary>
[TaskCategory("NpcAi")]
public class SelectRandomNpcTarget : Conditional {

    private bool                  _returnCondition;
    private string                _name=string.Empty;
    public string                 NpcCacheVar="NpcBaseScript";
    private SharedNpcBaseAi       _sharedAiComp;
    private List<NpcBaseAi>       _aiCompList;


    public override void OnAwake() {
        _sharedAiComp=(SharedNpcBaseAi) Owner.GetVariable(NpcCacheVar);
        _aiCompList = _sharedAiComp.Value;
    }
    private void ProcessList(List<NpcBaseAi> aiCompList)
    {
        foreach (var npcAi in aiCompList) {
            ProcessNpc(npcAi);
        }
    }

    private void ProcessNpc(NpcBaseAi npcAi)
    {
        npcAi.Npc.AddLog("OnStart Beh");
        npcAi.Npc.AddLog("_name: " + _name);

        _returnCondition = NpcController.SetNpcRandomTarget(npcAi.Npc);

    }

    public override void OnStart()
    {
        ProcessList(_aiCompList);
    }

    public override TaskStatus OnUpdate()
    {
        return _returnCondition ? TaskStatus.Success : TaskStatus.Running;
    }
}


/// <summary>
/// Stores the new tree as each NPC's _defaultBehavior without launching it, unlike
/// OncompleteTracks, which also calls LaunchDefaultBeh.
/// </summary>
[TaskCategory("NpcAi")]
public class SetDefaultBeh : Action {

    private SharedNpcBaseAi       _sharedAiComp;
    private List<NpcBaseAi>       _aiCompList;
    public string                 NpcCacheVar="NpcBaseScript";
    
    public ExternalBehaviorTree[]       NewTree;
    public BehaviourController.TreeBehE TreeByType;


    public override void OnAwake()
    {

        _sharedAiComp=(SharedNpcBaseAi) Owner.GetVariable(NpcCacheVar);
        _aiCompList = _sharedAiComp.Value;
    }
  
    private void ProcessList(List<NpcBaseAi> aiCompList) {
        foreach (var npcAi in aiCompList) {
            ProcessNpc(npcAi);
        }
    }

    private void ProcessNpc(NpcBaseAi npcAi) {
        ExternalBehavior tree = null;
        if (TreeByType == BehaviourController.TreeBehE.Random) {
            // With Random, one of the NewTree entries is drawn for each NPC, since the integer
            // Random.Range excludes its upper bound.
            tree = NewTree[Random.Range(0, NewTree.Length)];
        }
        else {
            tree = BehaviourController.LoadTree(TreeByType);
        }
        
        // A null tree, drawn or loaded, keeps the NPC's current default.
        if(tree != null)
            npcAi._defaultBehavior = tree;
    }

    public override void OnStart()  {
        ProcessList(_aiCompList);
    }
    
}


/// <summary>
/// Cache may be any SharedVariable, but its value is cast to List&lt;NpcBaseAi&gt;, so a value of
/// another type throws.
/// </summary>
public class SetFrame : Action {

        private List<NpcBaseAi>        _aiCompList;
        public SharedVariable Cache;   
        public NpcBase.AnimationTypeE    ClipRef=NpcBase.AnimationTypeE.Walk;
        public int                    Frame;
        
        public override void OnStart()
        {
            _aiCompList = (List<NpcBaseAi>) Cache.GetValue();
            if (_aiCompList == null)
                return;
            foreach (NpcBaseAi npcAi in _aiCompList)
            {
                if (npcAi.Npc.GetNpcCompsData().AnimatorComp!=null)
                {
              
              
                    // The clip is launched first so that Stop and SetFrame act on ClipRef's
                    // animation, leaving the NPC frozen on Frame. NPCs without an animator are
                    // skipped.
                    npcAi.Npc.LaunchAnimation(ClipRef);
                
                    npcAi.Npc.GetNpcCompsData().AnimatorComp.Stop();
                    npcAi.Npc.GetNpcCompsData().AnimatorComp.SetFrame(Frame);
              
                }
            }
        }
    }

/// <summary>
/// Rotates each NPC in the Cache list about z: 180° for Left and 0° for Right.
/// </summary>
public class SetNpcFlip : Action {

    public SharedVariable Cache;
  
    private List<NpcBaseAi> _aiCompList;

    public FlipTypeE FlipDirection = FlipTypeE.Random;

    public enum FlipTypeE
    {
        Left,
        Right,
        Random
    }

    public override void OnStart()
    {
        _aiCompList = (List<NpcBaseAi>) Cache.GetValue();
        if (_aiCompList == null)
            return;
        foreach (NpcBaseAi npcAi in _aiCompList)
        {
            if (FlipDirection == FlipTypeE.Left) {
                npcAi.transform.eulerAngles = new Vector3(0, 0, 180f);
            }else if (FlipDirection == FlipTypeE.Right) {
                npcAi.transform.eulerAngles = new Vector3(0, 0, 0f);
                
            }
            else if (FlipDirection == FlipTypeE.Random) {
                // The integer Random.Range(1, 3) returns 1 or 2, so each NPC gets an even,
                // independent chance of either facing.
                if (Random.Range(1, 3) == 1) {
                    npcAi.transform.eulerAngles = new Vector3(0, 0, 180f);
                }
                else {
                    npcAi.transform.eulerAngles = new Vector3(0, 0, 0f);
                    
                }
            }
            
        }
    }

}

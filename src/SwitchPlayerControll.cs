/*
 * Conditional task that calls NpcController.CanPlayerControll with CanControll once per run and
 * succeeds on the next update.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("NpcAi")]
public class SwitchPlayerControll : Conditional
{
    private bool _actIsCompleted;
    private bool _isConditionSetted;
    private bool _interruptTask;
    public bool CanControll;

    public override void OnStart()
    {
        _interruptTask = false;
        if (!_isConditionSetted)
        {
            _actIsCompleted = true;
            NpcController.CanPlayerControll(CanControll);
        }
        _isConditionSetted = true;
    }

    public override TaskStatus OnUpdate()
    {
        if (_actIsCompleted && !_interruptTask)
        {
            // Clearing this flag on success re-arms OnStart, so each later start applies
            // CanControll again; two starts with no update between them apply it only once.
            _isConditionSetted = false;
            return TaskStatus.Success;
        }
        return TaskStatus.Running;
    }

}

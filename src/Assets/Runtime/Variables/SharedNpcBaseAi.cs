using System.Collections.Generic;
using BehaviorDesigner.Runtime;

namespace Assets.Runtime.Variables
{
    /// <summary>
    /// Behaviour tree variable holding a list of NPC AI components ("NpcBaseScript", "Target",
    /// "Killer", "Carrier"): the NPCs a task acts on. It starts as an empty list.
    /// </summary>
    public class SharedNpcBaseAi : SharedVariable<List<NpcBaseAi>>
    {
        public SharedNpcBaseAi()
        {
            Value = new List<NpcBaseAi>();
        }
    }
}

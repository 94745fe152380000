/*
 * Keeps one loaded behaviour asset per TreeBehE value and hands out independent copies. Init loads
 * each enum value from Resources under "BehaviorScripts/" plus the value name. GetNew clones the
 * cached asset and renames the clone after the enum value, so BehaviourController can parse the
 * name back. GetNew reads the dictionary directly, so it returns null for every value until Init
 * has run.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Npc;
using BehaviorDesigner.Runtime;
using UnityEngine;

public class BehaviourFarm
{
    private static readonly BehaviourFarm _instance = new BehaviourFarm();
    private static bool _isInit = false;
    /// <summary>
    /// A value whose asset is missing is still stored, with a null entry.
    /// </summary>
    static Dictionary<BehaviourController.TreeBehE, ExternalBehavior> _behaviourFarmDict = new Dictionary<BehaviourController.TreeBehE, ExternalBehavior>();

    public static BehaviourFarm Instance
    {
        get
        {
            if(!_isInit)
            {
                Init();
            }
            return _instance;
        }
    }

    public static void Init()
    {
        // Adding all behaviours into Dictionary (only once)
        foreach (BehaviourController.TreeBehE val in Enum.GetValues(typeof(BehaviourController.TreeBehE)))
        {
            // Existing keys are skipped, so calling Init again does not reload assets that are
            // already cached.
            if (!_behaviourFarmDict.ContainsKey(val))
            {
                _behaviourFarmDict.Add(val, (ExternalBehavior)Resources.Load("BehaviorScripts/" + val));
            }
        }
    }

    public static ExternalBehavior GetNew(BehaviourController.TreeBehE val)
    {
        ExternalBehavior temp = null;
        _behaviourFarmDict.TryGetValue(val, out temp);
        if (temp == null)
        {
            return (null);
        }
        // Each caller gets its own copy, so variables set on one NPC's tree do not change the
        // cached asset.
        temp = UnityEngine.Object.Instantiate(temp);
        if(temp != null)
        {
            // Unity's Instantiate adds "(Clone)" to the name. Resetting it to the enum name keeps
            // Enum.IsDefined in RunNewBehTree working.
            temp.name = val.ToString();
        }
        return (temp);
    }
}

/*
 * Keeps one ComboBase per combo type and subtype, and routes each kill to it. UpdateCombo adds the
 * kill to the first matching combo, or creates, initializes and starts a new one.
 * CompleteComboPrematurely forces scoring on matches, and Destruct tears them all down.
 */
using Assets.Scripts.Controllers.Game.Combo;
using UnityEngine;
using System.Collections.Generic;
namespace Assets.Scripts.Controllers.Game
{
    public class ComboController : MonoBehaviour
    {


        private List<ComboBase> comboList = new List<ComboBase>();


        private static readonly ComboController _instance = new ComboController();
        public static ComboController Instance
        {
            get
            {
                return _instance;
            }
        }


        public void UpdateCombo(ComboBase.ComboTypeE type, string stype = "")
        {

            // Returns at the first match, so at most one combo receives the kill.
            foreach (ComboBase cb in comboList)
            {
                if (cb.IsComboByTypeSubType(type, stype))
                {
                    cb.AddKill();
                    return;
                }
            }

            // A new combo counts the triggering kill as its first.
            ComboBase comboBase = CreateComboByType(type);
            comboBase.Init(type, stype);
            comboBase.AddKill();
            comboList.Add(comboBase);
        }

        public void CompleteComboPrematurely(ComboBase.ComboTypeE type, string stype = "")
        {
            // Unlike UpdateCombo, completes every match; a null stype matches all subtypes of the
            // type.
            foreach (ComboBase cb in comboList)
            {
                if (cb.IsComboByTypeSubType(type, stype))
                {
                    cb.CompleteCombo();
                }
            }
        }

        public void Destruct()
        {
            foreach (ComboBase cb in comboList)
            {
                cb.Destruct();
            }
            comboList.Clear();
        }

        private ComboBase CreateComboByType(ComboBase.ComboTypeE type)
        {
            // Only MultipleKill has its own class; every other type uses the ComboBase defaults.
            if (type.Equals(ComboBase.ComboTypeE.MultipleKill))
            {
                return new ComboMultipleKill();
            }
            return new ComboBase();
        }


    }
}

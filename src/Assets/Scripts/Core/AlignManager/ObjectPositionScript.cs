/*
 * Applies its list of ObjectPositionData rules to its own transform, in edit mode as well as in
 * play. UpdateView runs on Start and after each AddItem or RemoveItem. It visits rules by
 * ascending OrderNum and skips inactive ones; a matching rule replaces X and/or Y and keeps Z.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Scripts.Core.DisplayManager;

namespace Assets.Scripts.Core.AlignManager
{
    [ExecuteInEditMode]
    public class ObjectPositionScript : MonoBehaviour
    {
        public List<ObjectPositionData> Data = new List<ObjectPositionData>();

        public void Start()
        {
            UpdateView();
        }

        public void AddItem()
        {
            // A new rule starts at the current local position, so turning on IsNewX or IsNewY
            // leaves the object in place at first.
            var lp = gameObject.transform.localPosition;

            var data = new ObjectPositionData();
            data.NewX = lp.x;
            data.NewY = lp.y;

            Data.Add(data);
            UpdateView();
        }

        public void RemoveItem(ObjectPositionData item)
        {
            Data.Remove(item);
            UpdateView();
        }

        public List<ObjectPositionData> GetData()
        {
            return Data;
        }

        public void UpdateView()
        {
            // LINQ orderby is a stable sort, so rules with equal OrderNum keep their list order.
            var data = from el in Data
                orderby el.OrderNum
                select el;

            foreach (var el in data)
            {
                if (el.IsActive)
                {
                    // Each rule rereads the transform, so it starts from whatever an earlier rule
                    // wrote.
                    var pos = el.IsGlobal ? gameObject.transform.position : gameObject.transform.localPosition;
                    
                    var px = pos.x;
                    var py = pos.y;
                    var pz = pos.z;
                    
                    // Either the width test or the height test is enough; a rule that does not
                    // match still writes back the unchanged position.
                    if (el.IsEqualsWidth(DisplayController.Width) || el.IsEqualsHeight(DisplayController.Height))
                    {
                        if (el.IsNewX)
                        {
                            px = el.NewX;
                            // Global rules add DisplayController.MinX and MinY, making NewX and
                            // NewY relative to the display's lower-left corner.
                            if (el.IsGlobal)
                                px += DisplayController.MinX;
                        }
                        if (el.IsNewY)
                        {
                            py = el.NewY;
                            if (el.IsGlobal)
                                py += DisplayController.MinY;
                        }
                    }

                    if (el.IsGlobal)
                        gameObject.transform.position = new Vector3(px, py, pz);
                    else
                        gameObject.transform.localPosition = new Vector3(px,py,pz);
                    
                }
            }
        }
    }
}

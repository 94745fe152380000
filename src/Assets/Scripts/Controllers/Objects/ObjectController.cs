/*
 * On Start, collects the sprite-bearing objects under this object's DynamicZ child and sets a z
 * value on each of them. The z comes from the transform's FixZIndex result, unless the object
 * carries an ObjectLayout, in which case the layout's GetZFixed result is used instead. A static
 * Instance exposes one shared UObjectsController, created when the type is initialized.
 */
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.GameObjectManager;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Controllers.Objects
{
  /// <summary>
  /// Разные объекты, которые не полноценные Controllers
  /// Общения старые и нужны для событий
  /// </summary>
  public class ObjectController : MonoBehaviour
  {
    private GameObject clip;
    private GameObject dynamicZ;
    private GameObject staticZ;

    private static readonly UObjectsController _instance = new UObjectsController();
    public static UObjectsController Instance
    {
      get
      {
        return _instance;
      }
    }

    private void Start()
    {
      clip = gameObject;
      dynamicZ = clip.GetChildByName("DynamicZ");
      staticZ = clip.GetChildByName("StaticZ");
      // Replaces the field's initial empty list with the collected one, and FixZindex must run
      // after this so that it sees the filled list.
      DynamicObjs = GetAllObjects(dynamicZ);
      FixZindex(DynamicObjs);
    }

    private List<GameObject> DynamicObjs = new List<GameObject>();
    /// <summary>
    /// Searches only two levels. A child with a tk2dSprite is taken as it is, and its own children
    /// are not inspected. A child without one contributes only those of its direct children that
    /// have a tk2dSprite, so deeper sprites are never collected.
    /// </summary>
    private List<GameObject> GetAllObjects(GameObject container)
    {
      var list = new List<GameObject>();
      var childs = container.GetAllChilds();
      foreach (var child in childs)
      {
        if (child.GetComponent<tk2dSprite>() != null)
          list.Add(child);
        else
        {
          var subchilds = child.GetAllChilds();
          list.AddRange(subchilds.Where(it => it.GetComponent<tk2dSprite>() != null));
        }
      }
      return list;
    }

    private void FixZindex(List<GameObject> objects)
    {
      foreach (var obj in objects)
      {
        // Default z from the transform. When an ObjectLayout is present this value is replaced,
        // not offset, so the layout's wall and shift rules decide the final z.
        var z = obj.transform.FixZIndex();
        // find ObjectLayout
        var layout = obj.GetComponent<ObjectLayout>();
        if (layout != null)
          z = layout.GetZFixed();
        obj.SetZ(z);
      }
    }
  }
}

/*
 * Computes and caches the z position of an object placed against a wall or another base object.
 * GetZFixed finds the base object by name under Level and takes its sprite z. If the base has no
 * z, it uses the object's own transform-derived z instead. It then adds a small wall offset and
 * the per-object ZShift, and FixZIndex applies the result to a GameObject. The cached value is
 * reused on later calls unless it lies within 0.001 of zero.
 */
using System;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Controllers.Objects
{
  /// <summary>
  /// Классификация рамещения физических объектов относительно стен и других объектов
  /// </summary>
  public class ObjectLayout : MonoBehaviour
  {
    /// <summary>
    /// Small offset added to the base z whenever an ObjectLayout is found, so the object sits at a
    /// depth just off its base rather than exactly on it.
    /// </summary>
    private const float WALL_SHIFT = -0.0001f;
    public float ZShift;
    public string BaseContainerName;
    public string BaseObjName;
    public GameObject OnWall;
    private bool _findBaseComplete = false;
    private float fixedZIndex = 0;

    /// <summary>
    /// для совместимости с редактором
    /// </summary>
    /// <param name="layout"></param>
    internal void Init(ObjectLayout layout)
    {
      ZShift = layout.ZShift;
      BaseContainerName = layout.BaseContainerName;
      BaseObjName = layout.BaseObjName;
      OnWall = layout.OnWall;
    }

    /// <summary>
    /// Reads the base object's z from its tk2dSprite, otherwise from its tk2dSlicedSprite.
    /// Otherwise it logs and returns 0, and it also returns 0 when no base is set. GetZFixed treats
    /// 0 as meaning no base z.
    /// </summary>
    internal float GetZWall()
    {
      if (OnWall == null)
        return 0f;
      var sprite = OnWall.GetComponent<tk2dSprite>();
      if (sprite == null)
      {
        var slicedSprite = OnWall.GetComponent<tk2dSlicedSprite>();
        if (slicedSprite != null)
          return slicedSprite.transform.position.z;
        Debug.Log("Layout Object is null: " + gameObject.name);
        return 0;
      }
      return sprite.transform.position.z;
    }

    private void FindWallObj()
    {
      _findBaseComplete = true;
      // Empty names skip the lookup, so OnWall keeps whatever was assigned in the inspector.
      if (BaseContainerName == string.Empty || BaseObjName == string.Empty)
        return;
      // A name containing a slash is resolved as a path with GameObject.Find under Level, for
      // example "Walls/Left" becomes Find("Level/Walls/Left"). Otherwise the name is looked up
      // with GetChildByName on the Level object.
      var container = BaseContainerName.Contains("/") ? GameObject.Find("Level/" + BaseContainerName) : GameObject.Find("Level").GetChildByName(BaseContainerName);
      if (container != null)
      {
        var obj = container.GetChildByName(BaseObjName);
        if (obj != null) OnWall = obj;
        else
          Debug.Log("ObjectLayout: Can`t find obj " + BaseContainerName + "/" + BaseObjName + " in " + gameObject.name);
      }
      else
        Debug.Log("ObjectLayout: Can`t find obj " + BaseContainerName + " in " + gameObject.name);
    }

    public float GetZFixed()
    {
      // A cached value within 0.001 of zero counts as not computed yet, so a real result that
      // close to zero is recomputed on every call. Example: base z 5 and ZShift 0.2 give 5 -
      // 0.0001 + 0.2 = 5.1999.
      if (Math.Abs(fixedZIndex) < 0.001f)
      {
        var obj = gameObject;
        var z = obj.transform.FixZIndex();
        float shiftZwall = 0;
        float shiftZlayout = 0;
        // find ObjectLayout
        var layout = obj.GetComponent<ObjectLayout>();
        if (layout != null)
        {
          // The lookup repeats while OnWall stays null, so a missing base is searched again each
          // time the cache is recomputed.
          if (!_findBaseComplete || OnWall == null)
            FindWallObj();
          // A base z of exactly 0 cannot be told apart from having no base, so in that case the
          // transform-derived z is kept.
          z = layout.GetZWall() == 0 ? z : layout.GetZWall();
          shiftZwall = WALL_SHIFT;
          shiftZlayout = layout.ZShift;
        }
        fixedZIndex = z + shiftZwall + shiftZlayout;
      }
      return fixedZIndex;
    }

    public void FixZIndex()
    {
      var z = GetZFixed();
      gameObject.SetZ(z);
    }

    public void FixZIndex(GameObject obj)
    {
      var z = GetZFixed();
      obj.SetZ(z);
    }

    public override string ToString()
    {
      return string.Format("Obj {0} z {1} baseZ {2}", gameObject, GetZFixed(), GetZWall());
    }
  }
}

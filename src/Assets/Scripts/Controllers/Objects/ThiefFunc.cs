/*
 * Static handlers for a bank robbery scene. CashScattered swaps the two cash sprites under
 * Level/Objects/DynamicZ/Repository to their scattered frames and starts their CashEm emitters.
 * ThiefGoOut stops those emitters. Each handler re-arms the other, so repeated calls to the same
 * handler do nothing until the other one has run.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Core.SpriteManager;
using UnityEngine;

namespace Assets.Scripts.Controllers.Objects
{
  /// <summary>
  /// старые геппенинги для ограбления банка
  /// </summary>
  public static class ThiefFunc
  {
    private static bool _isActed = false;
    private static bool _isActed2;
    private static GameObject _cashA;
    private static GameObject _cashB;
    private static ZennerelEmitter _emmA;
    private static ZennerelEmitter _emmB;

    public static void CashScattered()
    {
      if (_isActed)
        return;
      _isActed = true;
      // Re-arms ThiefGoOut so it can stop the emitters started below.
      _isActed2 = false;
      var repo = GameObject.Find("Level/Objects/DynamicZ/Repository");
      _cashA = repo.GetChildByName("Cash_a");
      _cashB = repo.GetChildByName("Cash_b");
      tk2dSprite spr1 = new tk2dSprite();
      tk2dSprite spr2 = new tk2dSprite();
      spr1 = _cashA.GetComponent<tk2dSprite>();
      var emmA = _cashA.GetChildByName("CashEm");
      // Emitter references are kept in static fields so ThiefGoOut can stop the ones started here.
      // A missing CashEm child leaves whatever reference was stored before.
      if (emmA != null)
        _emmA = emmA.GetComponent<ZennerelEmitter>();

      spr2 = _cashB.GetComponent<tk2dSprite>();
      var emmB = _cashB.GetChildByName("CashEm");
      if (emmB != null)
        _emmB = emmB.GetComponent<ZennerelEmitter>();

      spr1.SetSprite("scGameItems", "cash_1a");
      spr2.SetSprite("scGameItems", "cash_1b");

      if (_emmA != null)
        _emmA.PlayEmitter();
      if (_emmB != null)
        _emmB.PlayEmitter();
    }

    public static void ThiefGoOut()
    {
      if (_isActed2)
        return;
      _isActed2 = true;
      _isActed = false;
      if (_emmA != null)
        _emmA.StopEmitter();
      if (_emmB != null)
        _emmB.StopEmitter();
    }
  }
}

/*
 * Makes using this object cast its own area out through AreaManager, in place of the base Use
 * behaviour.
 */
using Assets.Scripts.Controllers.Game;


namespace Assets.Scripts.SceneObjects
{
    public class UObjDisable : UObjectBase
    {
        public override void Init(UnityEngine.GameObject clip)
        {
            base.Init(clip);
        }

        public override void Use()
        {
            AreaManager.AreaAction(AreaManager.AreaActions.CastOut, AreaManager.Areas.Me);
        }

        void OnDestroy()
        {
            Destruct();
        }
	
    }
}

/*
 * Holds one shared set of template objects that NPCs clone their effects from. The first read of
 * Instance runs Init, which loads each template by its resource path through GOManager and keeps
 * the needed component. The instance exists from the start, but its fields stay null until that
 * first read. NpcComps reads this instance whenever it builds an NPC.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Controllers.Game;
using UnityEngine;

public class NpcCompsFarm {
    public ZennerelEmitter BloodSpillEmmiter;

    public ZennerelEmitter BloodSmashEmmiter;

    public ZennerelEmitter SawSmokeEmmiter;
    public ZennerelEmitter SawFlaresEmmiter;
    public ZennerelEmitter BloodSpotEmmiter;
    public ZennerelEmitter DogFlareEmmiter;
    public  SpawnerObject BloodSpawner;
    public tk2dBaseSprite BoodtraceHorizontal;
    public tk2dBaseSprite BoodtraceVertical;
    public tk2dBaseSprite BoodtraceOnlyEmm;
    public tk2dBaseSprite NpcSpot;
    public tk2dTiledSprite RayToDeadBody;
    public tk2dSprite SwimmingPoolWater;
    public PlayerPoints PlayerPoints;
    public GameObject tsPointCoin;
    public GameObject WinStar;

    /// <summary>
    /// The object is created when the type is first used, but Init fills its fields.
    /// </summary>
    private static readonly NpcCompsFarm _instance = new NpcCompsFarm();
    private static bool _isInit = false;

    public static NpcCompsFarm Instance {
        get {
            // On every read, Instance checks whether loading has finished, and it loads at most
            // once after success.
            if (!_isInit) {
                Init();
            }
            return _instance;
        }
    }

    static void Init() {
        // Each line here throws if the load returns null. The exception then reaches the caller of
        // Instance.
        _instance.BloodSpillEmmiter =
            GOManager.Load("Emmiters/BloodSpillEmmiter").GetComponent<ZennerelEmitter>();
        _instance.BloodSmashEmmiter =
            GOManager.Load("Emmiters/BloodSmashEmmiter").GetComponent<ZennerelEmitter>();
        _instance.DogFlareEmmiter =
            GOManager.Load("Emmiters/DogFlare").GetComponent<ZennerelEmitter>();
        _instance.SawSmokeEmmiter =
            GOManager.Load("Emmiters/SawSmokeParticles").GetComponent<ZennerelEmitter>();
        _instance.SawFlaresEmmiter =
            GOManager.Load("Emmiters/SawFlaresParticles").GetComponent<ZennerelEmitter>();
        _instance.BloodSpotEmmiter =
            GOManager.Load("Stuff/BloodSpot").GetComponent<ZennerelEmitter>();
        _instance.WinStar = GOManager.Load("Stuff/WinStar");
        _instance.BloodSpawner =
            GOManager.Load("Spawners/BloodSpawner").GetComponent<SpawnerObject>();
        _instance.BoodtraceVertical =
            GOManager.Load("Stuff/BoodtraceVertical").GetComponent<tk2dBaseSprite>();
        _instance.BoodtraceHorizontal =
            GOManager.Load("Stuff/BoodtraceHorizontal").GetComponent<tk2dBaseSprite>();
        _instance.BoodtraceOnlyEmm =
            GOManager.Load("Stuff/BoodtraceOnlyEmm").GetComponent<tk2dBaseSprite>();
        _instance.tsPointCoin = GOManager.Load("Stuff/TSPointCoin");
        _instance.PlayerPoints =
            GOManager.Load("Gui/PlayerPointsSign").GetComponent<PlayerPoints>();
        _instance.NpcSpot =
            GOManager.Load("Stuff/NpcSpot").GetComponent<tk2dBaseSprite>();
        _instance.RayToDeadBody =
            GOManager.Load("Stuff/RayToDeadBody").GetComponent<tk2dTiledSprite>();
        _instance.SwimmingPoolWater =
            GOManager.Load("Particles/SwimmingPoolWater").GetComponent<tk2dSprite>();
        // The flag is set last. If any load above throws, it stays false, and the next read of
        // Instance runs Init again from the first template.
        _isInit = true;
    }
}

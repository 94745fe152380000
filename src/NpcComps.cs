/*
 * Gives one NPC its scene components and its own copies of shared effect templates. Init stores
 * the NpcBase, then AddComponents reads components from Clip, so Clip must be set first. It clones
 * every effect from NpcCompsFarm.Instance, then Positioning parents each clone under the NPC's
 * face or its SignAncor child and places it. Some effects start active and others start hidden.
 * Destruct only sets the held references to null.
 */
using Assets.Scripts.Npc;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Utilites.Debug;
using UnityEngine;

public class NpcComps {
    private NpcBase _npc;
    public Seeker SeekerScript;
    public AIPath AiPathScript;
    public ZennerelEmitter BloodSpillEmmiter;
    public ZennerelEmitter BloodSmashEmmiter;
    public ZennerelEmitter DogFlare;
    public ZennerelEmitter SawSmokeEmmiter;
    public ZennerelEmitter SawFlaresEmmiter;
    public ZennerelEmitter BloodSpotEmmiter;
    public tk2dSprite SwimmingPoolWater;
    public tk2dBaseSprite NpcSpot;
    public tk2dTiledSprite RayToDeadBody;
    public  SpawnerObject BloodSpawner;
    public GameObject SignAncor;
    public CharacterController CharController;
    public BoxCollider BoxColliders;
    public tk2dSprite Face;
    public tk2dBaseSprite StunStars;
    public GameObject WinStar;
    public GameObject Highlight;
    public GameObject Clip;
    public int InstId;
    public tk2dSpriteAnimator AnimatorComp;
    public tk2dSpriteAnimation SpecialAnimation;


    /// <summary>
    /// _npc must be set before AddComponents, because that method reads _npc.Face and
    /// _npc.ParamsData.
    /// </summary>
    public void Init(NpcBase npc) {
        _npc = npc;
        AddComponents();
    }


    public NpcBase GetNpc() {
        return _npc;
    }

    private void AddComponents() {
        // Clip is read here with no null check, so a null Clip throws on this line.
        InstId = Clip.GetInstanceID();
        // Each call adds a new ObjectLogger to Clip, so calling Init twice leaves two loggers on
        // it.
        _npc.NpcLogger = Clip.AddComponent<ObjectLogger>();
        SeekerScript = Clip.GetComponent<Seeker>();
        AiPathScript = Clip.GetComponent<AIPath>();
        Face = GOManager.GetChildByName(Clip, "Face").GetComponent<tk2dSprite>();
        // The animator, SignAncor and Highlight are all looked up on the NPC's own Face object,
        // not on the Face field set just above.
        AnimatorComp = _npc.Face.gameObject.GetComponent<tk2dSpriteAnimator>();
        CharController = Clip.GetComponent<CharacterController>();
        BoxColliders = Clip.gameObject.GetComponent<BoxCollider>();
        // The path follower starts at the speed that the NPC's parameters report as normal.
        AiPathScript.Speed = _npc.ParamsData.GetNormalSpeed();
        SignAncor = GOManager.GetChildByName(_npc.Face.gameObject, "SignAncor");
        // The first read of Instance loads every template. Each NPC then gets its own clones, so
        // moving or reparenting them leaves the shared templates unchanged.
        BloodSpillEmmiter = UnityEngine.Object.Instantiate(NpcCompsFarm.Instance.BloodSpillEmmiter);
        BloodSmashEmmiter = UnityEngine.Object.Instantiate(NpcCompsFarm.Instance.BloodSmashEmmiter);
        DogFlare = UnityEngine.Object.Instantiate(NpcCompsFarm.Instance.DogFlareEmmiter);
        SawSmokeEmmiter = UnityEngine.Object.Instantiate(NpcCompsFarm.Instance.SawSmokeEmmiter);
        SawFlaresEmmiter = UnityEngine.Object.Instantiate(NpcCompsFarm.Instance.SawFlaresEmmiter);
        BloodSpotEmmiter = UnityEngine.Object.Instantiate(NpcCompsFarm.Instance.BloodSpotEmmiter);
        NpcSpot = UnityEngine.Object.Instantiate(NpcCompsFarm.Instance.NpcSpot);
        RayToDeadBody = UnityEngine.Object.Instantiate(NpcCompsFarm.Instance.RayToDeadBody);
        SwimmingPoolWater = UnityEngine.Object.Instantiate(NpcCompsFarm.Instance.SwimmingPoolWater);
        WinStar = UnityEngine.Object.Instantiate(NpcCompsFarm.Instance.WinStar);
        GOManager.SetParent(Face.gameObject, WinStar, true);
        // The offset is added to Clip's position. For example, Clip at (100, 0, 0) gives (100, 25,
        // -15).
        GOManager.SetPosition(WinStar, Clip.transform.position + new Vector3(0, 25, -15), false);
        Highlight = GOManager.GetChildByName(_npc.Face.gameObject, "HighLight");
        Positioning();
    }


    /// <summary>
    /// Must run after the clones exist and SignAncor has been found, since every step below
    /// reparents one of them.
    /// </summary>
    private void Positioning() {
        //BloodSpill emmiter
        BloodSpillEmmiter.gameObject.SetActive(true);
        GOManager.SetParent(_npc.Face.gameObject, BloodSpillEmmiter.gameObject, true);
        GOManager.SetZ(BloodSpillEmmiter.gameObject, -0.001f, true);
        // This sets the local z to -0.001 again, the same value as the SetZ call above.
        BloodSpillEmmiter.transform.localPosition = new Vector3(-6.5f, 13f, -0.001f);
        //SmokeParticles
        SawSmokeEmmiter.gameObject.SetActive(true);
        GOManager.SetParent(SignAncor.gameObject, SawSmokeEmmiter.gameObject, true);
        // The z comes from the face's current z minus 0.001. For example, a face at z 2 gives
        // 1.999. The next line keeps that z and changes only x and y.
        GOManager.SetZ(SawSmokeEmmiter.gameObject, _npc.Face.transform.position.z - 0.001f, false);
        SawSmokeEmmiter.transform.localPosition =
            new Vector3(0f, -13f, SawSmokeEmmiter.transform.localPosition.z);
        //SawFlaresParticles
        SawFlaresEmmiter.gameObject.SetActive(true);
        GOManager.SetParent(SignAncor.gameObject, SawFlaresEmmiter.gameObject, true);
        GOManager.SetZ(SawFlaresEmmiter.gameObject, _npc.Face.transform.position.z - 0.001f, false);
        SawFlaresEmmiter.transform.localPosition =
            new Vector3(-20f, -32f, SawFlaresEmmiter.transform.localPosition.z);
        //BloodSmash emmiter
        BloodSmashEmmiter.gameObject.SetActive(true);
        GOManager.SetParent(SignAncor.gameObject, BloodSmashEmmiter.gameObject, true);
        // The face's local position is copied here, although this emitter's parent is SignAncor
        // and not the face.
        BloodSmashEmmiter.transform.localPosition = _npc.Face.transform.localPosition;
        GOManager.SetZ(BloodSmashEmmiter.gameObject, -0.001f, true);
        //FlareEmmiter
        DogFlare.gameObject.SetActive(true);
        GOManager.SetParent(SignAncor.gameObject, DogFlare.gameObject, true);
        DogFlare.transform.localPosition = _npc.Face.transform.localPosition;
        GOManager.SetZ(DogFlare.gameObject, -0.001f, true);
        //BloodSpot
        GOManager.SetParent(SignAncor, BloodSpotEmmiter.gameObject, true);
        BloodSpotEmmiter.transform.localPosition = new Vector3(5f, 3.0005f, -32f);
        // These SetZ and SetY calls write z and y again after the localPosition above, using the
        // values 3.0005 and -32.
        GOManager.SetZ(BloodSpotEmmiter.gameObject, 3.0005f, true);
        GOManager.SetY(BloodSpotEmmiter.gameObject, -32f, true);
        //NpcSpot
        NpcSpot.color = new Color32(255, 0, 0, 255);
        NpcSpot.gameObject.SetActive(false);
        GOManager.SetParent(SignAncor, NpcSpot.gameObject, true);
        GOManager.SetZ(NpcSpot.gameObject, 3.0005f, true);
        GOManager.SetY(NpcSpot.gameObject, -32f, true);
        //RayToDeadBody
        RayToDeadBody.gameObject.SetActive(false);
        GOManager.SetParent(SignAncor, RayToDeadBody.gameObject, true);
        GOManager.SetZ(RayToDeadBody.gameObject, 0.001f, true);
        GOManager.SetY(RayToDeadBody.gameObject, -5f, true);
        //SwimmingPoolWater
        SwimmingPoolWater.gameObject.SetActive(false);
        GOManager.SetParent(SignAncor, SwimmingPoolWater.gameObject, true);
        GOManager.SetZ(SwimmingPoolWater.gameObject, 2.9999f, true);
        GOManager.SetY(SwimmingPoolWater.gameObject, -17f, true);
    }

    /// <summary>
    /// Only the fields are cleared. The cloned objects are not destroyed here, and they stay under
    /// their parents in the scene.
    /// </summary>
    public void Destruct() {
        _npc = null;
        SeekerScript = null;
        AiPathScript = null;
        BloodSpillEmmiter = null;
        BloodSmashEmmiter = null;
        DogFlare = null;
        SawSmokeEmmiter = null;
        SawFlaresEmmiter = null;
        BloodSpotEmmiter = null;
        SwimmingPoolWater = null;
        NpcSpot = null;
        RayToDeadBody = null;
        BloodSpawner = null;
        WinStar = null;
        Highlight = null;
        Clip = null;
        AnimatorComp = null;
        SpecialAnimation = null;
        SignAncor = null;
        CharController = null;
        BoxColliders = null;
    }
}

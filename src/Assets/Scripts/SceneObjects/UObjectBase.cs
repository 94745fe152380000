/*
 * Base Unity component for interactive scene objects such as traps, doors and spawners, built
 * around a prefab root called Clip. Init must run first: it finds the state children (Normal,
 * HighLight, Active, Used and the anchors), builds the floating sign visuals and registers
 * SearchPlayerInRange with FrameCreator. On each of those ticks the IsPlayerInRange flag, which
 * this class only reads, drives the found/no-player callback lists and the highlight, use-button
 * and required-item signs. Use counts activations against a limit and consumes the required item.
 * Radius searches, victim checks, NPC behaviour and effect helpers, z-ordering and sound setters
 * serve the subclasses. Destruct unregisters the tick, clears the lists and timers and destroys
 * Clip.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.AchievementController;
using Assets.Scripts.Controllers.InputButton;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Controllers.Objects;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Item;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.LevelManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;




namespace Assets.Scripts.SceneObjects
{

    /// <summary>
    /// Shared state for one interactive object; subclasses fill the callback lists and the
    /// animators (aob, animationHighLight, Star) and call the protected helpers.
    /// </summary>
    public class UObjectBase : MonoBehaviour
    {


        protected const int STANDART_DELAY = 360;

        /// <summary>
        /// Spawner data kept for this instance; SetZDepthMod writes the depth into it, so it must
        /// be set through SetSpawnerData before that call.
        /// </summary>
        private UObjectSpawnerData _uObjSpawnerData;
        /// <summary>
        /// Prefab root passed to Init; every child lookup, position query and Destruct works on it
        /// rather than on this component's own gameObject.
        /// </summary>
        public GameObject Clip;
        public tk2dBaseSprite Face;
        public bool IsDoor;
        /// <summary>
        /// State roots found by name under Clip in Init; any of them may be null, and most users
        /// check for that before toggling them.
        /// </summary>
        protected GameObject Normal;
        protected GameObject HighLight;
        protected GameObject Active;
        protected GameObject Used;
        protected GameObject TriggerPivot;

        /// <summary>
        /// Assigned nowhere in this class.
        /// </summary>
        private bool _inPlayerZone;
        public bool DynamicZ;
        public bool HideNormalInHighlight { get; set; }

        public bool IsHighlighted { get; private set; }

        /// <summary>
        /// Read on every SearchPlayerInRange tick and by HideUObjTypeSign; this class never sets
        /// it.
        /// </summary>
        public bool IsPlayerInRange;

        /// <summary>
        /// Box collider on Clip, or null; its center offsets the two raycast-position helpers.
        /// </summary>
        protected BoxCollider BoxcolliderComp;
        protected int RefreshRateSearch = 10;
        /// <summary>
        /// Radius of the OverlapSphere used by the dead, live and zombie searches.
        /// </summary>
        public float ActivationRadius = 50;
        public int SuspicionsValueAdd = 30;
        /// <summary>
        /// Set once Init has run; nothing in this class reads it.
        /// </summary>
        private bool _isInit;
        /// <summary>
        /// Number of Use calls before IsUsed becomes true; it is 1 by default, so the first use
        /// marks the object as used, and SetInfinityAmmount raises it to 99999.
        /// </summary>
        private int _limitUse = 1;

        public bool IsUsed
        {
            get;
            private set;
        }

        private bool _isLocked;
        private bool _isLimitUsable;
        public bool IsTrigger;
        public string Tag = string.Empty;


        /// <summary>
        /// True only while a required item is configured and its sign prefab could be loaded; it
        /// gates the sign, the inventory highlight and the item consumption in Use.
        /// </summary>
        protected bool RequiredItem;
        /// <summary>
        /// Count of Use calls since creation or the last Reset; ShowStar and ShowUObjTypeSign only
        /// act while it is zero.
        /// </summary>
        private int _limitCurr;
        public bool RequireBodyToUse;
        private GameObject requiredItemGO;
        private GameObject requiredItemHighLight;
        private GameObject _uObjSign;
        private GameObject _uObjSignLocked;
        private GameObject _uObjTypeSign;
        private tk2dSpriteAnimator _uObjTypeSignAnimation;
        private tk2dSpriteAnimator _uObjSignAnimation;
        protected tk2dSpriteAnimator animationHighLight;
        protected tk2dSpriteAnimator aob;
        private tk2dTextMesh _uObjSignText;
        private bool reqItemHighlighted;
        /// <summary>
        /// Parent for the use, locked, type and required-item signs: the SignAnchor child when Clip
        /// has one, otherwise Clip itself.
        /// </summary>
        private GameObject _signAnchor;

        /// <summary>
        /// Timers added by AddTimer; FixedUpdate advances every entry once per physics step.
        /// </summary>
        private List<TimerCustom> _timerList = new List<TimerCustom>();

        /// <summary>
        /// Instance IDs of NPC clips that the dead, live and zombie searches skip.
        /// </summary>
        protected List<int> ObjectIdMask = new List<int>();

        /// <summary>
        /// Invoked on every SearchPlayerInRange tick, not only when the in-range state changes.
        /// </summary>
        protected List<Action> OnFoundPlayerList = new List<Action>();
        protected List<Action> OnNoPlayerList = new List<Action>();
        protected List<Action> OnDeadNearbyList = new List<Action>();
        protected List<Action> OnNoDeadNearbyList = new List<Action>();
        protected List<Action> OnLiveNearbyList = new List<Action>();
        protected List<Action> OnNoLiveNearbyList = new List<Action>();
        /// <summary>
        /// Item the player must hold; it stays set even when SetRequiredItem turns RequiredItem
        /// back off because the prefab is missing.
        /// </summary>
        protected ItemTemplate.ItemTidE requiredItemTid;

        /// <summary>
        /// Weapon used for damage checks, kill-score callbacks and sound and radius settings; it
        /// starts as the TreeFall type.
        /// </summary>
        protected Weapon _weapon = new Weapon(Weapon.WeaponTypeE.TreeFall);

        /// <summary>
        /// Physics layer mask passed to OverlapSphere by the three NPC searches.
        /// </summary>
        protected int SearchMask = 2560;

        protected ItemTemplate.ItemTidE spawnedItem;
        protected bool itemSpawner;
        protected bool controlledRemotely;
        private TaskExecutor _taskManager = new TaskExecutor();
        protected tk2dSpriteAnimator Star;
        private string statusBarText = "USE";
        private string useText = "USE";
        private bool showUObjTypeSign;
        private bool showForcedUObjTypeSign;
        protected bool stopNormalAnim;
        /// <summary>
        /// When true, the highlight and normal animators hand their current frame to each other on
        /// every show and hide.
        /// </summary>
        protected bool syncAnimHighLight = true;

        /// <summary>
        /// Two empty entries until SetUseActiveSound replaces the array with one read from
        /// AudioController.
        /// </summary>
        protected string[] useActiveSound = {string.Empty, string.Empty};
        public ObjectAiTypeE aiType;
        /// <summary>
        /// Running total across every RoadKill call; Reset does not clear it.
        /// </summary>
        private int totalRoadKills;
        private float _staticZCache;
        /// <summary>
        /// Depth offset in hundredths of a z unit, added in UpdateZCoord when no layout is given.
        /// </summary>
        private int _depthModifier;
        private GameObject _instAnchor;

        /// <summary>
        /// Runs the action when it is not null; being virtual, a subclass can wrap or replace how
        /// custom events run.
        /// </summary>
        public virtual void EventCustom(Action act)
        {
            if (act != null)
                act();
        }

        /// <summary>
        /// Entry point that has to run before the object is used: it caches the children and
        /// collider, and it registers SearchPlayerInRange, which Destruct later removes with the
        /// same delegate.
        /// </summary>
        public virtual void Init(GameObject clip)
        {
            Clip = clip;
            TriggerPivot = GOManager.GetChildByName(Clip, "TriggerPivot");
            HighLight = GOManager.GetChildByName(Clip, "HighLight");
            Active = GOManager.GetChildByName(Clip, "Active");
            Normal = GOManager.GetChildByName(Clip, "Normal");
            Used = GOManager.GetChildByName(Clip, "Used");
            _instAnchor = GOManager.GetChildByName(Clip, "InstAnchor");
            // Runs after Normal is found, because InitFace falls back to the sprite on Normal.
            InitFace();

            BoxcolliderComp = Clip.GetComponent<BoxCollider>();
            _isInit = true;
            // A fresh Init makes the object usable again, but _limitCurr is left as it was.
            IsUsed = false;

            // Construction floors, construction walls and plain animated objects get no signs, no
            // star and no SignAnchor; for them _uObjSign, _signAnchor and the sign animators stay
            // null.
            if (aiType != ObjectAiTypeE.ConstructionFloor && aiType != ObjectAiTypeE.ConstructionWall && 
                aiType != ObjectAiTypeE.AnimatedObject)
            {
            // Sign container loaded from Resources and kept hidden until ShowUseButtonSign
            // activates it.
            _uObjSign = GOManager.LoadFromResources("Stuff/UObjSignContainer");
            _uObjSign.gameObject.SetActive(false); 
            _uObjSignAnimation = GOManager.GetChildByName(_uObjSign, "UObjSign").GetComponent<tk2dSpriteAnimator>();
            _uObjSignAnimation.Sprite.scale = new Vector3(1, 1, 1); 
              
                _uObjSignText = GOManager.GetChildByName(_uObjSign, "Text").GetComponent<tk2dTextMesh>();
                // Starts the sign text from the translation of an empty key; Commit applies the
                // change to the text mesh.
                _uObjSignText.text = Lang.Transl(string.Empty);
                _uObjSignText.Commit();
                // Must run before the sign is parented, since it sets _signAnchor.
                InitAnchor();

                GOManager.SetParent(_signAnchor, _uObjSign.gameObject, true);
                // The sign anchor is placed at z -4.
                GOManager.SetZ(_signAnchor, -4f);
                var star = GOManager.GetChildByName(Clip, "Star");

                if (star != null)
                {
                    Star = star.GetComponent<tk2dSpriteAnimator>();
                    // The star shows once after a random delay of 900 to 1799 timer counts;
                    // ShowStar checks again at that moment whether the object is still unused.
                    AddTimer(UnityEngine.Random.Range(900, 1800), ShowStar, false);
                }

                _uObjSignLocked = GOManager.GetChildByName(_signAnchor, "UObjLockedSign");
                // The type sign is loaded as a child of the sign anchor and stays hidden until
                // SetUObjTypeAnimation finds a clip and ShowUObjTypeSign runs.
                _uObjTypeSignAnimation = GOManager.LoadFromResources("Stuff/UObjSign", _signAnchor).GetComponent<tk2dSpriteAnimator>();
                _uObjTypeSignAnimation.gameObject.SetActive(false);
                _uObjTypeSignAnimation.Sprite.scale = new Vector3(1, 1, 1); 
            }


            // From here on SearchPlayerInRange runs on FrameCreator's schedule; 0.22 is the value
            // given to AddNormal.
            FrameCreator.AddNormal(SearchPlayerInRange, 0.22f);

            // Not every prefab has an UObjLockedSign child, so the null check covers both missing
            // children and the skipped sign setup.
            if (_uObjSignLocked != null)
                _uObjSignLocked.gameObject.SetActive(false);
        }

        private void InitFace()
        {
            // A sprite on Clip itself takes precedence over the one on Normal.
            Face = Clip.GetComponent<tk2dBaseSprite>();

            if (Face == null && Normal != null)
            {
                Face = Normal.GetComponent<tk2dBaseSprite>();
            }
        }

        public UObjectSpawnerData GetSpawnerData() => _uObjSpawnerData;
        
        /// <summary>
        /// Mirrors the object horizontally; calling it twice restores the original layout, because
        /// every step negates an x value or toggles a flag.
        /// </summary>
        public void FlipX()
        {
            if (Face == null)
                return;

            // Without a Normal root the face sprite is not among the collected sprites below, so
            // it is flipped here directly.
            if (Normal == null)
            {
                Face.FlipX = !Face.FlipX;
            }

            var elements = new List<tk2dBaseSprite>();
            var transforms = new List<Transform>();

            if (HighLight != null)
            {
                // GetComponentsInChildren includes inactive children and the root itself, so each
                // state root also has its own local x mirrored.
                elements.AddRange(HighLight.GetComponentsInChildren<tk2dBaseSprite>(true));
                transforms.AddRange(HighLight.GetComponentsInChildren<Transform>(true));
            }


            if (Active != null)
            {
                elements.AddRange(Active.GetComponentsInChildren<tk2dBaseSprite>(true));
                transforms.AddRange(Active.GetComponentsInChildren<Transform>(true));
            }

            if (Used != null)
            {
                elements.AddRange(Used.GetComponentsInChildren<tk2dBaseSprite>(true));
                transforms.AddRange(Used.GetComponentsInChildren<Transform>(true));
            }

            if (Normal != null)
            {
                elements.AddRange(Normal.GetComponentsInChildren<tk2dBaseSprite>(true));
                transforms.AddRange(Normal.GetComponentsInChildren<Transform>(true));
             
            }


            elements.ForEach(e =>
            {
                if (e != null)
                    e.FlipX = !e.FlipX;
            });

            transforms.ForEach(e =>
            {
                if (e != null)
                {
                    // Example: a child at local (3, 1, 0) moves to (-3, 1, 0).
                    e.localPosition = new Vector3(-e.localPosition.x, e.localPosition.y, e.localPosition.z);
                }
            });

            // When the sign anchor falls back to Clip it is not moved, because Clip is the object
            // being mirrored.
            if (_signAnchor != null && _signAnchor != Clip)
            {
                GOManager.SetX(_signAnchor, -_signAnchor.transform.localPosition.x);
            }

            if (_instAnchor != null)
            {
                GOManager.SetX(_instAnchor, -_instAnchor.transform.localPosition.x);
            }

            // Collects every enabled box collider under this component's gameObject and mirrors
            // each collider's center x.
            var boxers = GetComponentsInChildren<BoxCollider>().ToList();
            boxers.ForEach(e =>
            {
                e.center = new Vector3(-e.center.x, e.center.y, e.center.z);
            });

            // Only the direct children named "Collider" are mirrored and get their world euler
            // angles negated.
            foreach (Transform tr in gameObject.transform)
            {
                if (tr.name == "Collider")
                {
                    GOManager.SetX(tr.gameObject, -tr.gameObject.transform.localPosition.x);
                    tr.gameObject.transform.eulerAngles = -tr.gameObject.transform.eulerAngles;
                }
            }
            // Asks the workshop input controller to skip a frame after the flip.
            WorkshopInputController.SkipUpdateFrame();
        }

        public void SetSpawnerData(UObjectSpawnerData spawnData) => _uObjSpawnerData = spawnData;

        /// <summary>
        /// SignAnchor - special separate anchor in hierarchy to move markers
        /// </summary>
        private void InitAnchor()
        {
            // Falls back to Clip so that sign parenting always has a target.
            _signAnchor = GOManager.GetChildByName(Clip, "SignAnchor");
            if (_signAnchor != null)
            {
                _signAnchor.SetActive(true);
            }
            else
            {
                _signAnchor = Clip;
            }
        }

        /// <summary>
        /// A no value leaves the current requirement untouched.
        /// </summary>
        public void SetRequiredItem(ItemTemplate.ItemTidE tid)
        {
            if (tid != ItemTemplate.ItemTidE.no)
            {
                requiredItemTid = tid;
                RequiredItem = true;
            
                // The prefab path is "Items/" followed by the enum name; if it is absent,
                // RequiredItem goes back to false and the object needs no item.
                var tempGO = GOManager.LoadFromResources("Items/" + tid);

                if (tempGO == null)
                {
                    RequiredItem = false;
                    return;
                }

                requiredItemGO = tempGO;
                requiredItemGO.SetActive(false);
                // The item sign hangs under the sign anchor, so it moves with the other signs and
                // is mirrored by FlipX.
                GOManager.SetParent(_signAnchor, requiredItemGO, true);
                requiredItemHighLight = GOManager.GetChildByName(requiredItemGO, "Required");
            }
        }

        /// <summary>
        /// Drives every timer added through AddTimer; indexing by count means a timer added during
        /// this loop is processed in the same step.
        /// </summary>
        private void FixedUpdate()
        {
            if (_timerList == null)
                return;

            for (int i = 0; i < _timerList.Count; i++)
            {
                _timerList[i].ProcessTimer();
            }
        }

        public void SetFaceColor(Color color)
        {
            if (Face != null)
                Face.color = color;
        }


        public virtual void AddTag(string _tag)
        {
            Tag = _tag;
        }

        /// <summary>
        /// Called from the FrameCreator registration made in Init; the callback lists run on every
        /// tick, while the show and hide calls only do work when the highlight state actually
        /// changes.
        /// </summary>
        public virtual void SearchPlayerInRange()
        {
            if (IsPlayerInRange)
            {
                OnFoundPlayerList.ForEach(e =>
                {
                    e();
                });
                // Trigger objects run their callbacks but never get a highlight or signs.
                if (!IsTrigger)
                    ShowHighlight();
            }
            else
            {
                OnNoPlayerList.ForEach(e =>
                {
                    e();
                });
                if (!IsTrigger)
                    HideHighLight();
            }
        }


        /// <summary>
        /// IsHighlighted makes the method idempotent, and objects without a HighLight child never
        /// highlight.
        /// </summary>
        private void ShowHighlight()
        {
            if (IsHighlighted || HighLight == null)
                return;

            IsHighlighted = true;

            // With the item available, or no item required, the use-button sign appears; otherwise
            // the required-item sign pulses instead.
            var itemStatus = RequiredItemStatus();

            if (itemStatus)
            {
                ShowUseButtonSign();
            }
            else
            {
                ShowRequiredItemSight();
            }

            ShowUObjTypeSign();

            HighLight.SetActive(true);

            // Normal must exist when HideNormalInHighlight is set.
            if (HideNormalInHighlight)
                Normal.SetActive(false);

            // Starts the highlight animation on the frame the normal animator is at, so the swap
            // does not visibly jump.
            if (syncAnimHighLight && animationHighLight != null && aob != null && aob.CurrentClip != null)
            {
                animationHighLight.PlayFromFrame(aob.CurrentFrame);
            }

            if (animationHighLight != null)
                animationHighLight.Play();

            // Optionally freezes the normal animation on its first frame while highlighted.
            if (stopNormalAnim)
                if (aob != null)
                    aob.StopAndResetFrame();
        }

       

      

        /// <summary>
        /// Mirror of ShowHighlight; nothing happens unless a highlight is showing.
        /// </summary>
        private void HideHighLight()
        {
            if (!IsHighlighted || HighLight == null)
                return;

            HideUseButtonSign();
            HideRequiredItemSight();
            // Must run before IsHighlighted is cleared below, because it only clears the inventory
            // highlight while IsHighlighted is still true.
            HideHighLightScreenInventoryItem();
            HideUObjTypeSign();

            // Normal is only restored while the object is unused, so a used object keeps its other
            // visuals.
            if (HideNormalInHighlight && !IsUsed)
                Normal.SetActive(true);

            HighLight.SetActive(false);

            IsHighlighted = false;

            // Hands the highlight's frame back to the normal animator, the reverse of the sync in
            // ShowHighlight.
            if (syncAnimHighLight && animationHighLight != null && aob != null && aob.CurrentClip != null)
            {
                aob.PlayFromFrame(animationHighLight.CurrentFrame);
            }

            if (aob != null)
                aob.Play();

            if (stopNormalAnim && aob != null)
                aob.Play();
        }

        /// <summary>
        /// Shows the item sign and starts its pulsing highlight loop.
        /// </summary>
        private void ShowRequiredItemSight()
        {
            if (RequiredItem && requiredItemGO != null)
            {
                requiredItemGO.SetActive(true);
                requiredItemHighLight.SetActive(true);
                FadeOutRequiredItemHighLight();
                reqItemHighlighted = true;
            }
        }

        /// <summary>
        /// Hides the item sign; the pulse loop started in ShowRequiredItemSight is not stopped
        /// here.
        /// </summary>
        private void HideRequiredItemSight()
        {
            if (RequiredItem && requiredItemGO != null)
            {
                requiredItemGO.SetActive(false);
                reqItemHighlighted = false;
            }
        }

        /// <summary>
        /// One half of a pulse loop: this fade ends by destructing its Alpha and starting
        /// FadeOutRequiredItemHighLight, which ends by calling back here.
        /// </summary>
        private void FadeInRequiredItemHighLight()
        {
            var alpha = new Alpha(requiredItemHighLight);
            alpha.SetAlpha(0.5);
            requiredItemHighLight.SetActive(true);
            alpha.OnFadeOut = () =>
            {
                alpha.Destruct();
                FadeOutRequiredItemHighLight();
            };
            alpha.FadeOut(1, 50);
        }

        /// <summary>
        /// The Unity null check stops the loop once the highlight object is missing.
        /// </summary>
        private void FadeOutRequiredItemHighLight()
        {
            if (!requiredItemHighLight)
                return;

            Alpha alpha = new Alpha(requiredItemHighLight);
            alpha.SetAlpha(1);
            alpha.OnFadeOut = () =>
            {
                alpha.Destruct();
                requiredItemHighLight.SetActive(false);
                FadeInRequiredItemHighLight();
            };
            alpha.FadeOut(0.5, 50);
        }

        /// <summary>
        /// Fires the dead callbacks at most once, for the first unmasked dead NPC. The no-dead
        /// callbacks fire when no unmasked dead NPC was found.
        /// </summary>
        public void SearchAnyDeadInRange()
        {
            // The search is centred on GetRaycastPosition, so an InstAnchor or collider offset
            // moves the sphere.
            var npcColliders = Physics.OverlapSphere(GetRaycastPosition(), ActivationRadius, SearchMask);
            NpcBase nb = null;
            bool foundDead = false;
            if (npcColliders.Length > 0)
            {
                for (int i = 0; i < npcColliders.Length; i++)
                {
                    nb = NpcController.GetNpcFromObject(npcColliders[i].gameObject);
                    // The mask is matched against the NPC clip's instance ID, not against the
                    // collider's object.
                    if (nb != null && nb.StatusData.IsDead && !IsInMask(nb.GetNpcCompsData().Clip.GetInstanceID(), ObjectIdMask))
                    {
                        foundDead = true;
                        OnDeadNearbyList.ForEach(e =>
                        {
                            e();
                        });
                        break;
                    }
                }
            }
            if (!foundDead)
            {
                OnNoDeadNearbyList.ForEach(e =>
                {
                    e();
                });
            }

        }

        /// <summary>
        /// Same shape as the dead search, for unmasked living NPCs. Here nb holds the last
        /// collider checked, not whether a match was found.
        /// </summary>
        public void SearchAnyLiveInRange()
        {
            var npcColliders = Physics.OverlapSphere(GetRaycastPosition(), ActivationRadius, SearchMask);
            NpcBase nb = null;
            if (npcColliders.Length > 0)
            {
                for (int i = 0; i < npcColliders.Length; i++)
                {
                    nb = NpcController.GetNpcFromObject(npcColliders[i].gameObject);
                    if (nb != null && !nb.StatusData.IsDead && !IsInMask(nb.GetNpcCompsData().Clip.GetInstanceID(), ObjectIdMask))
                    {
                        OnLiveNearbyList.ForEach(e =>
                        {
                            e();
                        });
                        break;
                    }
                }
            }

            if (nb == null)
            {
                OnNoLiveNearbyList.ForEach(e =>
                {
                    e();
                });
            }
        }

        /// <summary>
        /// Like the live search but matches only living NPCs that are zombies or poisoned; it
        /// reuses the live callback lists, so listeners cannot tell which search fired.
        /// </summary>
        public void SearchAnyZombieInRange()
        {
            var npcColliders = Physics.OverlapSphere(GetRaycastPosition(), ActivationRadius, SearchMask);
            NpcBase nb = null;
            if (npcColliders.Length > 0)
            {
                for (int i = 0; i < npcColliders.Length; i++)
                {
                    nb = NpcController.GetNpcFromObject(npcColliders[i].gameObject);
                    if (nb != null && !nb.StatusData.IsDead)
                    {
                        if (nb.StatusData.IsZombie || nb.StatusData.IsPoisoned)
                        {
                            if (!IsInMask(nb.GetNpcCompsData().Clip.GetInstanceID(), ObjectIdMask))
                            {
                                OnLiveNearbyList.ForEach(e =>
                                {
                                    e();
                                });
                                break;
                            }
                        }
                    }
                }
            }
            // The no-live callbacks run only when nb is null after the loop: with no colliders at
            // all, or when the last collider checked maps to no NPC.
            if (nb == null)
            {
                OnNoLiveNearbyList.ForEach(e =>
                {
                    e();
                });
            }
        }


        /// <summary>
        /// Linear scan of the mask; a duplicate entry does not change the result.
        /// </summary>
        private static bool IsInMask(int objectId, List<int> listId)
        {
            return listId.Any(mask => mask == objectId);
        }

        /// <summary>
        /// Raises the use limit so Use sets IsUsed only after 99999 calls.
        /// </summary>
        public void SetInfinityAmmount()
        {
            _limitUse = 99999;
        }

        /// <summary>
        /// The result depends only on IsUsed and the lock flag; the carried-body lookup does not
        /// change it.
        /// </summary>
        public bool CanBeUsed()
        {
            var playerHasCarriedBody = false;
            var player = NpcController.GetPlayer();

            if (player != null)
            {
                playerHasCarriedBody = player.StatusData.CarriedBody != null;
            }

            var isAbleToActivateByPlayer = true;

            return !IsUsed && !_isLocked && isAbleToActivateByPlayer;
        }




        /// <summary>
        /// Checks that the player can use the item now (AvailableItem); true when no item is
        /// required.
        /// </summary>
        public bool RequiredItemStatus()
        {
            var itemStatus = true;

            if (RequiredItem && !PlayerHasAvailableItem())
            {
                itemStatus = false;
            }

            return itemStatus;
        }

        /// <summary>
        /// Weaker check for remotely controlled objects: owning the item at all (ItemExists) is
        /// enough.
        /// </summary>
        public bool RequiredRemotelyControlledItemStatus()
        {
            var itemStatus = true;

            if (RequiredItem && !PlayerHasItem())
            {
                itemStatus = false;
            }

            return itemStatus;
        }

        /// <summary>
        /// The locked sign follows the lock state when the prefab has one; CanBeUsed returns false
        /// while the object is locked.
        /// </summary>
        public void SetLocked(bool state)
        {
            if (_uObjSignLocked != null)
                _uObjSignLocked.gameObject.SetActive(state);

            _isLocked = state;
        }

        public bool GetLocked()
        {
            return _isLocked;
        }

        /// <summary>
        /// Only when a cop exists and the player is the police's arrest target: this object joins
        /// the teleport lock list, and a Mario spawner is launched unless a Mario NPC already
        /// exists.
        /// </summary>
        protected void SpawnMarioEvent()
        {
            if (NpcController.GetCop() != null && GameController.Instance.PoliceArrestNpc == NpcController.GetPlayer())
            {
                UObjectsController.AddTeleportToLockList(this);
                if (NpcController.GetSpecList(NpcAiController.NpcAiTypeE.Mario).Count <= 0)
                    SpawnerController.Instance.LaunchCustomSpawner("MarioSpawner");
            }
        }

        internal void LockBlockedNodes()
        {
            UObjectsController.LockBlockedNodes(this);
        }

        /// <summary>
        /// Counts one activation. Example: with the default limit of 1, the first call makes
        /// _limitCurr 1 and sets IsUsed; after SetInfinityAmmount it takes 99999 calls.
        /// </summary>
        public virtual void Use()
        {
            _limitCurr++;

            if (_limitCurr >= _limitUse)
            {
                IsUsed = true;
            }

            // Each use consumes one required item from the player's inventory.
            if (RequiredItem)
            {
                NpcController.GetPlayer().GetInventory().UseItem(requiredItemTid);
            }

            HideHighLight();
        }

        /// <summary>
        /// Adds the value to the suspicion of every NPC returned by GetSuspListNearPlayer.
        /// </summary>
        public static void AddSuspiciousUseUObject(int value)
        {
            foreach (var npcBase in NpcController.GetSuspListNearPlayer())
            {
                NpcController.ChangeSuspicionVal(npcBase, value);
            }
        }


        /// <summary>
        /// Offsets by the collider center once. Example: Clip at (10, 0, 0) with center (1, 2, 0)
        /// gives (11, 2, 0), while GetRaycastPosition gives (12, 4, 0).
        /// </summary>
        public Vector3 GetReyCastPosition()
        {
            if (BoxcolliderComp != null)
            {
                return Clip.transform.position + BoxcolliderComp.center;
            }
            return Clip.transform.position;
        }

        /// <summary>
        /// The count and callback go to TimerCustom; with nullAfterComplete false the callback is
        /// kept after it fires, as the star timer in Init does.
        /// </summary>
        public void AddTimer(int cnt, Action onComplete, bool nullAfterComplete = true)
        {
            TimerCustom tmr = new TimerCustom();
            tmr.InitTimer(cnt, onComplete, nullAfterComplete);
            _timerList.Add(tmr);
        }

        public void DeleteTimers()
        {
            _timerList.Clear();
        }

        /// <summary>
        /// In the workshop, every AudioSource under this object is reparented to the shared audio
        /// container before Destruct destroys Clip, so those sources are not destroyed along with
        /// this hierarchy.
        /// </summary>
        private void ReplaceAudio()
        {
            if (!GameController.Instance.IsWorkshop)
                return;

            var audios = GetComponentsInChildren<AudioSource>();
            for (int i = 0; i < audios.Length; i++)
            {
                audios[i].gameObject.transform.parent = AudioController.GetAudioContainer().transform;
            }
        }

        /// <summary>
        /// Tear-down order: audio moves out first, then the callback lists and timers are cleared
        /// and the tick is unregistered, and Clip is destroyed last.
        /// </summary>
        public void Destruct()
        {
            ReplaceAudio();
            OnFoundPlayerList.Clear();
            OnNoPlayerList.Clear();
            ObjectIdMask.Clear();
            _timerList.Clear();
            OnDeadNearbyList.Clear();
            OnLiveNearbyList.Clear();
            OnNoLiveNearbyList.Clear();
            OnNoDeadNearbyList.Clear();
            // Removal needs the same method group that Init registered.
            FrameCreator.RemoveNormal(SearchPlayerInRange);
            DeleteTimers();
            _taskManager.Clean();
            _taskManager.Destruct();
            Destroy(Clip);
            Clip = null;
            _uObjSignLocked = null;
        }


        private bool PlayerHasAvailableItem()
        {
            return NpcController.GetPlayer().GetInventory().AvailableItem(requiredItemTid);
        }

        private bool PlayerHasItem()
        {
            return NpcController.GetPlayer().GetInventory().ItemExists(requiredItemTid);
        }

        /// <summary>
        /// Plays the sign clip named by the current use-button sign value, so the sign follows the
        /// active input device.
        /// </summary>
        private void ShowUseButtonSign()
        {
            _uObjSign.SetActive(true);
            _uObjSignAnimation.Play(InputButtonSignController.Instance.GetUseGoButtonSign().ToString());

            HighLightScreenInventoryItem();
        }

        private void HideUseButtonSign()
        {
            _uObjSign.SetActive(false);
        }

        /// <summary>
        /// A no value leaves the spawner settings unchanged.
        /// </summary>
        public void SetSpawnedItem(ItemTemplate.ItemTidE tid)
        {
            if (tid != ItemTemplate.ItemTidE.no)
            {
                spawnedItem = tid;
                itemSpawner = true;
            }
        }

        private void HighLightScreenInventoryItem()
        {
            if (RequiredItem)
            {
                GameController.Instance.GetScreenInventory().HighLightItem(requiredItemTid);
            }
        }

        private void HideHighLightScreenInventoryItem()
        {
            if (RequiredItem && IsHighlighted)
            {
                GameController.Instance.GetScreenInventory().HideHighLightItem(requiredItemTid);
            }
        }

        /// <summary>
        /// Each call appends another kill callback, so calling it twice scores twice per kill.
        /// </summary>
        protected void SetScoreOnKill(int score, string text = "")
        {
            _weapon.OnKillList.Add(() => { GameController.Instance.AddScoreTraps(score, text); });
        }

        protected void SetScoreOnKillCombo(int score, string text = "")
        {
            _weapon.OnKillList.Add(() => { GameController.Instance.AddComboScore(score, text); });
        }

        protected void Reactivate()
        {
            IsUsed = false;
        }

        protected void Deactivate()
        {
            IsUsed = true;
        }

        /// <summary>
        /// Restores the idle visuals and clears the use count, which makes the star and the type
        /// sign eligible to show again; totalRoadKills is kept.
        /// </summary>
        protected void Reset()
        {
            if (Used != null)
                Used.SetActive(false);

            if (Normal != null)
                Normal.SetActive(true);

            if (Active != null)
                Active.SetActive(false);

            IsUsed = false;
            _limitCurr = 0;
        }

        protected void ChangeRequiredItem()
        {
            IsUsed = false;
        }


        /// <summary>
        /// Starts at Clip plus twice the collider center; when an InstAnchor exists its world
        /// position replaces the result entirely.
        /// </summary>
        public Vector3 GetRaycastPosition()
        {
            Vector3 raycastPosition = Clip.transform.position;
            if (BoxcolliderComp != null)
            {
                raycastPosition += BoxcolliderComp.center*2f;
            }

            if (_instAnchor != null)
            {
                raycastPosition = _instAnchor.transform.position;
            }

            return raycastPosition;
        }

        /// <summary>
        /// Looks up InstAnchor again on every call and returns its world x and y (z dropped), or
        /// zero when it is absent.
        /// </summary>
        public Vector2 GetInstPositionModificator()
        {
            Vector2 instPos = Vector2.zero;
            GameObject instAnchor = GOManager.GetChildByName(Clip, "InstAnchor");
            if (instAnchor != null)
            {
                instPos = instAnchor.transform.position;
            }
            return instPos;
        }

        public bool IsControlledRemotely()
        {
            return controlledRemotely;
        }

        /// <summary>
        /// Timer callback from Init; it shows the star only when the object is still unused and
        /// hides the star once its animation completes.
        /// </summary>
        private void ShowStar()
        {
            if (Star != null)
            {
                if (!IsUsed && _limitCurr == 0)
                {
                    Star.gameObject.SetActive(true);
                    Star.Play();
                    Star.AnimationCompleted = (a, b) =>
                    {
                        Star.gameObject.SetActive(false);
                    };
                }
            }
        }

        public string StatusBarText
        {
            get { return statusBarText; }
            // Stored values are translated and uppercased, so the getter never returns the raw
            // key.
            set { statusBarText = Lang.Transl(value).ToUpper(); }
        }

        public string UseText
        {
            get { return useText; }
            set { useText = value; }
        }

        public enum UObjTypeAnimationE
        {
            UObjTargetSign,
            UObjTrashSign,
            UObjDoorSign,
            UObjTimerSign,
            UObjExplosionTimerSign
        }

        /// <summary>
        /// The type sign stays visible while the player is in range or a forced sign is active.
        /// </summary>
        public void HideUObjTypeSign()
        {
            if (_uObjTypeSignAnimation != null && !IsPlayerInRange && !showForcedUObjTypeSign)
            {
                _uObjTypeSignAnimation.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows only after SetUObjTypeAnimation found a clip and before the first use.
        /// </summary>
        public void ShowUObjTypeSign()
        {
            if (showUObjTypeSign && _uObjTypeSignAnimation != null &&
                _limitCurr == 0)
            {
                _uObjTypeSignAnimation.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Unknown clip names are ignored and leave showUObjTypeSign as it was.
        /// </summary>
        protected void SetUObjTypeAnimation(string animation)
        {
            if (_uObjTypeSignAnimation.GetClipByName(animation) != null)
            {
                _uObjTypeSignAnimation.Play(animation);
                showUObjTypeSign = true;
            }
        }

        /// <summary>
        /// Activates the sign even when the clip name was not found; the forced flag keeps
        /// HideUObjTypeSign from hiding it.
        /// </summary>
        public void ShowForcedUObjTypeAnimation(string animation)
        {
            SetUObjTypeAnimation(animation);
            showForcedUObjTypeSign = true;
            _uObjTypeSignAnimation.gameObject.SetActive(true);
        }

        /// <summary>
        /// Only clears the flag; the sign stays visible until HideUObjTypeSign next runs.
        /// </summary>
        public void HideForcedUObjTypeAnimation()
        {
            showForcedUObjTypeSign = false;
        }

        /// <summary>
        /// When no victim is available for the weapon at the raycast position, the player says a
        /// translated line for 50 timer counts and the object is reset to its idle state.
        /// </summary>
        protected bool IsAvailableVictim()
        {
            var npc = DamageController.AvailableVictim(_weapon, GetRaycastPosition());

            if (npc == null)
            {
                NpcController.GetPlayer().GetDialogController().
                    ShowDialogTextAndRemoveOnTimer(Lang.Transl ("I need a victim"), 50);

                Reset();
            }
            return npc != null;
        }

        /// <summary>
        /// With a carried body, the body traps are hidden, the body is set down, damage is checked
        /// and the method returns true whatever the check found.
        /// </summary>
        protected bool CheckVictimBetweenPlayerAndTrapAndInflictDamage()
        {
            var player = NpcController.GetPlayer();
            var carriedBadyVictim = player.StatusData.CarriedBody;

            if (carriedBadyVictim != null)
            {
                UObjectsController.ShowHideBodyTraps(false);
                player.BaseAiComp.StandDownBodyAndRestoreSpeed ();
                DamageController.CheckVictimBetweenPlayerAndTrapAndInflictDamage(_weapon, GetRaycastPosition());

                // A carried body that is already dead is recorded as the weapon's last victim when
                // the damage check set none.
                if (carriedBadyVictim.StatusData.IsDead && _weapon.LastVictim == null)
                    _weapon.LastVictim = carriedBadyVictim;

                return true;
            }

            // Without a carried body the damage check decides the result, and a failure resets the
            // object after a dialog line.
            bool victimExist = DamageController.CheckVictimBetweenPlayerAndTrapAndInflictDamage(_weapon, GetRaycastPosition());

            if (!victimExist)
            {
                NpcController.GetPlayer().GetDialogController().
                    ShowDialogTextAndRemoveOnTimer (Lang.Transl("I have to be close to victim"), 50);

                Reset();
            }

            return victimExist;
        }

        /// <summary>
        /// With no list given, it takes all NPCs that are free to react (not arrested, stunned,
        /// asleep, calling cops, the player, alerted, static, dead, special or carrying someone); a
        /// list that is passed in is filtered in place.
        /// </summary>
        public void LaunchNewBeheviourToNpcList(BehaviourController.TreeBehE tree, int radius = 40, List<NpcBase> npcList = null, int limit = 0)
        {
            if (npcList == null)
            {
                npcList = NpcController.GetNpcList().Where(npc => !npc.StatusData.IsArrested && !npc.StatusData.IsStuned && !npc.StatusData.IsDrunkSleep &&
                                                                  !npc.StatusData.IsCallingCops && !npc.StatusData.IsPlayer && !npc.StatusData.IsAlerted && !npc.StatusData.IsStatic && !npc.StatusData.IsDead && !npc.StatusData.IsSpecial && npc.StatusData.CarryingNpc == null).ToList();
            }

            if (radius > 0)
            {
                // Keeps NPCs within radius world units of the raycast position; a radius of 0 or
                // less disables the distance filter.
                npcList.RemoveAll(npc => Vector3.Distance(npc.GetNpcCompsData().Clip.transform.position, GetRaycastPosition()) > radius);
            }
            
            if (limit > 0)
            {
                // Drops entries from the front, so the last limit entries stay. Example: five NPCs
                // with limit 2 keep the ones at indices 3 and 4.
                while (npcList.Count > limit)
                {
                    npcList.RemoveAt(0);
                }
            }

            npcList.ForEach(npc =>
            {
                // The run-away tree also adds 10 suspicion to each NPC it is given.
                if (tree == BehaviourController.TreeBehE.RunAwayFromCrimeBeh)
                {
                    NpcController.ChangeSuspicionVal(npc, 10);
                }

                BehaviourController.LoadAndRunTree(npc.BaseAiComp, tree);
            });
        }

        /// <summary>
        /// Same radius and limit filtering as above, applied to the NPCs that match
        /// statusToCompare; AddUnique is used so an NPC does not get the same effect twice.
        /// </summary>
        public void AddEffectToNpcList(StatusEffectData.EffectTidE tid, int radius = 40, int limit = 0, 
                                                        NpcStatusDataController.StatusE statusToCompare = NpcStatusDataController.StatusE.No)
        {
            List<NpcBase> npcList = new List<NpcBase>();
            foreach (var npc in NpcController.GetNpcList())
            {
                if (NpcStatusDataController.CompareToStatus(npc, statusToCompare))
                {
                    npcList.Add(npc);
                }
            }

            if (radius > 0)
            {
                npcList.RemoveAll(npc => Vector3.Distance(npc.GetNpcCompsData().Clip.transform.position, GetRaycastPosition()) > radius);
            }

            if (limit > 0)
            {
                while (npcList.Count > limit)
                {
                    npcList.RemoveAt(0);
                }
            }

            npcList.ForEach(npc => StatusEffectController.AddUnique(npc, tid));
        }

        /// <summary>
        /// Null, empty and a single space are ignored, so prefab defaults do not overwrite the
        /// current text.
        /// </summary>
        public virtual void SetStatusBarText(string text)
        {
            if (text != null && text.Length > 0 && !text.Equals(" "))
            {
                StatusBarText = text;
            }
        }
        /// <summary>
        /// Only positive values replace the weapon's radius.
        /// </summary>
        public virtual void SetWeaponRadius(int radius)
        {
            if (radius > 0)
            {
                _weapon.Radius = radius;
            }
        }
        /// <summary>
        /// The string must name a public field of AudioController holding a string array; its value
        /// on the AudioController instance becomes the weapon sound.
        /// </summary>
        public virtual void SetWeaponSound(string sound)
        {
            if (sound != null && sound.Length > 0 && !sound.Equals(" "))
            {
                _weapon.SoundString = (string[]) 
                    typeof(AudioController).GetField(sound).GetValue(AudioController.Instance);
            }
        }
        /// <summary>
        /// Same reflection lookup as SetWeaponSound, used for the sound played by
        /// PlayUseActiveSound.
        /// </summary>
        public virtual void SetUseActiveSound(string sound)
        {
            if (sound != null && sound.Length > 0 && !sound.Equals(" "))
            {
                useActiveSound = (string[])
                    typeof(AudioController).GetField(sound).GetValue(AudioController.Instance);
            }
        }

        public void PlayUseActiveSound()
        {
            AudioController.Instance.PlayAudio(useActiveSound, AudioController.ChannelTypeE.Effects);
            AudioController.Instance.SetSoundProps(useActiveSound, Clip.transform.position);
        }

        /// <summary>
        /// Dynamic objects go to the dynamic container with z derived from their transform; static
        /// ones go to the static container at zCoord.
        /// </summary>
        public void UpdateZCoord(bool dynamicContainer, float zCoord, ObjectLayout layout)
        {
            if (dynamicContainer)
            {
                GOManager.SetParent(UObjectsController.GetDynamicContainer(), Clip, false);
                GOManager.SetZ(Clip, GOManager.FixZIndex(Clip.transform), false);
            }
            else
            {
                GOManager.SetParent(UObjectsController.GetStaticContainer(), Clip, false);
                GOManager.SetZ(Clip, zCoord);
            }

            if (layout != null)
            {
                layout.FixZIndex(Clip);
            }
            else
            {
                // Without a layout the depth modifier adds a small offset. Example: modifier 3
                // adds 0.03 to the local z.
                GOManager.SetZ(Clip, Clip.transform.localPosition.z + _depthModifier * 0.01f);
            }
        }

        public int GetZDepthMod()
        {
            return _depthModifier;
        }

        /// <summary>
        /// Always re-sorts into the dynamic container, so staticZ is not used on this path.
        /// </summary>
        public void SetZDepthMod(int mod, float staticZ)
        {
            _depthModifier = mod;
            _uObjSpawnerData.Depth = mod;

            UpdateZCoord(true, staticZ, null);
        }

        /// <summary>
        /// Applies prefab overrides from UObjAdditionalParams through the virtual setters, so
        /// subclass overrides and their empty-value rules apply.
        /// </summary>
        public void GetUObjAdditionalParams()
        {
            var additionalParams = Clip.GetComponent<UObjAdditionalParams>();
            if (additionalParams == null)
            {
                return;
            }

            SetStatusBarText(additionalParams.statusBarText);
            SetWeaponRadius(additionalParams.weaponRadius);
            SetWeaponSound(additionalParams.weaponSound);
            SetUseActiveSound(additionalParams.useActiveSound);
        }

        /// <summary>
        /// Kills killable, living NPCs within 20 units of the raycast position on the physics layer
        /// given by the mask.
        /// </summary>
        protected void RoadKill()
        {
            var position = GetRaycastPosition();
            var colliders = Physics.OverlapSphere(position, 20f, 512);

            for (int i = 0; i < colliders.Length; i++)
            {
                // Skips a collider that sits on this component's own gameObject.
                if (gameObject.GetInstanceID() == colliders[i].gameObject.GetInstanceID())
                    continue;

                var npc = NpcController.GetNpcFromObject(colliders[i].gameObject);
                if (npc == null || npc.StatusData.IsDead || !npc.StatusData.IsKillable)
                    continue;

                // The player is never killed here and is stunned for 200 instead.
                if (npc.StatusData.IsPlayer)
                {
                    npc.BaseAiComp.StoonNpc(200);
                    continue;
                }

                // The victim is flagged as an accident that is already reported and covered.
                npc.StatusData.KilledWithAccident = true;
                npc.StatusData.IsReportedToCops = true;
                npc.StatusData.IsCovered = true;

                // NPCs that are stunned or drunk asleep die without a scream.
                if (!npc.StatusData.IsStuned && !npc.StatusData.IsDrunkSleep)
                {
                    AudioController.Instance.PlayAudio(npc.GetVictimScream(), AudioController.ChannelTypeE.Effects);
                    AudioController.Instance.SetSoundProps(npc.GetVictimScream(), npc.GetNpcCompsData().Clip.transform.position, 100f, 50f);
                }

                NpcController.KillNpc(npc);
                RoadKillListener(npc);
                totalRoadKills++;
            }

            // The threshold is checked against the running total after every call, so once reached
            // the achievement is processed again on each later call.
            if (totalRoadKills >= 15)
            {
                AchievementController.Instance.ProcessAchievement(SteamStatsAndAchievements.EClientGameState.Kill10PeopleWithCar);
            }
        }

        /// <summary>
        /// Hook for subclasses, called once per killed NPC right after the kill.
        /// </summary>
        protected virtual void RoadKillListener(NpcBase npcObj)
        {
        }

        /// <summary>
        /// Direct toggles with no null checks and no change to IsHighlighted.
        /// </summary>
        public void HighlightState(bool val)
        {
            HighLight.SetActive(val);
        }

        public void NormalState(bool val)
        {
            Normal.SetActive(val);
        }

        public Weapon GetWeapon()
        {
            return _weapon;
        }

        /// <summary>
        /// Chosen per object; Init skips the sign setup for ConstructionFloor, ConstructionWall and
        /// AnimatedObject.
        /// </summary>
        public enum ObjectAiTypeE
        {
            GasTrap,
            Newspaper,
            Tree,
            PoliceCar,
            DoorsNormal,
            TreeTrap,
            BedCover,
            Telephone,
            PsychoTrigger,
            BookshelfTrap,
            FireExTrap,
            ElectricBoxTrap,
            Window,
            ItemSpawner,
            Refrigerator,
            Hatchway,
            HideBody,
            Blood,
            FireBarrelTrap,
            CarHorisontal,
            CarVertical,
            BombWithRemoteControll,
            Summoner,
            InflictDamageTimer,
            KillAndHideBodyAfterFall,
            DoorWithCollider,
            FireBBQ,
            AnimatedObject,
            InflictDamageInstant,
            RunRoofKonga,
            SwimmingPoolEnter,
            RoofFan,
            RoofBreach,
            RoofBungalow,
            RoofBreakRope,
            HorseTrap,
            ToiletTrap,
            LogsTrap,
            PoisonedFood,
            SawTrap,
            TowerTrap,
            FireTent,
            DoorWithColiderLocked,
            Campfire,
            Motorcycle,
            Disable,
            VegasLamborgini,
            VegasLamborginiBow,
            VegasWindow,
            FrightenFire,
            SmokeGranade,
            StrunningBomb,
            LawnMower,
            Wire,
            Panda,
            Bull,
            Water,
            BortBreach,
            SwimmingPoolPipeEnter,
            NeonFloor,
            Trap,
            PoisonInjection,
            SharkAttack,
            TutorialArrow,
            SpotLightLeft,
            SpotLightRight,
            OutsideVehicleLeftToRight,
            OutsideVehicleRightToLeft,
            RoomFire,
            Tornado,
            Sharknado,
            Shotgun,
            AcidSmokeTrap,
            HalloweenTorture,
            DoorBus,
            NinjaSmokeGrenade,
            WoodmanSaw,
            BillBoard,
            Fume,
            Escalator,
            Knight,
            YachtWindowsLights,
            PartyBusEnvironment,
            OutsideVehicleLeftToRightFast,
            ElectricGate,
            RobotTrap,
            GreenLight,
            Hydrant,
            AnimatedObjectRandomTime,
            BusExplosion,
            HippyBus,
            Tentacle,
            Eye,
            YachtSmoke,
            ZombieTrap,
            UObjOutsideFlyRightToLeft,
            Tank,
            DestructableBarrier,
            Hologram,
            SwampMan,
            ConstructionFloor,
            ConstructionWall,
            KnightTrap,
            SawTrap2,
            LampOil,
            Tractor,
            ToxicBarrel,
            BarrelBear,
            TV,
            TrapActive,
            BillBoardActive,
            GasActive,
            ItemRandomSpawner,
            Gate,
            Spider,
            Bat
        }


    }
}

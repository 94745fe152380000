/*
 * Swaps the sprite animation library of an NPC's animator between its original and alternative
 * variants. Init or UpdateAnimations stores the current library as Default. It then loads one
 * library per type listed in alternativeAnimation, from "Animations/" plus the current library's
 * name plus the type name. SwitchAnimationToType picks among what was loaded. The zombie, undead
 * and chicken methods load fixed libraries directly and bypass both the dictionary and the active
 * flag.
 */
using Assets.Scripts.Core.GameObjectManager;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Npc
{
    public class AlternativeAnimation : MonoBehaviour
    {
        public enum AnimationTypeE
        {
            Default = 0,
            Vomit,
            LeftWall,
            RightWall,
            UpWall,
            NewClothes,
            Play,
            Zombie
        }

        /// <summary>
        /// Types to load, set on the component. It must be non-null when UpdateAnimations runs and
        /// must not repeat a type, since Load adds each type to the dictionary.
        /// </summary>
        public AnimationTypeE[] alternativeAnimation;

        private bool hasAlternativeAnimation;
        private bool activeAlternativeAnimation;
        private NpcBase npc;

        private Dictionary<AnimationTypeE, tk2dSpriteAnimation> animations = new Dictionary<AnimationTypeE, tk2dSpriteAnimation>();

        /// <summary>
        /// Call once per instance: Load adds Default without clearing first, so a second Load
        /// without UpdateAnimations throws on the duplicate key.
        /// </summary>
        public void Init(NpcBase npc)
        {
            this.npc = npc;
            if (alternativeAnimation != null && alternativeAnimation.Length > 0)
            {
                hasAlternativeAnimation = true;
                Load();
            }
        }

        public void InitDefaultAnimation()
        {
            // The array's single element defaults to 0, which is Default. Load then adds nothing
            // beyond the current library and clears the dictionary, leaving
            // hasAlternativeAnimation false.
            alternativeAnimation = new AnimationTypeE[1];
        }

        public void SwitchAnimationToType(AnimationTypeE type)
        {
            // Types that were not loaded are ignored, including every type once Load has emptied
            // the dictionary.
            if (animations.ContainsKey(type) == false) return;

            // While an alternative is active, NewClothes toggles back to Default instead of
            // loading its own library.
            if (activeAlternativeAnimation && (type == AnimationTypeE.NewClothes))
            {
                npc.GetNpcCompsData().AnimatorComp.Library = animations[AnimationTypeE.Default];
                activeAlternativeAnimation = false;
                return;
            }

            npc.GetNpcCompsData().AnimatorComp.Library = animations[type];

            if (type != AnimationTypeE.Default)
            {
                activeAlternativeAnimation = true;
            }
            else
            {
                activeAlternativeAnimation = false;
            }
        }

        public bool HasAlternativeAnimation
        {
            get
            {
                return (hasAlternativeAnimation);
            }

            set
            {
                hasAlternativeAnimation = value;
            }
        }

        public bool ActiveAlternativeAnimation
        {
            get
            {
                return (activeAlternativeAnimation);
            }

            set
            {
                activeAlternativeAnimation = value;
            }
        }

        /// <summary>
        /// Example: a library named "abc" with Vomit listed gives the path "Animations/abcVomit";
        /// Default entries and paths that GOManager cannot load are skipped.
        /// </summary>
        private void Load()
        {
            animations.Add(AnimationTypeE.Default, npc.GetNpcCompsData().AnimatorComp.Library); 

            string clipName = npc.GetNpcCompsData().AnimatorComp.Library.name;
            foreach (var animationTypeE in alternativeAnimation)
            {
                if (animationTypeE.Equals(AnimationTypeE.Default))
                {
                    continue;
                }
                var path = "Animations/" + clipName + animationTypeE;

                GameObject goLibraries = GOManager.Load(path);
                if (goLibraries == null)
                {
                    continue;
                }

                tk2dSpriteAnimation spriteAnimation = goLibraries.GetComponent<tk2dSpriteAnimation>();
                animations.Add(animationTypeE, spriteAnimation);
            }

            // If nothing beyond Default was loaded, the dictionary is emptied and the component
            // reports no alternatives; a null Default library keeps the entry.
            if (animations.Count == 1 && animations[AnimationTypeE.Default] != null)
            {
                animations.Clear();
                hasAlternativeAnimation = false;
            }

        }

        public bool HasAnimation(AnimationTypeE type)
        {
            return animations.ContainsKey(type);
        }

        public void UpdateAnimations()
        {
            // Clears first so that Load can add Default again from the animator's current library.
            animations.Clear();

            if (alternativeAnimation.Length > 0)
            {
                hasAlternativeAnimation = true;
                Load();
            }
        }

        public void EnableZombieAnimation()
        {
            tk2dSpriteAnimation spriteAnimation = null;

            // An NPC already showing a zombie library is left unchanged.
            if (npc.GetNpcCompsData().AnimatorComp.Library.name.Equals("saZombie1") ||
                npc.GetNpcCompsData().AnimatorComp.Library.name.Equals("saZombie2"))
            {
                return;
            }

            // Genders other than Male and Female leave spriteAnimation null, so the library is
            // kept.
            if (npc.StatusData.Gender.Equals(NpcStatusData.GenderE.Male))
            {
                spriteAnimation = LoadAnimationFromPath("Animations/" + "saZombie1");
            }
            else if (npc.StatusData.Gender.Equals(NpcStatusData.GenderE.Female))
            {
                spriteAnimation = LoadAnimationFromPath("Animations/" + "saZombie2");
            }

            // The second check uses Unity's object truth test, which also rejects a destroyed
            // component.
            if (spriteAnimation != null && spriteAnimation)
            {
                npc.GetNpcCompsData().AnimatorComp.Library = spriteAnimation;
            }
        }


        /// <summary>
        /// Unlike EnableZombieAnimation, this reloads the library even when a zombie library is
        /// already set.
        /// </summary>
        public void EnableUndeadAnimation()
        {
            tk2dSpriteAnimation spriteAnimation = null;

            if (npc.StatusData.Gender.Equals(NpcStatusData.GenderE.Male))
            {
                spriteAnimation = LoadAnimationFromPath("Animations/" + "saZombie1");
            }
            else if (npc.StatusData.Gender.Equals(NpcStatusData.GenderE.Female))
            {
                spriteAnimation = LoadAnimationFromPath("Animations/" + "saZombie2");
            }

            if (spriteAnimation != null)
            {
                npc.GetNpcCompsData().AnimatorComp.Library = spriteAnimation;
            }
        }


        public void EnableChickenAnimation()
        {
            tk2dSpriteAnimation spriteAnimation = null;

            spriteAnimation = LoadAnimationFromPath("Animations/" + "saHen");

            if (spriteAnimation != null)
            {
                npc.GetNpcCompsData().AnimatorComp.Library = spriteAnimation;
            }
        }

        /// <summary>
        /// Returns null when the path does not load or the loaded object has no tk2dSpriteAnimation
        /// component.
        /// </summary>
        public tk2dSpriteAnimation LoadAnimationFromPath(string path)
        {
            GameObject goLibraries = GOManager.Load(path);
            if (goLibraries == null)
            {
                return null;
            }

            return goLibraries.GetComponent<tk2dSpriteAnimation>();
        }
    }
}

/*
 * Shows a newspaper-style hint panel that fades in and out. Init takes the panel object, caches
 * its sprites and title text, and registers UpdateMessage with FrameCreator's fixed-step list.
 * ShowMessage and HideMessage only set a flag; UpdateMessage moves the shadow and content alpha
 * step by step each fixed step and deactivates the panel once the shadow is gone. UpdatePaperToTip
 * sets the translated tip text, the item icon and the picture for a NewsTipE value. Destruct
 * unregisters the update and destroys the panel, after which the show, hide and update calls do
 * nothing.
 */
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.SpriteManager;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using System;
using App.View;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    public class NewspaperMessage
    {
        /// <summary>
        /// Each value also names a sprite: UpdatePaperToTip loads the picture whose name is the
        /// member's name. news_no marks "no tip shown".
        /// </summary>
        public enum NewsTipE
        {
            news_agents,
            news_copTrap,
            news_crowd,
            news_drunkGuys,
            news_firingRoom,
            news_horse,
            news_ninjahiding,
            news_poisoned,
            news_security,
            news_strongerCops,
            news_telephoneCalls,
            news_teleporting,
            news_unlockableChars,
            news_wallBouncing,
            news_wire,
            news_sprint,
            news_bomb,
            news_spareClothes,
            news_smokeGrenade,
            news_pizza,
            news_sword,
            news_no
        };

        private bool _isInit;
        private bool _isShow;
        /// <summary>
        /// Current shadow alpha, ramped toward 0.75 when shown and toward 0 when hidden.
        /// </summary>
        private float _alphaShadow;
        private float _alphaContent;
        private GameObject _clip;
        private TKText _titleText;
        private tk2dSprite _iconImage;
        private tk2dSprite _paperBase;
        private tk2dSprite _shadowSprite;
        private tk2dSprite _itemIcon;
        /// <summary>
        /// Last tip applied. UpdatePaperToTip skips work when asked for the same tip; Reset clears
        /// it so the next call always applies.
        /// </summary>
        private NewsTipE _currTip = NewsTipE.news_no;

        public void Init(GameObject clip)
        {
            _clip = clip;
            // The panel is made active but fully transparent, so it takes no visible space until
            // ShowMessage starts the fade.
            _clip.SetAlpha(0);
            _clip.SetActive(true);
            _iconImage = _clip.GetChildByName("PaperBaseImage").GetComponent<tk2dSprite>();
            _paperBase = _clip.GetChildByName("PaperBase").GetComponent<tk2dSprite>();
            _titleText = new TKText(_clip.GetChildByName("TitleText"), false);
            _shadowSprite = _clip.GetChildByName("Shadow").GetComponent<tk2dSprite>();
            _itemIcon = _clip.GetChildByName("ItemIcon").GetComponent<tk2dSprite>();
            FrameCreator.AddFixed(UpdateMessage);
            _isInit = true;
        }

        public void ShowMessage()
        {
            if (!_isInit)
            {
                return;
            }
            _isShow = true;
            // Activation is needed because a finished fade-out deactivates the clip.
            _clip.SetActive(true);
        }

        public void HideMessage()
        {
            if (!_isInit)
            {
                return;
            }
            // No deactivation here; UpdateMessage fades the panel out and deactivates it when the
            // shadow reaches zero.
            _isShow = false;
        }

        public void UpdatePaperToTip(NewsTipE tip)
        {
            if (_currTip == tip)
            {
                return;
            }
            _currTip = tip;
            // Default item icon, replaced below only for the item tips (sprint, bomb, spare
            // clothes, smoke grenade, pizza, sword).
            _itemIcon.SetSprite("item-hint", "item-hint");
            switch (tip)
            {
                case NewsTipE.news_agents:
                    // Each text is translated with Lang.Transl and then upper-cased, so the title
                    // is upper case in every language.
                    _titleText.SetText(Lang.Transl(/*@LANG*/"Killing cops can cause special agents to arrive at the scene").ToUpper());
                    break;
                case NewsTipE.news_strongerCops:
                    _titleText.SetText(Lang.Transl(/*@LANG*/"Whenever you evade a cop, the next one will come back stronger").ToUpper());
                    break;
                case NewsTipE.news_drunkGuys:
                    _titleText.SetText(Lang.Transl(/*@LANG*/"You can carry drunk people").ToUpper());
                    break;
                case NewsTipE.news_ninjahiding:
                    _titleText.SetText(Lang.Transl(/*@LANG*/"You can use certain walls and furniture to hide from sight").ToUpper());
                    break;
                case NewsTipE.news_wallBouncing:
                    _titleText.SetText(Lang.Transl(/*@LANG*/"Use your surroundings wisely").ToUpper());
                    break;
                case NewsTipE.news_firingRoom:
                    _titleText.SetText(Lang.Transl(/*@LANG*/"Know when to get out of there quickly!").ToUpper());
                    break;
                case NewsTipE.news_telephoneCalls:
                    _titleText.SetText(Lang.Transl(/*@LANG*/"Call for special guests").ToUpper());
                    break;
                case NewsTipE.news_poisoned:
                    _titleText.SetText(Lang.Transl(/*@LANG*/"Stay away from poisoned people").ToUpper());
                    break;
                case NewsTipE.news_teleporting:
                    _titleText.SetText(Lang.Transl(/*@LANG*/"Try not to overuse hidden shortcuts").ToUpper());
                    break;
                case NewsTipE.news_unlockableChars:
                    _titleText.SetText(Lang.Transl(/*@LANG*/"Complete achievements to unlock characters").ToUpper());
                    break;
                case NewsTipE.news_crowd:
                    _titleText.SetText(Lang.Transl(/*@LANG*/"It's best not to scare the crowd at the beginning of a level").ToUpper());
                    break;
                case NewsTipE.news_copTrap:
                    _titleText.SetText(Lang.Transl(/*@LANG*/"Use traps to fend off cops").ToUpper());
                    break;
                case NewsTipE.news_security:
                    _titleText.SetText(Lang.Transl(/*@LANG*/"Be smart with the bouncer - hit him with a trap or take him out from the back").ToUpper());
                    break;
                case NewsTipE.news_wire:
                    _titleText.SetText(Lang.Transl(/*@LANG*/"Take the right position").ToUpper());
                    break;
                case NewsTipE.news_horse:
                    _titleText.SetText(Lang.Transl(/*@LANG*/"Horses are majestic beasts, so treat them with respect").ToUpper());
                    break;
                case NewsTipE.news_sprint:
                    _titleText.SetText(Lang.Transl(/*@LANG*/"Use sprint button to escape from crime scene").ToUpper());
                    _itemIcon.SetSprite("item-rb", "item-rb");
                    break;
                case NewsTipE.news_bomb:
                    _titleText.SetText(Lang.Transl(/*@LANG*/"It takes time before bomb will explode").ToUpper());
                    _itemIcon.SetSprite("item-bomb2", "item-bomb2");
                    break;
                case NewsTipE.news_spareClothes:
                    _titleText.SetText(Lang.Transl(/*@LANG*/"Spare clothes help to avoid arrest").ToUpper());
                    _itemIcon.SetSprite("item-clothes", "item-clothes");
                    break;
                case NewsTipE.news_smokeGrenade:
                    _titleText.SetText(Lang.Transl(/*@LANG*/"Smoke grenade makes you invisible").ToUpper());
                    _itemIcon.SetSprite("item-smoke-grenade", "item-smoke-grenade");
                    break;
                case NewsTipE.news_pizza:
                    _titleText.SetText(Lang.Transl(/*@LANG*/"Bring pizza to summon peoples").ToUpper());
                    _itemIcon.SetSprite("item-pizza", "item-pizza");
                    break;
                case NewsTipE.news_sword:
                    _titleText.SetText(Lang.Transl(/*@LANG*/"With the sword you can make cleave attacks").ToUpper());
                    _itemIcon.SetSprite("item-sword", "item-sword");
                    break;
            }
            // The character limit is set to the new text's length so it is not cut short.
            _titleText.SetMaxChars(_titleText.GetText().Count());
            // news_no has no case above, so the old title stays but the picture is still set, to a
            // sprite named "news_no".
            _iconImage.SetSprite(tip.ToString(), tip.ToString());
        }

        /// <summary>
        /// Runs once per fixed step. Fade-in adds 0.015 per step: about 50 steps for the shadow to
        /// reach 0.75 and about 67 for the content to reach 1. Fade-out is faster and uneven: the
        /// content drops 0.03 per step (about 34 steps from 1) and the shadow 0.02 (about 38 steps
        /// from 0.75). The content is therefore gone before the shadow finishes and the clip is
        /// deactivated.
        /// </summary>
        private void UpdateMessage()
        {
            if (!_isInit || _clip == null)
            {
                return;
            }
            if (_isShow)
            {
                if (_alphaShadow < 0.75f)
                {
                    _alphaShadow += 0.015f;
                    _shadowSprite.SetAlpha(_alphaShadow);
                }
                if (_alphaContent < 1f)
                {
                    _alphaContent += 0.015f;
                    _titleText.GetTextMesh().SetAlpha(_alphaContent);
                    _iconImage.SetAlpha(_alphaContent);
                    _paperBase.SetAlpha(_alphaContent);
                    _itemIcon.SetAlpha(_alphaContent);
                }
            }
            else
            {
                if (_alphaShadow > 0f)
                {
                    _alphaShadow -= 0.02f;
                    _shadowSprite.SetAlpha(_alphaShadow);
                }
                else
                {
                    // Runs on every hidden step once the shadow is at or below 0, so the clip
                    // stays inactive until ShowMessage turns it back on.
                    _clip.SetActive(false);
                }
                if (_alphaContent > 0f)
                {
                    _alphaContent -= 0.03f;
                    _titleText.GetTextMesh().SetAlpha(_alphaContent);
                    _iconImage.SetAlpha(_alphaContent);
                    _paperBase.SetAlpha(_alphaContent);
                    _itemIcon.SetAlpha(_alphaContent);
                }
            }
        }

        /// <summary>
        /// FrameCreator is unregistered before the clip is destroyed, and _isInit is cleared so
        /// later calls exit early.
        /// </summary>
        public void Destruct()
        {
            _titleText = null;
            _iconImage = null;
            FrameCreator.RemoveFixed(UpdateMessage);
            UnityEngine.Object.Destroy(_clip);
            _clip = null;
            _isInit = false;
        }

        public void Reset()
        {
            _currTip = NewsTipE.news_no;
        }
    }
}

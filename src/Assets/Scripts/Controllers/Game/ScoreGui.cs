/*
 * Drives the in-game HUD counters: five score digit sprites, TKText score, kills and max labels
 * each paired with a shadow, a five-sprite kill counter, and a knife background whose brightness
 * FixedUpdate animates. Init must run first; it finds the child objects, writes the translated
 * titles and builds the counter, and UpdateScore returns early until it has. The labels and
 * counter sprites are held in static fields, so the static SetNpcCount, SetNpcStartCount and
 * IncreaseTotalNpcCountAndUpdateGui write to whichever instance ran Init last and need no
 * reference to it. The static NPC counts likewise outlive a single instance until ResetCounter
 * zeroes them.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.Utilites.Addons;
using UnityEngine;
using Color = UnityEngine.Color;


namespace Assets.Scripts.Controllers.Game
{
    public class ScoreGui : MonoBehaviour
    {
        /// <summary>
        /// Index 0 is the leftmost digit and 4 the rightmost, since UpdateScore writes from index 4
        /// downward.
        /// </summary>
        private tk2dBaseSprite[] digits;
        private tk2dSprite _knifeBg;
        /// <summary>
        /// Size of both digit arrays; UpdateScore starts at a fixed index 4 and SetNpcCount writes
        /// up to index 4, so this cannot drop below 5.
        /// </summary>
        private readonly int _digitCount = 5;
        /// <summary>
        /// Only ever raised by SetNpcStartCount and zeroed by ResetCounter.
        /// </summary>
        private static int _npcStartCount = 0;
        /// <summary>
        /// Running total added to by IncreaseTotalNpcCountAndUpdateGui and shown in the max slots.
        /// </summary>
        private static int _totalNpcCount = 0;
        /// <summary>
        /// Set as the last step of Init; UpdateScore checks it.
        /// </summary>
        private bool _isinit = false;
        /// <summary>
        /// Brightening phase of the knife tint; FixedUpdate clears it and sets _fadeKnifeGoBack
        /// when brightness passes 0.55.
        /// </summary>
        private bool _fadeKnifeRed = false;
        private bool _fadeKnifeGoBack = false;
        private List<TimerCustom> _timerList = new List<TimerCustom>();

        /// <summary>
        /// Every value is written to a text and its shadow with the same string, so each pair
        /// always shows the same characters.
        /// </summary>
        private static App.View.TKText scoreTitleText;
        private static App.View.TKText scoreTitleShadow;
        private static App.View.TKText scoreText;
        private static App.View.TKText scoreShadow;
        private static App.View.TKText killsTitleText;
        private static App.View.TKText killsTitleShadow;
        private static App.View.TKText killsText;
        private static App.View.TKText killsShadow;
        private static App.View.TKText maxText;
        private static App.View.TKText maxShadow;

        /// <summary>
        /// Slots 0-1 hold the kill count and 3-4 the total; slot 2 is not written here. The array
        /// stays null unless InitCounter finds a "count" child.
        /// </summary>
        private static tk2dBaseSprite[] countDigits = null;

        public void Init()
        {
            // Five score digits, filled right to left by UpdateScore; a score longer than five
            // characters shows only its last five.
            digits = new tk2dBaseSprite[_digitCount];
            
            // "bg" is optional; when it is absent _knifeBg stays null and FixedUpdate skips the
            // tint.
            var gObj = GOManager.GetChildByName(gameObject, "bg");
            if (gObj != null)
            {
                _knifeBg = gObj.GetComponent<tk2dSprite>();
            }

            for (var i = 0; i < _digitCount; i++)
            {
                // Unlike "bg", every digit child is required, because GetComponent is called on
                // the lookup result directly.
                digits[i] = GOManager.GetChildByName(gameObject, "digit" + i).GetComponent<tk2dBaseSprite>();
            }

            // new text :
            var container = GOManager.GetChildByName(gameObject, "PointsContainer");
            // Without a PointsContainer none of the labels are built, and SetScore, SetKills and
            // SetMax then return early on their null checks.
            if (container != null)
            {
                var scoreTitle = GOManager.GetChildByName(container, "Title");

                scoreTitleText = new App.View.TKText(GOManager.GetChildByName(scoreTitle, "TitleText"), false);
                scoreTitleShadow = new App.View.TKText(GOManager.GetChildByName(scoreTitle, "TitleShadow"), false);
                var points = (Lang.Transl ("points")).ToUpper();
                scoreTitleText.SetText(points, false);
                scoreTitleShadow.SetText(points, false);


                var score = GOManager.GetChildByName( container, "Score" );

                scoreText = new App.View.TKText( GOManager.GetChildByName(score, "ScoreText"), false );
                scoreShadow = new App.View.TKText( GOManager.GetChildByName(score, "ScoreShadow"), false );

                // new kills for clean level
                var container2 = GOManager.GetChildByName(gameObject, "KillsContainer");
                // KillsContainer is looked up only inside this branch, so the kills and max labels
                // exist only when PointsContainer does.
                var killsTitle = GOManager.GetChildByName(container2, "Title");

                killsTitleText = new App.View.TKText( GOManager.GetChildByName(killsTitle, "TitleText"), false );
                killsTitleShadow = new App.View.TKText( GOManager.GetChildByName(killsTitle, "TitleShadow"), false );
                var kills = (Lang.Transl ("kills")).ToUpper();
                killsTitleText.SetText(kills, false);
                killsTitleShadow.SetText(kills, false);

                var killsObject = GOManager.GetChildByName( container2, "Score" );
                
                killsText = new App.View.TKText(GOManager.GetChildByName(killsObject, "ScoreText"), false);
                killsShadow = new App.View.TKText(GOManager.GetChildByName(killsObject, "ScoreShadow"), false);

                maxText = new App.View.TKText(GOManager.GetChildByName(killsObject, "MaxText"), false);
                maxShadow = new App.View.TKText(GOManager.GetChildByName(killsObject, "MaxShadow"), false);
            }

            // Runs after the labels are built because InitCounter ends with SetKills, which writes
            // killsText.
            InitCounter ();
            
            _isinit = true;
        }

        private void InitCounter()
        {
            var container = GOManager.GetChildByName(gameObject, "count");
            if (container == null)
            {
                return;
            }

            countDigits = new tk2dBaseSprite[_digitCount];
            countDigits[0] = GOManager.GetChildByName(container, "digit0").GetComponent<tk2dBaseSprite>();
            countDigits[1] = GOManager.GetChildByName(container, "digit1").GetComponent<tk2dBaseSprite>();
            countDigits[2] = GOManager.GetChildByName(container, "digit2").GetComponent<tk2dBaseSprite>();
            countDigits[3] = GOManager.GetChildByName(container, "digit3").GetComponent<tk2dBaseSprite>();
            countDigits[4] = GOManager.GetChildByName(container, "digit4").GetComponent<tk2dBaseSprite>();
            // Starts the kills label at "00"; the counter sprites themselves are not set here.
            SetKills ("00");
        }

        public static void ResetCounter()
        {
            _npcStartCount = 0;
            _totalNpcCount = 0;
        }

        /// <summary>
        /// Only raises the start count. For example, with a start of 3, a call with 2 is ignored
        /// and a call with 5 shows 0 kills and a total of 5.
        /// </summary>
        public static void SetNpcStartCount(int count)
        {
            if (_npcStartCount < count)
            {
                _npcStartCount = count;
                SetNpcCount(0, _npcStartCount);
            }
        }

        public void UpdateNpcCount()
        {
        }

        /// <summary>
        /// A negative count skips the kill slots, and an all of 0 or less leaves the total
        /// untouched, which UpdateScore relies on when it passes 0.
        /// </summary>
        public static void SetNpcCount(int count, int all = 0)
        {
            // Num is 1 and 2 - Kills left
            if (count >= 0)
            {
                // For count 7 the string is "7": slot 1 gets the sprite for '7' and SetKills shows
                // "07". A count of three or more characters updates the label but no sprite.
                var str = count.ToString();

                switch (str.Length)
                {
                    case 1:
                        // The sprite id passed is the character's code, not its digit value.
                        countDigits [1].SetSprite((int)str[0]);
                        break;
                    case 2:
                        countDigits [0].SetSprite((int)str[0]);
                        countDigits [1].SetSprite((int)str[1]);
                        break;
                }

                SetKills(str);
            }

            // Slots 3-4 are chosen by the length of the total and show its characters;
            // with all = 12 slot 3 shows '1' and slot 4 shows '2'.
            if (all > 0)
            {
                var str = all.ToString();
                switch (all.ToString().Length)
                {
                    case 1:
                        countDigits [4].SetSprite((int) str[0]);
                        break;
                    case 2:
                        countDigits [3].SetSprite((int) str[0]);
                        if (str.Length >= 2)
                            countDigits [4].SetSprite((int) str[1]);
                        break;
                }
                SetMax(all.ToString());
            }
        }

        public void ResetKnife()
        {
            // Puts the knife background back at a fixed local position; it requires the "bg"
            // child, because _knifeBg is used without a null check.
            _knifeBg.transform.localPosition = new Vector3(-9f, 1f, 0.01f);
        }

        public static void IncreaseTotalNpcCountAndUpdateGui(int value)
        {
            // Each call adds to the total and redraws the counter with 0 kills.
            _totalNpcCount += value;
            SetNpcCount(0, _totalNpcCount);
        }

        private void FixedUpdate()
        {
            if (_knifeBg != null && _fadeKnifeRed)
            {
                // Each step raises brightness by 0.05 until it passes 0.55, then clamps it there
                // and hands over to the darkening phase.
                var hc = HSBColor.FromColor(_knifeBg.color);
                hc.b += 0.05f;
                if (hc.b > 0.55f)
                {
                    hc.b = 0.55f;
                    _fadeKnifeRed = false;
                    _fadeKnifeGoBack = true;
                }

                _knifeBg.color = HSBColor.ToColor(hc);
            }

            if (_knifeBg != null && !_fadeKnifeRed && _fadeKnifeGoBack)
            {
                // Darkens by 0.02 per step; from 0.55 it takes about 28 steps to reach 0, after
                // which the fixed colour below is applied.
                var hc = HSBColor.FromColor(_knifeBg.color);
                hc.b -= 0.02f;
                if (hc.b <= 0)
                {
                    hc.b = 0;
                    _knifeBg.color = new Color32(3, 0, 0, 226);
                }
                else
                {
                    _knifeBg.color = HSBColor.ToColor(hc);
                }
            }
        }

        public void UpdateScore()
        {
            if (!_isinit)
                return;
            
            var scoreStr = GameController.Instance.GetScore().ToString();
            
            // Refreshes the kill display on every score update, passing 0 so the total is left
            // unchanged.
            SetNpcCount (GameController.Instance.GetKilled(), 0);
            
            // z walks the sprites right to left. Score 123 puts '3' in digits[4], '2' in [3] and
            // '1' in [2], and leaves [0] and [1] as they were. Score 123456 shows only "23456".
            var z = 4;
            for (var i = scoreStr.Length - 1; i >= 0 && z >= 0; i--)
            {
                digits[z].SetSprite((int)scoreStr[i]);
                z --;
            }
            
            SetScore(scoreStr);
        }

        /// <summary>
        /// Left-pads to four characters: "5" becomes "0005" and "42" becomes "0042"; strings of
        /// four or more characters pass through unchanged.
        /// </summary>
        static void SetScore(string count = "0000")
        {
            if(scoreText == null) return;

            var score = count;
            if (count.Length < 2)
                score = "000" + count;
            else if(count.Length < 3)
                score = "00" + count;
            else if(count.Length < 4)
                score = "0" + count;

            scoreText.SetText (score);
            scoreShadow.SetText (score);
        }
        
        /// <summary>
        /// Left-pads a single character to two, so "3" becomes "03".
        /// </summary>
        static void SetKills(string count = "00")
        {
            if(killsText == null) return;

            var score = count;
            if (count.Length < 2)
                score = "0" + count;

            killsText.SetText (score);
            killsShadow.SetText (score);
        }

        /// <summary>
        /// Same two-character padding as SetKills, applied to the max label pair.
        /// </summary>
        private static void SetMax(string count = "00")
        {
            if(maxText == null) return;

            var score = count;
            if (count.Length < 2)
                score = "0" + count;

            maxText.SetText (score);
            maxShadow.SetText (score);
        }

        public static int GetTotalNpcCount()
        {
            return _totalNpcCount;
        }
    }
}

/*
 * Runs the post-level win screen. When shown, it reads the played level number from the save data
 * to show one level title and one flyer, and slides the six score rows into place. Once the rows
 * have arrived, a timed task queue fills in each category score with a scale pulse and a running
 * overall total. It then reveals two flyer cracks, slides a knife in with a blood animation, and
 * ends by opening either a rating window or the menu with info signs. Hiding the screen resets
 * rows, labels, cracks, knife and total so the next showing starts from the same state.
 */
using UnityEngine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.TaskManager;
using Holoville.HOTween;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Controllers.Audio;
using System;
using Assets.Scripts.View.Menu;
using App.View.Screens;

namespace App.View.Interface {
    public class WinScreen : ScreenComponent {

        /// <summary>
        /// Holds the timed steps queued by AnimateScore; StopAll clears it, which drops any score
        /// steps and the final menu step that have not run yet.
        /// </summary>
        private TaskExecutor taskManager = new TaskExecutor();
        private WinScreenMenu winScreenMenu = new WinScreenMenu();

        #region containers
        private GameObject optionBg;
        
        //подсказки управления
        private GameObject controlsHelp;

        private GameObject assetRoot;
        private GameObject[] scoreLines;
        private GameObject clearedSign;
        private GameObject[] lensFlares;
        /// <summary>
        /// Sizes levelTitles and levelFlyers and sets how many children named "Level0" to "Level21"
        /// are looked up under each container.
        /// </summary>
        private const int MAIN_CAMPAIGN_LEVEL_COUNT = 22;
        /// <summary>
        /// Played level numbers strictly above this value count as workshop levels and share the
        /// child named "Level600"; the value 600 itself is not treated as workshop anywhere in this
        /// class.
        /// </summary>
        private const int WORKSHOP_LEVEL_COMMON_ID = 600;
        #endregion
        #region scores
        private GameObject[] scores;
        private TKText[] scoreLabel;
        private TKText[] scoreLabelShadow;

        private GameObject[] titles;
        private TKText[] titleLabel;
        private TKText[] titleLabelShadow;

        private GameObject[] levelTitles;
        private GameObject[] levelFlyers;
        private GameObject levelWorkshopTitle;
        private GameObject levelWorkshopFlyer;

        private GameObject flyerCrackContainer;
        private tk2dClippedSprite crack1;
        private tk2dClippedSprite crack2;

        /// <summary>
        /// Running sum shown in the overall row (index 5); AnimateScoreLine6 adds to it and
        /// RestoreDefaultPosition sets it back to zero, otherwise totals would carry over between
        /// showings.
        /// </summary>
        private int total;
        #endregion
        #region knife
        private GameObject knifeContainer;

        #endregion

        private GameObject infoSignSelect;
        private tk2dSpriteAnimator blood;

        public Action OnContinue = null;

        private TKText timeTitle;
        private TKText timeTitleShadow;
        private TKText timeValue;
        private TKText timeValueShadow;

        private InfoSignsController infoSignsController;

        //--------------------------------------------
        public WinScreen() : base(string.Empty, 60)
        {

        }

        public override void PreInit ()
        {         
            SetBundlPrefab("screen", "WinScreen");
        }

        protected override void InitChilds ()
        {
            // Every lookup here is by child name under _clip, so renaming an object in the prefab
            // hierarchy breaks the matching field.
            flyerCrackContainer = GOManager.GetChildByName( _clip, "FlyerCrackContainer" );
            crack1 = GOManager.GetChildByName( flyerCrackContainer, "Crack1" ).GetComponent<tk2dClippedSprite>();
            crack2 = GOManager.GetChildByName( flyerCrackContainer, "Crack2" ).GetComponent<tk2dClippedSprite>();

            knifeContainer = GOManager.GetChildByName( _clip, "KnifeContainer" );        
            // Stays hidden until AnimateKnife activates it at the end of the crack animation;
            // OnHide hides it again.
            knifeContainer.SetActive( false );        
            
            blood = GOManager.GetChildByName( knifeContainer, "Blood" ).GetComponent<tk2dSpriteAnimator>();

            GameObject scoreContainer = GOManager.GetChildByName( _clip, "ScoreContainer" );
            // Six rows: indexes 0 to 4 hold the category scores and index 5 holds the overall
            // total.
            scoreLines = new GameObject[6];
            for( int i = 0; i < 6; i++ )
                scoreLines[i] = GOManager.GetChildByName( scoreContainer, "Line" + i );
          
            GameObject lensFlareContainer = GOManager.GetChildByName( _clip, "LensFlareContainer" );
            // Each of the seven flares must carry an HOPath component, because RunLansflares
            // builds its motion path from it.
            lensFlares = new GameObject[7];
            for( int i = 0; i < 7; i++ )            
                lensFlares[i] = GOManager.GetChildByName( lensFlareContainer, "Lens" + i );

            clearedSign = GOManager.GetChildByName( _clip, "ClearedSign" );
            clearedSign.SetActive( false );

            scores = new GameObject[6];
            scoreLabel = new TKText[6];
            scoreLabelShadow = new TKText[6];

            titles = new GameObject[6];
            titleLabel = new TKText[6];
            titleLabelShadow = new TKText[6];          

            // Each row has a Score and a Title object, each with a Label and a LabelShadow; text
            // always goes to both through SetScoreText so the shadow matches the label.
            for( int i = 0; i < 6; i++ )
            {
                scores[i] = GOManager.GetChildByName( scoreLines[i], "Score" );
                scoreLabel[i] = new TKText( GOManager.GetChildByName( scores[i], "Label" ) );
                scoreLabelShadow[i] = new TKText( GOManager.GetChildByName( scores[i], "LabelShadow" )  );
                // Scores start blank and are written one at a time by AnimateRegularScoreLine.
                SetScoreText( scoreLabel[i], scoreLabelShadow[i], "" );
                
                titles[i] = GOManager.GetChildByName( scoreLines[i], "Title" );
                titleLabel[i] = new TKText( GOManager.GetChildByName( titles[i], "Label" )  );
                titleLabelShadow[i] = new TKText( GOManager.GetChildByName( titles[i], "LabelShadow" )  );                
            }

            // SetTitle and SetFlyer skip null entries in these arrays, so a missing child only
            // means that level shows no title or flyer.
            levelTitles = new GameObject[MAIN_CAMPAIGN_LEVEL_COUNT];
            GameObject scoreLevelTitles = GOManager.GetChildByName( _clip, "LevelTitle" );
            for( int i = 0; i < MAIN_CAMPAIGN_LEVEL_COUNT; i++ )
            {
                var level = GOManager.GetChildByName( scoreLevelTitles, "Level" + i.ToString() );
                levelTitles[i] = level;
            }

            levelWorkshopTitle = GOManager.GetChildByName(
                scoreLevelTitles,
                "Level" + WORKSHOP_LEVEL_COMMON_ID.ToString()
            );

            levelFlyers = new GameObject[MAIN_CAMPAIGN_LEVEL_COUNT];
            GameObject scoreLevelFlyers = GOManager.GetChildByName( _clip, "LevelFlyer" );
            for( int i = 0; i < MAIN_CAMPAIGN_LEVEL_COUNT; i++ )
            {
                var level = GOManager.GetChildByName( scoreLevelFlyers, "Level" + i.ToString() );
                levelFlyers[i] = level;
            }

            levelWorkshopFlyer = GOManager.GetChildByName(
                scoreLevelFlyers,
                "Level" + WORKSHOP_LEVEL_COMMON_ID.ToString()
            );

            GameObject scoreInfoSigns = GOManager.GetChildByName( _clip, "InfoSigns" );
            infoSignSelect = GOManager.GetChildByName( scoreInfoSigns, "InfoSignSelect" );
            infoSignsController = new InfoSignsController(false,true,false);
            infoSignsController.Init( 59 );
            infoSignsController.SetParent(_clip);
            
            // The row order here must match the indexes used in AnimateScore: 0 kills, 1 combo, 2
            // traps, 3 escape, 4 time bonus, 5 overall.
            SetScoreText( titleLabel[0], titleLabelShadow[0], Lang.Transl( "kills" ).ToUpper() );
            SetScoreText( titleLabel[1], titleLabelShadow[1], Lang.Transl( "combo" ).ToUpper() );
            SetScoreText( titleLabel[2], titleLabelShadow[2], Lang.Transl( "traps" ).ToUpper() );
            SetScoreText( titleLabel[3], titleLabelShadow[3], Lang.Transl( "escape" ).ToUpper() );
            SetScoreText( titleLabel[4], titleLabelShadow[4], Lang.Transl( "time bonus" ).ToUpper() );
            SetScoreText( titleLabel[5], titleLabelShadow[5], Lang.Transl( "overall" ).ToUpper() );

            GameObject timeContainer = GOManager.GetChildByName( _clip, "TimeContainer" );
            GameObject timeTitleObj = GOManager.GetChildByName( timeContainer, "Title" );
            timeTitle = new TKText( GOManager.GetChildByName( timeTitleObj, "Label" )  );
            timeTitleShadow = new TKText( GOManager.GetChildByName( timeTitleObj, "LabelShadow" )  );
            // The time caption is set once here; the time value itself is written on every showing
            // by SetTimeValue.
            string timeStr = Lang.Transl( "time" ).ToUpper();
            timeTitle.SetText( timeStr, false, default(Color) );
            timeTitleShadow.SetText( timeStr, false, default(Color) );

            GameObject timeScoreObj = GOManager.GetChildByName( timeContainer, "Score" );
            timeValue = new TKText( GOManager.GetChildByName( timeScoreObj, "Label" ) );
            timeValueShadow = new TKText( GOManager.GetChildByName( timeScoreObj, "LabelShadow" ) );

            // The menu is only initialised here; it is shown by the last queued step of
            // AnimateScore, and only on the non-workshop branch.
            winScreenMenu.Init(59);
        }

        protected override void DestructChilds ()
        {
            
        }

        public override void OnCompleteShow ()
        {
            base.OnCompleteShow();
        }

        /// <summary>
        /// SetTitle and SetFlyer pick the visuals first. AnimateScoreLines then starts the chain
        /// that leads to scores, cracks, knife and menu. The finish time is written immediately
        /// rather than animated.
        /// </summary>
        protected override void OnShow()
        {            
            SetTitle();
            SetFlyer();
            AnimateScoreLines();
            SetTimeValue( GameController.Instance.FinishTime );
        }

        protected override void OnHide()
        {
            // Undoes every change the show animations make so relative tweens start from the same
            // base next time.
            RestoreDefaultPosition();            
        }

        public void StopAll()
        {
            taskManager.Clean();
        }

        private void AnimateScoreLines()
        {
            // The completion callback starts the score queue, so no score appears until all six
            // rows have finished sliding in.
            Sequence sequence = new Sequence( new SequenceParms().OnComplete(()=>{
                this.AnimateScore();
            }) );

            // Offsets are relative (the true argument), so each row moves from its current
            // localPosition. Rows 0 to 4 move up by 230, 205, 180, 155 and 130, at 0.15 s each.
            // Row 5 then bounces up by 100, so the whole slide takes 0.9 s.
            float delay = 0.15f;
            int pos = 230;
            for( int i = 0; i < 5; i++ )
            {
                sequence.Append( HOTween.To( scoreLines[i].transform, delay, new TweenParms()
                    .Prop( "localPosition", new Vector3( 0, pos, 0 ), true ).Ease( EaseType.EaseInOutSine ) )
                );               
                pos -= 25;
            }

            sequence.Append( HOTween.To( scoreLines[5].transform, delay, new TweenParms()
                .Prop( "localPosition", new Vector3( 0, 100, 0 ), true ).Ease( EaseType.EaseOutBounce ) )
            ); 

            sequence.Play();

            // The flares start at once, in parallel with the row slide, and do not wait for the
            // sequence.
            RunLansflares();
        }


        /// <summary>
        /// Queues six score and crack steps, each followed by a pause in TaskExecutor units (15
        /// after each score, 20 after the cracks), then a final decision step. Each step reads its
        /// score from GameController at the moment it runs.
        /// </summary>
        private void AnimateScore()
        {
            //kills
            taskManager.AddInstantTask(new TaskAction(()=>{
                AnimateRegularScoreLine( 0, GameController.Instance.ScoreKills );
            }));
            taskManager.Pause(15);
            
            //combo
            taskManager.AddInstantTask(new TaskAction(()=>{
                AnimateRegularScoreLine( 1, GameController.Instance.ScoreCombo );
            }));
            taskManager.Pause(15);
     
            //traps
            taskManager.AddInstantTask(new TaskAction(()=>{
                AnimateRegularScoreLine( 2, GameController.Instance.ScoreTraps );
            }));
            taskManager.Pause(15);
          
            //escape
            taskManager.AddInstantTask(new TaskAction(()=>{
                AnimateRegularScoreLine( 3, GameController.Instance.ScoreEscape );
            }));
            taskManager.Pause(15);
          
            //time bonus
            taskManager.AddInstantTask(new TaskAction(()=>{
                AnimateRegularScoreLine( 4, GameController.Instance.ScoreTimeBonus );
            }));
            taskManager.Pause(15);
          
            //cracks
            taskManager.AddInstantTask(new TaskAction(()=>{
                AnimateFlyerCracks();
            }));
            taskManager.Pause(20);
          
            taskManager.AddInstantTask(new TaskAction(()=>{
                // Both conditions must hold for the rating window. For example, playWorkshopLevel
                // true with PlayedLevelNum 601 opens it, while PlayedLevelNum 600, or a false
                // flag, shows the menu and info signs instead.
                if (GameController.Instance.playWorkshopLevel
                    && SaveGameController.Instance.GetSaveGameData().PlayedLevelNum > WORKSHOP_LEVEL_COMMON_ID)
                {
                    Gui.WinRateWindow.ShowWindow();
                }
                else
                {
                    winScreenMenu.Show();
                    infoSignsController.Show();
                }
            }));
        }

        private void AnimateClearedSign()
        {  
        }

        /// <summary>
        /// Writes the row's score and adds it to the overall row. It then scales the score object
        /// by +0.2 and back by -0.2 (relative, 0.1 s each), so it ends at its starting scale.
        /// </summary>
        private void AnimateRegularScoreLine( int index, int score )
        {
            SetScoreText( scoreLabel[index], scoreLabelShadow[index], score.ToString() );
            AnimateScoreLine6( score );

            Sequence sequence = new Sequence(new SequenceParms().OnComplete(()=>{
                
            }));
            
            sequence.Append( HOTween.To( scores[index].transform, 0.1f, new TweenParms()
                    .Prop( "localScale", new Vector3( 0.2f, 0.2f, 0 ), true ).Ease( EaseType.EaseInOutSine )
                   )                   
            );

            sequence.Append( HOTween.To( scores[index].transform, 0.1f, new TweenParms()
                .Prop( "localScale", new Vector3( -0.2f, -0.2f, 0 ), true ).Ease( EaseType.EaseInOutSine ) )
            );

            sequence.Play();
        }

        void AnimateScoreLine6( int score )
        {
            // Example: kills 100 then combo 50 makes the overall row read 100, then 150. This
            // relies on total being zero when the screen is shown.
            total += score;
            SetScoreText( scoreLabel[5], scoreLabelShadow[5], total.ToString() );
            Sequence sequence = new Sequence( new SequenceParms().OnComplete(()=>{
                
            }));
            
            sequence.Append( HOTween.To( scores[5].transform, 0.1f, new TweenParms()
                    .Prop( "localScale", new Vector3( 0.2f, 0.2f, 0 ), true ).Ease( EaseType.EaseInOutSine ) )
            );

            sequence.Append( HOTween.To( scores[5].transform, 0.1f, new TweenParms()
                .Prop( "localScale", new Vector3( -0.2f, -0.2f, 0 ), true ).Ease( EaseType.EaseInOutSine ) )
            );

            sequence.Play();
        }

        void Test()
        {
            Debug.Log("text");
        }

        void PlaySound(  )
        {
        }

        void RunLansflares()
        {
            // Each flare travels its own HOPath linearly and restarts forever (Loops -1). The loop
            // times are 60, 40, 30, 40, 50, 50 and 60 seconds for flares 0 to 6.
            HOTween.To( lensFlares[0].transform, 60f, new TweenParms()
                    .Prop( "position", lensFlares[0].GetComponent<Holoville.HOTween.Path.HOPath>().MakePlugVector3Path() )
                    .Ease( EaseType.Linear ).Loops(-1, LoopType.Restart).Delay(0) );
            HOTween.To( lensFlares[1].transform, 40f, new TweenParms()
                    .Prop( "position", lensFlares[1].GetComponent<Holoville.HOTween.Path.HOPath>().MakePlugVector3Path() )
                    .Ease( EaseType.Linear ).Loops(-1, LoopType.Restart).Delay(0) );
            HOTween.To( lensFlares[2].transform, 30f, new TweenParms()
                    .Prop( "position", lensFlares[2].GetComponent<Holoville.HOTween.Path.HOPath>().MakePlugVector3Path() )
                    .Ease( EaseType.Linear ).Loops(-1, LoopType.Restart).Delay(0) );
            HOTween.To( lensFlares[3].transform, 40f, new TweenParms()
                    .Prop( "position", lensFlares[3].GetComponent<Holoville.HOTween.Path.HOPath>().MakePlugVector3Path() )
                    .Ease( EaseType.Linear ).Loops(-1, LoopType.Restart).Delay(0) );
            HOTween.To( lensFlares[4].transform, 50f, new TweenParms()
                    .Prop( "position", lensFlares[4].GetComponent<Holoville.HOTween.Path.HOPath>().MakePlugVector3Path() )
                    .Ease( EaseType.Linear ).Loops(-1, LoopType.Restart).Delay(0) );
            HOTween.To( lensFlares[5].transform, 50f, new TweenParms()
                    .Prop( "position", lensFlares[5].GetComponent<Holoville.HOTween.Path.HOPath>().MakePlugVector3Path() )
                    .Ease( EaseType.Linear ).Loops(-1, LoopType.Restart).Delay(0) );
            HOTween.To( lensFlares[6].transform, 60f, new TweenParms()
                    .Prop( "position", lensFlares[6].GetComponent<Holoville.HOTween.Path.HOPath>().MakePlugVector3Path() )
                    .Ease( EaseType.Linear ).Loops(-1, LoopType.Restart).Delay( 0 ) );

        
            // Flares 1, 2 and 4 also pulse in alpha: finishing a fade-in starts a fade-out, and
            // finishing a fade-out starts a new fade-in. The null check ends the cycle once the
            // flare object has been destroyed.
            Alpha alpha1 = new Alpha(lensFlares[1]);
            alpha1.OnFadeIn = () => {
                alpha1.FadeOut(0.5, 10, 0);
            };
            alpha1.OnFadeOut = () => {
                if( lensFlares[1] != null )
                    alpha1.FadeIn(1, 10, false, 0);
            };
            alpha1.FadeIn(1, 5, true, 0);

            Alpha alpha2 = new Alpha(lensFlares[2]);
            alpha2.OnFadeIn = () => {
                alpha2.FadeOut(0.5, 10, 0);
            };
            alpha2.OnFadeOut = () => {
                if( lensFlares[2] != null )
                    alpha2.FadeIn(1, 10, false, 0);
            };
            alpha2.FadeIn(1, 5, true, 0);    
        
            Alpha alpha4 = new Alpha(lensFlares[4]);
            alpha4.OnFadeIn = () => {
                alpha4.FadeOut(0.5, 10, 0);
            };
            alpha4.OnFadeOut = () => {
                if( lensFlares[4] != null )
                    alpha4.FadeIn(1, 10, false, 0);
            };
            alpha4.FadeIn(1, 5, true, 0);
        
        }

        void AnimateFlyerCracks()
        {
            // The crack sound and the knife wait until both cracks are fully revealed.
            Sequence sequence = new Sequence( new SequenceParms().OnComplete(()=>{
                PlayFlyerCracksSound();
                AnimateKnife();
            }) );

            // The cracks are reset to width 0 in RestoreDefaultPosition, so this relative +1 width
            // grows each clip rect from 0 to 1, one crack after the other, over 0.3 s each.
            sequence.Append( HOTween.To( crack1, 0.3f, new TweenParms()
                    .Prop( "ClipRect", new Rect( 0, 0, 1, 1 ), true ).Ease( EaseType.EaseInOutSine ) )
            );

            sequence.Append( HOTween.To( crack2, 0.3f, new TweenParms()
                .Prop( "ClipRect", new Rect( 0, 0, 1, 1 ), true ).Ease( EaseType.EaseInOutSine ) )
            );

            sequence.Play();
        }

        void PlayFlyerCracksSound()
        {
            AudioController.Instance.PlayAudio( AudioController.Instance.S_KNIFE_KILL, AudioController.ChannelTypeE.Effects, false, false );
        }

        void AnimateKnife()
        {
            knifeContainer.SetActive( true );
            // From animates the knife starting 710,440 away (relative) back to its placed position
            // in 0.1 s; the blood animation starts only when it lands.
            HOTween.From( knifeContainer.transform, 0.10f, new TweenParms()
                    .Prop( "localPosition", new Vector3(710, 440, 0), true ).Ease( EaseType.EaseInOutSine ).OnComplete(()=>{
                        this.PlaySound();
                        blood.Play();
                    })
                );
           
        }

        /// <summary>
        /// Writes identical text to the label and its shadow, which keeps the pair in sync.
        /// </summary>
        void SetScoreText( TKText label, TKText labelShadow, string text )
        {
            label.SetText( text, false, default(Color) );
            labelShadow.SetText( text, false, default(Color) );
        }

        /// <summary>
        /// Rows return to localPosition zero and crack widths to 0, the values the relative slide
        /// and reveal tweens assume as their starting points.
        /// </summary>
        void RestoreDefaultPosition()
        {
            foreach( GameObject obj in scoreLines )
                obj.transform.localPosition = Vector3.zero;

            foreach( TKText label in scoreLabel )
                label.SetText( "", false, default(Color) );

            foreach( TKText label in scoreLabelShadow )
                label.SetText( "", false, default(Color) );

            // Width 0 hides the crack; the reveal tween later adds 1 to this width.
            crack1.ClipRect = new Rect( 0, 0, 0, 1 );
            crack2.ClipRect = new Rect( 0, 0, 0, 1 );

            knifeContainer.SetActive( false );

            total = 0;
        }
        
        /// <summary>
        /// Hides every title, then shows at most one, chosen only by PlayedLevelNum. For example,
        /// 601 shows the workshop title, 5 shows levelTitles[5], and 600, 30 or -1 show nothing
        /// because they fall outside both branches.
        /// </summary>
        public void SetTitle()
        {
            foreach (GameObject title in levelTitles)
            {
                if (title != null)
                {
                    title.SetActive( false );
                }
            }
            levelWorkshopTitle.SetActive( false );

            var levelData = SaveGameController.Instance.GetSaveGameData();
            int levelIndex = levelData.PlayedLevelNum;
            Debug.Log("levelIndex=" + levelIndex);
            // Uses strictly greater than, so 600 falls to the range check, which fails against the
            // 22-entry array and leaves every title hidden.
            if ( levelIndex > WORKSHOP_LEVEL_COMMON_ID )
            {
                levelWorkshopTitle.SetActive(true);
            }
            else if (levelIndex >= 0 && levelIndex < levelTitles.Length && levelTitles[levelIndex] != null)
            {
                //ограничение на случай, когда играем длс уровни, про которые игра не знает
                //для них place довольно большой
                levelTitles[levelIndex].SetActive( true );
            }
        }

        
        /// <summary>
        /// Mirrors SetTitle for the flyer art, with the same index rules. Like SetTitle, it ignores
        /// the playWorkshopLevel flag that the final step of AnimateScore also checks.
        /// </summary>
        public void SetFlyer()
        {
            foreach (GameObject flyer in levelFlyers)
            {
                if (flyer != null)
                {
                    flyer.SetActive( false );
                }
            }
            levelWorkshopFlyer.SetActive( false );

            var levelData = SaveGameController.Instance.GetSaveGameData();
            int levelIndex = levelData.PlayedLevelNum;
            if ( levelIndex > WORKSHOP_LEVEL_COMMON_ID )
            {
                levelWorkshopFlyer.SetActive(true);
            }
            else if ( levelIndex >= 0 && levelIndex < levelFlyers.Length && levelFlyers[levelIndex] != null )
            {
                //ограничение на случай, когда играем длс уровни, про которые игра не знает
                //для них place довольно большой
                levelFlyers[levelIndex].SetActive( true );
            }
        }

        /// <summary>
        /// Divides the value by 60 and splits the result into hours, minutes and whole seconds.
        /// Example: 225000 gives 3750, hh 1, mm 2, ss 30, which displays "01:02:30".
        /// </summary>
        void SetTimeValue( int time )
        {
            double totalTime = time / 60.0f;

            double hh = Math.Floor( totalTime / 3600 );
            double mm = Math.Floor( ( totalTime - hh * 3600 ) / 60 );
            // ss may keep a fraction, for example 30.5, which the int cast below truncates to 30.
            double ss = totalTime - hh * 3600 - mm * 60;
            int intHH = (int)hh;
            int intMM = (int)mm;
            int intSS = (int)ss;

            string strHH = intHH.ToString();
            string strMM = intMM.ToString();
            string strSS = intSS.ToString();

            // A single leading zero pads values below 10 to two digits; hours of 100 or more print
            // with three or more digits.
            if ( hh < 10 )
                strHH = "0" + intHH;

            if ( mm < 10 )
                strMM = "0" + intMM;

            if ( ss < 10 )
                strSS = "0" + intSS;

            string formatTime = strHH + ":" + strMM + ":" + strSS;
            timeValue.SetText( formatTime.ToUpper(), false, default(Color) );
        }
        
        /// <summary>
        /// Passes the request to the info sign controller that InitChilds created, so it needs
        /// InitChilds to have run first.
        /// </summary>
        public void PlayCurrentInputSignAnimation()
        {
            infoSignsController.UpdatePlayAnimation();
        }
    }
}

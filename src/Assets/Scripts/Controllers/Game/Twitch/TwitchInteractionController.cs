/*
 * Runs Twitch chat voting rounds. Each round draws three distinct actions from the trigger
 * listeners that TriggerController offers for Twitch, labels them "1", "2" and "3", and tallies
 * chat votes fed in through AddCommand. Rounds cycle from newRound to checkResults to playResults
 * and back, driven by frame-count callbacks registered with FrameCreator. The winner is fired
 * through TriggerController and kept in usedList, so later draws skip it until fewer than three
 * candidates remain. Init must run first; outside offline mode, periodic socket checks halt rounds
 * on disconnect and restart them on reconnect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using App.Server;
using App.View;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Npc;
using Assets.Scripts.View.Interface;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game.Twitch
{
    public class TwitchInteractionController : MonoBehaviour
    {
        private static TwitchInteractionController instance = new TwitchInteractionController();
        
        public TwitchInteractionPanel twitchInteractionPanel;
        /// <summary>
        /// Round and pause lengths are counted in frames, since they are compared with
        /// Time.frameCount differences; Init overwrites both from the options.
        /// </summary>
        private int ROUND_TIME = 3600 * 3;
        private int PAUSE_TIME = 3600 * 3;

        /// <summary>
        /// The three actions on offer in the current round, in panel slot order; slot i carries alt
        /// command i+1.
        /// </summary>
        private List<TwitchAction> activeList = new List<TwitchAction>();

        /// <summary>
        /// Candidates for the next draw, rebuilt by PickUpSuitableActions; StartNewRound removes
        /// each action it draws.
        /// </summary>
        public List<TwitchAction> templateList = new List<TwitchAction>();
        /// <summary>
        /// Winners so far; a listener with the same name, trigger type and trigger value as any
        /// entry here is left out of later draws.
        /// </summary>
        private List<TwitchAction> usedList = new List<TwitchAction>();

        private int totalVotes = 0;
        private bool IsInit;
        private List<TimerCustom> timerList = new List<TimerCustom>();

        /// <summary>
        /// Nicks that already voted this round, cleared at each round start.
        /// </summary>
        private Hashtable votedInCurrentRound = new Hashtable();

        private TaskExecutor taskManager = new TaskExecutor();
        public TwitchInteractionStateE currentState = TwitchInteractionStateE.no;
        private int newRoundTime;
        private int newActionTime;
        private int lastConnectionCheck = 0;
        private bool connected = false;
        private bool offlineMode = false;

        /// <summary>
        /// no is idle or between phases, newRound accepts votes, checkResults is counting, and
        /// playResults means a winner is announced and the pause is running; StartNewRound refuses
        /// to start in newRound or playResults.
        /// </summary>
        public enum TwitchInteractionStateE
        {
            no = 0,
            newRound = 1,
            checkResults = 2,
            playResults = 3,
        }

        public static TwitchInteractionController Instance
        {
            get { return instance; }
        }

        public void Init()
        {
            Debug.Log("TwitchInteractionPanel Init" + IsInit);

            twitchInteractionPanel =
                GOManager.GetChildByName(GameController.Instance.GuiContainer, "TwitchInteractionPanel")
                    .GetComponent<TwitchInteractionPanel>();

            // On level number 21 the panel is hidden and nothing else is set up, so IsInit stays
            // false and Disable does nothing.
            if (GameController.Instance.currentLevelNum == 21)
            {
                twitchInteractionPanel.gameObject.SetActive(false);

                return;
            }

            // The panel sits at the bottom with offset -10 by default, or at the top with offset
            // -30 when the top-position option is on.
            var aligner = twitchInteractionPanel.GetComponent<Core.AlignManager.Aligner>();

            aligner.Vertical = Core.AlignManager.Aligner.VerticalPosition.Bottom;
            aligner.OffsetY = -10;

            if(GameOptionsController.Instance.IsTwitchPositionTopEnable())
            {
                aligner.Vertical = Core.AlignManager.Aligner.VerticalPosition.Top;
                aligner.OffsetY = -30;
            }

            offlineMode = GameOptionsController.Instance.IsTwitchOfflineEnable();

            Debug.Log("offlineMode=" + offlineMode);

            // Either live Twitch or offline mode activates the panel; otherwise it is hidden and
            // no callbacks are registered.
            if (GameOptionsController.Instance.IsTwitchEnable() || offlineMode)
            {
                twitchInteractionPanel.Init();
                twitchInteractionPanel.Clip.SetActive(true);  
                IsInit = true;
                currentState = TwitchInteractionStateE.no;
                // StartNewRound runs before the duration options are read below, so the first
                // round's progress bar animates with the field default of 10800 frames, while
                // CheckRoundController later reads the updated ROUND_TIME.
                StartNewRound();

                if (GameOptionsController.Instance.IsTwitchChatEnable())
                {
                    GameController.Instance.twitchIRC.SendMessage("NEW EVENT, VOTE NOW!");
                    GameController.Instance.twitchIRC.SendMessage("Place your votes in the chat! Use 1, 2, or 3 to vote");
                }

                // The option value times 60 gives frames; for example, a value of 30 yields 1800
                // frames.
                ROUND_TIME = (Assets.Scripts.Controllers.Engine.GameOptionsController.Instance.GetTwitchVoteDurationInt()) * 60;
                PAUSE_TIME = (Assets.Scripts.Controllers.Engine.GameOptionsController.Instance.GetTwitchPauseDurationInt()) * 60;

                // Offline mode registers no connection callbacks, since CheckTwitchConnect always
                // reports true there.
                if (!offlineMode)
                {
                    FrameCreator.AddNormal(CheckReconection, 0.5f, false);
                    FrameCreator.AddNormal(CheckConnectionFrame, 0.5f, false);
                }
            }
            else
            {
                twitchInteractionPanel.gameObject.SetActive(false);
            }
        }

        public void StartNewRound()
        {
            Debug.Log("StartNewRound " + IsInit);

            // On a lost connection the round callbacks are removed, so no round runs until
            // CheckReconection sees the socket come back and calls this again.
            if (!CheckConnection())
            {
                FrameCreator.RemoveNormal(NewRoundController);
                FrameCreator.RemoveNormal(CheckRoundController);
                return;
            }
            // This guard makes repeated calls from Init, CheckReconection or CheckResults do
            // nothing while a vote or a winner's pause is in progress; NewRoundController resets
            // the state to no first so that its call gets through.
            if (currentState.Equals(TwitchInteractionStateE.newRound) ||
                currentState.Equals(TwitchInteractionStateE.playResults))
            {
                return;
            }

            votedInCurrentRound.Clear();

            activeList.Clear();

            // The task executor is cleaned and replaced each round, dropping anything queued in
            // the previous one.
            taskManager.Clean();
            taskManager = null;
            taskManager = new TaskExecutor();
            InitTwitchActions();

            currentState = TwitchInteractionStateE.newRound;
            twitchInteractionPanel.ShowVoteActionLogo();
            twitchInteractionPanel.UpdateTwitchInfo(TwitchInteractionPanel.TWITCH_INFO_VOTE);

            totalVotes = 0;

            // If fewer than three candidates remain even after InitTwitchActions recycled the used
            // actions, the controller tears itself down through Destruct.
            if (templateList.Count < 3)
            {
                Destruct();
                return;
            }

            // Frame at which voting opens; CheckRoundController ends voting once ROUND_TIME frames
            // have passed since this frame.
            newRoundTime = Time.frameCount;

            FrameCreator.RemoveNormal(NewRoundController);
            FrameCreator.AddNormal(CheckRoundController, 0.2f, false);

            twitchInteractionPanel.DisableActiveBg();
            twitchInteractionPanel.RestoreProgressBar();
            twitchInteractionPanel.AnimateProgressBar(ROUND_TIME);

            // Each pick removes the action from templateList, so the three slots never repeat an
            // action; Random.Range with int bounds excludes the upper bound, so every remaining
            // index can be chosen.
            TwitchAction action0 = templateList[UnityEngine.Random.Range(0, templateList.Count)];
            action0.SetAltCommand("1");
            activeList.Add(action0);
            templateList.Remove(action0);
            twitchInteractionPanel.SetActionTitle(0, action0.GetName(), action0.GetAltCommand());
            twitchInteractionPanel.UpdateProgress(0, 0, 0);

            TwitchAction action1 = templateList[UnityEngine.Random.Range(0, templateList.Count)];
            action1.SetAltCommand("2");
            activeList.Add(action1);
            templateList.Remove(action1);
            twitchInteractionPanel.SetActionTitle(1, action1.GetName(), action1.GetAltCommand());
            twitchInteractionPanel.UpdateProgress(1, 0, 0);

            TwitchAction action2 = templateList[UnityEngine.Random.Range(0, templateList.Count)];
            action2.SetAltCommand("3");
            activeList.Add(action2);
            templateList.Remove(action2);
            twitchInteractionPanel.SetActionTitle(2, action2.GetName(), action2.GetAltCommand());
            twitchInteractionPanel.UpdateProgress(2, 0, 0);

            // Offline mode casts one random vote; Random.Range(1, 4) yields 1, 2 or 3, matching
            // the alt commands.
            if (offlineMode)
            {
                var i = UnityEngine.Random.Range(1, 4);
                Debug.Log("offlineMode add random vote i=" + i);
                AddCommand("default", i.ToString());
            }

            Debug.Log("activeList=" + activeList.Count + " " + action0.GetName() + " " + action1.GetName() + " " + action2.GetName());
        }

        private void CheckRoundController()
        {
            // For example, with newRoundTime 1000 and ROUND_TIME 1800, results are checked on the
            // first call at frame 2800 or later.
            if (Time.frameCount - newRoundTime >= ROUND_TIME)
            {
                newRoundTime = Time.frameCount;
                newActionTime = Time.frameCount;
                CheckResults();
            }
        }

        private void NewRoundController()
        {
            // The pause is measured from newActionTime, which CheckResults sets; results at frame
            // 2800 with PAUSE_TIME 1800 start the next round at frame 4600 or later.
            if (Time.frameCount - newActionTime >= PAUSE_TIME)
            {
                newRoundTime = Time.frameCount;
                newActionTime = Time.frameCount;
                currentState = TwitchInteractionStateE.no;
                StartNewRound();
            }
        }

        private void CheckReconection()
        {          
            // connected starts false and is cleared by CheckConnection on failure, so the first
            // successful check after Init or after a drop calls StartNewRound once.
            if (CheckTwitchConnect() && !connected)
            {
                Debug.Log("CheckReconection::reconnect");
                connected = true;
                StartNewRound();
            }
        }

        private void PickActiveList()
        {
        }

        public void FinishRound()
        {
        }



        public void Update()
        {
            // Advances each timer in timerList once per frame.
            timerList.ForEach(e => e.ProcessTimer());
        }

        public void CheckResults()
        {
            Debug.Log("CheckResults");

            // Stopping the round timer here means results are checked only once per round.
            FrameCreator.RemoveNormal(CheckRoundController);

            currentState = TwitchInteractionStateE.checkResults;
            var max = 0;
            TwitchAction maxAction = null;
            var winnerIndex = 0;

            // Reads slots 0 to 2, which StartNewRound fills in the same call that registers
            // CheckRoundController.
            for (var i = 0; i < 3; i++)
            {
                Debug.Log("CheckResults=" + i + " " + activeList[i].GetVoteCount());

                // The comparison is strict, so ties go to the lowest slot and an action with zero
                // votes never wins; votes of 2, 2, 1 pick slot 0, and 0, 0, 0 leave maxAction
                // null.
                if (max < activeList[i].GetVoteCount())
                {
                    max = activeList[i].GetVoteCount();
                    maxAction = activeList[i];
                    winnerIndex = i;
                    Debug.Log("winner index = " + winnerIndex + " count=" + max);
                }
            }

            if (maxAction != null)
            {
                usedList.Add(maxAction);
                // Fires the winner through TriggerController with its stored trigger type and
                // value; the playResults state then blocks StartNewRound until NewRoundController
                // ends the pause.
                TriggerController.TriggerController.Instance.ProcessTriggerListener(maxAction.GetTriggerType(), maxAction.GetTriggerValue(), 1);
                currentState = TwitchInteractionStateE.playResults;
                twitchInteractionPanel.AnimateProgressBar(PAUSE_TIME);
                Debug.Log("winner index second check = " + winnerIndex);
                twitchInteractionPanel.ChangeTwitchActionTo(winnerIndex);

                twitchInteractionPanel.ShowPlayActionLogo();
                twitchInteractionPanel.UpdateTwitchInfo(TwitchInteractionPanel.TWITCH_INFO_ACTIVATED);

                if (GameOptionsController.Instance.IsTwitchChatEnable())
                {
                    GameController.Instance.twitchIRC.SendMessage("EVENT ACTIVATED! " + maxAction.GetName());
                }
            }
            
            // The pause clock and the NewRoundController callback start in both cases; with no
            // winner, the StartNewRound call below removes that callback again and opens a new
            // vote at once.
            newActionTime = Time.frameCount;

            FrameCreator.AddNormal(NewRoundController, 0.2f, false);

            if (maxAction == null)
            {
                StartNewRound();
            }
        }

        public void InitTwitchActions()
        { 
            Debug.Log("InitTwitchActions");
            // Draws candidates that exclude used actions; if fewer than three remain, the used
            // list and TriggerController's completed action types are cleared and the candidates
            // are drawn again.
            PickUpSuitableActions();

            if (templateList.Count < 3)
            {
                usedList.Clear();
                TriggerController.TriggerController.Instance.ClearCompletedActionType();
                PickUpSuitableActions();
            }
        }

        private void PickUpSuitableActions()
        {
            // Ids are numbered from 1 in listener order and restart on every rebuild.
            var id = 1;
            templateList.Clear();

            var templateListener = TriggerController.TriggerController.Instance.GetTriggerListenerListAvailableForTwitch();

            foreach (var e in templateListener)
            {
                if (!IsUsedAction(e.GetName(), e.GetTriggerType(), e.GetTriggerValue()))
                {
                    templateList.Add(new TwitchAction(id, e.GetName(), e.GetTriggerType(), e.GetTriggerValue()));
                    id++;
                }
            }
        }

        /// <summary>
        /// An action counts as used only when its name, trigger type and trigger value all match
        /// one entry; any single difference counts as unused.
        /// </summary>
        private bool IsUsedAction(string name, string triggerType, string triggerValue)
        {
            foreach (var e in usedList)
            {
                if (e.GetName().Equals(name) && e.GetTriggerType().Equals(triggerType) && e.GetTriggerValue().Equals(triggerValue))
                {
                    return true;
                }
            }
            return false;
        }

        public void AddCommand(string nick, string command)
        {
            // Votes are accepted only during newRound; messages in other phases are dropped.
            if (currentState != TwitchInteractionStateE.newRound)
            {
                return;
            }

            // Offline mode skips the one-vote-per-nick check.
            if (!offlineMode && votedInCurrentRound.Contains(nick))
            {
                return;
            }

            // The nick is recorded before the command is matched, so any message during voting,
            // even one matching no action, counts as that nick's single entry for the round.
            votedInCurrentRound.Add(nick, nick);

            foreach (var action in activeList)
            {
                // A command matches an action by its slot number text or by its exact name;
                // totalVotes rises once for each matching action.
                if (action.GetAltCommand().Equals(command) || action.GetName().Equals(command))
                {
                    totalVotes++;
                    action.AddVote();
                }
            }

            // All three bars are redrawn with each action's count against the running total.
            var twIndex = 0;
            foreach (var action in activeList)
            {
                twitchInteractionPanel.UpdateProgress(twIndex, action.GetVoteCount(), totalVotes);
                twIndex++;
            }
        }

        /// <summary>
        /// Destroys the panel and removes all four FrameCreator callbacks; unlike Disable, it runs
        /// whether or not IsInit is set.
        /// </summary>
        public void Destruct()
        {
            taskManager.Clean();

            if (twitchInteractionPanel != null)
            {
                twitchInteractionPanel.Destroy();
            }

            twitchInteractionPanel = null;

            FrameCreator.RemoveNormal(CheckReconection);
            FrameCreator.RemoveNormal(CheckConnectionFrame);
            FrameCreator.RemoveNormal(NewRoundController);
            FrameCreator.RemoveNormal(CheckRoundController);
        }

        public bool CheckConnection()
        {
            var res = true;

            // On failure, marks the controller disconnected and, if a panel exists, shows its
            // disconnected state.
            if (!CheckTwitchConnect())
            {
                if (twitchInteractionPanel != null)
                {
                    twitchInteractionPanel.SetDisconectedState();
                }

                connected = false;
                res = false;
            }
            return res;
        }

        public void CheckConnectionFrame()
        {
            // Rechecks at most once per 300 frames and re-initialises the IRC client on failure;
            // CheckReconection restarts rounds once the socket reports connected.
            if (Time.frameCount - lastConnectionCheck >= 300)
            {
                lastConnectionCheck = Time.frameCount;
                if (!CheckConnection())
                {
                    GameController.Instance.twitchIRC.Init();
                }
            }
        }

        public bool CheckTwitchConnect()
        {
            // Offline mode always counts as connected; otherwise the IRC socket's Connected flag
            // decides, and a missing socket or any exception counts as disconnected.
            if (offlineMode)
            {
                return true;
            }
            try
            {
                if (TwitchIRC.sock != null)
                {
                    return TwitchIRC.sock.Connected;
                }

                return false;
            }
            catch (Exception)
            {

            }
            return false;
        }

        public void HidePanel()
        {
            twitchInteractionPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Removes the callbacks and shows the panel's disabled state but keeps the panel; does
        /// nothing if Init never activated the feature.
        /// </summary>
        public void Disable()
        {
            if (!IsInit)
            {
                return;
            }
            FrameCreator.RemoveNormal(CheckReconection);
            FrameCreator.RemoveNormal(CheckConnectionFrame);
            FrameCreator.RemoveNormal(NewRoundController);
            FrameCreator.RemoveNormal(CheckRoundController);
            if (twitchInteractionPanel != null)
            {
                twitchInteractionPanel.SetDisabledState();
            }
        }
    }
}

/*
 * Runs the themed event quest screen. On load it chooses which quest to start on, initializes the
 * item manager, sets up the HUD and starts the time-left countdown that Update refreshes every
 * frame. It listens for the timed event ending and for reachability changes, and both re-check
 * whether the event is still accessible. Opening first shows the screen; when a reveal was
 * requested, the unlock sequence and a bounce of the time text run before the base opening
 * continues. Closing either wipes the screen or closes directly, depending on the last flow
 * action.
 */
using PocketPonies.QuestSystem;
using PocketPonies.ThemedEvent;
using PocketPonies.Utilities;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PocketPonies.QuestSystem
{
    public class EventQuestsScreenView : View
    {
        private const string TIME_LEFT_KEY = "INCENTIVIZED_ADS_TIME_LEFT";
        public const string BACK_ACTION_KEY = "BACK_ACTION_KEY";
        public const string PONY_ID_KEY = "PONY_ID_KEY";
        public const string REVEAL_NEXT_QUEST_KEY = "REVEAL_NEXT_QUEST";

        [SerializeField] private EventQuestsItemManager m_ItemManager;
        [SerializeField] private MultiShadowTextOutline m_TimeText;
        [SerializeField] private TransformBounce m_TimeBounce;

        private TimedEvent m_CurrentEvent;
        private TimeSpan m_PreviousTimespan;
        private EventQuest      m_CurrentQuest;

        /// <summary>
        /// Holds the localized, upper-cased "time left" prefix plus a trailing space, and is built
        /// in OnViewLoaded.
        /// </summary>
        private string m_TimeLeftString = string.Empty;

        #region MonoBehaviour
        protected override void Start()
        {
            base.Start();

            // Without a FlowManager instance, the screen bootstraps the services it needs itself
            // and opens with empty parameters.
            if (FlowManager.IsInstanceNull)
            {
                LocalizationManager.Instance.InitWithSavedLanguage();

                if (DataServerClient.IsInstanceNull)
                {
                    DataServerClient.Instance.Initialize("MyLittlePonyPocketPonies1.5.1", LocalizationManager.Instance.Language, null, DataServerClient.eDataServerCallbackMode.Single);
                }

                if (ConfigurationManager.IsInstanceNull)
                {
                    ConfigurationManager.Instance.Initialize();
                }

                // The self-assignment leaves the name unchanged; its only work is reading
                // CameraManager.Instance.
                CameraManager.Instance.name = CameraManager.Instance.name;
                SingletonComponent<EventQuestManager>.PrewarmInstance();

                OnViewLoaded(new Dictionary<string, object>());
                OpenView(new Dictionary<string, object>());
            }
        }

        private void Update()
        {
            UpdateTimeText();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            GameEvents.Unregister(GameEvent.TimedEventComplete, this);
            BudgeInternetReachability.Instance.UnRegisterCallback(OnEventAccessibilityChanged);
        }
        #endregion

        #region View
        public override void OnViewLoaded(Dictionary<string, object> parameters)
        {
            base.OnViewLoaded(parameters);

            CameraUtilities.ResetCamera();

            m_TimeLeftString = LocalizationManager.Instance.GetLocalizedString(TIME_LEFT_KEY).ToUpper() + " ";

            BottomHUDController.Instance.Hide(true, null);

            // The back button uses the caller's action key when one is given, and "GO_TO_MAP"
            // otherwise.
            if (parameters.ContainsKey(BACK_ACTION_KEY))
            {
                TopHUDController.Instance.Show(false, TopHUDBackButton.eState.Back, parameters[BACK_ACTION_KEY].ToString());
            }
            else
            {
                TopHUDController.Instance.Show(false, TopHUDBackButton.eState.Back, "GO_TO_MAP");
            }


            // A pony id takes precedence. If no quest rewards that pony, the index stays 0.
            // Without a pony id, the active quest's position in the list is used.
            int startIndex = 0;
            if (parameters.ContainsKey(PONY_ID_KEY))
            {
                ePocketPonyId ponyId = (ePocketPonyId)parameters[PONY_ID_KEY].ToString();
                for (int i = 0; i < EventQuestManager.Instance.EventQuests.Count; i++)
                {
                    if (EventQuestManager.Instance.EventQuests[i].PonyReward == ponyId)
                    {
                        startIndex = i;
                        break;
                    }
                }
            } else if (EventQuestManager.Instance.ActiveQuest != null)
            {
                startIndex = EventQuestManager.Instance.EventQuests.IndexOf(EventQuestManager.Instance.ActiveQuest);
            }

            if (parameters.ContainsKey(REVEAL_NEXT_QUEST_KEY))
            {
                // For a reveal, the time text is also put at its bounce start position, ready for
                // OnRevealDone.
                m_ItemManager.Initialize(true, startIndex);
                m_TimeBounce.Initialize();
            }
            else
            {
                m_ItemManager.Initialize(false, startIndex);
            }

            // The true argument is not read; the handler decides from
            // ThemedEventManager.IsAccessible.
            OnEventAccessibilityChanged(true);
            // Kept so StartClosingSequence can tell whether the active quest changed while this
            // screen was open.
            m_CurrentQuest = EventQuestManager.Instance.ActiveQuest;

            GameEvents.Register(GameEvent.TimedEventComplete, this);
            BudgeInternetReachability.Instance.RegisterCallback(OnEventAccessibilityChanged);

            QuestManager.Instance.ToggleProgressBanner(false);
        }

        public override void CloseView(Dictionary<string, object> parameters)
        {
            // Forwards the viewed pony as LAST_VIEWED_PONY_ID_KEY, converted from its stored
            // string form.
            if (m_Parameters.ContainsKey(PONY_ID_KEY))
            {
                parameters.Add("LAST_VIEWED_PONY_ID_KEY", (ePocketPonyId)m_Parameters[PONY_ID_KEY].ToString());
            }

            base.CloseView(parameters);
        }
        #endregion


        #region ViewSequences
        protected override void StartOpeningSequence()
        {
            SceneTransitionManager.Instance.ShowScreen(CheckForReveal);
        }

        protected override void StartClosingSequence()
        {
            // The wipe is skipped only when the next action opens the saddlebag ponies and the
            // active quest changed since load. Every other close wipes the screen first and then
            // runs the base closing.
            if (string.Compare(FlowManager.Instance.LastUsedActionKey, "OPEN_SADDLEBAG_PONIES") == 0 &&
                m_CurrentQuest != EventQuestManager.Instance.ActiveQuest)
            {
                base.StartClosingSequence();
            }
            else
            {
                SceneTransitionManager.Instance.ScreenWipeHide(base.StartClosingSequence);
            }
        }

        protected override void OnViewClosed()
        {
            base.OnViewClosed();
            m_ItemManager.ClearSharedMaterials();
            QuestManager.Instance.ToggleProgressBanner(true);
        }

        protected override void OnViewOpened()
        {
            base.OnViewOpened();
            // Fires the first-time event once; the flag is set first, so reopening the screen does
            // not fire it again.
            if (!ThemedEventProgression.HasSeenMapButtonFtux)
            {
                ThemedEventProgression.HasSeenMapButtonFtux = true;
                GameEvents.Fire(GameEvent.FTUX_ThemedEventButtonFired, this);
            }
        }
        #endregion

        #region Event Time Text
        private void OnEventAccessibilityChanged(bool isReachable)
        {
            if (ThemedEventManager.IsAccessible)
            {
                // When the event is accessible, the countdown follows the active themed timed
                // event. Otherwise it shows a fixed zero time and UpdateTimeText stops, because
                // m_CurrentEvent is null.
                m_CurrentEvent = Singleton<TimedEventManager>.Instance.GetActiveEventOfType(eTimedEvent.THEMED_EVENT);
                UpdateTimeText();
            }
            else
            {
                m_CurrentEvent = null;
                m_TimeText.UpdateText(LocalizationManager.Instance.GetLocalizedString(TIME_LEFT_KEY) + " 00:00");
            }
        }

        private void UpdateTimeText()
        {
            if (m_CurrentEvent != null && m_TimeText != null)
            {
                // Example: an end time 90 minutes ahead gives a span of 1:30:00. The text is
                // rewritten only when ShouldUpdateTime accepts the new span, and that span is
                // stored for the next comparison.
                TimeSpan timeSpan = m_CurrentEvent.EndDate - TimeUtilities.CurrentTime;

                if (TimeUtilities.ShouldUpdateTime(m_PreviousTimespan, timeSpan))
                {
                    m_PreviousTimespan = timeSpan;
                    m_TimeText.UpdateText(m_TimeLeftString + TimeUtilities.GetTimerString(m_PreviousTimespan));
                }
            }
        }

        private void TimedEventComplete(object sender, params object[] args)
        {
            // Only completion of the themed event type reacts; other timed events are ignored.
            if (args.Length > 0 && (args[0] as eTimedEvent) == eTimedEvent.THEMED_EVENT)
            {
                OnEventAccessibilityChanged(false);
            }
        }
        #endregion

        #region Reveal Next Quest
        /// <summary>
        /// ShowScreen calls this back once the screen is shown.
        /// </summary>
        private void CheckForReveal()
        {
            if (m_Parameters.ContainsKey(REVEAL_NEXT_QUEST_KEY))
            {
                m_ItemManager.StartUnlockingSequence(OnRevealDone);
            }
            else
            {
                base.StartOpeningSequence();
            }
        }

        private void OnRevealDone()
        {
            // After the unlock sequence, the time text bounces, and the base opening sequence runs
            // when the bounce finishes.
            m_TimeBounce.StartBounce(base.StartOpeningSequence, null);
        }
        #endregion
    }
}

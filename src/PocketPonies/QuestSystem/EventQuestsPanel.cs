/*
 * Draws one quest card and handles collecting its reward. Initialize stores the quest and the
 * caller's callbacks and hooks the four timeline CallbackEvents. It then lays out the background,
 * goal and reward in that order and applies the text and line colors. The quest's state picks the
 * look: a not-earned quest shows progress, an earned one shows a collect button, and a collected
 * one shows a stamp with faded text. Pressing collect marks the quest collected, pays the reward
 * and notifies the caller. The timeline callbacks then drive the currency hand-off, the pause, the
 * recoloring and the progress bar.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace PocketPonies.QuestSystem
{
    public class EventQuestsPanel : MonoBehaviour
    {
        /// <summary>
        /// Produces reward text such as "x   25" and progress text such as "3/5".
        /// </summary>
        private const string REWARD_NUMBER_FORMAT = "x   {0}";
        private const string RATIO_NUMBER_FORMAT = "{0}/{1}";

        /// <summary>
        /// Band positions in a ramp split into three equal bands; GetMultiColorRampColor turns them
        /// into the sprite's green channel.
        /// </summary>
        private const float PANEL_EARNED_COLOR_RAMP_INDEX = 1f;
        private const float PANEL_NOT_EARNED_COLOR_RAMP_INDEX = 0f;
        private const float PANEL_TOTAL_COLOR_RAMPS = 3f;

        /// <summary>
        /// Used only for collected quests: the text fades to 0.3 alpha, while the line stays more
        /// visible at about 0.75.
        /// </summary>
        private const float COLLECTED_TEXT_ALPHA = 0.3f;
        private const float COLLECTED_LINE_RENDERER_ALPHA = 0.7451f;

        [Header("Background")]
        [SerializeField] private BudgeSprite m_PanelSprite;
        [SerializeField] private GameObject m_ToggleRoot;
        [SerializeField] private Color m_EarnedColor;
        [SerializeField] private Color m_NotEarnedColor;

        [Header("Goal")]
        [SerializeField] private BoundedText m_Description;
        [SerializeField] private BudgeSprite m_QuestSprite;
        [SerializeField] private TextMesh	 m_RatioText;

        [Header("Reward")]
        [SerializeField] private BudgeSprite m_CompletedStamp;
        [SerializeField] private BoundedText m_RewardText;
        [SerializeField] private BudgeSprite m_RewardSprite;
        [SerializeField] private TextMeshPro m_RewardNumber;
        [SerializeField] private UIButton	 m_CollectButton;
       
        [SerializeField] private AlignToRenderer m_RewardSpriteAlign;
        [SerializeField] private LineRenderer m_Line;
        [SerializeField] private List<RewardLink> m_RewardLinks;

        [Header("VFX")]
        [SerializeField] private TimelineAnimationStarter  m_Director;
        [SerializeField] private Transform                 m_CurrencyAnchor;

        [SerializeField] private CallbackEvent             m_GiveCurrencyCallback;
        [SerializeField] private CallbackEvent             m_PauseTimelineCallback;
        [SerializeField] private CallbackEvent             m_SetColorCallback;
        [SerializeField] private CallbackEvent             m_ProgressBarCallback;

        private Quest                                      m_Quest;
        private Action<EventQuestsPanel>                   m_OnCollectButtonFired;
        private Action<EventQuestsPanel>                   m_GiveCurrencyAction;

        #region Properties
        public Quest	    Quest			      => m_Quest;
        public UIButton CollectButton             => m_CollectButton;
        public Vector3		CurrencyPosition      => m_CurrencyAnchor.position;
        public TimelineAnimationStarter Director  => m_Director;
        #endregion

        /// <summary>
        /// Every setup step below reads m_Quest, so it is stored first. The caller keeps
        /// panelMaterial between calls: the first panel that receives null builds the material, and
        /// later panels reuse that same instance.
        /// </summary>
        public void Initialize(Quest quest, Shader colorRampShader, Texture colorRampTexture, ref Material panelMaterial, Action<EventQuestsPanel> onCollectButtonFired, Action<EventQuestsPanel> giveCurrencyAction, Action updateProgressBar)
        {
            m_Quest                     = quest;
            m_OnCollectButtonFired      = onCollectButtonFired;
            m_GiveCurrencyAction        = giveCurrencyAction;

            m_GiveCurrencyCallback.OnEventTriggered   += GiveCurrency;
            m_PauseTimelineCallback.OnEventTriggered  += PauseTimeline;
            m_SetColorCallback.OnEventTriggered       += SetColors;
            m_ProgressBarCallback.OnEventTriggered    += updateProgressBar;

            SetupPanelSprite(colorRampShader, colorRampTexture, ref panelMaterial);
            SetupGoal();
            SetupReward();
            SetColors();
        }

        #region Setup
        private void SetupPanelSprite(Shader colorRampShader, Texture colorRampTexture, ref Material panelMaterial)
        {
            // The first call copies the sprite's current material and swaps in the ramp shader and
            // texture. Later calls only assign the shared instance.
            if (panelMaterial == null)
            {
                panelMaterial = new Material(m_PanelSprite.MeshRenderer.material);
                panelMaterial.shader = colorRampShader;
                panelMaterial.SetTexture("_RampTex", colorRampTexture);
            }

            m_PanelSprite.MeshRenderer.material = panelMaterial;
            m_PanelSprite.color = GetMultiColorRampColor(m_PanelSprite.color);
        }

        private Color GetMultiColorRampColor(Color startColor)
        {
            // Centres the value in its band. Earned or collected gives 1/3 + 1/6 = 0.5, so g =
            // 0.5. Not earned gives 0 + 1/6 ≈ 0.167, so g ≈ 0.833.
            startColor.g = 1f - Mathf.Clamp01((m_Quest.IsCollected || m_Quest.IsEarned ? PANEL_EARNED_COLOR_RAMP_INDEX : PANEL_NOT_EARNED_COLOR_RAMP_INDEX) / PANEL_TOTAL_COLOR_RAMPS + (PANEL_EARNED_COLOR_RAMP_INDEX / PANEL_TOTAL_COLOR_RAMPS / 2f));

            return startColor;
        }

        private void SetupGoal()
        {
            // Earned and collected quests show a full ratio such as "5/5" whatever CurrentTotal
            // is. Others show live progress such as "3/5".
            if (m_Quest.IsCollected || m_Quest.IsEarned)
            {
                m_RatioText.text = string.Format(RATIO_NUMBER_FORMAT, m_Quest.TotalRequirement, m_Quest.TotalRequirement);
            }
            else
            {
                m_RatioText.text = string.Format(RATIO_NUMBER_FORMAT, m_Quest.CurrentTotal, m_Quest.TotalRequirement);
            }

            if (m_Quest.IsCollected)
            {
                m_CollectButton.gameObject.SetActive(false);
            }
            else if (m_Quest.IsEarned)
            {
                // Only an earned but uncollected quest listens for the press. The ratio is hidden
                // here so the button takes its place, and OnCollectButtonFired shows it again.
                m_CollectButton.ButtonFiredResponse += OnCollectButtonFired;
                m_CollectButton.gameObject.SetActive(true);
                m_RatioText.gameObject.SetActive(false);
            }
            else
            {
                m_CollectButton.gameObject.SetActive(false);
            }

            m_Description.UpdateText(QuestManager.Instance.GetTitleText(m_Quest));
            m_QuestSprite.SwitchSprite(m_Quest.GoalIconName);
        }

        private void SetupReward()
        {
            m_RewardNumber.SetText(string.Format(REWARD_NUMBER_FORMAT, Quest.RewardAmount));

            // The first link whose currency name matches the reward type wins. With no match, the
            // default struct is used, with null names and all-zero colors.
            RewardLink rewardLink = new RewardLink();
            for(int i = 0; i < m_RewardLinks.Count; i++)
            {
                if (m_RewardLinks[i].RewardCurrencyName == m_Quest.RewardType.Name)
                {
                    rewardLink = m_RewardLinks[i];
                    break;
                }
            }
            m_RewardNumber.color        = rewardLink.TextColor;
            m_RewardNumber.outlineColor = rewardLink.OutlineColor;
            m_RewardSprite.SwitchSprite(rewardLink.RewardSpriteName);

            // A collected quest hides its reward art and keeps the stamp. Any other quest hides
            // the stamp, which OnCollectButtonFired turns on later.
            if (m_Quest.IsCollected)
            {
                m_RewardSprite.gameObject.SetActive(false);
                m_RewardNumber.gameObject.SetActive(false);
            }
            else
            {
                m_CompletedStamp.gameObject.SetActive(false);
            }
        }

        private void SetColors()
        {
            // The description uses only the earned or not-earned color, with no collected fade.
            m_Description.SetTextColor(m_Quest.IsCollected || m_Quest.IsEarned ? m_EarnedColor : m_NotEarnedColor);

            if (m_Quest.IsCollected)
            {
                // m_EarnedColor serves as a scratch value here. Its alpha is set to 0.3 for the
                // texts and then to 0.7451 for the line, and it goes back to 1 at the end so the
                // next call starts opaque.
                m_EarnedColor.a      = COLLECTED_TEXT_ALPHA;
                m_RatioText.color    = m_EarnedColor;
                m_RewardText.SetTextColor(m_EarnedColor);

                m_EarnedColor.a = COLLECTED_LINE_RENDERER_ALPHA;
                SetLineRendererColor(m_EarnedColor);
            }
            else
            {
                SetLineRendererColor(m_Quest.IsEarned ? m_EarnedColor : m_NotEarnedColor);
                m_RatioText.color = m_Quest.IsEarned ? m_EarnedColor : m_NotEarnedColor;
                m_RewardText.SetTextColor(m_Quest.IsEarned ? m_EarnedColor : m_NotEarnedColor);
            }

            // Runs on both branches, so the not-collected path leaves the alpha at 1 as well.
            m_EarnedColor.a = 1f;
        }

        private void SetLineRendererColor(Color color)
        {
            m_Line.startColor = color;
            m_Line.endColor	  = color;
        }
        #endregion

        #region Events
        private void OnCollectButtonFired()
        {
            // Unsubscribes first, so a second press cannot collect or pay the quest twice.
            m_CollectButton.ButtonFiredResponse -= OnCollectButtonFired;
            // Touch handling is switched off before the quest is collected and the caller is
            // notified.
            TouchManager.Instance.IsHandlingTouches = false;
            QuestManager.Instance.CollectQuest(m_Quest, true);

            GiveRewards();

            // Shows the stamp and the ratio. SetupGoal hid the ratio while the collect button was
            // shown.
            m_CompletedStamp.gameObject.SetActive(true);
            m_RatioText.gameObject.SetActive(true);

            if (m_OnCollectButtonFired != null)
            {
                m_OnCollectButtonFired(this);
            }
        }

        private void GiveRewards()
        {
            // A quest without a reward type pays nothing. It is still collected and stamped.
            if (m_Quest.RewardType != null)
            {
                Singleton<PocketPonyCurrencyManager>.Instance.GiveFunds(PocketPonyCurrencyManager.eCurrencyLocation.ThemedEventQuestReward, m_Quest.RewardAmount, m_Quest.RewardType);
            }
        }

        /// <summary>
        /// The timeline's give-currency callback calls this. Passing this panel lets the caller
        /// read CurrencyPosition and the Director.
        /// </summary>
        private void GiveCurrency()
        {
            if (m_GiveCurrencyAction != null)
            {
                m_GiveCurrencyAction(this);
            }
        }

        private void PauseTimeline()
        {
            // Fired from the timeline's pause callback, which holds the animation at that point.
            m_Director.Pause();
        }
        #endregion

        #region MonoBehaviour
        private void RefreshOnNextFrame()
        {
            // The panel may have been disabled during the frame it waited, and then it skips the
            // realign.
            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            m_RewardSpriteAlign.Realign();
        }

        private void OnEnable()
        {
            // Realigning waits one frame after each enable, not at once.
            DelayCall.ByOneFrame(RefreshOnNextFrame);
        }
        #endregion

        #region Members
        /// <summary>
        /// Inspector entries that map a reward currency name to the sprite and text colors shown
        /// for that reward.
        /// </summary>
        [Serializable]
        private struct RewardLink
        {
            public string RewardCurrencyName;
            public string RewardSpriteName;
            public Color TextColor;
            public Color OutlineColor;
        }

        #endregion
    }
}

/*
 * Builds one panel per event quest, stacked downward, and shifts the stack so a chosen quest sits
 * at the origin. When a reveal is asked for, that quest's panel starts hidden, and
 * StartUnlockingSequence later shows it and plays its director. The panels share one material
 * through a ref field, which ClearSharedMaterials destroys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PocketPonies.QuestSystem
{
    public class EventQuestsItemManager : MonoBehaviour
    {
        [SerializeField] private EventQuestsPanel m_PanelPrefab;
        [SerializeField] private Shader m_ColorRampShader;
        [SerializeField] private Texture m_ColorRampTexture;
        [SerializeField] private float m_PanelSpacing = 2f;

        private readonly List<EventQuestsPanel> m_Panels = new List<EventQuestsPanel>();
        /// <summary>
        /// Filled in by the panels through the ref argument and shared by all of them; null again
        /// after ClearSharedMaterials.
        /// </summary>
        private Material m_PanelMaterial;
        private int m_RevealIndex;

        public void Initialize(bool revealNextQuest, int startIndex)
        {
            List<EventQuest> quests = EventQuestManager.Instance.EventQuests;
            for (int i = 0; i < quests.Count; i++)
            {
                EventQuestsPanel panel = Instantiate(m_PanelPrefab);
                panel.name = quests[i].Id;
                panel.transform.parent = transform;
                // Panel i sits i spacings below the top; with spacing 2, the third quest (i = 2)
                // is at y = -4.
                panel.transform.localPosition = new Vector3(0f, -i * m_PanelSpacing, 0f);
                panel.Initialize(quests[i], m_ColorRampShader, m_ColorRampTexture, ref m_PanelMaterial, OnCollectButtonFired, null, null);
                m_Panels.Add(panel);
            }

            // Raising the container by startIndex spacings brings that panel to y = 0, e.g. index
            // 2 lifts it by 4.
            transform.localPosition = new Vector3(0f, startIndex * m_PanelSpacing, 0f);
            if (revealNextQuest)
            {
                m_RevealIndex = startIndex;
                // startIndex must be a valid quest index, or this throws
                // ArgumentOutOfRangeException.
                m_Panels[startIndex].gameObject.SetActive(false);
            }
        }

        public void StartUnlockingSequence(Action onDone)
        {
            // Uses the index saved by Initialize, which stays 0 when no reveal was set up.
            EventQuestsPanel panel = m_Panels[m_RevealIndex];
            panel.gameObject.SetActive(true);
            panel.Director.Play(onDone);
        }

        public void ClearSharedMaterials()
        {
            Destroy(m_PanelMaterial);
            m_PanelMaterial = null;
        }

        private void OnCollectButtonFired(EventQuestsPanel panel)
        {
            // Touch handling is switched back on when the panel's director calls back.
            panel.Director.Play(() => TouchManager.Instance.IsHandlingTouches = true);
        }
    }
}

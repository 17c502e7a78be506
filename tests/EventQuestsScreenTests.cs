/*
 * Drives the event quests screen through the flow and the player loop, starting from scenes or
 * from a bare flow. It checks where the list starts, how the countdown text behaves, the order of
 * the reveal steps, the first-visit FTUX, how rows render and collect, and what closing hands to
 * the next view. Open passes parameters to the view by key. Frames advances the loop so deferred
 * steps can run before each assertion. ProbeView stands in for the view opened on close and keeps
 * the parameters it received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PocketPonies;
using PocketPonies.QuestSystem;
using PocketPonies.ThemedEvent;
using PocketPonies.Utilities;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static World;

public class EventQuestsScreenTests
{
    /// <summary>
    /// Registered as the SaddlebagPonies scene by the closing test. The parameters go into a static
    /// field so the test can read them after the flow has swapped views.
    /// </summary>
    private class ProbeView : View
    {
        public static Dictionary<string, object> s_Parameters;

        public override void OnViewLoaded(Dictionary<string, object> parameters) => s_Parameters = parameters;
    }

    /// <summary>
    /// ToDictionary throws on a repeated key, so each key may be passed only once. The single frame
    /// afterwards lets the view finish loading before callers assert.
    /// </summary>
    private static void Open(params (string Key, object Value)[] parameters)
    {
        FlowManager.Instance.OpenView("EVENT_QUESTS", parameters.ToDictionary(p => p.Key, p => p.Value), false);
        Frames(1);
    }

    /// <summary>
    /// The item manager's local y is the list's scroll offset. The tests compare it with exact
    /// values such as 0, 2 and 6.
    /// </summary>
    private static float ListPosition => UnityEngine.Object.FindObjectOfType<EventQuestsItemManager>().transform.localPosition.y;

    [Fact]
    public void OpensThroughTheFlowWithOneRowPerQuestAndTheBackButtonGoingToTheMap()
    {
        Reset();
        Load(Program.BOOT_SCENE);

        // Four panels means one row for each of the four quests in the test data, EQ_1 to EQ_4.
        Assert.Equal(4, UnityEngine.Object.FindObjectsOfType<EventQuestsPanel>().Length);
        Assert.False(BottomHUDController.Instance.gameObject.activeSelf);
        Assert.Null(Find("ProgressBanner"));
        Tap("BackButton");
        Frames(1);
        Assert.Equal("GO_TO_MAP", FlowManager.Instance.LastUsedActionKey);
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
        Assert.NotNull(Find("ProgressBanner"));
    }

    [Fact]
    public void TheListStartsAtThePonyQuestElseAtTheActiveQuest()
    {
        // With EQ_1 collected, the list opens at the next active quest (y 2). A pony id parameter
        // overrides this and moves the list to that pony's quest: y 6 for RIBBON_SPARK and y 0 for
        // CLOVER_BLOOM.
        Reset("EQ_1_Collected = True");
        Load(Program.BOOT_SCENE);
        Assert.Equal(2f, ListPosition);

        Open((EventQuestsScreenView.PONY_ID_KEY, "RIBBON_SPARK"));
        Assert.Equal(6f, ListPosition);
        Open((EventQuestsScreenView.PONY_ID_KEY, "CLOVER_BLOOM"));
        Assert.Equal(0f, ListPosition);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheTimeLeftReadsZeroWhenOfflineOrOnceTheEventEnds(bool offline)
    {
        Reset();
        Load(Program.EVENT_QUESTS_SCENE);
        // The online countdown shows days, then hours, minutes and seconds, each as two digits.
        Assert.Matches(@"^TIME LEFT \d+d \d\d:\d\d:\d\d$", Text("TimeText/Text"));

        // Either branch should lead to the same fixed zero text. Going offline and setting the
        // event's end to now are two separate routes to it.
        if (offline)
            Application.internetReachability = NetworkReachability.NotReachable;
        else
            Singleton<TimedEventManager>.Instance.Events[0].End = DateTime.UtcNow.ToString("o");
        // Two frames give the screen time to notice the change and redraw.
        Frames(2);

        // The zero text uses different casing and a shorter format than the live countdown matched
        // above.
        Assert.Equal("Time left 00:00", Text("TimeText/Text"));
    }

    [Fact]
    public void TheTimerRedrawsOnlyWhenTheShownValueChanges()
    {
        // Going from 5.2 s to 5.9 s needs no redraw, but going from 5.2 s to 4.9 s does. A change
        // inside the same whole second is therefore ignored.
        Assert.False(TimeUtilities.ShouldUpdateTime(TimeSpan.FromSeconds(5.2), TimeSpan.FromSeconds(5.9)));
        Assert.True(TimeUtilities.ShouldUpdateTime(TimeSpan.FromSeconds(5.2), TimeSpan.FromSeconds(4.9)));
        Assert.Equal("1d 02:03:04", TimeUtilities.GetTimerString(new TimeSpan(1, 2, 3, 4)));
        // Negative spans clamp to a zero timer rather than showing a minus sign.
        Assert.Equal("00:00:00", TimeUtilities.GetTimerString(TimeSpan.FromSeconds(-3)));
    }

    [Fact]
    public void RevealingRunsTheUnlockThenTheTimeBounceAndOnlyThenFinishesOpening()
    {
        Reset();
        // The flow and localization are set up directly rather than through the boot scene. Only
        // the reveal-driven opening is then under test.
        FlowManager.Instance.Initialize("Flow", "EVENT_QUESTS");
        LocalizationManager.Instance.InitWithSavedLanguage();
        Open((EventQuestsScreenView.REVEAL_NEXT_QUEST_KEY, true));
        var bounce = UnityEngine.Object.FindObjectOfType<TransformBounce>();

        // The unlocked row exists straight after the open. The bounce starts one frame later, and
        // the FTUX flag is set one frame after that, once the bounce has finished.
        Assert.NotNull(Find("EQ_1"));
        Assert.False(bounce.IsUpdating);
        Frames(1);
        Assert.True(bounce.IsUpdating);
        Assert.False(ThemedEventProgression.HasSeenMapButtonFtux);
        Frames(1);
        Assert.True(ThemedEventProgression.HasSeenMapButtonFtux);
    }

    [Fact]
    public void TheFirstOpeningFiresTheFtuxOnceAndPlaysTheVoiceOver()
    {
        Reset();
        // The first visit plays the voice-over and sets the FTUX flag. The second visit finds the
        // flag set and stays silent.
        Assert.Contains("AudioSource plays UPSELL_COLLECTION_2", Log(() => Load(Program.EVENT_QUESTS_SCENE)));
        Assert.True(ThemedEventProgression.HasSeenMapButtonFtux);
        Assert.DoesNotContain("UPSELL_COLLECTION_2", Log(() => Load(Program.EVENT_QUESTS_SCENE)));
    }

    [Fact]
    public void ARowShowsItsQuestAndCollectingAnEarnedQuestPaysItsReward()
    {
        // The save gives EQ_2 partial progress and marks EQ_4 as collected. EQ_1 is left ready to
        // collect.
        Reset("EQ_1_Progress = 7; EQ_2_Progress = 4; EQ_4_Collected = True");
        SceneManager.Register("Rows", () =>
        {
            // A bare screen object in a custom scene skips the flow entirely.
            new GameObject("EventQuestsScreen").AddComponent<EventQuestsScreenView>();
            var items = UnityEngine.Object.FindObjectOfType<EventQuestsItemManager>();
            // The panel prefab is private, so its reward links are overwritten through reflection.
            // Only the gem currency gets a link, with green text: r and b default to 0.
            JsonUtility.FromJsonOverwrite(@"{""m_RewardLinks"": [ { ""RewardCurrencyName"": ""GemCurrencyManager"", ""RewardSpriteName"": ""gem"",
                ""TextColor"": { ""g"": 1, ""a"": 1 } } ] }", typeof(EventQuestsItemManager).GetField("m_PanelPrefab", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(items));
        });
        Load("Rows");

        Assert.Equal("4/10", Text("EQ_2/RatioText"));
        Assert.Equal("Pick 10 apples", Text("EQ_2/Description/Text"));
        Assert.Equal("icon_apple", Find("EQ_2/QuestSprite").GetComponent<BudgeSprite>().SpriteName);
        var reward = Find("EQ_2/RewardNumber").GetComponent<TMPro.TextMeshPro>();
        // The reward count is written as "x", three spaces, then the amount.
        Assert.Equal("x   20", reward.text);
        Assert.Equal(1f, reward.color.g);
        Assert.Equal("gem", Find("EQ_2/RewardSprite").GetComponent<BudgeSprite>().SpriteName);
        // EQ_1's row gets no sprite name, because only gems have a link here.
        Assert.Null(Find("EQ_1/RewardSprite").GetComponent<BudgeSprite>().SpriteName);
        Assert.Null(Find("EQ_2/CollectButton"));
        Assert.Null(Find("EQ_2/CompletedStamp"));
        Assert.Equal("2/2", Text("EQ_4/RatioText"));
        Assert.NotNull(Find("EQ_4/CompletedStamp"));
        Assert.Null(Find("EQ_4/RewardNumber"));
        // Before collecting, EQ_1 shows a collect button but no ratio. Collecting it swaps in the
        // stamp and a "3/3" ratio.
        Assert.Null(Find("EQ_1/RatioText"));

        Tap("EQ_1/CollectButton");

        Assert.True(EventQuestManager.Instance.EventQuests[0].IsCollected);
        Assert.Equal(100, BitCurrencyManager.Balance);
        Assert.NotNull(Find("EQ_1/CompletedStamp"));
        Assert.Equal("3/3", Text("EQ_1/RatioText"));
        // Touch handling is off while the collect runs and comes back on the next frame.
        Assert.False(TouchManager.Instance.IsHandlingTouches);
        Frames(1);
        Assert.True(TouchManager.Instance.IsHandlingTouches);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ClosingHandsOnThePonyIdWipesUnlessTheActiveQuestChangedAndReleasesTheMaterial(bool questChanged)
    {
        // The boot scene is loaded first so that the flow can route the back action to the probe
        // view.
        Reset("EQ_1_Progress = 3");
        Load(Program.BOOT_SCENE);
        SceneManager.Register("SaddlebagPonies", () => new GameObject().AddComponent<ProbeView>());
        Open((EventQuestsScreenView.PONY_ID_KEY, "LANTERN_GLOW"), (EventQuestsScreenView.BACK_ACTION_KEY, "OPEN_SADDLEBAG_PONIES"));
        // The material is captured before closing so the test can check afterwards that it was
        // released.
        Material material = Find("EQ_1/PanelSprite/MeshRenderer").GetComponent<MeshRenderer>().material;
        // Any wipe already present is hidden. The later Find can then only see a wipe created by
        // closing.
        Find("Wipe")?.SetActive(false);
        if (questChanged)
        {
            Tap("EQ_1/CollectButton");
            Frames(1);
        }

        Tap("BackButton");

        Assert.True(material == null);
        // A wipe appears on close only when the active quest stayed the same.
        Assert.Equal(!questChanged, Find("Wipe") != null);
        Frames(1);
        // After one frame, the next view has received the pony id under LAST_VIEWED_PONY_ID_KEY.
        Assert.Equal("LANTERN_GLOW", ProbeView.s_Parameters["LAST_VIEWED_PONY_ID_KEY"].ToString());
    }
}

/*
 * Tests how the store utilities derive pony lock states, the paid-user status, pony packs, sales
 * and purchase payouts from the store and the save. Start resets the world, then replays purchases
 * before the game initializer runs, so initialization sees them as already held. Unlocked joins
 * the unlocked pony ids in the order they are returned, so order matters in its assertions.
 * Progression reads a pony's level and fatigue state.
 */
using System.Linq;
using PocketPonies;
using PocketPonies.MysteryBoxes;
using PocketPonies.Utilities;
using TelraTia.Initialization;
using TelraTia.UnityIAP;
using UnityEngine;
using Xunit;
using static World;

public class StoreUtilitiesTests
{
    private static Store Store => SingletonComponent<Store>.Instance;

    private static void Start(string save = null, params string[] bought)
    {
        Reset(save);
        foreach (string id in bought)
            Store.Purchase(id);
        Resources.Load<GameInitializer>("Initialization/GameInitializer").Initialize();
    }

    /// <summary>
    /// Each id is cast to string, so an empty result gives "" rather than null.
    /// </summary>
    private static string Unlocked => string.Join(",", StoreUtilities.GetUnlockedPonies().Select(p => (string)p));
    private static PocketPonyProgression Progression(string pony) => Singleton<PocketPonyProgressionManager>.Instance.GetPonyProgression((ePocketPonyId)pony);

    [Fact]
    public void ANewGameUnlocksOnlyBoughtClassicPoniesAndReloadingMergesEveryPurchase()
    {
        // At the first initialization, only the classic bundle's two ponies unlock. COPPER_KETTLE
        // is bought but stays locked until the reload below.
        Start(null, "CLASSIC_BUNDLE", "COPPER_KETTLE");
        Assert.Equal("BLUEBELL_DASH,CLOVER_BLOOM", Unlocked);

        // Reloading merges every purchase: it unlocks COPPER_KETTLE and records it as unboxed in
        // the save.
        StoreUtilities.ReloadLockStates();
        Assert.Equal("BLUEBELL_DASH,CLOVER_BLOOM,COPPER_KETTLE", Unlocked);
        Assert.True(SaveManager.Instance.Load("COPPER_KETTLE_IsUnboxed", false));
        // The pony count text now shows 3 of 5 ponies unlocked.
        Assert.Equal("3/5", Find("PonyCountText").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void ASavedGameLoadsTheUnboxedPoniesAndDuringFtuxOnlyTheFtuxList()
    {
        // With a save, the unboxed flags decide the unlocks, and the classic ponies come back as
        // locked upsell ponies.
        Start("COPPER_KETTLE_IsUnboxed = True; LANTERN_GLOW_IsUnboxed = True");
        Assert.Equal("COPPER_KETTLE,LANTERN_GLOW", Unlocked);
        Assert.Equal("BLUEBELL_DASH,CLOVER_BLOOM", string.Join(",", StoreUtilities.GetLockedUpsellPonies().Select(p => (string)p)));
        StoreUtilities.LockPony((ePocketPonyId)"COPPER_KETTLE");
        StoreUtilities.DEBUG_UnlockPony((ePocketPonyId)"PEBBLE_SONG");
        // Locking removes COPPER_KETTLE, and the debug unlock adds PEBBLE_SONG ahead of
        // LANTERN_GLOW in the returned order.
        Assert.Equal("PEBBLE_SONG,LANTERN_GLOW", Unlocked);

        // While the collection is in FTUX, only the pony named in FTUX_IsUnboxed counts, even
        // though the save also marks COPPER_KETTLE as unboxed.
        Start("COPPER_KETTLE_IsUnboxed = True; IsCollectionInFTUX = True; FTUX_IsUnboxed = PEBBLE_SONG");
        Assert.Equal("PEBBLE_SONG", Unlocked);
        // After Reset, no pony is unlocked.
        StoreUtilities.Reset();
        Assert.Equal("", Unlocked);
    }

    [Fact]
    public void UnlockingDuringFtuxRecordsThePonyOnceAndShowsItsThemedDiorama()
    {
        Start("IsCollectionInFTUX = True");
        // The repeated unlock must not record LANTERN_GLOW a second time. The purchased unlock
        // must not replace it, which leaves the FTUX entry as exactly "LANTERN_GLOW".
        StoreUtilities.UnlockPony((ePocketPonyId)"LANTERN_GLOW");
        StoreUtilities.UnlockPony((ePocketPonyId)"LANTERN_GLOW");
        StoreUtilities.UnlockPony((ePocketPonyId)"COPPER_KETTLE", isPurchased: true);

        Assert.Equal("LANTERN_GLOW", SaveManager.Instance.Load("FTUX_IsUnboxed", ""));
        // Unlocking a festival pony adds its themed diorama after the two others.
        Assert.Equal("MEADOW,ORCHARD,FESTIVAL", string.Join(",", eSaddlebagDiorama.DioramaOrderList));
    }

    [Fact]
    public void CompletingADioramaPaysPerPonyLevelsItsPoniesAndClearsFatigue()
    {
        Start();
        // Only COPPER_KETTLE starts fatigued, which is what makes the two ForceFatigue checks
        // below differ.
        Progression("COPPER_KETTLE").Fatigue = 2;
        // Two reward unlocks give the classic ponies and raise gems from 0 to 4. Two more unlocks
        // raise them to 8.
        StoreUtilities.UnlockNextRewardPony(eMysteryBoxType.STANDARD);
        StoreUtilities.UnlockNextRewardPony(eMysteryBoxType.STANDARD);
        Assert.Equal("BLUEBELL_DASH,CLOVER_BLOOM", Unlocked);
        Assert.Equal(4, GemCurrencyManager.Balance);
        StoreUtilities.UnlockPony((ePocketPonyId)"COPPER_KETTLE");
        StoreUtilities.UnlockPony((ePocketPonyId)"PEBBLE_SONG");

        Assert.Equal(8, GemCurrencyManager.Balance);
        Assert.Equal(160, BitCurrencyManager.Balance);
        // PEBBLE_SONG reaches level 2 from completing the diorama.
        Assert.Equal(2, Progression("PEBBLE_SONG").Level);
        // Completing the diorama clears COPPER_KETTLE's fatigue but leaves it forced to fatigue,
        // because it was fatigued before. PEBBLE_SONG was not, so it is not forced.
        Assert.False(Progression("COPPER_KETTLE").IsFatigued);
        Assert.True(Progression("COPPER_KETTLE").ForceFatigue);
        Assert.False(Progression("PEBBLE_SONG").ForceFatigue);
    }

    [Fact]
    public void AUserIsPaidOnceTheStoreHoldsAPurchase()
    {
        Start();
        // The user counts as Trial until the store holds any purchase. A small bit pack is enough
        // to make the user Paid.
        Assert.Equal("Trial", StoreUtilities.TelemetryUserType);
        Store.Purchase("BITS_PACK_SMALL");
        Assert.True(StoreUtilities.IsPaidUser());
        Assert.Equal("Paid", StoreUtilities.TelemetryUserType);
    }

    [Fact]
    public void PonyPacksAndSales()
    {
        Start();
        // A single-pony pack has the pony's own id, classic ponies map to the bundle, and
        // LANTERN_GLOW has no pack.
        Assert.Equal("COPPER_KETTLE", StoreUtilities.GetPonyPack((ePocketPonyId)"COPPER_KETTLE").ID);
        Assert.Equal("CLASSIC_BUNDLE", StoreUtilities.GetPonyPack((ePocketPonyId)"CLOVER_BLOOM").ID);
        Assert.Null(StoreUtilities.GetPonyPack((ePocketPonyId)"LANTERN_GLOW"));
        Store.Purchase("CLASSIC_BUNDLE");
        // Every character pack counts as purchased only once both packs are held.
        Assert.False(StoreUtilities.AreAllCharacterPacksPurchased());
        Store.Purchase("COPPER_KETTLE");
        Assert.True(StoreUtilities.AreAllCharacterPacksPurchased());

        var packs = Singleton<StorePacks>.Instance;
        // The flags below are set together so that each flip after the first check brings exactly
        // one sale into effect.
        Store.GetProduct("BITS_PACK_SMALL").IsOnSale = true;
        packs.BoostPacks[0].IsOnSale = true;
        SaveManager.Instance.Save("ChallengePrepBoostFTUX", true);
        packs.MysteryBoxPacks[0].IsOnSale = true;
        // All three sales are set, yet the check fails. The loose product sale, the boost pack
        // (blocked while the ChallengePrepBoostFTUX flag is saved) and the mystery box (not
        // required) all stay out.
        Assert.False(StoreUtilities.HasPackOnSale());
        Singleton<PocketPonyDataManager>.Instance.RequiresMysteryBoxPurchase = true;
        // A mystery box sale counts once a mystery box purchase is required.
        Assert.True(StoreUtilities.HasPackOnSale());
        Singleton<PocketPonyDataManager>.Instance.RequiresMysteryBoxPurchase = false;
        SaveManager.Instance.Save("ChallengePrepBoostFTUX", false);
        // Clearing the FTUX flag lets the boost pack sale count.
        Assert.True(StoreUtilities.HasPackOnSale());
        packs.BoostPacks[0].IsOnSale = false;
        packs.BitPacks[0].IsOnSale = true;
        // A bit pack sale counts on its own.
        Assert.True(StoreUtilities.HasPackOnSale());
        packs.BitPacks[0].IsOnSale = false;
        // A sale on a character pack's store product also counts.
        Store.GetProduct("COPPER_KETTLE").IsOnSale = true;
        Assert.True(StoreUtilities.HasPackOnSale());
    }

    [Fact]
    public void PurchasesPayTheirPacksAndARestoreOnlyUnlocksAgain()
    {
        Start();
        Store.Purchase("LIMITED_TIME_OFFER_1");
        // The limited-time offer pays 1000 bits and 100 gems, stops the timed pack timer and
        // empties the offer list.
        Assert.Equal(1000, BitCurrencyManager.Balance);
        Assert.Equal(100, GemCurrencyManager.Balance);
        Assert.False(Singleton<UpsellUtilities>.Instance.IsTimedPackTimerRunning);
        Assert.Empty(Singleton<LimitedTimeOfferManager>.Instance.LimitedTimeOffers);

        Store.Purchase("CLASSIC_BUNDLE");
        Assert.Equal("BLUEBELL_DASH,CLOVER_BLOOM", Unlocked);
        // The classic bundle adds 24 gems to the 100 from the offer, giving 124. It also adds 2 HP
        // boosts and 1 projectile boost.
        Assert.Equal("124", Find("GemUIController/AmountText").GetComponent<TextMesh>().text);
        Assert.Equal(2, BoostCurrencyManager.GetBalance(eBoostType.HP));
        Assert.Equal(1, BoostCurrencyManager.GetBalance(eBoostType.PROJECTILE));

        StoreUtilities.LockPony((ePocketPonyId)"CLOVER_BLOOM");
        // A restore unlocks CLOVER_BLOOM again but does not pay the boosts a second time, so HP
        // stays at 2.
        Store.RestorePurchases();
        Assert.Equal("BLUEBELL_DASH,CLOVER_BLOOM", Unlocked);
        Assert.Equal(2, BoostCurrencyManager.GetBalance(eBoostType.HP));
    }
}

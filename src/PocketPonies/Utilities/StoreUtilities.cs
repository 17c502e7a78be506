/*
 * Tracks which ponies the player has unlocked, stores that state per pony through the save
 * manager, and reacts to store purchases by unlocking pack ponies and granting currency and
 * boosts. A static dictionary caches each pony's unlocked flag. Until InitializePonyLockState
 * fills it, every pony reads as locked. While the collection is in FTUX, a separate list of string
 * ids decides unlock state instead. Unlocks go through UnlockPony to SetPonyUnboxed, which updates
 * the cache and the save together, then run diorama checks that can grant rewards. Store purchase
 * and restore events reach OnPonyPackPurchased once InitializeStoreCallbacks has subscribed them.
 */
using TelraTia.PackDefinitionModule;
using TelraTia.UnityIAP;
using TelraTia.UnityIAP.Products;
using PocketPonies.MysteryBoxes;
using PocketPonies.MysteryBoxes.Probabilities;
using System;
using System.Collections.Generic;

namespace PocketPonies.Utilities
{
  public static class StoreUtilities
  {
    public static string TelemetryUserType
    {
      get
      {
        // The label depends only on whether any store product has been bought. It does not depend
        // on pony unlock state.
        return IsPaidUser() ? "Paid" : "Trial";
      }
    }

    public static bool IsPaidUser()
    {
      return StoreUtility.IsAnyProductPurchased();
    }

    /// <summary>
    /// Unlike IsPonyUnboxed, the answer depends on the FTUX phase. During FTUX, a pony unlocked in
    /// the dictionary still reads as locked unless its id string is also in the FTUX list.
    /// </summary>
    public static bool IsPonyUnlocked(ePocketPonyId ponyId)
    {
      // During FTUX only ponies in the FTUX list count as unlocked
      if (Singleton<MysteryBoxProbabilityManager>.Instance.IsCollectionInFTUX)
        return m_UnlockedFTUXPonies.Contains((string)ponyId);

      return IsPonyUnboxed(ponyId);
    }

    public static void InitializeStoreCallbacks()
    {
      // C# events keep every added handler, so each call to this method subscribes the handlers
      // once more.
      Store.PurchaseSucceeded += OnPurchaseSucceeded;
      Store.PurchaseRestoreSucceeded += OnPurchaseRestoreSucceeded;
    }

    public static void InitializePonyLockState()
    {
      // Clearing first lets this run again, as Reset does, without Add throwing on keys already
      // present.
      m_PonyUnlockedState.Clear();

      ePocketPonyId pony;
      bool isUnlocked;
      // For a new game, saved flags are ignored, so only a purchased classic pack can make a pony
      // start unlocked. For an existing game, the saved flag is ORed with the purchase check.
      if (SaveManager.Instance.IsNewGame)
      {
        for (int index = 0; index < ePocketPonyId.ALL.Count; ++index)
        {
          pony = ePocketPonyId.ALL[index];
          // Registers each pony's key, for example the pony id followed by "_IsUnboxed", before
          // anything is saved under it.
          SaveManager.Instance.AddCloudKey(string.Format(IS_PONY_UNBOXED, pony), true);

          isUnlocked = false;

          // Classic ponies are unlocked when their pack has been purchased
          if (ePocketPonyId.ALL_CLASSIC.Contains(pony))
          {
            isUnlocked |= IsPonyPurchased(pony);
          }

          m_PonyUnlockedState.Add(pony, isUnlocked);
        }
      }
      else
      {
        for (int index = 0; index < ePocketPonyId.ALL.Count; ++index)
        {
          pony = ePocketPonyId.ALL[index];
          SaveManager.Instance.AddCloudKey(string.Format(IS_PONY_UNBOXED, pony), true);

          isUnlocked = SaveManager.Instance.Load(string.Format(IS_PONY_UNBOXED, pony), false);

          // Classic ponies are unlocked when their pack has been purchased
          if (ePocketPonyId.ALL_CLASSIC.Contains(pony))
          {
            isUnlocked |= IsPonyPurchased(pony);
          }

          m_PonyUnlockedState.Add(pony, isUnlocked);
        }
      }

      // Load FTUX ponies
      SaveManager.Instance.AddCloudKey(string.Format(IS_PONY_UNBOXED, FTUX_PONIES), false);
      // A missing key yields an empty string, which is passed to StringToList as the saved FTUX
      // list.
      string ftuxList = SaveManager.Instance.Load(string.Format(IS_PONY_UNBOXED, FTUX_PONIES), string.Empty);
      m_UnlockedFTUXPonies = SaveUtilities.StringToList(ftuxList);
    }

    public static void ReloadLockStates()
    {
      for (int index = 0; index < ePocketPonyId.ALL.Count; ++index)
      {
        // Purchase is ORed in, so a bought pony stays unlocked even if its saved flag is false.
        // SetPonyUnboxed then writes that result back to the save.
        bool isUnlocked = SaveManager.Instance.Load(string.Format(IS_PONY_UNBOXED, ePocketPonyId.ALL[index]), false) || IsPonyPurchased(ePocketPonyId.ALL[index]);
        SetPonyUnboxed(ePocketPonyId.ALL[index], isUnlocked);
      }

      // The FTUX list is not reloaded here; only the per-pony flags and the HUD count are
      // refreshed.
      SingletonComponent<TopHUDController>.Instance.UpdatePonyCount();
    }

    public static void Reset()
    {
      // Reset FTUX
      {
        m_UnlockedFTUXPonies.Clear();
        // Saves the emptied list before InitializePonyLockState runs, so the reload there reads
        // back an empty FTUX list. Per-pony saved flags are not cleared here.
        SaveManager.Instance.Save(string.Format(IS_PONY_UNBOXED, FTUX_PONIES), SaveUtilities.ListToString(m_UnlockedFTUXPonies));
      }

      InitializePonyLockState();
    }

    public static List<ePocketPonyId> GetUnlockedPonies()
    {
      List<ePocketPonyId> list = new List<ePocketPonyId>();

      // Only ALL_AVAILABLE is scanned, so ponies in ALL but not in that set never appear, even
      // when unlocked.
      foreach (ePocketPonyId pony in ePocketPonyId.ALL_AVAILABLE)
      {
        if (IsPonyUnlocked(pony))
          list.Add(pony);
      }

      return list;
    }

    public static List<ePocketPonyId> GetLockedUpsellPonies()
    {
      List<ePocketPonyId> list = new List<ePocketPonyId>();

      foreach (ePocketPonyId ponyId in ePocketPonyId.ALL_AVAILABLE)
      {
        // Ponies on the upsell exclusion list are left out even when locked.
        if (!ePocketPonyId.UpsellExclusionList.Contains(ponyId) && !IsPonyUnlocked(ponyId))
          list.Add(ponyId);
      }

      return list;
    }

    public static void UnlockNextRewardPony(eMysteryBoxType boxType)
    {
      // Set probability manager to next reward to be sure that no future rolls chance mid unboxing
      Singleton<MysteryBoxProbabilityManager>.Instance.SetNextRewardAsRanking();

      PocketPonyData ponyData = Singleton<MysteryBoxProbabilityManager>.Instance.GetNextReward(boxType);
      UnlockPony(ponyData.PonyId);
      // The reward is reported as given only after UnlockPony has saved it and run the diorama
      // checks.
      Singleton<MysteryBoxProbabilityManager>.Instance.OnRewardGiven(boxType);
    }

    /// <summary>
    /// Call after purchasing pony from MBX or store,
    /// as ponies will be force unlocked if they are not.
    /// </summary>
    public static void UnlockPony(ePocketPonyId ponyId, bool isPurchased = false)
    {
      // Store-bought ponies skip the FTUX list. The Contains check keeps the list free of
      // duplicates, and the whole list is re-saved on each addition.
      if (!isPurchased && Singleton<MysteryBoxProbabilityManager>.Instance.IsCollectionInFTUX && !m_UnlockedFTUXPonies.Contains((string)ponyId))
      {
        m_UnlockedFTUXPonies.Add((string)ponyId);
        SaveManager.Instance.Save(string.Format(IS_PONY_UNBOXED, FTUX_PONIES), SaveUtilities.ListToString(m_UnlockedFTUXPonies));
      }

      // Runs whether or not the pony was already unlocked, so the diorama checks below repeat on
      // every call.
      StoreUtilities.SetPonyUnboxed(ponyId, true);
      StoreUtilities.UpdateDioramaStatus(ponyId);
    }

    /// <summary>
    /// DO NOT CALL THIS IN PRODUCTION. Calling this will outright unlock a pony.
    /// </summary>
    public static void DEBUG_UnlockPony(ePocketPonyId ponyId)
    {
      // Skips the FTUX list and the diorama checks that UnlockPony performs.
      StoreUtilities.SetPonyUnboxed(ponyId, true);
    }

    /// <summary>
    /// DO NOT CALL THIS IN PRODUCTION. Calling this will outright lock a pony.
    /// </summary>
    public static void LockPony(ePocketPonyId ponyId)
    {
      // Only the cache and the per-pony save change; the FTUX list keeps the id, so IsPonyUnlocked
      // can still report true during FTUX.
      StoreUtilities.SetPonyUnboxed(ponyId, false);
    }

    public static bool AreAllCharacterPacksPurchased()
    {
      // Every non-consumable product is treated as a pony pack. An empty list gives true.
      IList<NonConsumableStoreProduct> ponyPacks = SingletonComponent<Store>.Instance.GetProductsOfType<NonConsumableStoreProduct>();

      foreach (NonConsumableStoreProduct ponyPack in ponyPacks)
      {
        if (!ponyPack.IsPurchased)
          return false;
      }

      return true;
    }

    /// <summary>
    /// Get the pony product pack.
    /// </summary>
    public static StoreProduct GetPonyPack(ePocketPonyId ponyId)
    {
      // A product whose id equals the pony id takes priority over a bundle that contains the pony.
      StoreProduct productPack = SingletonComponent<Store>.Instance.GetProduct((string)ponyId);
      if (productPack != null)
        return productPack;
      else
      {
        // Check if pony is a part of a pack bundle
        Pack pack = Singleton<PackDefinition>.Instance.GetPackForItem((string)ponyId, false);
        // Returns the bundle's product looked up by pack name. That lookup can itself be null, in
        // which case the method returns null just as it does when no pack is found.
        if (pack != null)
          return SingletonComponent<Store>.Instance.GetProduct(pack.Name);
      }

      return null;
    }

    /// <summary>
    /// Checks if any store product of any type is on sale.
    /// </summary>
    public static bool HasPackOnSale()
    {
      IList<StoreProduct> productPacks = SingletonComponent<Store>.Instance.Products;

      // Ponies
      for (int index = 0; index < productPacks.Count; ++index)
      {
        // A product counts only if it both shows discounts and is on sale; the first such product
        // returns true immediately.
        if (productPacks[index].ShouldDisplayDiscounts && productPacks[index].IsOnSale)
          return true;
      }

      // Bit and boosts
      bool isOnSale = BitStorePack.AreOnSale;
      // Boost sales are ignored while ChallengePrepBoostFTUX is set.
      isOnSale |= !SaveManager.Instance.ChallengePrepBoostFTUX && BoostStorePack.AreOnSale;

      // Only consider boxes on sale if they're active
      isOnSale |= ((Singleton<PocketPonyDataManager>.Instance.RequiresMysteryBoxPurchase) && MysteryBoxStorePack.AreOnSale);

      return isOnSale;
    }

    /// <summary>
    /// Checks if a pony is unlocked and has been unboxed.
    /// </summary>
    static bool IsPonyUnboxed(ePocketPonyId ponyId)
    {
      // Ponies with no entry read as locked rather than throwing.
      if (m_PonyUnlockedState.ContainsKey(ponyId))
      {
        return m_PonyUnlockedState[ponyId];
      }

      return false;
    }

    /// <summary>
    /// Set pony as unlocked and already unboxed.
    /// </summary>
    static void SetPonyUnboxed(ePocketPonyId ponyId, bool isUnboxed)
    {
      if (!m_PonyUnlockedState.ContainsKey(ponyId))
      {
        // Adds the key when missing so the indexer assignment below always has an entry to
        // overwrite.
        m_PonyUnlockedState.Add(ponyId, false);
      }

      m_PonyUnlockedState[ponyId] = isUnboxed;
      SaveManager.Instance.Save(string.Format(IS_PONY_UNBOXED, ponyId), isUnboxed);
    }

    /// <summary>
    /// A pony with neither its own product nor a containing bundle counts as not purchased.
    /// </summary>
    static bool IsPonyPurchased(ePocketPonyId ponyId)
    {
      StoreProduct packProduct = StoreUtilities.GetPonyPack(ponyId);

      if (packProduct != null)
        return packProduct.IsPurchased;

      return false;
    }

    static void OnPurchaseSucceeded(StoreProduct product)
    {
      int bitAmount = 0;
      int gemAmount = 0;
      string productId = product.ID;

      // Ids containing "TIME_OFFER" take their amounts from the matching limited-time offer. All
      // other ids take them from the currency managers' per-pack tables.
      if (productId.Contains("TIME_OFFER"))
      {
        LimitedTimeOfferData timedPackData = null;

        List<LimitedTimeOfferData> timedPacks = Singleton<LimitedTimeOfferManager>.Instance.LimitedTimeOffers;
        // The loop does not stop at a match, so every offer with this BundleID stops the timer and
        // reports a purchase, and the amounts come from the last match.
        for (int index = 0; index < timedPacks.Count; ++index)
        {
          timedPackData = timedPacks[index];

          if (timedPackData.BundleID == productId)
          {
            bitAmount = timedPackData.BitAmount;
            gemAmount = timedPackData.GemAmount;

            // Stop timer
            Singleton<UpsellUtilities>.Instance.StopTimedPackTimer();
            Singleton<LimitedTimeOfferManager>.Instance.OnLimitedTimeOfferPurchase();
          }
        }
      }
      else
      {
        bitAmount = BitCurrencyManager.GetPackAmountCost(productId);
        gemAmount = GemCurrencyManager.GetPackAmountCost(productId);
      }

      // Pony Packs
      if (product.Type == StoreProduct.eType.NonConsumable)
      {
        // Non-consumables also unlock their pack ponies and grant HP, POWER and PROJECTILE boosts
        // for the product id. This happens in addition to any bit or gem amount found above.
        OnPonyPackPurchased(productId);

        // Give boosts
        BoostCurrencyManager.GiveFunds(PocketPonyCurrencyManager.eCurrencyLocation.STORE, productId, eBoostType.HP);
        BoostCurrencyManager.GiveFunds(PocketPonyCurrencyManager.eCurrencyLocation.STORE, productId, eBoostType.POWER);
        BoostCurrencyManager.GiveFunds(PocketPonyCurrencyManager.eCurrencyLocation.STORE, productId, eBoostType.PROJECTILE);
      }

      // Give currency
      if (bitAmount > 0)
      {
        // Zero amounts are skipped, so products with no bit or gem value grant nothing here.
        SingletonComponent<TopHUDController>.Instance.BitUIController.GiveCurrencyNoParticles(PocketPonyCurrencyManager.eCurrencyLocation.STORE, bitAmount, true);
      }

      if (gemAmount > 0)
      {
        SingletonComponent<TopHUDController>.Instance.GemUIController.GiveCurrencyNoParticles(PocketPonyCurrencyManager.eCurrencyLocation.STORE, gemAmount, false);
      }
    }

    static void OnPurchaseRestoreSucceeded()
    {
      // A restore only re-unlocks ponies from purchased non-consumables. It grants no currency or
      // boosts, unlike OnPurchaseSucceeded.
      foreach (StoreProduct product in SingletonComponent<Store>.Instance.Products)
      {
        if (product.Type == StoreProduct.eType.NonConsumable && product.IsPurchased)
        {
          OnPonyPackPurchased(product.ID);
        }
      }
    }

    static void OnPonyPackPurchased(string packName)
    {
      List<ePocketPonyId> ponyPack = new List<ePocketPonyId>();
      // The contents come from the pack definition by name. An unknown pack leaves the list empty,
      // and only the HUD count updates.
      PackDefinitionData.GetPonyPackContents(packName, ref ponyPack);

      foreach (ePocketPonyId pony in ponyPack)
      {
        // isPurchased is true, so these ponies never enter the FTUX list.
        UnlockPony(pony, isPurchased: true);
      }

      // The HUD count is refreshed once, after the whole pack is unlocked.
      SingletonComponent<TopHUDController>.Instance.UpdatePonyCount();
    }

    static void UpdateDioramaStatus(ePocketPonyId ponyId)
    {
      eSaddlebagDiorama diorama = Singleton<PocketPonyDataManager>.Instance.GetDioramaForPony(ponyId).DioramaId;
      StoreUtilities.UpdateActiveDioramas(diorama);
      StoreUtilities.CheckDioramaCompletion(diorama);
    }

    static void UpdateActiveDioramas(eSaddlebagDiorama diorama)
    {
      // A themed diorama not yet in the order list, compared by its string form, triggers a
      // refresh.
      if (eSaddlebagDiorama.THEMED_DIORAMAS.Contains(diorama) && !eSaddlebagDiorama.DioramaOrderList.Contains((string)diorama))
        eSaddlebagDiorama.Refresh();
    }

    static void CheckDioramaCompletion(eSaddlebagDiorama diorama)
    {
      // Rewards are granted whenever this check finds the diorama completed at the time of the
      // call.
      if (Singleton<PocketPonyDataManager>.Instance.IsDioramaCompleted(diorama))
      {
        Singleton<PocketPonyLevellingManager>.Instance.GiveCompletedDioramaPonyRewards(diorama);

        int ponyCount = Singleton<PocketPonyDataManager>.Instance.GetPoniesFromDiorama(diorama).Count;

        // Gems
        int gemAmount = ConfigurationManager.Instance.GetIntValue("CompletedDioramaGemsPerPony", 2) * ponyCount;
        GemCurrencyManager.GiveFunds(PocketPonyCurrencyManager.eCurrencyLocation.DioramaReward, gemAmount);

        // Bits
        int bitAmount = ConfigurationManager.Instance.GetIntValue("CompletedDioramaBitsPerPony", 40) * ponyCount;
        BitCurrencyManager.GiveFunds(PocketPonyCurrencyManager.eCurrencyLocation.DioramaReward, bitAmount);

        // Clear fatigue
        List<ePocketPonyId> poniesInDiorama = Singleton<PocketPonyDataManager>.Instance.GetPoniesFromDiorama(diorama);
        PocketPonyProgression ponyProgression;

        for (int index = 0; index < poniesInDiorama.Count; ++index)
        {
          ponyProgression = Singleton<PocketPonyProgressionManager>.Instance.GetPonyProgression(poniesInDiorama[index]);
          // Only fatigued ponies are touched: their fatigue is reset and ForceFatigue is set to
          // true.
          if(ponyProgression.IsFatigued)
          {
            ponyProgression.ResetFatigue();
            ponyProgression.ForceFatigue = true;
          }
        }
      }
    }

    /* Key = Pony Id
       Value = IsUnboxed = true, IsLocked = false
     */
    static Dictionary<ePocketPonyId, bool> m_PonyUnlockedState = new Dictionary<ePocketPonyId, bool>();

    // List of ponies that are unlocked during FTUX.
    static List<string> m_UnlockedFTUXPonies = new List<string>();

    /// <summary>
    /// Format for per-pony save keys: the id fills {0}, and FTUX_PONIES fills it for the FTUX
    /// list's key.
    /// </summary>
    const string IS_PONY_UNBOXED = "{0}_IsUnboxed";
    /// <summary>
    /// Used in place of a pony id, so the FTUX list is saved under "FTUX_IsUnboxed".
    /// </summary>
    const string FTUX_PONIES = "FTUX";
  }
}

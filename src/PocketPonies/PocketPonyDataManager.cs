/*
 * Holds the pony and diorama tables read from the Ponies resource and answers which ponies belong
 * to a diorama and whether that diorama is complete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PocketPonies.Utilities;
using UnityEngine;

namespace PocketPonies
{
    public class PocketPonyDataManager
    {
        public List<PocketPonyData> Ponies;
        public List<SaddlebagDioramaData> Dioramas;
        public bool RequiresMysteryBoxPurchase;

        public PocketPonyDataManager()
        {
            JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("Ponies").text, this);
        }

        public SaddlebagDioramaData GetDioramaForPony(ePocketPonyId ponyId)
        {
            // A pony ID missing from the table throws NullReferenceException; a diorama ID missing
            // from the list returns null.
            string dioramaId = Ponies.Find(pony => pony.PonyId == ponyId).Diorama;
            return Dioramas.Find(diorama => diorama.Id == dioramaId);
        }

        public List<ePocketPonyId> GetPoniesFromDiorama(eSaddlebagDiorama diorama)
        {
            // Keeps the table's order and matches each pony by converting its Diorama text to the
            // typed ID.
            return Ponies.Where(pony => (eSaddlebagDiorama)pony.Diorama == diorama).Select(pony => pony.PonyId).ToList();
        }

        public bool IsDioramaCompleted(eSaddlebagDiorama diorama)
        {
            // A diorama is complete when every one of its ponies is unlocked; one with no ponies
            // counts as complete, since TrueForAll on an empty list is true.
            return GetPoniesFromDiorama(diorama).TrueForAll(StoreUtilities.IsPonyUnlocked);
        }
    }

    /// <summary>
    /// Diorama entry read from the same JSON; IsThemed marks themed dioramas.
    /// </summary>
    [Serializable]
    public class SaddlebagDioramaData
    {
        public string Id;
        public bool IsThemed;

        public eSaddlebagDiorama DioramaId => (eSaddlebagDiorama)Id;
    }
}

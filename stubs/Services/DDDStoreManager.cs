// Stand-in for the maker's in-app store plug-in (DDDStoreManager, DDDItemBase). It answers unpaid:
// the store is ready but nothing is bought, BuyItem calls the failure callback and Restore restores
// nothing. Only a test's own call (MarkBought, visible to the tests' assembly alone) marks an item
// bought. The items, at the indices the game reads: nonconsumables [0] "noads", [1..7] the in-app
// trains "train1".."train7", [8] "AllTrainsPack"; consumables [0..2] the gold packs "pack1".."pack3".
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Tests")]

public class DDDItemBase
{
    public string id;
    public string price = "";
    public bool bought { get; internal set; }

    internal DDDItemBase(string id) { this.id = id; }
}

public class DDDStoreManager : MonoBehaviour
{
    public static DDDStoreManager Instance;

    public DDDItemBase[] nonconsumables = new[] { "noads", "train1", "train2", "train3", "train4", "train5", "train6", "train7", "AllTrainsPack" }
        .Select(id => new DDDItemBase(id)).ToArray();
    public DDDItemBase[] consumables = new[] { "pack1", "pack2", "pack3" }.Select(id => new DDDItemBase(id)).ToArray();
    public bool inited { get; private set; }

    void Awake()
    {
        Instance = this;
        inited = true;
    }

    public DDDItemBase FindItemByID(string id) => nonconsumables.Concat(consumables).FirstOrDefault(i => i.id == id);

    /// <summary>No payment can be made here: the purchase fails.</summary>
    public void BuyItem(DDDItemBase item, Action<DDDItemBase> onSuccess, Action<DDDItemBase> onFail)
    {
        Debug.Log("DDDStoreManager: purchase of " + item?.id + " failed (no payment)");
        onFail?.Invoke(item);
    }

    /// <summary>Restores the purchases made before; none were.</summary>
    public void Restore() => Debug.Log("DDDStoreManager: nothing to restore");

    /// <summary>For tests only: marks an item bought, as a completed purchase would.</summary>
    internal void MarkBought(string id) => FindItemByID(id).bought = true;
}

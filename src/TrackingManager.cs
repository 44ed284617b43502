using UnityEngine;

/// <summary>
/// The game's analytics wrapper: each tracked event is written to the log.
/// </summary>
public class TrackingManager : SingletonMB<TrackingManager>
{
    public void TrackMatchResult(string _Result)
    {
        Track("MatchResult", _Result);
    }

    public void TrackEquipItem(UnlockableData _Item, ShopView.EShopCategory _Category)
    {
        Track("EquipItem", _Category + " " + _Item.name + " (ID " + _Item.ID + ")");
    }

    private void Track(string _Event, string _Value)
    {
        Debug.Log("[Tracking] " + _Event + ": " + _Value);
    }
}

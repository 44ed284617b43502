/// <summary>
/// Entry of SubManager's shop contents list; it carries no data of its own.
/// </summary>
[System.Serializable]
public class ShopContentWrapper
{
}

/// <summary>
/// Serializable data holder with three floats: para, zaman and guc.
/// </summary>
[System.Serializable]
public class BonuslarShopModel
{
    public float para;
    public float zaman;
    public float guc;
}

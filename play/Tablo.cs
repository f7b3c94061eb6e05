using System.Collections.Generic;

/// <summary>
/// The shop's price and power lists (Inspector data in Unity), one table that the shop and the
/// floor, weapon and bullet prefabs all read.
/// </summary>
public static class Tablo
{
    /// <summary>
    /// Price of the next floor, indexed by the current floor count.
    /// </summary>
    public static readonly int[] KatEklemePara = { 0, 400, 600, 800, 1000, 1200, 0 };

    /// <summary>
    /// Per floor level: power (a floor's live_strong) and upgrade price.
    /// </summary>
    public static readonly int[,] KatGucPara = { { 100, 0 }, { 150, 500 }, { 200, 900 }, { 300, 1400 }, { 400, 2000 } };

    /// <summary>
    /// Per weapon id 0..13: seconds between shots (AtisSaniyesi), bullet power, price.
    /// </summary>
    public static readonly float[,] SilahHizGucPara =
    {
        { 1.0f, 10, 0 }, { 1.2f, 14, 300 }, { 1.1f, 12, 350 }, { 1.5f, 20, 500 }, { 1.0f, 12, 400 },
        { 1.2f, 14, 450 }, { 1.3f, 16, 600 }, { 0.9f, 12, 650 }, { 1.6f, 22, 700 }, { 1.8f, 25, 800 },
        { 1.1f, 15, 750 }, { 1.4f, 20, 900 }, { 0.8f, 10, 850 }, { 1.2f, 15, 1000 }
    };

    /// <summary>
    /// Per bonus 0 koruma, 1 iksir, 2 dondurma, 3 bomba: price, seconds, power.
    /// </summary>
    public static readonly float[,] BonusParaZamanGuc = { { 200, 10, 0 }, { 200, 0, 50 }, { 300, 5, 0 }, { 400, 0, 50 } };

    public const float MaxKatGucu = 400;
    public const float MaxSilahHasarGucu = 25;
    public const float MaxSilahHizGucu = 1.8f;

    public static List<int> KatlarEklemePara()
    {
        return new List<int>(KatEklemePara);
    }

    public static List<KatlarShopModel> KatlarGucPara()
    {
        List<KatlarShopModel> liste = new List<KatlarShopModel>();
        for (int i = 0; i < KatGucPara.GetLength(0); i++)
        {
            liste.Add(new KatlarShopModel(KatGucPara[i, 0], KatGucPara[i, 1]));
        }
        return liste;
    }

    public static List<SilahlarShopModel> SilahlarGucPara()
    {
        List<SilahlarShopModel> liste = new List<SilahlarShopModel>();
        for (int i = 0; i < SilahHizGucPara.GetLength(0); i++)
        {
            liste.Add(new SilahlarShopModel { hiz = SilahHizGucPara[i, 0], guc = SilahHizGucPara[i, 1], para = SilahHizGucPara[i, 2] });
        }
        return liste;
    }

    public static List<BonuslarShopModel> BonuslarGucPara()
    {
        List<BonuslarShopModel> liste = new List<BonuslarShopModel>();
        for (int i = 0; i < BonusParaZamanGuc.GetLength(0); i++)
        {
            liste.Add(new BonuslarShopModel { para = BonusParaZamanGuc[i, 0], zaman = BonusParaZamanGuc[i, 1], guc = BonusParaZamanGuc[i, 2] });
        }
        return liste;
    }
}

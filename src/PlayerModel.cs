using UnityEngine;

/// <summary>
/// Player Modelidir
/// </summary>
[System.Serializable]
public class PlayerModel
{   
    /// <summary>
    /// Kat sayı
    /// </summary>
    public int KatSayisi;
    /// <summary>
    /// Katlar and Silahlar serialize as plain arrays.
    /// </summary>
    public int[] Katlar;
    public int[] Silahlar;
}

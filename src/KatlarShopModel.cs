/*
 * Serializable pair of floats filled from two integer constructor arguments.
 */
using UnityEngine;

[System.Serializable]
public class KatlarShopModel
{
  public float guc;
  public float para;


    public KatlarShopModel(int guc, int para)
    {
        this.guc = guc;
        this.para = para;
    }
}

/*
 * Serializable record holding three float values: hiz, guc and para.
 */
using System;





[Serializable]
public class SilahlarShopModel
{
    public float hiz;
    public float guc;
    public float para;
}

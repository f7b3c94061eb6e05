/*
 * Serializable list of level records, each holding a level number, a count and two int arrays.
 */
using System.Collections.Generic;
using System;
[Serializable]
public class LevelDataList
{
    public List<LevelData> Levels;
}
[Serializable]
public class LevelData
{
    public int LevelNo;
    public int KatSayisi;
    public int[] Katlar;
    public int[] Silahlar;
}

/*
 * Serializable wrapper for a list of LevelScoreItem records, each holding Level, Star and Puan
 * integers.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelScore 
{
    public List<LevelScoreItem> LevelScores;
}
[System.Serializable]
public class LevelScoreItem 
{
    public int Level;
    public int Star;
    public int Puan;
}

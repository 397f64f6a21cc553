using System;
using System.Collections.Generic;
using UnityEngine;

// A bubble level (an asset under Resources/Configs): its rows of balls, top row first; rows alternate 11 and 10 wide
// from the bottom one up, as PuzzleBobble lays them.
public class BallConfig : ScriptableObject
{
    public enum BallType
    {
        NONE,
        GREEN,
        RED,
        YELLOW,
        PURPLE,
    }

    [Serializable]
    public class Row
    {
        public List<BallType> ballList = new List<BallType>();
    }

    [Serializable]
    public class Config
    {
        public List<Row> row = new List<Row>();
    }

    public Config config = new Config();
}

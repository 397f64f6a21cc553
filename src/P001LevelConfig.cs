/*
 * A serializable list of obstacle names for one level, in placement order.
 */
using System.Collections.Generic;

// 一个关卡：依次摆放的障碍物名字（Art/Obstacle 下的模板）
[System.Serializable]
public class P001LevelConfig
{
	public List<string> level = new List<string>();
}

/*
 * ScriptableObject asset holding one serialized integer, LevelCount.
 */
using UnityEngine;


// 关卡数据
public sealed class P001Level : ScriptableObject
{
#region 对外变量
	[SerializeField]
	public int			LevelCount;
#endregion
}

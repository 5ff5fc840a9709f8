/*
 * Plain holder for one ranking entry: rank, role id and name, score and reward.
 */
using UnityEngine;

public class CorRankVo : MonoBehaviour
{
	public int rank;

	public long roleId;

	public string roleName;

	public uint score;

	public uint reward;

	public CorRankVo()
	{
	}
}

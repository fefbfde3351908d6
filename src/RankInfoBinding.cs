/*
 * Inspector-set references to the player rank and guild rank root objects.
 */
using UnityEngine;

public class RankInfoBinding : BindingParams
{
	[SerializeField]private GameObject PlayerRank;
	[SerializeField]private GameObject GuildRank;
	
}

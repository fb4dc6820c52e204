using System;
using NetProtocol;
using UnityEngine;
using JZWLEngine.Managers;

/// <summary>
/// One row of the guild's own player ranking, laid out like GuildRankItem.
/// </summary>
public class GuildPlayerRankItem : MonoBehaviour {
	public UILabel rankIndex;
	public UILabel nickname;
	public UILabel level;
	public UILabel snatchRes;
	public UISprite backGround;
	public UISprite top3RankSprite;
	public Color selfColor;
	public void UpdataData(Guild_player_rankDown data){
		// Ranks 1 to 3 show a medal sprite instead of the number.
		if(data.rank_index > 3 || data.rank_index < 1){
			rankIndex.gameObject.SetActive(true);
			top3RankSprite.gameObject.SetActive(false);
		}
		else{
			rankIndex.gameObject.SetActive(false);
			top3RankSprite.gameObject.SetActive(true);
		}
		switch(data.rank_index){
		case 1:
			top3RankSprite.spriteName = "pvp_rank_1st";
			break;
		case 2:
			top3RankSprite.spriteName = "pvp_rank_2nd";
			break;
		case 3:
			top3RankSprite.spriteName = "pvp_rank_3rd";
			break;
		default:
			break;
		}
		rankIndex.text = data.rank_index<=0 ? 
			OTManager.Get("guild_no") : 
				data.rank_index.ToString();
		nickname.text = data.nickname;
		level.text = data.player_level.ToString();
		snatchRes.text = data.snatch_res.ToString();
		// The player's own row is tinted.
		if(data.player_id == PlayerManager.me.playerId){
			backGround.color = selfColor;
		}
	}
}

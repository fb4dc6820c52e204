/*
 * Fills one guild ranking row: ranks 1 to 3 get a medal sprite, other ranks get a text label, and
 * the player's own guild gets the selfColor background.
 */
using System;
using NetProtocol;
using UnityEngine;
using JZWLEngine.Managers;

public class GuildRankItem : MonoBehaviour {
	public UILabel rankIndex;
	public UILabel guildName;
	public UILabel winNums;
	public UILabel power;
	public UILabel serverName;
	public UISprite backGround;
	public UISprite top3RankSprite;
	public Color selfColor;
	public void UpdataData(Guild_rankDown data, Boolean ifHighLightBackground = true){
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
		// Ranks of zero or below show the localized guild_no text, as with rank 0; rank 5 shows
		// "5".
		rankIndex.text = data.rank_index<=0 ? 
			OTManager.Get("guild_no") : 
				data.rank_index.ToString();
		guildName.text = data.guild_name;
		// The win-count label is fed from guild_level; for the self row, GuildRankPanel puts the
		// guild's win count in that field.
		winNums.text = data.guild_level.ToString();
		serverName.text = data.serverName;
		if(ifHighLightBackground && 
		   data.guildId == GuildManager.instance.oneselfData.guildId){
			backGround.color = selfColor;
		}
	}
}

// Stand-in for the game's server: mail. Reading a mail claims its attachments into the bag (gold
// and diamonds into the player's coin and diamonds); a read mail that carried attachments is removed.
using System.Collections.Generic;
using NetProtocol;

namespace GameServer
{
	public partial class Server
	{
		const int GOLD_ID = 77;
		const int DIAMOND_ID = 78;

		void _RegistMail()
		{
			_On<Update_mail_content_up, Update_mail_content_down>(19006, up =>
				_account.mailContents.Find(c => c.mail_id == up.mail_id) ?? new Update_mail_content_down { mail_id = up.mail_id, content = string.Empty });
			_On<Read_mailUp>(19002, up =>
			{
				var statuses = new List<Update_mail_statusDown>();
				var changed = new List<GoodsArray>();
				foreach (long id in up.mails)
				{
					Update_mailsDown mail = _account.mails.Find(m => m.mail_id == id);
					if (mail == null || mail.status != 1) continue;
					foreach (Mail_attach_items a in mail.mail_attach_items) _GiveGoods(a.tplId, a.count, changed);
					mail.status = (byte)(mail.mail_attach_items.Length > 0 ? 3 : 2);
					if (mail.status == 3) _account.mails.Remove(mail);
					statuses.Add(new Update_mail_statusDown { mail_id = id, status = mail.status });
				}
				_Push(19005, statuses.ToArray());
				_PushGoodsChange(changed);
			});
		}

		/// <summary>
		/// Adds goods to the account; gold and diamonds go to the player's coin and diamonds.
		/// </summary>
		void _GiveGoods(int id, int count, List<GoodsArray> changed)
		{
			if (id == GOLD_ID) { _account.player.playerCoin += count; return; }
			if (id == DIAMOND_ID) { _account.player.playerDiamond += count; return; }
			GoodsArray goods = _GoodsAdd(id, count);
			changed.RemoveAll(g => g.goodsId == id);
			changed.Add(goods);
		}

		/// <summary>
		/// Sends the changed goods (15140) and the player's coin and diamonds (13018).
		/// </summary>
		void _PushGoodsChange(List<GoodsArray> changed)
		{
			if (changed.Count > 0) _Push(15140, new BackPackChange { goodsArray = changed.ToArray() });
			_Push(13018, new UpdatePlayerDate_L { singleDate = new[] {
				new PlayerSingleData_L { key = 1, value = _account.player.playerCoin },
				new PlayerSingleData_L { key = 2, value = _account.player.playerDiamond } } });
		}
	}
}

// Stand-in for the game's server: tasks and achievements (31001 lists them, see StartHandlers),
// won turns counting for them, claiming finished ones (31002) with their rewards from the task
// table, and the sum (31003).
using System.Collections.Generic;
using System.Text.Json;
using NetProtocol;

namespace GameServer
{
	public partial class Server
	{
		const byte TASK_PROGRESS = 1;
		const byte TASK_FINISHED = 2;
		const byte TASK_GOT = 3;

		void _RegistTask()
		{
			_On<Ling_achievementUp, Ling_achievementDown>(31002, _ClaimTasks);
		}

		/// <summary>
		/// A won turn counts once for each task in progress that sends the player to that kind of
		/// turn (goto_type 2 the normal turns, 4 the elite ones); one whose count reaches its
		/// event_value is finished. The changed tasks are pushed (31001).
		/// </summary>
		void _CountWonTurn(int turnId)
		{
			int gotoType = _TurnType(turnId) == 1 ? 2 : 4;
			List<Update_achievementDown> changed = new List<Update_achievementDown>();
			foreach (JsonElement tpl in _Tpl("data_achievements"))
			{
				Update_achievementDown task = _account.achievements.Find(t => t.id == tpl.GetProperty("task_id").GetInt32());
				if (task == null || task.status != TASK_PROGRESS || tpl.GetProperty("goto_type")[0].GetInt32() != gotoType) continue;
				task.progress++;
				if (task.progress >= tpl.GetProperty("event_value")[0].GetInt32()) task.status = TASK_FINISHED;
				changed.Add(task);
			}
			if (changed.Count > 0) _Push(31001, changed.ToArray());
		}

		/// <summary>
		/// Claims each finished task of the request: its experience and goods (data_achievements) are
		/// given and it is marked claimed. Result 1 when none of them was finished.
		/// </summary>
		Ling_achievementDown _ClaimTasks(Ling_achievementUp up)
		{
			List<JsonElement> tpls = _Tpl("data_achievements");
			List<Update_achievementDown> changed = new List<Update_achievementDown>();
			foreach (int id in up.id ?? new int[0])
			{
				Update_achievementDown task = _account.achievements.Find(t => t.id == id);
				JsonElement tpl = tpls.Find(t => t.GetProperty("task_id").GetInt32() == id);
				if (task == null || task.status != TASK_FINISHED || tpl.ValueKind == JsonValueKind.Undefined) continue;
				task.status = TASK_GOT;
				changed.Add(task);
				int goods = tpl.GetProperty("award_goods").GetInt32(), sum = tpl.GetProperty("award_sum").GetInt32();
				if (goods > 0 && sum > 0) _Give(goods, sum);
				int exp = tpl.GetProperty("award_exp").GetInt32();
				if (exp > 0) _AddExp(exp);
			}
			if (changed.Count == 0) return new Ling_achievementDown { result = 1 };
			_Push(31001, changed.ToArray());
			_Push(31003, new Dian_achievementDown());
			return new Ling_achievementDown { result = 0 };
		}
	}
}

// Stand-in for the game's server: tasks and achievements (31001 lists them, see StartHandlers),
// claiming finished ones (31002) with their rewards from the task table, and the sum (31003).
using System.Collections.Generic;
using System.Text.Json;
using NetProtocol;

namespace GameServer
{
	public partial class Server
	{
		const byte TASK_FINISHED = 2;
		const byte TASK_GOT = 3;

		void _RegistTask()
		{
			_On<Ling_achievementUp, Ling_achievementDown>(31002, _ClaimTasks);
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

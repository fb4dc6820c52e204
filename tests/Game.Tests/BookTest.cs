using System.Linq;
using UnityEngine;
using Xunit;

public class BookTest
{
	/// <summary>
	/// The town's battle building opens the book on the latest chapter; paging back to chapter 1, a
	/// three-star turn is wiped for its rewards and strength, its experience raising the player to
	/// level 11, and a reward's icon shows that item; the elite turn with no times left is reset for
	/// diamonds.
	/// </summary>
	[Fact]
	public void BookPagesWipesAndResetsAnEliteTurn()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap Town/btnBattle", "", "screen", "tap GUI_BattlePanel/btnLeft", "", "",
			"tap GUI_Battle_0/turn1", "", "tap goWipeParent/btnWipe", "", "", "", "", "screen",
			"tap GUI_PlayerLevelUp/btnClose", "tap GUI_OpenLimitFunctionPanel/Mask", "tap wipe0/phalanxItem/item0", "", "screen",
			"tap GUI_WipeRewardItemInfoPanel/Mask", "tap GUI_CopyWipeReward/btnClose", "", "tap GUI_BattleLevelPanel/btnClose", "tap GUI_BattlePanel/btnElite", "",
			"tap GUI_Battle_Elite_0/turn1", "", "screen", "tap goEliteEnterCount/btnAddEliteTime", "", "tap GUI_Alert/btnOK", "", "", "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("GUI_BattlePanel/labelTitle label=\"Chapter 2 River Road\"", screens[1]);
		Assert.Contains("phalanxWipe/wipe0/txtCoin label=\"Coins: 100\"", screens[2]);
		Assert.Contains("GUI_PlayerLevelUp/txtPlayerLevel1 label=\"11\"", screens[2]);
		Assert.Contains("txtPlayerPhysicalStrength label=\"[03e2fc]74[-]/71\"", screens[2]);
		Assert.Contains("txtPlayerCoin label=\"312100\"", screens[2]);
		Assert.Contains("GUI_WipeRewardItemInfoPanel/txtItemName label=\"Small EXP Potion\"", screens[3]);
		Assert.Contains("txtEliteRemainTimes label=\"0/3\"", screens[4]);
		Assert.Contains("txtEliteRemainTimes label=\"3/3\"", screens[5]);
		Assert.Contains("txtPlayerDiamond label=\"480\"", screens[5]);
	}

	/// <summary>
	/// Turn ids pad the type to three digits, then chapter and turn from 1: the server's records
	/// and the turn files are keyed so.
	/// </summary>
	[Fact]
	public void TurnIdsFollowTypeChapterAndTurn()
	{
		Assert.Equal(100001001, BookManager.BuildID(1, 0, 0));
		Assert.Equal(200001005, BookManager.BuildID(2, 0, 4));
		Assert.Equal(100002001, BookManager.BuildID(1, 1, 0));
	}

	/// <summary>
	/// Wiping three times needs three times the turn's strength; short of it the strength alert
	/// shows and nothing is sent.
	/// </summary>
	[Fact]
	public void WipingWithoutEnoughStrengthShowsTheAlert()
	{
		new GameObject("Boot", typeof(Pool));
		// The player as the server last sent it: 12 strength.
		typeof(PlayerManager).GetField("_player", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.SetValue(PlayerManager.instance, new NetProtocol.PlayerData { playerPhysicalStrength = 12 });
		Turn turn = ScriptableObject.CreateInstance<Turn>();
		turn.vit = 6;
		new WipeCopyCmd().Execute(new PureMVC.Patterns.Notification("BOOK_WIPE_COPY", new object[] { new Config.BookTurn { turn = turn, type = DotaType.Normal }, 3, 1 }, null));
		Alert alert = Scene.Instance.uiLayer2D.GetComponentInChildren<Alert>();
		Assert.NotNull(alert);
		Assert.Equal(JZWLEngine.Managers.OTManager.Get("copy_lack_of_physical_power_and_buy"), alert.txtContent.text);
	}
}

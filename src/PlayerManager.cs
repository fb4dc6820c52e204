/*
 * Owns the local player's data and the level thresholds that unlock features. Init loads the
 * thresholds from the open-limit template, registers handlers for the full player record (13001)
 * and for keyed long and string field updates (13018, 13019), and has TPLManager rerun the
 * template loaders after those templates change. The full record replaces the stored PlayerData,
 * while keyed updates write single fields of it through me; each successful handler ends by
 * dispatching UPDATE_PLAYER. A level change also opens the level-up panel and, where the template
 * allows it, a feature-unlock panel.
 */
using System;
using System.Collections.Generic;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using UnityEngine;
using NetProtocol;


        public class PlayerManager
        {
            public const string UPDATE_PLAYER = "UPDATE_PLAYER";
            public const int MAX_VIP_LEVEL = 15;

            /// <summary>
            /// The static field runs this once while _instance is null; any later direct
            /// construction throws.
            /// </summary>
            public PlayerManager()
            {
                if (_instance != null)
                {
                    throw new UnityException("Error: Please use instance to get PlayerManager.");
                }
            }

            private static PlayerManager _instance = new PlayerManager();
            private PlayerData _player;
            /// <summary>
            /// Maps each open-limit template id to its openlevel; rebuilt by UpdateOpenLimitTpl.
            /// </summary>
            private Dictionary<string, int> _levelLimitDic;

            /// <summary>
            /// Keys of the field updates: NAME is read from the string update, every other key from
            /// the long update.
            /// </summary>
            public const byte NAME = 0;
            public const byte COIN = 1;
            public const byte DIAMOND = 2;
            public const byte LEVEL = 3;
            public const byte EXP = 4;
            public const byte STATUS = 5;
            public const byte VIPLEVEL = 6;
            public const byte PHYSICALSTRENGTH = 7;
            public const byte MAXPHYSICALSTRENGTH = 8;
            public const byte EXCHANGECOIN = 9;
            public const byte EXCHANGEPS = 10;
            public const byte PLAYERICON = 11;
            public const byte VIPEXP = 12;
            public const byte PVPPOTS = 13;
            public const byte EXPEDITIONPOTS = 14;
            public const byte CONTRIBUTE = 15;
            public const byte HADMOTIFYNAME = 16;
            public const byte JPUSHFLAG = 17;
            public const byte VIP_TIME = 18;


			/// <summary>
			/// Lazy caches filled on first lookup; the template loaders swap in empty dictionaries
			/// so entries are read again from reloaded templates.
			/// </summary>
			private Dictionary<int, PlayerLevelUpTplItem> _playerLevelUpDic;
            private Dictionary<int, OpenLimitTplItem> _openLimitDic;
            /// <summary>
            /// Defaults that UpdateOpenLimitTpl overwrites from the template during Init.
            /// </summary>
            public int showPvPLevel = 10;
            public int showEnchantingLevel = 19;
            public int showActivityBattleLevel = 20;
            public int showShopLevel = 12;
            public int showExpeditionLevel = 30;
            public int showGuildLevel = 11;
            public int showHideShopVipLevel = 9;
            public int worldChatLevel = 11;
            public int pvp_No_Refresh_Rank = 100;

			public static PlayerManager instance
			{
				get { return _instance; }
			}

			public void Init()
			{
				InitTpl();
			    // Starts with an empty PlayerData so me is not null between Init and the 13001
			    // reply that replaces it.
			    _player = new PlayerData();
			    ProtocolManager.AddListener<PtAction<PlayerData>>(13001, _OnGetPlayerInfoComplete);
			    ProtocolManager.AddListener<PtAction<UpdatePlayerDate_L>>(13018, _OnUpdatePlayerLongDate);
			    ProtocolManager.AddListener<PtAction<UpdatePlayerDate_S>>(13019, _OnUpdatePlayerStringDate);
                // Each loader is registered under the string form of its template array, so the
                // matching cache is rebuilt after TPLManager reloads that table.
                TPLManager.instance.AddAfterTplUpdate(TPLManager.instance.playerLevelUpTplItems.ToString(), UpdatePlayerLevelTpl);
                TPLManager.instance.AddAfterTplUpdate(TPLManager.instance.openLimitTplItems.ToString(), UpdateOpenLimitTpl);
			}

	        public void InitTpl()
	        {
                UpdatePlayerLevelTpl();
	            UpdateOpenLimitTpl();
            }

	        private void UpdatePlayerLevelTpl()
	        {
                _playerLevelUpDic = new Dictionary<int, PlayerLevelUpTplItem>();
            }

	        private void UpdateOpenLimitTpl()
	        {
                _openLimitDic = new Dictionary<int, OpenLimitTplItem>();
                _levelLimitDic = new Dictionary<string, int>();
                for (int i = 0; i < TPLManager.instance.openLimitTplItems.Length; i++)
	            {
	                // Rows without an id are skipped; a repeated id makes Dictionary.Add throw.
	                if (TPLManager.instance.openLimitTplItems[i].id != null)
	                {
                        _levelLimitDic.Add(TPLManager.instance.openLimitTplItems[i].id, TPLManager.instance.openLimitTplItems[i].openlevel);
	                }
	            }

	            // Each named key must be present in the template: the indexer throws
	            // KeyNotFoundException for a missing one, which stops the remaining assignments.
	            showPvPLevel = _levelLimitDic["pvp"];
	            showEnchantingLevel = _levelLimitDic["enchanting"];
	            showActivityBattleLevel = _levelLimitDic["activityBattle"];
	            showShopLevel = _levelLimitDic["shop"];
	            showExpeditionLevel = _levelLimitDic["expedition"];
	            showGuildLevel = _levelLimitDic["guild"];
	            showHideShopVipLevel = _levelLimitDic["hideShop"];
	            worldChatLevel = _levelLimitDic["worldChat"];
                pvp_No_Refresh_Rank = _levelLimitDic["pvpNoRefreshRank"];
            }

	        private void _OnUpdatePlayerStringDate(int errCode, UpdatePlayerDate_S down = null)
			{
				if (errCode == 0)
				{
					for (int i = 0; i < down.singleDate.Length; i++)
					{
						byte key = down.singleDate[i].key;
						switch (key)
						{
							case NAME:
								me.playerName = down.singleDate[i].value;
								break;
						}
					}
				}
				// Sits outside the errCode check, so this event fires even when the server reports
				// an error, unlike the long-value handler.
				EventManager.Dispatch(_instance, UPDATE_PLAYER);
			}

			private void _OnUpdatePlayerLongDate(int errCode, UpdatePlayerDate_L down = null)
			{
				if (errCode == 0)
				{
					for (int i = 0; i < down.singleDate.Length; i++)
					{


						byte key = down.singleDate[i].key;
						switch (key)
						{
							case COIN:
								// Each value is cast down to the type of the PlayerData field it
								// fills.
								me.playerCoin = (int)down.singleDate[i].value;
								break;
							case DIAMOND:
								me.playerDiamond = (int)down.singleDate[i].value;
								break;
							case LEVEL:
							    GameObject obj = Pool.Get("GUI_PlayerLevelUp", Scene.Instance.uiLayer2D);
							    // Must run before playerLevel is overwritten: the panel takes the
							    // old level from me and the new one from the message, e.g. 14 and
							    // 15.
							    obj.GetComponent<PlayerLevelUpPanel>().UpdatePlayerLevelUpPanel(me.playerLevel, (int) down.singleDate[i].value);
                                me.playerLevel = (int) down.singleDate[i].value;
                                GameAnalytics.OnPlayerLevelUp();
                                SDKHelper.instance.SendUserInfoToLJ(SDKHelper.MessageType.levelUp);
							    // Looked up with the new level; the unlock panel opens only when a
							    // row has exactly this openlevel and canShowFunctionOpen is 1.
							    OpenLimitTplItem openLimitTplLevel = GetOpenLimitFunction(me.playerLevel, LimitType.Level);
							     if (openLimitTplLevel != null && openLimitTplLevel.canShowFunctionOpen == 1)
							     {
							         Pool.Get("GUI_OpenLimitFunctionPanel", Scene.Instance.uiLayer2D).GetComponent<OpenLimitFunctionPanel>().UpdateOpenLimitFunctionPanel(openLimitTplLevel.des, openLimitTplLevel.icon);
							     }
                                 break;
							case EXP:
								me.playerExp = (int)down.singleDate[i].value;
								break;
							case STATUS:
								me.status = (short)down.singleDate[i].value;
								break;
							case VIPLEVEL:
								me.playerVipLevel = (byte)down.singleDate[i].value;
							    OpenLimitTplItem openLimitVipTplLevel = GetOpenLimitFunction(me.playerVipLevel,LimitType.VIPLevel);
							    if (openLimitVipTplLevel != null && openLimitVipTplLevel.canShowFunctionOpen == 1)
							    {
							        GameObject vipUpPanel = Pool.Get("GUI_OpenLimitFunctionPanel", Scene.Instance.uiLayer2D);
							        vipUpPanel.GetComponent<OpenLimitFunctionPanel>().UpdateOpenLimitFunctionPanel(openLimitVipTplLevel.des,openLimitVipTplLevel.icon);
							    }

								break;
							case PHYSICALSTRENGTH:
							    me.playerPhysicalStrength = (int) down.singleDate[i].value;
								break;
							case MAXPHYSICALSTRENGTH:
							    me.playerMaxPhysicalStrength = (int) down.singleDate[i].value;
								break;
							case EXCHANGEPS:
                                me.playerexchangePs = (short)down.singleDate[i].value;
								break;
							case EXCHANGECOIN:
                                me.playerexchangeCoin = (short)down.singleDate[i].value;
								break;
							case PLAYERICON:
                                me.playerIcon = (short)down.singleDate[i].value;
								break;
							case VIPEXP:
                                me.playerVIPExp = (int)down.singleDate[i].value;
								break;
							case PVPPOTS:
                                me.playerPVPPoints = (int)down.singleDate[i].value;
								break;
							case EXPEDITIONPOTS:
                                me.playerExpeditionPoints = (int)down.singleDate[i].value;
								break;
							case CONTRIBUTE:
                                me.playerContribute = (int)down.singleDate[i].value;
								break;
							case HADMOTIFYNAME:
                                me.hadMotifyName = (byte)down.singleDate[i].value;
								break;
                            case JPUSHFLAG:
                                me.jpushFlag = (byte)down.singleDate[i].value;
								break;
                            case VIP_TIME:
                                me.vipTime = (int)down.singleDate[i].value;
                                break;
                            default:
						        break;
						}
					}
					EventManager.Dispatch(_instance, UPDATE_PLAYER);
				}
			}

			private void _OnGetPlayerInfoComplete(int errCode, PlayerData down = null)
			{
				if (errCode == 0)
				{
					// The downloaded object replaces the placeholder from Init, so a reference
					// taken from me earlier still points at the old PlayerData.
					_player = down;
                    SDKHelper.instance.SendUserInfoToLJ(SDKHelper.MessageType.createRole);
                    SDKHelper.instance.SendUserInfoToUc(SDKHelper.MessageType.enterServer);
					EventManager.Dispatch(_instance, UPDATE_PLAYER);
				}
				else
				{
					JZLog.Log("Error: Get Player Data Error.");
				}
			}

			public static PlayerData me
			{
				// Goes through the singleton so static callers always read the PlayerData
				// currently held.
				get { return _instance == null ? null : _instance.player; }
			}

			public PlayerData player
			{
				get { return _player; }
			}

			public PlayerLevelUpTplItem GetPlayerLevelUpData()
			{
				return GetPlayerLevelUpData(me.playerLevel);
			}

			public PlayerLevelUpTplItem GetPlayerLevelUpData(int  level)
			{
				// Caches the template row at index level - 1, so level 1 reads element 0; level
				// must lie between 1 and the template length or the array access throws.
				if (!_playerLevelUpDic.ContainsKey(level))
                    _playerLevelUpDic.Add(level, TPLManager.instance.playerLevelUpTplItems[level - 1]);
				return _playerLevelUpDic[level];
			}

            public  OpenLimitTplItem GetOpenLimitFunction(int level,LimitType type)
	        {
                // The cache key folds both arguments into one int: level plus the type's value
                // times 100, e.g. level 25 with a type of value 2 gives 225. Misses are not
                // cached, so a level with no matching row is searched again on every call and
                // returns null.
                if (!_openLimitDic.ContainsKey(level + (int)type*100))
	            {
	                if (!(Array.Exists(TPLManager.instance.openLimitTplItems, item => item.openlevel == level && item.type==(byte)type))) return null;
                    _openLimitDic.Add(level + (int)type*100, Array.Find(TPLManager.instance.openLimitTplItems, item => item.openlevel == level && item.type == (byte)type));
	            }
	            return _openLimitDic[level + (int) type*100];
	        }


        }

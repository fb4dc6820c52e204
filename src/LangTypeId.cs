// The game's LangTypeId: text table keys, written from its callers.

/// <summary>Keys of the OT text table, for OTManager.Get.</summary>
public class LangTypeId
{
	public const string signin_reward = "signin_reward";
	public const string signin_vip_double_reward = "signin_vip_double_reward";
	public const string signin_can_vip_double_reward = "signin_can_vip_double_reward";
	public const string signin_vip_charge_notice = "signin_vip_charge_notice";
}

/// <summary>
/// Setup notes.
/// </summary>
public class SetupNotes
{
	/// <summary>
	/// 显示设置
	/// </summary>
	public const string SETUP_SHOW = "SETUP_SHOW";
	/// <summary>
	/// 隐藏设置
	/// </summary>
	public const string SETUP_HIDE = "SETUP_HIDE";
	/// <summary>
	/// 绑定邮箱
	/// </summary>
	public const string SHOW_BIND_MAIL = "SHOW_BIND_MAIL";
	/// <summary>
	/// 隐藏绑定邮箱界面
	/// </summary>
	public const string HIDE_BIND_MAIL = "HIDE_BIND_MAIL";
	/// <summary>
	/// 绑定邮箱
	/// </summary>
	public const string BIND_MAIL = "BIND_MAIL";
	/// <summary>
	/// 绑定邮箱错误
	/// </summary>
	public const string BIND_MAIL_ERROR = "BIND_MAIL_ERROR";
	/// <summary>
	/// 通过邮件找回密码
	/// </summary>
	public const string BACK_PSD = "BACK_PSD";
	/// <summary>
	/// 绑定邮箱成功
	/// </summary>
	public const string SHOW_BIND_MAIL_SUCCESS = "SHOW_BIND_MAIL_SUCCESS";
	/// <summary>
	/// 隐藏
	/// </summary>
	public const string HIDE_BIND_MAIL_SUCCESS = "HIDE_BIND_MAIL_SUCCESS";
	
	/// <summary>
	/// 显示系统设置
	/// </summary>
	public const string SHOW_SYSTEM_SETING = "SHOW_SYSTEM_SETING";
	/// <summary>
	/// 隐藏系统设置
	/// </summary>
	public const string HIDE_SYSTEM_SETING = "HIDE_SYSTEM_SETING";
	
	/// <summary>
	/// 显示玩家邀请码输入框
	/// </summary>
	public const string SHOW_INVITATION_CODE = "SHOW_INVITATION_CODE";
	/// <summary>
	/// 隐藏玩家邀请码输入框
	/// </summary>
	public const string HIDE_INVITATION_CODE = "HIDE_INVITATION_CODE";
	
	/// <summary>
	/// 显示奖励码输入框界面
	/// </summary>
	public const string SHOW_EXCHANGE_CODE = "SHOW_EXCHANGE_CODE";
	/// <summary>
	/// 隐藏奖励码输入框界面
	/// </summary>
	public const string HIDE_EXCHANGE_CODE = "HIDE_EXCHANGE_CODE";
	
}

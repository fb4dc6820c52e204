/*
 * Declares the mail commands 19002 to 19006. Reading and removing take arrays of long mail ids, so
 * several mails can go in one request. The list update is bound to an array of mail headers, and
 * content is fetched by a single mail id. Headers and bodies are split: Update_mailsDown carries
 * sender, title and attachments, while the body text comes only from Update_mail_content_down,
 * matched by mail_id.
 */
using JZWLEngine.Net.Protocol;
using JZWLEngine.Net;

namespace NetProtocol
{
    /// <summary>
    /// 读取邮件
    /// </summary>
    [CmdAttribute(19002, null, "read mail and recevie attachment", true)]
    public class Read_mailCmd : Command
    {
        public Read_mailCmd()
            : base() { }
    }
    /// <summary>
    /// 读取邮件时用到的数据
    /// </summary>
    public class Read_mailUp
    {
        public long[] mails;
    }

    /// <summary>
    /// 删除邮件
    /// </summary>
    [CmdAttribute(19003, null, "remove mail from mail list", true)]
    public class Remove_mailCmd : Command
    {
        public Remove_mailCmd()
            : base() { }
    }
    /// <summary>
    /// 删除邮件时用到的参数
    /// </summary>
    public class Remove_mailUp
    {
        public long[] mails;
    }

    /// <summary>
    /// 更新邮件列表
    /// </summary>
    [CmdAttribute(19004, typeof(Update_mailsDown[]), "get mail list from server", true)]
    public class Update_mailsCmd : Command
    {
        public Update_mailsCmd() : base() { }
    }
    /// <summary>
    /// Command 19004 is bound to an array of this class. stamp is an int while mail_id is a long.
    /// </summary>
    public class Update_mailsDown
    {
        public long mail_id;
        public byte mail_type;
        public byte status;
        public int stamp;
        public string sender;
        public string title;
        public Mail_attach_items[] mail_attach_items;
    }
    /// <summary>
    /// 更新邮件内容
    /// </summary>
    [CmdAttribute(19006, typeof(Update_mail_content_down), "get mail content from server", true)]
    public class Update_mail_contenCmd : Command
    {
        public Update_mail_contenCmd() : base() { }
    }
    public class Update_mail_content_up
    {
        public long mail_id;
    }
    /// <summary>
    /// The body text arrives separately from its header; join the two on mail_id.
    /// </summary>
    public class Update_mail_content_down
    {
        public long mail_id;
        public string content;
    }
    //邮件附件中的单个物品
    public class Mail_attach_items
    {
        /// <summary>
        /// pos is a byte, so attachment positions within one mail run from 0 to 255.
        /// </summary>
        public byte pos;
        public int tplId;
        public int count;
    }
}

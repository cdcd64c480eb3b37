/*
 * Mail categories with explicit values one to four; zero is undefined.
 */
namespace com.game.module.Mail
{
    /// <summary>
    /// 邮件类型
    /// </summary>
    public enum MailType
    {
        mail = 1,
        flower = 2,
        guild = 3,
        gongGao = 4,
    }
}

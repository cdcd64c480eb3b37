/*
 * Three token kinds for the template engine, with implicit values zero to two.
 */
namespace XLua.TemplateEngine
{
    public enum TokenType
    {
        Code,
        Eval,
        Text,
    }
}

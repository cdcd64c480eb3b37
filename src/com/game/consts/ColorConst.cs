/*
 * Defines shared Unity colours and string extensions that wrap text in NGUI colour tags. Each
 * XxxText method calls Tag, which puts the hex colour in brackets before the text and the closing
 * [-] after it. Most hex codes are the same colours as the matching Color fields, so a label
 * tinted with a field and text tagged by the matching method look alike.
 */
using UnityEngine;

namespace com.game.consts
{
    /// <summary>
    /// Label colours, and the NGUI colour tags ("[rrggbb]text[-]") for the same colours.
    /// </summary>
    public static class ColorConst
    {
        public static readonly Color WHITE_COLOR = new Color(1f, 1f, 1f);
        public static readonly Color BLACK_COLOR = new Color(0f, 0f, 0f);
        /// <summary>
        /// RED_COLOR is the tag red ee0001 (238 / 255 = 0.933, 1 / 255 = 0.004), not Unity's pure
        /// Color.red, which is held in red.
        /// </summary>
        public static readonly Color RED_COLOR = new Color(0.933f, 0f, 0.004f);
        public static readonly Color red = Color.red;
        /// <summary>
        /// GREEN_COLOR (29d41d) and Color4_color (29a11d) differ only in the green channel, 0.831
        /// against 0.631.
        /// </summary>
        public static readonly Color GREEN_COLOR = new Color(0.161f, 0.831f, 0.114f);
        public static readonly Color GREEN_HIGH_COLOR = new Color(0.282f, 1f, 0.227f);
        public static readonly Color BLUE_COLOR = new Color(0.09f, 0.588f, 0.949f);
        public static readonly Color BLUE_COLOR2 = new Color(0.286f, 0.345f, 0.773f);
        public static readonly Color BLUE_COLOR3 = new Color(0.298f, 0.769f, 1f);
        public static readonly Color BLUEItem_COLOR = new Color(0.09f, 0.588f, 0.949f);
        public static readonly Color PURPLE_COLOR = new Color(0.784f, 0.196f, 0.961f);
        public static readonly Color ORANGE_COLOR = new Color(1f, 0.537f, 0.078f);
        public static readonly Color PINK_COLOR = new Color(1f, 0.412f, 0.706f);
        public static readonly Color YELLOW_COLOR = new Color(1f, 0.871f, 0.2f);
        public static readonly Color GRAY_COLOR = new Color(0.5f, 0.5f, 0.5f);
        public static readonly Color BUTTON_LABEL_COLOR = new Color(0.369f, 0.275f, 0.255f);
        public static readonly Color GUILD_MINE_COLOR = new Color(0.161f, 0.831f, 0.114f);
        public static readonly Color GUILD_MEMBER_ONLINE_COLOR = new Color(0.369f, 0.275f, 0.255f);
        public static readonly Color GUILD_MEMBER_OFFLINE_COLOR = new Color(0.5f, 0.5f, 0.5f);
        /// <summary>
        /// Color1_color is 5e4641 in tag form: 0x5e = 94 and 94 / 255 = 0.369, and the same holds
        /// for 0x46 and 0x41.
        /// </summary>
        public static readonly Color Color1_color = new Color(0.369f, 0.275f, 0.255f);
        public static readonly Color Color2_color = new Color(0.988f, 0.945f, 0.851f);
        public static readonly Color Color3_color = new Color(0.757f, 0.635f, 0.490f);
        public static readonly Color Color4_color = new Color(0.161f, 0.631f, 0.114f);
        public static readonly Color Color8_color = new Color(0.286f, 0.345f, 0.773f);
        public static readonly Color Color9_color = new Color(0.933f, 0f, 0.004f);

        /// <summary>
        /// "name：value" with the name in the text colour and the value in blue.
        /// </summary>
        public const string Attr_Format = "[5e4641]{0}[-][4958c5]{1}[-]";

        /// <summary>
        /// Example: Tag("ee0001", "Lost") gives "[ee0001]Lost[-]". The [-] ends the colour, so text
        /// after it returns to the previous colour.
        /// </summary>
        private static string Tag(string hex, string text)
        {
            return "[" + hex + "]" + text + "[-]";
        }

        /// <summary>
        /// These are extension methods on string, so "Win".GreenText() gives "[29d41d]Win[-]". A
        /// null text concatenates as empty and gives "[29d41d][-]".
        /// </summary>
        public static string Color1Text(this string text) { return Tag("5e4641", text); }
        public static string Color2Text(this string text) { return Tag("fcf1d9", text); }
        public static string Color4Text(this string text) { return Tag("29a11d", text); }
        public static string Color8Text(this string text) { return Tag("4958c5", text); }
        public static string Color9Text(this string text) { return Tag("ee0001", text); }
        public static string GreenText(this string text) { return Tag("29d41d", text); }
        public static string GreenHighText(this string text) { return Tag("48ff3a", text); }
        /// <summary>
        /// RedText and Color9Text emit the same tag, as do BlueText and BlueItemText, and
        /// Color8Text and BlueText3.
        /// </summary>
        public static string RedText(this string text) { return Tag("ee0001", text); }
        public static string BlueText(this string text) { return Tag("1796f2", text); }
        public static string BlueText3(this string text) { return Tag("4958c5", text); }
        public static string BlueItemText(this string text) { return Tag("1796f2", text); }
        public static string PurpleText(this string text) { return Tag("c832f5", text); }
        public static string OrangeText(this string text) { return Tag("ff8914", text); }
        public static string WhiteText(this string text) { return Tag("ffffff", text); }
    }
}

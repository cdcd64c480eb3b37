/*
 * Turns colour ranks and arbitrary colours into NGUI-style colour-tagged text or UILabel colours.
 * A rank indexes a seven-entry table in two parallel forms: tag strings for text and Color values
 * for labels. GetEquipColor clamps an out-of-range rank to the nearest end, while SetEqNameColor
 * falls back to the first entry.
 */
using UnityEngine;
using com.game.consts;
using com.game.vo;
using com.game.data;
namespace com.game.utils
{
	public class ColorUtils
	{
		public static string[] ColorStrings = {
			"[FFFFFF]","[1aba00]","[0ea4cf]","[c400e1]","[f96900]","[ee0001]","[ff95bd]"
		};
		public static Color[] colors = {
			ColorConst.WHITE_COLOR,
			ColorConst.GREEN_COLOR,
			ColorConst.BLUE_COLOR,
			ColorConst.PURPLE_COLOR,
			ColorConst.ORANGE_COLOR,
			ColorConst.RED_COLOR,
			ColorConst.PINK_COLOR
		};

	
		/// <summary>
		/// The item's color field serves as the rank into the table.
		/// </summary>
		public static string GetGoodsColorName(SysItemVo vo)
		{
			return GetEquipColor(vo.color,vo.name);
		}

		public static string GetEquipColor(int type,string text)
		{
			// Clamps to 1..7 before subtracting one: type 0 or a negative type gives the first
			// tag, and type 9 gives the last.
			type = Mathf.Min(ColorStrings.Length,type);
			type = Mathf.Max(1, type);
			return GetColorText(ColorStrings[type -1], text);
		}

		public static string GetColorText(string color,string text)
		{
			// "[-]" closes the colour tag, so the colour covers only this text.
			return color + text + ("[-]");
		}

		public static string GetRoleRebornColorText(byte reborn)
		{
			// Returns the number followed by a localized word, with no colour tag added.
			return reborn + global::LanguageManager.GetWord("ColorUtils_900");
		}

        /// <summary>
        /// Converts 0–255 channels to Unity's 0–1 range, so (255, 128, 0) becomes (1, about 0.502,
        /// 0).
        /// </summary>
        public static Color GetColor(int r, int g, int b) 
        { 
            return new Color(((r) / 255f), ((g) / 255f), ((b) / 255f));
        }
		public static void SetEqNameColor(UILabel eqname,int rank)
		{
			// Unlike GetEquipColor, a rank outside 1..7 drops to the first colour rather than the
			// nearest end, so rank 9 gets colors[0].
			if (rank < 1 || rank > colors.Length)
			{
				eqname.color = colors[0];
				return;
			}
			eqname.color = colors[rank - 1];
		}

        public static string GetColorLanguage(int color)
        {
            switch (color)
            {
                // Colours 0 and 1 share a word and both clamp to the first tag.
                case 0:
                case 1:
                    return GetEquipColor(color, global::LanguageManager.GetWord("ColorUtils_100"));
                case 2:
                    return GetEquipColor(color, global::LanguageManager.GetWord("ColorUtils_200"));
                case 3:
                    return GetEquipColor(color, global::LanguageManager.GetWord("ColorUtils_300"));
                case 4:
                    return GetEquipColor(color, global::LanguageManager.GetWord("ColorUtils_400"));
                case 5:
                    return GetEquipColor(color, global::LanguageManager.GetWord("ColorUtils_500"));
                case 6:
                    return GetEquipColor(color, global::LanguageManager.GetWord("ColorUtils_600"));
                case 7:
                    return GetEquipColor(color, global::LanguageManager.GetWord("ColorUtils_700"));
                // Unknown values reuse the word for 6, but their colour is clamped, so 8 gets the
                // last tag.
                default:
                    return GetEquipColor(color, global::LanguageManager.GetWord("ColorUtils_600"));
            }

        }
		
		/// <summary>
		/// 排行榜
		/// </summary>
		public static string BuildRankColorContent(string content, int rank)
		{
			// The first three places use fixed tags, and the rest are formatted by
			// ColorConst.Color4Text.
			switch (rank)
			{
				case 1:
					content = string.Format("[f96900]{0}[-]", content);
					break;
				case 2:
					content = string.Format("[c400e1]{0}[-]", content);
					break;
				case 3:
					content = string.Format("[0ea4cf]{0}[-]", content);
					break;
				default:
					content = ColorConst.Color4Text(content);
					break;
			}

			return content;
		}
		/// <param name="label">String 1.</param>
		/// <param name="value">String 2.</param>
		public static string SetTextColor(string label, string value,string labelColor="",string valueColor="" )
		{
			// A custom format must contain {0} to show its argument, and an empty string selects
			// the default format.
			if (labelColor == string.Empty)
			{
				labelColor = "[8b7560]{0}[-]";
			}

			if (valueColor == string.Empty)
			{
				valueColor = "[5e4641]{0}[-]";
			}

			return string.Format(labelColor, label) + string.Format(valueColor, value);
		}
	}
}

/*
 * Classifies chat text as advertisement by measuring how much of it consists of characters from a
 * localized sample string. Short messages pass unless they contain a CJK character from that
 * sample. Longer ones are reduced to "normal" characters and judged by the share and count of
 * sample characters. The static field initializer runs init before any method is used, so the
 * history fields are never null.
 */
using System;
using System.Collections.Generic;

namespace com.game.utils
{
	public class ChatFilterUtil
	{
		private static int i = init();

		private static string wordsHistory;
		private static List<int> wordsLenVec;

		private static int SAMPLE_LEN = 10;
		private static int MIN_WORD_LEN_1 = 3;
		private static int MIN_WORD_LEN_2 = 12;
		private static int MIN_REPEAT_LEN_1 = 5;
		private static float MAX_SIMILARITY = 0.75f;
		private static string ADVERTISEMENT_SAMPLE = global::LanguageManager.GetWord("ChatFilterUtil_100");

		// 广告词库
		private static string NAME_ADVERTISEMENT_SAMPLE = global::LanguageManager.GetWord("ChatFilterUtil_200");

		// 言语检查时间4天
		private static int MAX_CHAT_LIMIT_TIMES = 3600 * 24 * 4;


		private static int init()
		{
			wordsHistory = string.Empty;
			wordsLenVec = new List<int>();
			return 0;
		}

		/// <summary>
		/// Here, words must be non-null because Length is read directly. Strings under 3 characters
		/// are never advertisements, and strings of 3 to 12 characters go on to the ratio test only
		/// if they contain a CJK sample character.
		/// </summary>
		public static bool isAdvertisement(string words)
		{

			int len;
			string newWords;

			if (words.Length < MIN_WORD_LEN_1)
			{
				return false;
			}

			if (words.Length >= MIN_WORD_LEN_1 && words.Length <= MIN_WORD_LEN_2 && !isContainChineseAdvertisementWords(words))
			{
				return false;
			}

			len = 0;
			newWords = filterUnNormalWords(words);

			for (int i = 0; i < newWords.Length; i++)
			{
				if (ADVERTISEMENT_SAMPLE.IndexOf(newWords[i]) != -1)
				{
					 len++;
				}
			}

			if (newWords.Length == 0)
			{
				return false;
			}
			// The ratio must strictly exceed 0.75, so 7 of 8 hits (0.875) is true but 6 of 8
			// (0.75) is false. Any message with 15 or more hits is true regardless of the ratio.
			if ((float)len / newWords.Length > MAX_SIMILARITY || len >= 15)
			{
				return true;
			}
			return false;
		}

		private static bool isContainChineseAdvertisementWords(string words)
		{
			for (int i = 0; i < words.Length; i++)
			{
				if (isChinese(words[i]) && ADVERTISEMENT_SAMPLE.IndexOf(words[i]) != -1)
				{
					return true;
				}
			}
			return false;
		}

		private static string updateHistory(string words)
		{
			return string.Empty;
		}


		/// <summary>
		/// Counts CJK ideographs (the same range as isChinese), ASCII letters and digits, two
		/// further fixed code-point ranges, and a short list of single characters as normal.
		/// Everything else is dropped before scoring.
		/// </summary>
		private static bool isNormalWord(char charCode)
		{
			if (charCode >= 0x4e00 && charCode <= 0x9fbb)
			{
				return true;
			}
			if (charCode >= 'A' && charCode <= 'Z' || charCode >= 'a' && charCode <= 'z')
			{
				return true;
			}
			if (charCode >= '0' && charCode <= '9')
			{
				return true;
			}
			if (charCode >= 0x2488 && charCode <= 0x2490)
			{
				return true;
			}
			if (charCode >= 0xff10 && charCode <= 0xff19)
			{
				return true;
			}
			if (charCode == 'Ｙ' || charCode == 'ｙ' || charCode == 'Ｑ' || charCode == 'ｑ' || charCode == '【' || charCode == '】' || charCode == '[' || charCode == ']')
			{
				return true;
			}
			return false;
		}

		public static bool isChinese(char charCode)
		{
			if (charCode >= 0x4e00 && charCode <= 0x9fbb)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Keeps normal characters in their original order. An input with none yields an empty
		/// string, which isAdvertisement treats as false.
		/// </summary>
		private static string filterUnNormalWords(string words)
		{
			string normalWords;
			int len;

			normalWords = string.Empty;
			len = 0;
			len = 0;
			for (; len < words.Length; len++)
			{
				if (isNormalWord(words[len]))
				{
					normalWords += words[len];
				}
			}

			return normalWords;
		}

		/// <summary>
		/// Uses the same ideograph range as isChinese, returning on the first match.
		/// </summary>
		public static bool containChinese(string words)
		{
			int i;

			i = 0;
			i = 0;
			for (; i < words.Length; i++)
			{
				if (words[i] >= 0x4e00 && words[i] <= 0x9fbb)
				{
					return true;
				}
			}

			return false;
		}

	}
}

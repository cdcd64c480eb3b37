/*
 * Loads comma-separated name-part lists from an XML text asset and builds role names from them.
 * LoadRandomNameData must finish, with its callback filling the arrays, before getRandomName can
 * return anything but an empty string. getRandomName picks a layout from DifferentManager, then
 * appends one part for each layout token. Parts are chosen at random, or deterministically from a
 * seed value.
 */
namespace com.game.module.login.rolecreate
{
    using com.game.manager;
    using com.game.consts;
    using com.game.module.test;
    using System;
    using System.Text;
    using UnityEngine;
    using XLua;

    public class RoleRandomNameMode : BaseMode<RoleRandomNameMode>
    {
        private bool isLoaded;
        private const string RANDOM_NAME_URL = "Eml/RandomName.assetbundle";
        private string[] _specialName;
        private string[] _manSingleName;
        private string[] _manFirstName;
        private string[] _manSecondName;
        private string[] _womanSingleName;
        private string[] _womanFirstName;
        private string[] _womanSecondName;
        private Action handler;

        public string CheckName(string str)
        {
            // Null or empty input returns an empty string rather than null.
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }
            StringBuilder builder = new StringBuilder();
            foreach (char ch in str.ToCharArray())
            {
                bool isAscii = ch <= 127;
                bool isChinese = ch >= 0x4E00 && ch <= 0x9FA5;
                if (!isAscii && !isChinese)
                {
                    foreach (string special in _specialName)
                    {
                        if (!special.Contains(ch.ToString()))
                        {
                            continue;
                        }
                    }
                }
                builder.Append(ch);
            }
            return builder.ToString();
        }

        public string getRandomName(int sex, ulong nameValue = 0L)
        {
            string[] singleNames;
            string[] firstNames;
            string[] secondNames;
            // Sex 2 selects the woman lists; any other value selects the man lists.
            if (sex == 2)
            {
                singleNames = _womanSingleName;
                firstNames = _womanFirstName;
                secondNames = _womanSecondName;
            }
            else
            {
                singleNames = _manSingleName;
                firstNames = _manFirstName;
                secondNames = _manSecondName;
            }

            string name = string.Empty;
            // The arrays stay null until LoadRandomNameCallback has run, so a mode that has not
            // loaded yields an empty name.
            if (singleNames == null || firstNames == null || secondNames == null)
            {
                return name;
            }

            string[][] layouts = DifferentManager.instance.GetRandomRoleNameLayout();
            if (layouts == null)
            {
                return name;
            }

            int layoutIndex;
            // A zero nameValue picks entries at random; any other value acts as a seed, so the
            // same seed and data give the same name.
            if (nameValue == 0UL)
            {
                layoutIndex = UnityEngine.Random.Range(0, layouts.Length - 1);
            }
            else
            {
                // Example: nameValue 7 with 3 layouts selects layout 7 % 3 = 1.
                layoutIndex = (int)(nameValue % (ulong)layouts.Length);
            }

            string[] layout = layouts[layoutIndex];
            // A layout may hold at most four tokens; a longer one throws.
            if (layout.Length > 4)
            {
                throw new Exception("name layout too long!");
            }

            // Each counter offsets the seed by how many parts of that kind are already used, so
            // repeated tokens take consecutive entries: seed 5 with 4 single names gives indices 1
            // then 2 for "s","s".
            int index;
            ulong singleCount = 0UL;
            ulong secondCount = 0UL;
            ulong specialCount = 0UL;
            ulong firstCount = 0UL;
            // Tokens: s is single, d is second, t is special, and x is first followed by the
            // localized separator; unknown tokens add nothing.
            foreach (string part in layout)
            {
                switch (part)
                {
                    case "s":
                        index = nameValue == 0UL
                            ? UnityEngine.Random.Range(0, singleNames.Length - 1)
                            : (int)((nameValue + singleCount) % (ulong)singleNames.Length);
                        name += singleNames[index];
                        singleCount++;
                        break;
                    case "d":
                        index = nameValue == 0UL
                            ? UnityEngine.Random.Range(0, secondNames.Length - 1)
                            : (int)((nameValue + secondCount) % (ulong)secondNames.Length);
                        name += secondNames[index];
                        secondCount++;
                        break;
                    case "t":
                        index = nameValue == 0UL
                            ? UnityEngine.Random.Range(0, _specialName.Length - 1)
                            : (int)((nameValue + specialCount) % (ulong)_specialName.Length);
                        name += _specialName[index];
                        specialCount++;
                        break;
                    case "x":
                        index = nameValue == 0UL
                            ? UnityEngine.Random.Range(0, firstNames.Length - 1)
                            : (int)((nameValue + firstCount) % (ulong)firstNames.Length);
                        name += firstNames[index];
                        name += LanguageManager.GetWord("RoleCreateView.NameSplit");
                        firstCount++;
                        break;
                }
            }
            // Newlines carried over from the XML text are removed from the finished name.
            return name.Replace("\n", string.Empty);
        }

        public void LoadRandomNameData(Action handler)
        {
            // Once the data is loaded, the handler runs at once and nothing is reloaded.
            if (isLoaded)
            {
                if (handler != null)
                {
                    handler();
                }
                return;
            }
            // Only one pending handler is kept, so a second call before loading finishes replaces
            // the first.
            this.handler = handler;
            AssetManager.Instance.LoadAsset<TextAsset>(RANDOM_NAME_URL, new LoadAssetFinish<TextAsset>(LoadRandomNameCallback), null, true, true, true, false, true);
        }

        private void LoadRandomNameCallback(TextAsset nameText)
        {
            string xmlText = nameText.ToString();
            XMLNode node = XMLParser.Parse(xmlText);
            // Each list is one text node split on commas; the paths expect a root with special,
            // man and women children, the latter two holding single, first and second.
            _specialName = node.GetValue("root>0>special>0>_text").Split(new char[] { ',' });
            _manSingleName = node.GetValue("root>0>man>0>single>0>_text").Split(new char[] { ',' });
            _manFirstName = node.GetValue("root>0>man>0>first>0>_text").Split(new char[] { ',' });
            _manSecondName = node.GetValue("root>0>man>0>second>0>_text").Split(new char[] { ',' });
            _womanSingleName = node.GetValue("root>0>women>0>single>0>_text").Split(new char[] { ',' });
            _womanFirstName = node.GetValue("root>0>women>0>first>0>_text").Split(new char[] { ',' });
            _womanSecondName = node.GetValue("root>0>women>0>second>0>_text").Split(new char[] { ',' });
            // isLoaded is set only after all seven arrays are filled, and then the stored handler
            // runs.
            isLoaded = true;
            if (handler != null)
            {
                handler();
            }
        }
    }
}

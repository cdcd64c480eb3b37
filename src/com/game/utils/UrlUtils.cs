namespace com.game.utils
{
    /// <summary>
    /// Asset paths of effects, NPC models and busts.
    /// </summary>
    public class UrlUtils
    {
        public static string GetUIEffectUrl(string id)
        {
            return "Effect/UI/" + id + ".assetbundle";
        }

        public static string GetMainEffectUrl(string id)
        {
            return "Effect/Main/" + id + ".assetbundle";
        }

        public static string GetSkillEffectUrl(string id)
        {
            return "Effect/Skill/" + id + ".assetbundle";
        }

        public static string roleBustUrl(string id)
        {
            return "Bust/Role/" + id + ".assetbundle";
        }

        /// <summary>
        /// modelUrl picks the folder as for task convoys: 0 NPC, 1 Monster, 2 Role. Role models name
        /// the bundle after the model id instead of BIP.
        /// </summary>
        public static string npcModeUrl(string model, byte modelUrl)
        {
            if (modelUrl == 2)
            {
                return "Model/Role/" + model + "/Model/" + model + ".assetbundle";
            }
            return ModelFolder(modelUrl) + model + "/Model/BIP.assetbundle";
        }

        public static string npcMappingUrl(string model, int print, byte modelUrl)
        {
            return ModelFolder(modelUrl) + model + "/FBX/Materials/" + print + ".assetbundle";
        }

        private static string ModelFolder(byte modelUrl)
        {
            switch (modelUrl)
            {
                case 0:
                    return "Model/NPC/";
                case 2:
                    return "Model/Role/";
            }
            return "Model/Monster/";
        }
    }
}

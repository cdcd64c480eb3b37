namespace com.elrinia.bases.controller_model
{
    public class GUIEnums
    {
        /// <summary>
        /// Panel ids of screens that name theirs here (the rules page of the screen is looked up
        /// by it).
        /// </summary>
        public enum PANELID
        {
            TemperView = 125
        }
    }
}

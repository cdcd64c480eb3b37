/*
 * Holds sorting layer names as compile-time string constants. Constant names differ from their
 * values, e.g. ROAD_FOR_ROUND_LAYER holds "RoadgroundUp".
 */
using System;
using Object = System.Object;
using com.game.Public.Message;


namespace com.game.consts
{
    public class SortingLayerType
    {
        public const String BACKGROUND_LAYER = "Background";

        public const String ROAD_BACKGROUND_LAYER = "RoadBackground";

        public const String ROAD_GROUND = "Roadground";

        public const String ROAD_FOR_ROUND_LAYER = "RoadgroundUp";


        public const string FOREGROUND = "Foreground";

        public const string Default = "Default";
    }
}

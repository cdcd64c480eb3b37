/*
 * Decodes the map-line message into SystemSettingMode and raises UPDATE_LINE so the line switch
 * can redraw.
 */
namespace Com.Game.Module.SystemSetting
{
    using com.game;
    using com.game.module.test;
    using com.net.interfaces;
    using Proto;

    /// <summary>
    /// The settings' network part: the map's lines, for the line switch.
    /// </summary>
    public class SystemSettingControl : BaseControl<SystemSettingControl>
    {
        protected override void NetListener()
        {
            // 1056 is 4 * 256 + 32, module 4 sub-id 32.
            AppNet.main.addCMD(1056u, Fun_4_32);                                      // 当前地图分线
        }

        private void Fun_4_32(INetData receiveData)
        {
            MapLineInfoMsg_4_32 msg = new MapLineInfoMsg_4_32();
            msg.read(receiveData.GetMemoryStream());
            SystemSettingMode mode = Singleton<SystemSettingMode>.Instance;
            mode.My_instance = msg.instance;
            mode.MyMap_instance = msg.list;
            // Raised after both fields are set, so listeners see a matching pair.
            mode.DataUpdate(SystemSettingMode.UPDATE_LINE);
        }
    }
}

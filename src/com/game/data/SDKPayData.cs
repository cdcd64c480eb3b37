/*
 * Carries one payment's fields: amount and payMode are ints, while order, server, role, product
 * and the three extInfo slots are strings.
 */
namespace com.game.data
{
    public class SDKPayData
    {
        public int amount;
        public string orderId;
        public string serverId;
        public string serverName;
        public string productId;
        public string zoneId;
        public string roleId;
        public string roleLevel;
        public string roleName;
        public string productNum;
        public string productName;
        public string extInfo;
        public string extInfo2;
        public string extInfo3;
        public int payMode;
        public string sandboxMode;
        public string channel;
    }
}

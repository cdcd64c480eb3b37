/*
 * Shows one red packet row, filled either from a received packet or from a sent one. Init must run
 * first, because it looks up every child widget and binds both click handlers; the two SetInfo
 * overloads then only switch sprites, labels, grey state and visibility. Each SetInfo keeps its
 * message in Pr or Ps and clears the other one. The click handlers act on whichever is set: the
 * rob button asks RedPacketControl to claim a received packet, and the info area either opens
 * RedPacketRobView for a received packet or requests the state of a sent one.
 */
using com.game.module.test;
using com.game.utils;
using Proto;
using UnityEngine;
namespace Assets.Scripts.com.game.module.RedPacket
{
    class RedPacketItem : MonoBehaviour
    {
        /// <summary>
        /// Copied from the message by either SetInfo overload; OnRobClick sends it in the claim
        /// request and onShowInfoClick uses it to look up the received packet.
        /// </summary>
        public uint PacketID;          //当前红包ID
        public bool CanOpen;           //调取领取协议

        private UISprite bg;
        private Button btn_rob;
        private Button btn_Info;
        private UILabel btn_show;
        private UILabel btn_finish; //抢完了的提示 
        private UISprite rob;
        private GameObject ShowCount;
        private UILabel Time;
        private UILabel Name;
        private UISprite Tag;
        private UISprite Icon;
        private UILabel Count;

        private PCustomDataType.PRecvRedPacket Pr;        //收到的红包消息
        private PCustomDataType.PSendRedPacket Ps;        //发出去的红包消息


        /// <summary>
        /// Set to true by the received-packet SetInfo and to false by the sent-packet one;
        /// onShowInfoClick reads it to choose between Pr and Ps.
        /// </summary>
        public bool isCanShow; //false-领取展示 true-抢红包 

        public void Init()
        {
            bg = NGUITools.FindInChild<UISprite>(gameObject, "bg");
            btn_rob = NGUITools.FindInChild<Button>(gameObject, "btn_rob");
            btn_rob.onClick = OnRobClick;
            btn_Info = NGUITools.FindInChild<Button>(gameObject, "show_Count");
            btn_Info.onClick = onShowInfoClick;
            btn_show = NGUITools.FindInChild<UILabel>(btn_rob.gameObject, "show");
            btn_finish= NGUITools.FindInChild<UILabel>(btn_rob.gameObject, "finish");



            // Same child object as btn_rob, taken as a sprite so it can be greyed out together
            // with the background and tag.
            rob = NGUITools.FindInChild<UISprite>(gameObject, "btn_rob");
            ShowCount = NGUITools.FindChild(gameObject, "show_Count");
            Time = NGUITools.FindInChild<UILabel>(gameObject, "Time");
            Name = NGUITools.FindInChild<UILabel>(gameObject, "name");
            Tag = NGUITools.FindInChild<UISprite>(gameObject, "Tag");
            Icon = NGUITools.FindInChild<UISprite>(ShowCount, "icon");
            Count = NGUITools.FindInChild<UILabel>(ShowCount, "count");
        }

        /// <summary>
        ///  设置收到的红包
        /// </summary>
        /// <param name="P">服务器发来的红包消息</param>
        public void SetInfo(PCustomDataType.PRecvRedPacket P)
        {

            isCanShow = true;
            CanOpen = false;

            // Clearing Ps stops a reused row from acting on a sent packet it showed before, since
            // the click handlers test Pr and Ps for null.
            Ps = null;
            Pr = P;           //收到的红包消息
            PacketID = P.packetId;   //红包的唯一ID

            // Types 2 and 5 get one tag sprite and every other type gets the other; the
            // sent-packet overload uses the same split.
            if (P.type == 2 || P.type == 5)
            {
                Tag.spriteName = "hongbao_zuzhi";
            }
            else
            {
                Tag.spriteName = "hongbao_shejie";
            }
            NGUITools.SetActive(Name, true);
            Name.text = P.name;
            Time.text = TimeUtil.GetTimeYyyymmdd(P.time);
            // Grey state is reset on every call, so a row reused from a finished packet does not
            // stay grey.
            bg.IsGray = false;
            rob.IsGray = false;
            Tag.IsGray = false;


            // recvState 1 leaves the button clickable and sets CanOpen; 3 and 4 keep it visible
            // but disable its collider and grey the row; any other state, such as 2, hides the
            // button and shows the amount panel, which onShowInfoClick handles.
            if (P.recvState == 1 || P.recvState == 3 || P.recvState == 4)   //可以领取的 领取一次了  抢完哒
            {
                btn_rob.SetActive(true);                      //显示领取按钮
                ShowCount.SetActive(false);                //关闭红包人数显示


                if (P.recvState == 3 || P.recvState == 4)  //领取一次了
                {
                    NGUITools.FindInChild<BoxCollider>(btn_rob.gameObject).enabled = false;
                    bg.IsGray = true;
                    rob.IsGray = true;
                    Tag.IsGray = true;
                    NGUITools.SetActive(btn_show, false);
                    NGUITools.SetActive(btn_finish, true);
                }
                else
                {
                    NGUITools.FindInChild<BoxCollider>(btn_rob.gameObject).enabled = true;
                    CanOpen = true;
                    NGUITools.SetActive(btn_show, true);
                    NGUITools.SetActive(btn_finish, false);
                }
            }
            else
            {
                btn_rob.SetActive(false);                           //隐藏领取按钮
                ShowCount.SetActive(true);                        //显示红包人数显示
            }

            NGUITools.SetActive(Icon, true);
            // moneyType 10 and 1 each have their own icon and any other value gets a third;
            // MakePixelPerfect then resizes the sprite to its new image.
            if (P.moneyType == 10)
            {
                Icon.spriteName = "icon_bz_1";
            }
            else if (P.moneyType == 1)
            {
                Icon.spriteName = "icon_ls_1";
            }
            else
            {
                Icon.spriteName = "icon_yb_1";
            }
            Icon.MakePixelPerfect();
            // Amounts of 10000 or more show whole ten-thousands plus a unit word; uint division
            // truncates, so 25000 shows as 2 and the word, while 9999 shows as 9999.
            if (P.diam >= 10000)
            {
                Count.text =(P.diam / 10000) + LanguageManager.GetWord("RedPacketView_2600");
            }
            else
            {
                Count.text = P.diam.ToString();
            }

        }
        /// <summary>
        ///  设置发出去的
        /// </summary>
        /// <param name="P"></param>
        public void SetInfo(PCustomDataType.PSendRedPacket P)
        {
            isCanShow = false;
            CanOpen = false;

            Pr = null;
            Ps = P;           //发出去的红包消息
            PacketID = P.packetId;//红包的唯一ID

            if (P.type == 2 || P.type == 5)
            {                        
                Tag.spriteName = "hongbao_zuzhi";
            }
            else
            {
                Tag.spriteName = "hongbao_shejie";
            }
            // Types 4 and 5 get one fixed localized name and other types another; no sender name
            // is read from the message.
            if (P.type == 4 || P.type == 5)
            {
                Name.text = LanguageManager.GetWord("RedPacketView_2700");
            }
            else
            {
                Name.text = LanguageManager.GetWord("RedPacketView_2800");
            }
            Time.text = TimeUtil.GetTimeYyyymmdd(P.time);
            bg.IsGray = false;
            rob.IsGray = false;
            Tag.IsGray = false;

            // A sent packet cannot be claimed from this row: both button labels and the rob button
            // are hidden and the amount panel is shown.
            NGUITools.SetActive(btn_show, false);
            NGUITools.SetActive(btn_finish, false);
            btn_rob.SetActive(false);                      //隐藏领取按钮
            ShowCount.SetActive(true);                     //显示红包人数显示

            if (P.moneyType == 10)
            {
                Icon.spriteName = "icon_bz_1";
            }
            else if (P.moneyType == 1)
            {
                Icon.spriteName = "icon_ls_1";
            }
            else
            {
                Icon.spriteName = "icon_yb_1";
            }
            Icon.MakePixelPerfect();
            // Same ten-thousand rounding as the received overload, applied to money and with its
            // own unit word.
            if (P.money >= 10000)
            {
                Count.text = (P.money / 10000) + LanguageManager.GetWord("RedPacketView_2900");
            }
            else
            {
                Count.text =P.money.ToString();
            }

        }



        private void OnRobClick(GameObject go)
        {
            // Does nothing for sent packets, where Pr is null, or for received packets whose
            // recvState is not 1.
            if (Pr != null)
            {
                if (Pr.recvState == 1)//抢红包
                {
                    Singleton<RedPacketControl>.Instance.request9(PacketID);

                }
                else
                {
                    return;
                }
            }
        }

        private void onShowInfoClick(GameObject go)
        {
            if (isCanShow)//收到的红包
            {
                if (Pr != null)
                {
                    if (Pr.recvState == 2)//打开抢到的界面
                    {
                        // The view gets whatever RedPacketMode holds for PacketID, not Pr itself.
                        Singleton<RedPacketRobView>.Instance.OpenView(Singleton<RedPacketMode>.Instance.GetRecvDataById(this.PacketID));
                    }
                    else
                    {
                        return;
                    }
                }
            }
            else//发出去的红包请求返回状态
            {
                if (Ps != null)
                {
                    // With this flag cleared, the rob view hides its rob and flower buttons;
                    // RedPacketRobView sets it back to true when it closes.
                    Singleton<RedPacketMode>.Instance.isShowRobBtn = false;
                    Singleton<RedPacketControl>.Instance.request4(Ps.packetId);
                }

            }
        }
    }
}

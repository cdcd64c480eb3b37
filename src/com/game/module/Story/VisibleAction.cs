/*
 * Story step that shows or hides a character chosen by id: "-1" is the local player, "-2" its
 * story pet, and any other id a created monster or a special role player. ParseNode reads the id
 * and the flag, and Run sends each case to its own handling. A target that cannot be found is
 * skipped without error.
 */
using com.game;
using com.game.start;
using com.game.module.test;
using UnityEngine;
using com.game.module.effect;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 显示/隐藏角色
    /// </summary>
    public class VisibleAction : BaseAction
    {
        /// <summary>
        /// 激活关卡
        /// </summary>
        private string createId;

        /// <summary>
        /// 显示/隐藏
        /// </summary>
        private bool visible;

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            createId = node.GetValue("@id");
            visible = System.Convert.ToBoolean(node.GetValue("@visible"));
        }

        /// <summary>
        /// Toggles the local player's controller object. The name and title follow the flag only
        /// while the story's RoleGoActive is set.
        /// </summary>
        private void ShowMe(bool visible)
        {
            (AppMap.Instance.me.Controller as com.elrinia.bases.display.controler.ActionControler).gameObject.SetActive(visible);
            if (Singleton<StoryMode>.Instance.RoleGoActive)
            {
                if(null != AppMap.Instance.me.Controller.GoName)
                {
                    AppMap.Instance.me.Controller.SetGoNameVisible(visible);
                }

                if(null != AppMap.Instance.me.GoTitle)
                {
                    com.game.vo.MeVo.instance.SetTitleActive(visible);
                }
            }

            // Effect "20006" is hidden whether the player is being shown or hidden.
            GameObject goEffect = EffectMgr.Instance.GetMainEffectGameObject("20006", 0);
            if (null != goEffect)
            {
                goEffect.SetActive(false);
            }
        }

        /// <summary>
        /// Does nothing without a story pet. The pet's name follows the flag only while PetGoActive
        /// is set.
        /// </summary>
        private void ShowMePet(bool visible)
        {
            if(AppMap.Instance.me.StroyPetDisplay == null)
            {
                return;
            }
            (AppMap.Instance.me.StroyPetDisplay.Controller as com.elrinia.bases.display.controler.ActionControler).gameObject.SetActive(visible);
            if (Singleton<StoryMode>.Instance.PetGoActive)
            {
                if(null != AppMap.Instance.me.StroyPetDisplay.Controller.GoName)
                {
                    AppMap.Instance.me.StroyPetDisplay.Controller.SetGoNameVisible(visible);
                }
            }
        }

        public override void Run()
        {
            base.Run();

            if ("-1" == createId)
            {
                ShowMe(visible);
            }
            else if ("-2" == createId)
            {
                ShowMePet(visible);
            }
            else
            {
                // Unlike the move actions, a created monster is looked up first. A special role
                // player is tried only when no CreateAction has this id, and an id matching
                // neither changes nothing.
                CreateAction action = StoryMode.Instance.GetCreateAction(createId);
                if (action == null)
                {
                    ulong id = StoryMode.Instance.GetSpecialRole(createId);
                    if (id > 0)
                    {
                        var player = AppMap.Instance.GetPlayer(id.ToString());
                        if (player != null)
                        {
                            player.setVisible(visible, false);
                        }
                    }
                }
                else
                {
                    (AppMap.Instance.GetMonster(action.MonsterId).Controller as com.elrinia.bases.display.controler.ActionControler).gameObject.SetActive(visible);
                }
            }
        }
    }
}

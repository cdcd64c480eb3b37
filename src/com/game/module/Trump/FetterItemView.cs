/*
 * Shows one trump of a fetter with its evolution-step bonuses. SetInfo picks the trump at position
 * index in fetter_trump and reads its owned evolution level. It works out currStep as the last
 * step whose threshold that level reaches and fills the description and progress slider. The left
 * and right buttons move showStep, and UpdateStep redraws the bonus for that step. The evolve
 * button opens TrumpOperationView for this trump and closes FetterView.
 */
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Trump;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.Trump
{
    public class FetterItemView : MonoBehaviour
    {

        private TrumpContainer trump;
        private UILabel lab_desc;
        private Button btn_jinhua;

        private Button btn_right;
        private Button btn_left;
        private UILabel lab_attr;
        private UISlider slider;
        /// <summary>
        /// Step currently displayed, moved by the arrow buttons; it starts at currStep.
        /// </summary>
        private int showStep;


        /// <summary>
        /// Index of the last step in evolution[index] whose threshold the owned level reaches.
        /// </summary>
        private int currStep;


        private int currEvolve;
        private Dictionary<uint, uint[]> evolutionDic = new Dictionary<uint, uint[]>();
        private SysTrumpFetter fetterVo;

        private SysTrumpVo trumpSvo;

        private int index;
        private void Awake()
        {
            trump = NGUITools.FindChild(gameObject, "trump").AddMissingComponent<TrumpContainer>().initContainer();
            lab_desc = NGUITools.FindInChild<UILabel>(gameObject, "lab_desc");
            slider = NGUITools.FindInChild<UISlider>(gameObject, "slider");

            lab_attr = NGUITools.FindInChild<UILabel>(gameObject, "lab_attr");
            btn_jinhua = NGUITools.FindInChild<Button>(gameObject, "btn_jinhua");
            btn_right = NGUITools.FindInChild<Button>(gameObject, "btn_right");
            btn_left = NGUITools.FindInChild<Button>(gameObject, "btn_left");
            btn_right.onClick = (e) => {
                showStep++;
                UpdateStep();
            };
            btn_left.onClick = (e) => {
                showStep--;
                UpdateStep();
            };
            btn_jinhua.onClick = OnJinHuaClick;
        }

        private void OnJinHuaClick(GameObject go)
        {
            Singleton<TrumpOperationView>.Instance.OpenView(trumpSvo.id);
            Singleton<FetterView>.Instance.CloseView();
        }

        public void SetInfo(SysTrumpFetter fetterVO, int index)
        {
            currStep = 0;
            fetterVo = fetterVO;
            this.index = index;
            SysTrumpVo pre = BaseDataMgr.instance.GetSysTrump(fetterVO.id);
            trumpSvo = BaseDataMgr.instance.GetSysTrump(fetterVO.fetter_trump[index]);
            TrumpVo trumpVo = TrumpMode.Instance.GetTrumpByTrumpId(trumpSvo.id);
            trump.setTrumpId(trumpSvo.id);
            // An unowned trump counts as evolution 0.
            currEvolve = trumpVo == null ? 0 : trumpVo.pTrump.evolution;
            uint[] evo = fetterVO.evolution[index];
            // The last threshold is used as the maximum for the text and the slider.
            uint maxEvo = evo[evo.Length - 1];

            string nameCurr = TrumpLogic.GetPetName(trumpSvo.id);
            string namePre = TrumpLogic.GetPetName(pre.id);
            PropertyConst proConst = (PropertyConst)(int)fetterVO.fetter_add[index][0][0];
            string proName = string.Format("[5e4641]{0}[-]", PlayerConst.getPropertyNameById(proConst));
            lab_desc.text = string.Format("[ffffff]{0}[-]", string.Format(LanguageManager.GetWord("FetterItemView_100"), new object[] { nameCurr, namePre, proName, nameCurr, currEvolve, maxEvo }));

            // Keeps the last i whose threshold is reached: with evo {1,3,5} and currEvolve 4,
            // currStep ends as 1; with currEvolve 0 it stays at 0 even though step 0 is not
            // reached.
            for (int i = 0; i < evo.Length; i++)
            {
                if (currEvolve >= evo[i])
                {
                    currStep = i;
                }
            }
            showStep = currStep;
            UpdateStep();
            // The float cast avoids integer division: 4 / 5f gives 0.8.
            slider.value = currEvolve / (float)maxEvo;

        }
        private void UpdateStep()
        {
            btn_left.SetActive(showStep != 0);
            // The right arrow hides on the last entry of fetter_add[index], whose steps line up
            // with the thresholds in evolution[index].
            btn_right.SetActive(showStep != fetterVo.fetter_add[index].Length - 1);

            uint[] evo = fetterVo.evolution[index];
            // Each step holds a property id, a type flag and a value, in that order.
            uint[] propertyDatas = fetterVo.fetter_add[index][showStep];
            PropertyConst proConst = (PropertyConst)(int)propertyDatas[0];
            string proName = PlayerConst.getPropertyNameById(proConst);
            string proValue = string.Empty;
            // A flag of 0 shows the raw value; any other flag divides by 100 with integer
            // division, so 1550 shows as "15%".
            if (propertyDatas[1] == 0)
            {
                proValue = propertyDatas[2].ToString();
            }
            else
            {
                proValue = propertyDatas[2] / 100 + "%";
            }
            string strJiHuo = string.Empty;
            uint currEvo = evo[showStep];
            // The activated text appears only on currStep and only when its threshold is met,
            // which excludes step 0 for a level below the first threshold.
            if (showStep == currStep && currEvolve >= currEvo)
            {
                strJiHuo = LanguageManager.GetWord("FetterItemView_400");
            }
            lab_attr.text = string.Format(LanguageManager.GetWord("FetterItemView_300"), new object[] { currEvo, proName, proValue, strJiHuo }); ;
        }
    }
}

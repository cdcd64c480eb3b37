/*
 * Shows a countdown that loses one second per tick, drawn as currTime followed by a localized
 * suffix, and runs callBack when the back button is clicked or when the count reaches zero. Awake
 * finds the label and button and draws the starting value, so currTime should be set before Awake
 * to be displayed correctly.
 */
using UnityEngine;using System;using System.Collections;using System.Collections.Generic;using System.Linq;using XLua;
using Aliyun.OSS;

[Hotfix(HotfixFlag.Stateless)]
public class BattleResultAutoGoCity : MonoBehaviour
{
    private UILabel lab_countdown;

    private Button btn_back;

    private float lastUpdateTime;

    public int currTime = 10;

    public Action callBack;

    void Awake()
    {
        lab_countdown = NGUITools.FindInChild<UILabel>(gameObject, "countdown");
        btn_back = NGUITools.FindInChild<Button>(gameObject, "btn_back");
        btn_back.onClick = OnBackClick;
        UpdateTimeLab();
    }

    private void OnBackClick(GameObject go)
    {
        if (null != callBack)
        {
            callBack();
        }
    }

    private void UpdateTimeLab()
    {
        lab_countdown.text = currTime+LanguageManager.GetWord("BattleResultAutoGoCity_100");
    }

    void Update()
    {
        // lastUpdateTime starts at 0, so once Time.time reaches 1 the first Update ticks at once;
        // for example, 10 becomes 9 on that frame.
        if (Time.time-lastUpdateTime >= 1)
        {
            lastUpdateTime = Time.time;
            --currTime;
            if(currTime <= 0 && callBack != null)
            {
                callBack();
            }
            UpdateTimeLab();
        }
    }
}

/*
 * Holds what a battle result view displays: a result code, a description, rewards, and label/value
 * rows appended in order through addVal.
 */
using UnityEngine;using System;using System.Collections;using System.Collections.Generic;using System.Linq;using XLua;
using Aliyun.OSS;

[Hotfix(HotfixFlag.Stateless)]
public class BattleResultViewVO
{
    //<标签,值>
    public List<string[]> valList;
    public string desc;
    public int result;
    public List<PCustomDataType.PKeyValue> reward;
    // 是否显示战斗结果的动效
    public bool isShowResult = true;

    public BattleResultViewVO(int result, string desc)
    {
        valList = new List<string[]>();
        this.result = result;
        this.desc = desc;
    }

    public void addVal(string label, string val)
    {
        // Each row is a two-element array with the label at index 0 and the value at index 1.
        valList.Add(new string[] { label, val });
    }
}

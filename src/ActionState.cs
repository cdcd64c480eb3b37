using UnityEngine;

/// <summary>
/// Numeric action codes and their animation clip names. The codes have gaps (13, 15, 16, 20 and
/// others are unused), so they cannot be used as dense array indexes.
/// </summary>
public class ActionState
{
	public const int IDLE = 0; // idle
	public const int RUN = 1; // run
	public const int ROLL = 2; // 翻滚
	public const int ATTACK1 = 3; // 攻击1
	public const int ATTACK2 = 4; // 攻击2
	public const int ATTACK3 = 5; // 攻击3
    public const int ATTACK4 = 6; // 攻击4
	public const int SKILL1 = 7; // 技能1
	public const int SKILL2 = 8; // 技能2
	public const int SKILL3 = 9; // 技能3
	public const int HURT1 = 10; // 受击1
	public const int DEATH = 11; // 死亡
	public const int HITDOWN = 12; // 被击倒
	public const int HITFLY = 14; // 被击飞
    public const int SKILL4 = 17; // 技能4
    public const int Win = 18; // 胜利
    public const int FLOAT = 19;
    public const int GATHER = 21; // 采集
    public const int SHOW = 22; //法宝技能1
    public const int FEEDBACK = 23; // 受击2
    public const int ARDER1 = 30;//模型动作arder1
    public const int WEDDING = 38;//模型动作婚宴
    public const int ACTION_NORMAL = IDLE; // the guard stands by its master
    public const int ACTION_RUN = RUN; // the guard follows its master
    public const int NoRun = IDLE; // the guardian stands by its master
    public const int Run = RUN; // the guardian follows its master

    /// <summary>
    /// REST1 and REST2 are 111 and 112, which fall between the create-role codes 110 and 120 below.
    /// A new code must avoid all of them.
    /// </summary>
    public const int REST1 = 111;// 休闲状态动作1
    public const int REST2 = 112;
    public const int RIDE_WED1 = 39; //坐骑婚宴TPose
    public const int RIDE_WED2 = 40; //坐骑婚宴招手
    public const int WEDDING1 = 41;//模型动作婚宴
    public const int WEDDING2 = 42;//模型动作婚宴
    public const int JUMP = 43;//跳
    public const int RUN_CITY = 44; // 跑步
    public const int IDEL_CITY1 = 45; // 待机1
    public const int SHOW2 = 46; // 法宝技能2

    /// <summary>
    /// These must match the clip names exactly, so spellings such as "idel" stay as written.
    /// </summary>
    public const string NAME_IDLE = "idel";
	public const string NAME_RUN = "run";
    public const string NAME_RIDE_WED1 = "ride_wed1"; //坐骑婚宴
    public const string NAME_RIDE_WED2 = "ride_wed2"; //坐骑婚宴
    public const string NAME_IDLECITY = "idel_city";
    public const string NAME_IDLECITY1 = "idel_city1";
    public const string NAME_RUNCITY = "run_city";
    public const string NAME_ROLL = "roll";
	public const string NAME_ATTACK1 = "attack1";
	public const string NAME_ATTACK2 = "attack2";
	public const string NAME_ATTACK3 = "attack3";
    public const string NAME_ATTACK4 = "attack4";
    public const string NAME_SKILL1 = "skill1";
	public const string NAME_SKILL2 = "skill2";
	public const string NAME_SKILL3 = "skill3";
    public const string NAME_SKILL4 = "skill4";
    public const string NAME_DEATH = "die";
	public const string NAME_HITDOWN = "hitdown";
	public const string NAME_HURT1 = "hit";
	public const string NAME_HITFLY = "hitfly";
	public const string NAME_FLOAT = "float";
    public const string NAME_JUMP = "jump"; //跳
    public const string NAME_GATHER = "gather";
    public const string NAME_SHOW = "show";
    public const string NAME_SHOW2 = "show2";
    public const string NAME_FEEDBACK = "feedback"; // 受击2

    public const string NAME_Win = "victory";
    public const string NAME_ARDER1 = "arder1";
    public const string NAME_WEDDING = "wedding"; //婚宴
    public const string NAME_WEDDING1 = "wedding1"; //情侣1
    public const string NAME_WEDDING2 = "wedding2"; //情侣2

    public const string NAME_RIDE_IDLE = "ride_idel";  //坐骑idel
    public const string NAME_RIDE_RUN = "ride_run"; //坐骑run

    public const string NAME_RIDE_IDLE1 = "ride_idel1";  //坐骑idel情侣1
    public const string NAME_RIDE_RUN1= "ride_run1"; //坐骑run 情侣1

    public const string NAME_RIDE_IDLE2 = "ride_idel2";  //坐骑idel情侣2
    public const string NAME_RIDE_RUN2 = "ride_run2"; //坐骑run 情侣2

    public const string NAME_REST1 = "rest1";
    public const string NAME_REST2 = "rest2";

    /// <summary>
    /// These are spaced by 10 and share this range with REST1 and REST2.
    /// </summary>
    public const int CreateRoleIdleOne = 110;//创建角色动作 Idle1
    public const int CreateRoleIdleTwo = 120;//创建角色动作 Idle2
    public const int CreateRoleIdleThree = 130;//创建角色动作 Idle3
}

/*
 * Shows the collection progress ring and keeps the id of the current target. A local CollectStart
 * checks that nothing is running, records the target and its duration and asks CollectMode to send
 * the start; the server's start event plays the intro tweens, after which Update fills the slider
 * until the duration passes and sends the end request. Stop events play the end tweens, whose
 * finish returns the animation state to 0. A non-zero collectId blocks new starts, and
 * CollectMode.IsCollecting reads it.
 */
using com.game;
using com.game.module.test;
using com.game.module.map;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.utils;
using com.game.Public.Message;
using com.elrinia.bases.display.controler;
using com.elrinia.bases.display.vo;
using UnityEngine;
using System.Collections.Generic;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class CollectView : BaseView<CollectView>
{
	private const float COLLECT_TIME = 5f; // 采集进度持续时间
	private const float PROTECTION_TIME = 8f; // 采集过程保护时间

	private float collectTime = 0; // 采集读取时长
	private string text; // 读取中的文本

	/// <summary>
	/// 0 means no target; it is cleared on stop, on open and close, and by the protection timeout
	/// in Update.
	/// </summary>
	private uint _collectId;
	public uint collectId
	{
		get { return _collectId; }
        private set { _collectId = value; }
	}

    /// <summary>
    /// Set when a start is requested or confirmed, then reset when the intro tweens finish, so
    /// progress counts from the end of the intro.
    /// </summary>
    private float startTime;

    private UILabel lab_txt;
    public List<UITweener> m_AnimStar;
    public List<UITweener> m_AnimEnd;
    public UISprite m_slider;

    public GameObject m_AnimObj;
    public GameObject m_EndObj;
    private int m_AnimType = 0; // 0:未播动画 1:starting 2:isStarted 3:ending
    public override bool IsCloseCantrol
    {
        get { return false; }
    }
    public override bool waiting
    {
        get { return false; }
    }

    public override string url
    {
        get { return "UI/Main/Collect.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    /// <summary>
    /// Builds the tweens in code, all disabled until played: the intro scales the icons up from
    /// 0.01 and rotates them to -380 degrees, settling at -360 by 0.65 s; the end set scales the
    /// end mark 0.6 to 1.1 to 1 with the same rotation by 0.4 s, and shrinks the icons to 0.1
    /// between 0.4 and 0.65 s.
    /// </summary>
    protected override void Init()
    {
        lab_txt = FindInChild<UILabel>("txt");
        m_AnimObj = FindChild("icons");
        m_slider = FindInChild<UISprite>("icons/slider");
        m_EndObj = FindChild("icons/end");
        m_AnimStar = new List<UITweener>();

        TweenScale ts = FindChild("icons").AddComponent<TweenScale>();
        ts.from = new Vector3(0.01f, 0.01f, 0.01f);
        ts.to = Vector3.one;
        ts.delay = 0.0f;
        ts.duration = 0.45f;
        ts.enabled = false;
        m_AnimStar.Add(ts);

        TweenRotation tr = FindChild("icons").AddComponent<TweenRotation>();
        tr.from = new Vector3(0, 0, 0);
        tr.to = new Vector3(0, 0, -380);
        tr.delay = 0.0f;
        tr.duration = 0.45f;
        tr.enabled = false;
        m_AnimStar.Add(tr);

        tr = FindChild("icons").AddComponent<TweenRotation>();
        tr.from = new Vector3(0, 0, -380);
        tr.to = new Vector3(0, 0, -360);
        tr.delay = 0.45f;
        tr.duration = 0.2f;
        tr.enabled = false;
        m_AnimStar.Add(tr);


        m_AnimEnd = new List<UITweener>();

        ts = FindChild("icons/end").AddComponent<TweenScale>();
        ts.from = new Vector3(0.6f, 0.6f, 0.6f);
        ts.to = new Vector3(1.1f, 1.1f, 1.1f);
        ts.delay = 0.0f;
        ts.duration = 0.30f;
        ts.enabled = false;
        m_AnimEnd.Add(ts);

        ts = FindChild("icons/end").AddComponent<TweenScale>();
        ts.from = new Vector3(1.1f, 1.1f, 1.1f);
        ts.to = new Vector3(1f, 1f, 1f);
        ts.delay = 0.30f;
        ts.duration = 0.10f;
        ts.enabled = false;
        m_AnimEnd.Add(ts);

        tr = FindChild("icons/end").AddComponent<TweenRotation>();
        tr.from = new Vector3(0, 0, 0);
        tr.to = new Vector3(0, 0, -380);
        tr.delay = 0.0f;
        tr.duration = 0.30f;
        tr.enabled = false;
        m_AnimEnd.Add(tr);

        tr = FindChild("icons/end").AddComponent<TweenRotation>();
        tr.from = new Vector3(0, 0, -380);
        tr.to = new Vector3(0, 0, -360);
        tr.delay = 0.30f;
        tr.duration = 0.10f;
        tr.enabled = false;
        m_AnimEnd.Add(tr);


        ts = FindChild("icons").AddComponent<TweenScale>();
        ts.from = new Vector3(1f, 1f, 1f);
        ts.to = new Vector3(0.1f, 0.1f, 0.1f);
        ts.delay = 0.4f;
        ts.duration = 0.25f;
        ts.enabled = false;
        m_AnimEnd.Add(ts);

        // The last intro tween ends latest (0.45 s delay plus 0.2 s), so its finish marks the
        // intro done and starts the progress clock.
        EventDelegate.Add(m_AnimStar[m_AnimStar.Count - 1].onFinished, delegate ()
        {
            m_AnimType = 2;
            startTime = Time.realtimeSinceStartup;
        });

        // The last end tween also ends latest, at 0.65 s, so resetting the state to 0 here lets
        // AnimStart and CollectStart run again.
        EventDelegate.Add(m_AnimEnd[m_AnimEnd.Count - 1].onFinished, delegate ()
        {
            m_AnimType = 0;
            lab_txt.gameObject.SetActive(false);
            m_AnimObj.SetActive(false);
            m_EndObj.SetActive(false);
        });
    }

	protected override void HandleAfterOpenView()
	{
        collectId = 0;
        lab_txt.gameObject.SetActive(false);
        m_AnimObj.SetActive(false);
        m_EndObj.SetActive(false);
	}

	protected override void HandleBeforeCloseView()
	{
		collectId = 0;
	}

    public override void RegisterUpdateHandler()
    {
        Singleton<CollectMode>.Instance.dataUpdatedWithParam += UpdatedCurcollect;
        Singleton<MapMode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<CollectMode>.Instance.dataUpdatedWithParam -= UpdatedCurcollect;
        Singleton<MapMode>.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        // Map event 40010 ends the current collection through CollectOut, which reaches
        // CollectStop with the same id.
        if (sender == Singleton<MapMode>.Instance && code == 40010)
        {
            Singleton<CollectMode>.Instance.CollectOut(collectId);
        }
    }

    private void UpdatedCurcollect(object sender, int code, object param)
    {
        if (code == CollectMode.EVENT_COLLECTSTART)
        {
            AnimStart();
      	
            // param must be a boxed uint; unboxing any other type throws InvalidCastException.
            uint id = (uint)param;
			collectId = id;
            // AnimStart is ignored unless the state is 0, but the id and clock are still taken
            // from the reply.
            startTime = Time.realtimeSinceStartup;

            if (AppMap.Instance.me.Controller != null)
            {
                AppMap.Instance.me.Controller.ACTControler.SetImmediately("gather");
            }
		}
        else if (code == CollectMode.EVENT_COLLECTSTOP)
        {
			AnimHide();
			
			collectId = 0;
		
            if (AppMap.Instance.me.Controller != null)
            {
                AppMap.Instance.me.Controller.ACTControler.SetState(0);
            }

		}
		else if(code == CollectMode.EVENT_COLLECTIN_TRAP)
		{
			// 采集开始
			DisplayVo vo = (DisplayVo)param;
            CollectStart(vo, CollectType.Trap);
		}
        else if (code == CollectMode.EVENT_COLLECTIN_MONSTER)
        {
            // 采集开始
            DisplayVo vo = (DisplayVo)param;
            CollectStart(vo, CollectType.Monster);
        }
		else if(code == CollectMode.EVENT_COLLECTOUT)
		{
			uint id = (uint)param;
            CollectStop(id);
		}
	}

    public override void Update()
    {
        if (m_AnimType == 2)
        {
            // With collectTime 5 and 2.5 s since the intro finished, the fill is 0.5; once 5 s
            // pass the state moves to 3, so the end request is sent only once.
            float t = Time.realtimeSinceStartup - startTime;
            PlayAnim(t / collectTime);

            if (t > collectTime)
            {
                m_AnimType = 3;
                if (!m_EndObj.activeSelf)
                {
                    // The end mark starts at the end tweens' first scale so AnimHide plays them
                    // from a matching size.
                    m_EndObj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                    m_EndObj.SetActive(true);
                }
                Singleton<CollectMode>.Instance.CollectEnd();
            }
        }
        else
        {
            // While not filling, a set collectId is dropped PROTECTION_TIME seconds after
            // startTime, so a start that gets no reply does not block new starts for good.
            if (collectId == 0)
                return;

            float t = Time.realtimeSinceStartup - startTime;
            if (t > PROTECTION_TIME)
            {
                collectId = 0;
            }
        }
    }

    public void PlayAnim(float t)
    {
        m_slider.fillAmount = t;
    }

    public void AnimStart()
    {
        // Runs only from state 0; resets label, slider and end mark, then replays every intro
        // tween from its beginning.
        if (m_AnimType != 0)
            return;

        m_AnimType = 1;
        lab_txt.text = text;
        m_AnimObj.transform.localScale = Vector3.one;
        lab_txt.gameObject.SetActive(true);
        m_AnimObj.SetActive(true);
        m_EndObj.SetActive(false);
        m_slider.fillAmount = 0;
        foreach (UITweener i in m_AnimStar)
        {
            i.ResetToBeginning();
            i.PlayForward();
        }
    }
    public void AnimHide()
    {
        // Does nothing when the icons are hidden; otherwise the state becomes 3 until the last end
        // tween returns it to 0.
        if (!m_AnimObj.activeSelf)
            return;

        m_AnimType = 3;
        foreach (UITweener i in m_AnimEnd)
        {
            i.ResetToBeginning();
            i.PlayForward();
        }
    }

    public override void CloseView()
    {
        base.CloseView();       
    }

    #region 逻辑

    /// <summary>
    /// 打开采集界面
    /// </summary>
    public void CollectStart(DisplayVo vo, CollectType type)
    {
        if (!IsOpened)
        {
            return;
        }

        // A recorded target or a running animation refuses the new start.
        if (collectId != 0 || m_AnimType != 0)
            return;


        MeVo.instance.Controller.StopWalk(true);

        collectId = (uint)vo.Id;

        startTime = Time.realtimeSinceStartup;
        // Traps take duration and label from their config, so vo must be a TrapVo here; monsters
        // use COLLECT_TIME and keep the last label text.
        if (type == CollectType.Trap)
        {
            collectTime = ((com.game.vo.TrapVo)vo).SysTrapVo.collect_time;
            text = ((com.game.vo.TrapVo)vo).SysTrapVo.text;
        }
        else
        {
            collectTime = COLLECT_TIME;
        }
        // 处于坐骑上，飞行状态，则强退坐骑状态 结束
        Singleton<MountMode>.Instance.MountDown(false);

		// In a guild siege with MeVo.instance.Collect non-zero, a message is shown and no request
		// is sent; the id recorded above stays until Update's protection timeout clears it.
		if (MapParser.Instance.IsGuildSiege && MeVo.instance.Collect != 0)
        {
            MessageManager.Show(LanguageManager.GetWord("CollectView_100"), MessageManager.ShowType.NORMAL);
            return;
        }

        Singleton<CollectMode>.Instance.CollectStart(collectId, type);

    }

    /// <summary>
    /// 采集完毕
    /// </summary>
    public void CollectStop(uint id)
    {
        if (!IsOpened)
        {
            return;
        }

        // Only the current target can be stopped; another id is ignored and no quit request is
        // sent.
        if (collectId != id)
        {
            return;
        }

        AnimHide();
        // The quit request goes out after the local hide, and collectId is cleared without waiting
        // for its reply.
        Singleton<CollectMode>.Instance.CollectQuit();

		collectId = 0;
	}
	#endregion
}

/*
 * Instantiates copies of a template GameObject as children of a parent, either at once (Add) or
 * spread over frames (AddAsyn), and records every copy in itemList. AddAsyn captures the current
 * template and parent in an AsynTaskData and queues it. Update drains at most asynCount queued
 * tasks every interval frames, through the same CreateItem that the synchronous path uses.
 * itemList also serves as a pool: GetPoolItem reuses the entry at an index or creates one, and
 * SetItemListActive toggles every entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one pending creation; parent and template are captured when the task is queued, so later
/// changes to the creator's properties do not affect it.
/// </summary>
public class AsynTaskData
{
    public GameObject parent;
    public GameObject itemTemplate;
    public Action<GameObject> createComplete;
}
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ItemAsynCreater : MonoBehaviour 
{
    private GameObject _parent;
    private GameObject _itemTemplete;
    public List<GameObject> itemList;

	/// <summary>
	/// 生成新的Item的间隔（帧）
	/// </summary>
	public  int 	interval =1;

	/// <summary>
	/// 每次生成的个数
	/// </summary>
	public	int 	asynCount =1;

    private int frame =1;


    private Queue<AsynTaskData> itemQueue = new Queue<AsynTaskData>();

	// Use this for initialization
    public ItemAsynCreater()
    {
        itemList = new List<GameObject>();
    }
	
	public GameObject parent
    {
        get {
            return _parent == null ? this.gameObject : _parent;
        }
        set { _parent = value; }
    }

    public GameObject itemTemplete
    {
        get {return _itemTemplete;}
        set 
        { 
            _itemTemplete = value;
            if (_itemTemplete != null)
            {
                // Hidden so the template itself is not shown; CreateItem activates each copy
                // instead.
                _itemTemplete.SetActive(false);
            }
        }
    }

    void Awake()
    {
        

    }




    public virtual void AddAsyn<T>(Action<T> onComplete) 
        where T :Component
    {
		AddAsyn(e=>
		{
	        // AddMissingComponent reuses T if the new item already has it, otherwise it adds one.
	        onComplete(e.AddMissingComponent<T>());
		});
    }
    
    public virtual void AddAsyn<T>(Action<T,object> onComplete,object data=null) 
        where T :Component
    {
		AddAsyn(e=>
		{
			onComplete(e.AddMissingComponent<T>(),data);
		});
    }
    
    protected void AddAsyn(Action<GameObject> onComplete)
    {
        AsynTaskData task = new AsynTaskData()
        {
            itemTemplate = this.itemTemplete,
            parent = this.parent,
            createComplete = onComplete,
        };

        itemQueue.Enqueue(task);

    }

	public virtual T Add<T>()	where T:Component
	{
		GameObject go=Add(null);
		return go.AddMissingComponent<T>();
	}
	
	public virtual  void Add<T>(Action<T> onComplete) 
		where T :Component
	{
		Add(e=>
		{
			onComplete(e.AddMissingComponent<T>());
		});
	}
	
	public virtual void Add<T>(Action<T,object> onComplete,object data=null) 
		where T :Component
	{
		Add(e=>
		{
			onComplete(e.AddMissingComponent<T>(),data);
		});
	}
	
	protected GameObject Add(Action<GameObject> onComplete)
	{
		AsynTaskData task = new AsynTaskData()
		{
			itemTemplate = this.itemTemplete,
			parent = this.parent,
			createComplete = onComplete,
		};
		
		// Creation happens immediately, so onComplete fires before Add returns.
		return CreateItem(task);
	}



    
    protected GameObject CreateItem(AsynTaskData task)
    {
        if (task.parent == null)
        {
            // Covers a parent destroyed after the task was queued, since Unity's null comparison
            // is true for destroyed objects.
            task.parent = this.gameObject;
        }

        GameObject go = NGUITools.AddChild(task.parent, task.itemTemplate);
        go.SetActive(true);
        itemList.Add(go);

        if(task.createComplete!=null)
        {
            task.createComplete(go);
            task.createComplete = null;
        }

		return go;
    }

    void Update()
    {
        if (itemQueue.Count == 0)
        {
            return;
        }
        // With interval 2, frame 1 gives 1 % 2 = 1, so frame becomes 2 and nothing is made; on the
        // next frame 2 % 2 = 0, a batch runs and frame resets to 1, giving one batch every 2
        // frames. interval must be non-zero or the modulo throws.
        if (frame % interval != 0)
        {
            frame ++ ;
            return ; 
        }
		frame =1;
        // Caps the batch at the queue length; for example, asynCount 3 with 2 queued tasks creates
        // 2 items.
        int i = Math.Min(asynCount, itemQueue.Count);
        
        while (--i > -1)
        {
            AsynTaskData task = this.itemQueue.Dequeue();
            CreateItem(task);
        }
    }

    public void SetItemListActive(bool active)
    {
        foreach (GameObject go in itemList)
        {
            go.SetActive(active);
        }

    }



    private bool hasInitGrid = false;
    private UIGrid _grid = null;
    public UIGrid grid
    {
        get
        {
            // Looks up UIGrid once; the flag caches a null result too, so a grid added later is
            // not picked up.
            if (!hasInitGrid)
            {
                _grid = GetComponent<UIGrid>();
                hasInitGrid = true;
            }
            return _grid;
        }
    }

    public void Reposition()
    {
        if (grid != null)
        {
            grid.Reposition();
        }
    }

    #region 对象池相关接口
    /// <summary>
    /// 获取对象池中的对象
    /// </summary>
    public T GetPoolItem<T>(int index)
        where T : Component
    {
        T tItem;
        // Reuses the existing item at index if there is one; otherwise Add appends a new item to
        // the end of itemList.
        if (this.itemList.Count > index)
        {
            tItem = this.itemList[index].GetComponent<T>();
        }
        else
        {
            tItem = this.Add<T>();
        }
        tItem.gameObject.SetActive(true);

        return tItem;
    }

    public void GetPoolItemAsyn<T>(int index, Action<T> onComplete)
        where T : Component
    {
        if (this.itemList.Count > index)
        {
            var tItem = this.itemList[index].GetComponent<T>();
            tItem.gameObject.SetActive(true);

            onComplete(tItem);
        }
        else
        {
            // When index is past the list, creation is queued, so onComplete runs in a later
            // Update rather than before this method returns.
            this.AddAsyn<T>((e) =>
            {
                e.gameObject.SetActive(true);
                onComplete(e);
            });
        }
    }
    #endregion
}

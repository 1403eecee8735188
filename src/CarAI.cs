/*
 * Drives a pooled traffic car forward and, for the lane-changing type, slides it sideways to
 * another lane from time to time. Lane placement happens in Start on first use and in
 * BeforeGetObject, which the spawner sends after each pool fetch. Both pick one of four lanes,
 * take its x from RoadSetting's lane table and, on two-way maps, turn cars in lanes One and Two to
 * face the other way. FixedUpdate dispatches on type. MoveChanage runs a timer that calls
 * RandomWay and then moves toward newX until within 0.05. AIBackTrigger drives RedLight.
 */
using UnityEngine;

public class CarAI : AI {
	// 车的类型
    public AIType type;
	// 支持的车道，在寄出以后随机
    public Way way;
	// 路的X坐标
    float[] roadWay;
	// 速度，和一个计数器
    [HideInInspector] public float speed;
    /// <summary>
    /// timer counts time since the last lane change; restimer is the threshold and is set to
    /// float.MaxValue while a change is under way, so a change cannot start twice.
    /// </summary>
    float timer;
    float restimer;
	// 决定要换道了之后随机横坐标赋值给它
    public float newX;
    [HideInInspector] public bool chanage=false;
	// 决定要换道了之后随机一个车道赋值给它
    public Way newWay;
	// 怠速状态接近红灯的时候点起来
    public GameObject[] lightRed;
	// 保存换道时候的方向
    Vector3 dir;
	
    /// <summary>
    /// Runs on every activation, including each reuse from the pool, so a recycled car gets a fresh
    /// speed of 15 to 18 instead of one raised by AIBackTrigger.
    /// </summary>
    void OnEnable()
    {
		// 激活的时候重新赋值速度
        speed = Random.Range(15f, 18f);
    }
    /// <summary>
    /// Runs once per instance, so this first 10 to 15 second wait is not drawn again on recycling;
    /// RoadSetting.Instance must already be set here.
    /// </summary>
    void Awake()
    {
		// 随机换道时间
        restimer = Random.Range(10f, 15f);
        //获取马路大小
        roadWay = RoadSetting.Instance.roadWay;
    }
    
	//从 pool 中获取
    void Start()
    {
        //随机赋值位置
        int r = Random.Range(0, 4);
        float x=0;
        // Random.Range with int bounds excludes the upper bound, so r is 0 to 3 and every case is
        // covered.
        switch (r)
        {
            case 0:
                way=Way.One;
                x = roadWay[0];
                break;
            case 1:
                way = Way.Two;
                x = roadWay[1];
                break;
            case 2:
                way = Way.Three;
                x = roadWay[2];
                break;
            case 3:
                way = Way.Foure;
                x = roadWay[3];
                break;
        }
        transform.position = new Vector3(x, transform.position.y, transform.position.z);
        //是否是双向
        if (StartGame.instance.mapManager.currentMap.type == GameType.Two)
        {
            // On two-way maps lanes One and Two face 180 degrees and lanes Three and Four face 0;
            // on other maps the rotation set by the spawner is kept.
            if (way == Way.One || way == Way.Two)
            {
                transform.eulerAngles = new Vector3(0, 180, 0);
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 0, 0);
            }
        }
    }

    /// <summary>
    /// The movers use Time.deltaTime, which inside FixedUpdate returns the fixed step; types other
    /// than Vertical and Chanage do not move.
    /// </summary>
    void FixedUpdate()
    {
        switch (type)
        {
            case AIType.Vertical:
                MoveVertical();
                break;
            case AIType.Chanage:
                MoveChanage();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Called by name through SendMessage from SpawnCar after a pooled car is fetched; repeats
    /// Start's placement and also clears the lane-change timer and flag from the previous use.
    /// </summary>
    void BeforeGetObject()
    {
        //随机赋值位置
        int r = Random.Range(0, 4);
        float x = 0;
        switch (r)
        {
            case 0:
                way = Way.One;
                x = roadWay[0];
                break;
            case 1:
                way = Way.Two;
                x = roadWay[1];
                break;
            case 2:
                way = Way.Three;
                x = roadWay[2];
                break;
            case 3:
                way = Way.Foure;
                x = roadWay[3];
                break;
        }
        transform.position = new Vector3(x, transform.position.y, transform.position.z);
        timer = 0;
        chanage = false;
        if (StartGame.instance.mapManager.currentMap.type == GameType.Two)
        {
            if (way == Way.One || way == Way.Two)
            {
                transform.eulerAngles = new Vector3(0, 180, 0);
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 0, 0);
            }
        }
    }

    void MoveVertical() 
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }

    void MoveChanage()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
        timer += Time.deltaTime;
        if (timer > restimer)
        {
            chanage = true;
            newWay = RandomWay();
            // The target x comes from the enum's numeric value, not from roadWay: an underlying
            // value of 3 would give 2.5.
            newX = (int)newWay - 0.5f;
            restimer = float.MaxValue;
        }
        if (chanage)
        {
			// 加个判断，如果距离下个路的横坐标少于0.05的时候，取消换道，设置每个时间计数其为0，设置下次的换道时间
            if (Mathf.Abs(newX - transform.position.x) > 0.05f)
            {
				// 继续换道
                dir = new Vector3(newX - transform.position.x, 0f, 0f);
                // At Unity's default 0.02 s fixed step each sideways move is 0.04, narrower than
                // the 0.1-wide window around the target, so the car lands inside it instead of
                // skipping past.
                dir.Normalize();
                // Moves sideways at 2 units per second, toward the target on either side, also for a
                // car turned to face the player.
                transform.Translate(dir * Time.deltaTime * 2f, Space.World);
                // The car arrives once it is within the same 0.05 that stops the move.
                if (Mathf.Abs((int)(newWay) - 0.5f - transform.position.x) < 0.05f)
                {
                    way = newWay;
                    timer = 0;
                    // Waits after a change are 5 to 10 seconds, shorter than the first wait drawn
                    // in Awake.
                    restimer = Random.Range(5f, 10f);
                    chanage = false;
                }
            }
        }
    }

    /// <summary>
    /// On two-way maps the pick stays within the car's own direction pair, One/Two or Three/Four,
    /// so it never turns into a lane facing the other way; on other maps any of the four lanes can
    /// come up. The result can equal the current lane, and if way fits neither pair, Three is
    /// returned.
    /// </summary>
    Way RandomWay()
    {
        int r;
        Way w = Way.Three;
        if (StartGame.instance.mapManager.currentMap.type == GameType.Two)
        {
            if (way == Way.One || way == Way.Two)
            {
                r = Random.Range(0, 2);
                switch (r)
                {
                    case 0:
                        w = Way.One;
                        break;
                    case 1:
                        w = Way.Two;
                        break;
                }
            }
            else if (way == Way.Three ||way == Way.Foure)
            {
                r = Random.Range(0, 2);
                switch (r)
                {
                    case 0:
                        w = Way.Three;
                        break;
                    case 1:
                        w = Way.Foure;
                        break;
                }
            }
            return w;
        }
        r = Random.Range(0, 4);
        switch (r)
        {
            case 0:
                w = Way.One;
                break;
            case 1:
                w = Way.Two;
                break;
            case 2:
                w = Way.Three;
                break;
            case 3:
                w = Way.Foure;
                break;
        }
        return w;
    }

    /// <summary>
    /// Shows or hides every object in lightRed together.
    /// </summary>
    public void RedLight(bool b)
    {
        for (int i = 0; i < lightRed.Length; i++)
        {
            lightRed[i].SetActive(b);
        }
    }
}

/*
 * Player car view. Move shifts the car sideways directly, steers the front wheel colliders,
 * applies clamped motor and brake torque, and then updates Revs and the gear. Gears split the
 * ratio of CurrentSpeed to MaxSpeed into five equal bands, and each shift starts the CarAudio
 * change coroutine. Outside the Menu scene, Start links the car to GameView and CamFollow.
 * Collisions with AI cars play a sound and raise myClick.
 */
using UnityEngine;

public class CarView : View
{

    [HideInInspector] public Rigidbody m_Rigidbody;
    public MeshRenderer m_MeshRenderer;
    public Transform CameraTransform;
    float h;
    [SerializeField] private WheelCollider[] m_WheelColliders;


    [SerializeField] GameObject WaiShi;
    [SerializeField] Transform steeringWheel;
    public float m_MaxTorque;
    public float m_MinTorque;
    public float m_MaxBrake;
    [HideInInspector]
    public float MaxSpeed;
	/// <summary>
	/// Converts m/s to miles per hour: 10 m/s reads as about 22.4.
	/// </summary>
	public float CurrentSpeed{get { return m_Rigidbody.velocity.magnitude*2.2369363f; }}
    public float maxSteerAngle = 45f;
    [HideInInspector]
    public bool start;
    /// <summary>
    /// Runs from 0 to NoOfGears - 1 and is a float, so the division in CalculateRevs is not integer
    /// division.
    /// </summary>
    public float m_GearNum=0;
    float m_GearFactor;
    public float Revs;
    public Collider[] cols;
    [HideInInspector]
    public CarAudio carAudio;
    /// <summary>
    /// f scales both the sideways shift and the target yaw in Move; s scales the front-wheel steer
    /// angle and its speed-based limit.
    /// </summary>
    public float f;
    public float s;
    static int NoOfGears = 5;

    public delegate void ViewDelegate(ViewEvent v, object o = null);

    /// <summary>
    /// Raised from OnCollisionEnter on hitting an AI-tagged object, with that object as the
    /// argument.
    /// </summary>
    public event ViewDelegate myClick;


    void Start()
    {
        gameObject.AddComponent<CarViewPresenter>();
        carAudio = GetComponent<CarAudio>();
        m_Rigidbody = GetComponent<Rigidbody>();
        // Outside Menu the car starts at 10 along world forward; a GameView must exist in the
        // scene, or gv is null.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Menu")
        {
            m_Rigidbody.velocity = Vector3.forward * 10;
            GameView gv =FindObjectOfType<GameView>();
            gv.carView = this;
            WaiShi.gameObject.SetActive(false);
            CamFollow.instance.carView = this;
            CamFollow.instance.target = CameraTransform;
        }
        else
        {
            
        }
    }

   	//因为手机操作不存在如键盘操作的踩踏板等等的连续动作（弯道除外）
	//同时手机本身也不存在如键盘操作不需要精确的存在于方向键某一个点。手机本身需要精确控制车的方向
    public void Move(float steer, float accel, float brake)
    {
		// 方向需要较精确的控制
        transform.position = new Vector3(transform.position.x + f * steer*Time.deltaTime, transform.position.y, transform.position.z);
		// 获取四个轮的碰撞信息，前轮，让车的方向和轮子的方向一致，只有前轮可转向
        m_WheelColliders[0].steerAngle = steer * s;
        m_WheelColliders[1].steerAngle = steer * s;
		// 根据轮子有个 10 的补偿来调整车在转向时有一个最大和最小值的方向。我们改变车的方向是运用对轮子的操作，只有轮子有旋转角度，车的方向才会改变
        m_WheelColliders[1].steerAngle = Mathf.Clamp(m_WheelColliders[1].steerAngle, -(s / ((CurrentSpeed + s) / 10f)), (s / ((CurrentSpeed + s) / 10f)));
        m_WheelColliders[0].steerAngle = Mathf.Clamp(m_WheelColliders[0].steerAngle, -(s / ((CurrentSpeed + s) / 10f)), (s / ((CurrentSpeed + s) / 10f)));
		// 转动方向盘，还有车的自身的旋转
        steeringWheel.rotation = transform.rotation * Quaternion.Euler(4, 0, steer * maxSteerAngle * -1);
        // q is an absolute world yaw of f * steer degrees, so with steer at 0 the car eases back
        // toward facing 0.
        Quaternion q = Quaternion.Euler(0, f * steer, 0);
        transform.rotation = Quaternion.Lerp(transform.rotation, q, Time.deltaTime * 10);

        accel = Mathf.Clamp(accel, 0, 1);
        brake = Mathf.Clamp(brake, 0, 1);
		// 四个轮都加动力，为何？，因为如果遇到上坡路段上坡要后轮的动力大于前轮，这样才能上坡
        m_WheelColliders[0].motorTorque = accel * m_MaxTorque;
        m_WheelColliders[1].motorTorque = accel * m_MaxTorque;
        m_WheelColliders[2].motorTorque = accel * m_MaxTorque;
        m_WheelColliders[3].motorTorque = accel * m_MaxTorque;
		// 设置最大和小值，理由同上
        m_WheelColliders[0].motorTorque = Mathf.Clamp(m_WheelColliders[0].motorTorque, m_MinTorque, m_MaxTorque);
        m_WheelColliders[1].motorTorque = Mathf.Clamp(m_WheelColliders[1].motorTorque, m_MinTorque, m_MaxTorque);
        m_WheelColliders[2].motorTorque = Mathf.Clamp(m_WheelColliders[2].motorTorque, m_MinTorque, m_MaxTorque);
        m_WheelColliders[3].motorTorque = Mathf.Clamp(m_WheelColliders[3].motorTorque, m_MinTorque, m_MaxTorque);
		// 四个轮子都有刹车的功能
        m_WheelColliders[0].brakeTorque = brake * m_MaxBrake *0.1f;
        m_WheelColliders[1].brakeTorque = brake * m_MaxBrake *0.1f;
        m_WheelColliders[2].brakeTorque = brake * m_MaxBrake;
        m_WheelColliders[3].brakeTorque = brake * m_MaxBrake;
		//如果汽车的速度少于 25，刹车归零
        if (CurrentSpeed < 25) 
        {
            for (int i = 0; i < 4; i++) 
			{
                m_WheelColliders[i].brakeTorque = 0;
            }
        }
        // Revs uses the gear from before this call's shift.
        CalculateRevs();
        GearChanging();
    }
	// 换档的动作，这个在 UI 的时候失效，因为 UI 上的速度，这个是档位，实际的速度还是由值得到的，到一个速度换档，而由速度决定就搞不清车速了。
    public void GearChanging()
    {
		// 当前的车速大于最大速度的比值
        float f = Mathf.Abs(CurrentSpeed / MaxSpeed);
		// 当前档位的上限
        float upgearlimit = (1 / (float)NoOfGears) * (m_GearNum + 1);
		// 当前档位的下限
        float downgearlimit = (1 / (float)NoOfGears) * m_GearNum;
		// 如果当前的速度小于下限，降一档
        if (m_GearNum > 0 && f < downgearlimit)
        {
            m_GearNum--;
            carAudio.StartCoroutine(carAudio.Chanage());
        }
		// 如果当前速度大于上限，上一档
        if (m_GearNum < NoOfGears - 1 && f > upgearlimit) 
        {
            m_GearNum++;
            carAudio.StartCoroutine(carAudio.Chanage());
        }
    }
    /// <summary>
    /// Ease-out curve: 0 maps to 0, 0.5 to 0.75 and 1 to 1.
    /// </summary>
    static float CurveFactor(float factor)
    {
        return 1 - (1 - factor) * (1 - factor);
    }
    public static float ULerp(float from, float to, float value)
    {
        return (1.0f - value) * from + value * to;
    }
    private void CalculateGearFactor()
    {
        float f = (1 / (float)NoOfGears);
          // The target is where the speed ratio sits inside the current gear's band, from 0 to 1;
          // m_GearFactor follows it at rate 5 to smooth the jump at each shift.
          var targetGearFactor = Mathf.InverseLerp(f * m_GearNum, f * (m_GearNum + 1), Mathf.Abs(CurrentSpeed / MaxSpeed));
        m_GearFactor = Mathf.Lerp(m_GearFactor, targetGearFactor, Time.deltaTime * 5f);
    }

    private void CalculateRevs()
    {
		// 计算档位因子
        CalculateGearFactor();
        // For gear 2 gearNumFactor is 0.4 and CurveFactor gives 0.64; the upper end is always 1,
        // so Revs runs from 0.64 to 1 as m_GearFactor rises.
        var gearNumFactor = m_GearNum / NoOfGears;
        var revsRangeMin = ULerp(0f, 1f, CurveFactor(gearNumFactor));
        var revsRangeMax = ULerp(1, 1, gearNumFactor);
        Revs = ULerp(revsRangeMin, revsRangeMax, m_GearFactor);
		
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "AI")
        {
            SoundManager.Instance.PlayAudio("Collsion", transform.position);
            if (myClick != null)
            {
                myClick(ViewEvent.Collider, col.gameObject);
            }
        }
        if (col.gameObject.tag == "Wall") 
        {
            h = CameraTransform.position.y;
        }
    }
}

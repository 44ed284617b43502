/*
 * Places a camera holder and its child camera for each game phase. Awake caches the child Camera
 * and the singleton managers, applies the indexed CameraData preset and subscribes to phase and
 * shop-category events, so those managers must already exist by then. GamePhaseChange snaps each
 * phase to a fixed pose. FixedUpdate then eases the holder toward m_Player during KICKOFF and
 * GAME, and Update spins it during TOUCHDOWN, OVERTIME and CARREER. The preset values stored by
 * SetUpBasicSettings are read back on KICKOFF and by CameraLookAtDirection.
 */
using UnityEngine;

public class MainCamera : SingletonMB<MainCamera>
{

	[Header("Caracteristics")]
	public float m_SpeedMin = 1.5f;
	public float m_SpeedMax = 10;
	public float m_TouchdownRotationSpeed;
	public float m_RotationSpeed;
	/// <summary>
	/// Presets are chosen by m_CameraIndex, and an index outside this array throws in
	/// SetUpBasicSettings.
	/// </summary>
	[SerializeField] private CameraData[] m_CameraSettings;
	[SerializeField] private int m_CameraIndex;

	[Header("Look Direction")]
    [SerializeField] private bool m_CameraLookDirection;
    private float m_LookDistanceDirection = 20;

	/// <summary>
	/// Assigned from outside this class; FixedUpdate does nothing while it is null.
	/// </summary>
	[HideInInspector]public Player m_Player;

	Transform	m_Transform;
	FSMManager m_FsmManager = null;
	Camera m_Camera = null;
	Ball	m_Ball = null;
	ShopView m_ShopView = null;

	Vector3 m_BasicLocalPosition = Vector3.zero;
	Quaternion m_BasicLocalHolderRotation = Quaternion.identity;
	Quaternion m_BasicLocalRotation = Quaternion.identity;

	[HideInInspector]public ParticuleSystemController m_FxRankUp = null;

	/// <summary>
	/// Setting the index only recomputes the stored preset. The camera adopts it at the next
	/// KICKOFF phase change, while CameraLookAtDirection reads it at once.
	/// </summary>
	public int  CameraIndex
    {
        get { return m_CameraIndex; }
        set 
		{
			m_CameraIndex = value; 
			SetUpBasicSettings(m_CameraIndex);
		}
    }

	void Awake()
	{
		m_Transform = transform;
		m_Camera = transform.GetComponentInChildren<Camera>();
		SetUpBasicSettings(m_CameraIndex);
		// Replaces whatever value the inspector set.
		m_RotationSpeed = 3;

		m_Ball = Ball.Instance;
		m_FsmManager = FSMManager.Instance;
		m_ShopView = ShopView.Instance;

		m_FsmManager.onGamePhaseChanged += GamePhaseChange;

		m_FxRankUp = transform.GetComponentInChildren<ParticuleSystemController>();

		m_ShopView.OnShopCategoryChange += OnShopCategoryChange;
	}

	void OnShopCategoryChange(ShopView.EShopCategory _NewCategory, ShopView.EShopCategory _OldCategory)
	{
		// Category changes outside the SHOP phase are ignored; entering SHOP applies the current
		// category through GamePhaseChange instead.
		if(m_FsmManager.currentPhase == GamePhase.SHOP)
		{
			SetCameraToShop(_NewCategory);
		}
	}

	void SetUpBasicSettings(int _CameraIndex)
	{
		m_BasicLocalPosition = m_CameraSettings[_CameraIndex].m_Position;
		m_BasicLocalRotation = Quaternion.Euler(new Vector3(m_CameraSettings[_CameraIndex].m_VerticalRotation, 0, 0));
		m_BasicLocalHolderRotation = Quaternion.Euler(new Vector3(0, m_CameraSettings[_CameraIndex].m_HorizontalRotation, 0));
		// Overwrites the inspector flag, so look-direction offsetting is on only for presets whose
		// horizontal rotation is zero or negative.
		m_CameraLookDirection = (m_CameraSettings[_CameraIndex].m_HorizontalRotation <= 0f);
	}

	void	SetCameraToShop(ShopView.EShopCategory? _Category = null)
	{
		// With no argument, as when called from GamePhaseChange, the shop's current category
		// decides the pose. PITCH gets one pose and every other category gets the second.
		if(!_Category.HasValue)
		{
			_Category = m_ShopView.CurrentCategory;
		}

		if(_Category.HasValue && _Category.Value == ShopView.EShopCategory.PITCH)
		{
			transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			transform.position = new Vector3(0, 209f, -603f);
			m_Camera.transform.localPosition = new Vector3(-1f, 5.8f, -78.7f);
			m_Camera.transform.localRotation = Quaternion.Euler(40.9f, 0, 0);

			return;
		}

		transform.rotation = Quaternion.Euler(0,180,0);
		transform.position = new Vector3(0.9f, -1.4f, -411.5f);
		m_Camera.transform.localPosition = new Vector3(-1f, 5.8f, -78.7f);
		m_Camera.transform.localRotation = Quaternion.Euler(21.5f, 2.2f, 0);
	}

	void GamePhaseChange(GamePhase _Gamephase)
	{
		switch (_Gamephase) {
			case GamePhase.SHOP:
				SetCameraToShop();
				break;
			case GamePhase.KICKOFF:
				// Only the holder's rotation is reset here; its position is left to the follow in
				// FixedUpdate.
				transform.localRotation = m_BasicLocalHolderRotation;
				m_Camera.transform.localPosition = m_BasicLocalPosition;
				m_Camera.transform.localRotation = m_BasicLocalRotation;      
				break;
			case GamePhase.SUCCESS :
			case GamePhase.FAILURE :
				transform.rotation = Quaternion.Euler(0,180,0);
				transform.position = new Vector3(0,0,-60);
				m_Camera.transform.localPosition = new Vector3(-1,4,-155.8f);
				m_Camera.transform.localRotation = Quaternion.Euler(0,2.2f,0);
				break;
			case GamePhase.MAIN_MENU:
			case GamePhase.SUBSCRIPTION:
				// The holder keeps its position from the previous phase; only its rotation and the
				// camera offset change.
				transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
				m_Camera.transform.localPosition = new Vector3(-1,24.87f,-66);
				m_Camera.transform.localRotation = Quaternion.Euler(0.6f,0,0);
				break;
			case GamePhase.TOURNAMENT_VICTORY:
				transform.rotation = Quaternion.Euler(0,180,0);
				transform.position = new Vector3(0,0,54.4f);
				m_Camera.transform.localPosition = new Vector3(0,30.62f,-38.9f);
				m_Camera.transform.localRotation = Quaternion.Euler(20.2f,0,0);
				break;
			case GamePhase.CARREER:
				transform.rotation = Quaternion.Euler(0,180,0);
				transform.position = new Vector3(0,0,-415.15f);
				m_Camera.transform.localPosition = new Vector3(0f,7.5f,-42f);
				m_Camera.transform.localRotation = Quaternion.Euler(30.7f,0.2f,0);
				break;

			default:
				// 主摄像机位置
				transform.position = m_Ball.transform.position.Flat();

				// The holder sits on the ball at a fixed yaw, and the camera keeps its local x and
				// z but gets a fixed height and pitch.
				transform.localRotation = Quaternion.Euler(0f, 230f, 0f);

				Vector3 _Position = m_Camera.transform.localPosition;
				Quaternion _Rotation = m_Camera.transform.localRotation;

				_Position.y = 35;
				_Rotation = Quaternion.Euler(10f, 0f, 0f);

				m_Camera.transform.localPosition = _Position;
				m_Camera.transform.localRotation = _Rotation;
				break;
		}
		
	}

	void FixedUpdate()
	{
		if (m_Player)
		{
			if (	(m_FsmManager.currentPhase == GamePhase.KICKOFF) ||
					(m_FsmManager.currentPhase == GamePhase.GAME))
			{
				// The holder catches up faster while the player's physics body is moving. Each
				// step covers fixedDeltaTime*speed of the remaining gap; for example, 0.02*10 =
				// 0.2, so it closes 20% per step at m_SpeedMax.
				float _MoveSpeed = (m_Player.m_MoveSystem.m_PhysicBody.MovementActive) ? m_SpeedMax : m_SpeedMin;
				m_Transform.position = Vector3.Lerp(m_Transform.position, m_Player.transform.position.Flat(), Time.fixedDeltaTime * _MoveSpeed);
				
				// This also runs during GAME, but CameraLookAtDirection returns unless the phase
				// is KICKOFF.
				if (m_CameraLookDirection)
					CameraLookAtDirection();
			}
		}
	}

	void Update()
	{
		if (	m_FsmManager.currentPhase == GamePhase.TOUCHDOWN ||
				m_FsmManager.currentPhase == GamePhase.OVERTIME)
		{
			// Unscaled time keeps the spin and the ball follow running when Time.timeScale is zero
			// or slowed.
			m_Transform.rotation *= Quaternion.AngleAxis(Time.unscaledDeltaTime * m_TouchdownRotationSpeed, Vector3.up);
			m_Transform.position = Vector3.Lerp(m_Transform.position, m_Ball.transform.position.Flat(), Time.unscaledDeltaTime * m_SpeedMax);
		}

		if (m_FsmManager.currentPhase == GamePhase.CARREER)
		{
			m_Transform.rotation *= Quaternion.AngleAxis(Time.unscaledDeltaTime * m_TouchdownRotationSpeed, Vector3.up);
		}
	}

	void CameraLookAtDirection()
	{
		if (m_FsmManager.currentPhase != GamePhase.KICKOFF)
			return;
		Vector3 _PlayerDirection = m_Player.m_MoveSystem.m_PhysicBody.DesiredDirection;
		// The target is the preset position pushed m_LookDistanceDirection units along the desired
		// direction, turned by the preset yaw. For example, identity yaw, direction (1,0,0) and
		// preset (0,10,-30) give (20,10,-30). A zero direction normalizes to zero and yields the
		// preset itself.
		Vector3 _TargetPosition = m_BasicLocalPosition + (m_BasicLocalHolderRotation * _PlayerDirection.normalized * m_LookDistanceDirection);
		// Eases by fixedDeltaTime*m_RotationSpeed*0.3 per step, about 0.018 with 0.02 and 3.
		m_Camera.transform.localPosition = Vector3.Lerp( m_Camera.transform.localPosition,
														_TargetPosition, 									
														Time.fixedDeltaTime * m_RotationSpeed * .3f);
	}
}

using UnityEngine;
using UnityEngine.UI;
using VoodooMaths;

public class BallHUD : MonoBehaviour
{
    #region EDITOR

    [HideInInspector]
    public Player m_Player;

    [SerializeField]
    private Color m_NeutralColor, m_TeamAColor, m_TeamBColor;

    [SerializeField]
    private Transform m_GroundSignTransform;

    [SerializeField]
    private Image m_HUDSignVisual;

    #endregion

    #region Cache

    private Vector2 m_ScreenSideOffset;
    private MeshRenderer m_GroundSignVisual;
    private Ball m_Ball;
    private FSMManager m_FsmManager;
    private Camera m_Camera;
    private Vector3[] m_CameraClipPoints;
    private Vector3[] m_FloorClipPoints;
    private float m_HudSize;
    InventoryManager m_InventoryManager;
    private PlayerManager m_PlayerManager;

    #endregion

    private void Awake()
    {
        m_GroundSignVisual = GetComponentInChildren<MeshRenderer>();
        m_Camera = Camera.main;
        m_PlayerManager = PlayerManager.Instance;

        // inventory manager

        m_InventoryManager = InventoryManager.Instance;
        m_InventoryManager.OnTeamColorChanged += OnTeamColorChanged;

        m_Ball = Ball.Instance;
        m_Ball.OnBallHolderChange += OnBallHolderChange;

        m_FsmManager = FSMManager.Instance;
        m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;

        m_HudSize = Screen.width / 11f;
        m_HUDSignVisual.rectTransform.sizeDelta = Vector2.one * m_HudSize;
    }

    private void OnTeamColorChanged(TeamColorData _Newcolor)
    {
        SetColor(Team.A, _Newcolor.m_TeamDarkColor);
    }

    private void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        gameObject.SetActive(_Gamephase == GamePhase.KICKOFF);
        if (_Gamephase == GamePhase.KICKOFF)
        {
            SetColor(Team.B, m_PlayerManager.m_TeamBInfos.ColorData.m_TeamDarkColor);
        }
    }

    private void OnBallHolderChange(Player _Holder, Player _LastHolder, float _YardPosition)
    {
        if (_Holder == null)
        {
            m_HUDSignVisual.color = m_NeutralColor;
        }
        else if (_Holder.Team == Team.A)
        {
            m_HUDSignVisual.color = m_TeamAColor;
        }
        else if (_Holder.Team == Team.B)
        {
            m_HUDSignVisual.color = m_TeamBColor;
        }
    }

    [SerializeField]
    float m_offsetBot;

    private void Update()
    {
        var _GroundPosInSight = GroundPositionInSight(out bool _IsInSight);
        if (!_IsInSight)
        {
            m_GroundSignTransform.gameObject.SetActive(false);
            m_HUDSignVisual.gameObject.SetActive(true);

            var _ScreenPos = m_Camera.WorldToScreenPoint(_GroundPosInSight);
            m_HUDSignVisual.transform.position = (Vector2)_ScreenPos - m_ScreenSideOffset;
        }
        else if (m_Ball.Holder == null)
        {
            m_GroundSignTransform.gameObject.SetActive(true);
            m_HUDSignVisual.gameObject.SetActive(false);

            m_GroundSignTransform.position = _GroundPosInSight;
        }
        else
        {
            m_GroundSignTransform.gameObject.SetActive(false);
            m_HUDSignVisual.gameObject.SetActive(false);
        }
    }

    Vector3 GroundPositionInSight(out bool _IsInSight)
    {
        var _CameraTrans = m_Camera.transform;

        var _CamPosition = _CameraTrans.position;

        var _Intersect = Vector3.zero;

        UpdateCameraClipPoints(_CamPosition, _CameraTrans.rotation, ref m_CameraClipPoints);

        UpdateGroundClipPoints(_CamPosition, ref m_FloorClipPoints);

        var _IsOutOfSight = IsBallOutOfSight(ref _Intersect) && m_Player.State != MoveState.Ragdoll && m_Player.State != MoveState.Bumped;

        var _GroundPos = _IsOutOfSight ? _Intersect : m_Ball.transform.position.Flat();

        _IsInSight = !_IsOutOfSight;

        return _GroundPos;
    }

    bool IsBallOutOfSight(ref Vector3 _Intersection)
    {
        float _Size = m_HudSize;

        m_ScreenSideOffset = Vector2.zero;

        #region TEST SOUTH

        _Intersection = GetCameraGroundEdgeIntersection(m_FloorClipPoints[0], m_FloorClipPoints[1], Color.red);

        if (_Intersection != Vector3.zero)
        {
            m_ScreenSideOffset += Vector2.down * _Size;
            return true;
        }

        #region TEST EAST

        _Intersection = GetCameraGroundEdgeIntersection(m_FloorClipPoints[0], m_FloorClipPoints[2], Color.blue);

        if (_Intersection != Vector3.zero)
        {
            m_ScreenSideOffset += Vector2.right * _Size;
            return true;
        }

        #endregion

        #region TEST WEST

        _Intersection = GetCameraGroundEdgeIntersection(m_FloorClipPoints[1], m_FloorClipPoints[3], Color.cyan);

        if (_Intersection != Vector3.zero)
        {
            m_ScreenSideOffset += Vector2.left * _Size;
            return true;
        }

        #endregion

        #endregion

        return false;
    }

    Vector3 GetCameraGroundEdgeIntersection(Vector3 _EdgePoint1, Vector3 _EdgePoint2, Color _SegmentColor)
    {
        var _Intersect = Vector3.zero;

        #if UNITY_EDITOR
        Debug.DrawLine(_EdgePoint1, _EdgePoint2, _SegmentColor);
        #endif

        Vector3 _BallPosition = m_Ball.transform.position.Flat();

        Vector3 _PlayerPosition = m_Player.transform.position.Flat();

        Geometry.AreLineSegmentsCrossing(_EdgePoint1, _EdgePoint2, _PlayerPosition, _BallPosition, out _Intersect);

        return _Intersect;
    }

    /// <summary>
    /// Update ground clip points based on camera plan intersection
    /// </summary>
    /// <param name="_CamPos"></param>
    void UpdateGroundClipPoints(Vector3 _CamPos, ref Vector3[] _IntoArray)
    {
        _IntoArray = new Vector3[4];

        for (int i = 0; i < m_CameraClipPoints.Length; i++)
        {
            Vector3 _Dir = (m_CameraClipPoints[i] - _CamPos).normalized;

            Geometry.LinePlaneIntersection(out var _Point, _CamPos, _Dir, Vector3.up, Vector3.zero);

            if (_Point == Vector3.zero)
            {
                Geometry.LinePlaneIntersection(out _Point, _CamPos, -_Dir, Vector3.up, Vector3.zero);
            }

            _IntoArray[i] = _Point;
        }
    }

    /// <summary>
    /// Update array of corner clip points based on : Vertical FOV, Aspect and Near clip plane
    /// </summary>
    /// <param name="_CamPosition"></param>
    /// <param name="_CamRotation"></param>
    void UpdateCameraClipPoints(Vector3 _CamPosition, Quaternion _CamRotation, ref Vector3[] _IntoArray)
    {
        if (!m_Camera) return;

        _IntoArray = new Vector3[4];

        float _HalfFOV = (m_Camera.fieldOfView / 2) * Mathf.Deg2Rad;
        float _NearClip = m_Camera.nearClipPlane;

        float _Height = Mathf.Tan(_HalfFOV) * _NearClip;

        float _Width = _Height * m_Camera.aspect;

        _IntoArray[0] = _CamRotation * new Vector3(_Width, -_Height + m_offsetBot, _NearClip) + _CamPosition; // BL;
        _IntoArray[1] = _CamRotation * new Vector3(-_Width, -_Height + m_offsetBot, _NearClip) + _CamPosition; // BR;
        _IntoArray[2] = _CamRotation * new Vector3(_Width, _Height, _NearClip) + _CamPosition; // TL;
        _IntoArray[3] = _CamRotation * new Vector3(-_Width, _Height, _NearClip) + _CamPosition; // TR;
    }

    void SetColor(Team _Team, Color _Color)
    {
        switch (_Team)
        {
            case Team.A:
                m_TeamAColor = _Color;
                break;

            case Team.B:
                m_TeamBColor = _Color;
                break;
        }
    }
}

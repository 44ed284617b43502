/*
 * Builds the characteristic tables for generated players from four serialized data sets, named
 * step, min, average and max, and hands them to a new CaracManager in Awake. Each Carac receives
 * values from one field in this order: min, max, average, then step. A boolean flag comes last.
 */
using UnityEngine;

public class PlayerGenerator : MonoBehaviour {

    /// <summary>
    /// Created in Awake from the two arrays built there.
    /// </summary>
    CaracManager m_CaracManager;

    [Header("Step")]
    [SerializeField]
    private MovementCaracData m_StepMove;
    [SerializeField]
    private BehaviourCaracsData m_StepBehaviour;
    [Header("Min")]
    [SerializeField]
    private MovementCaracData m_MinMove;
    [SerializeField]
    private BehaviourCaracsData m_MinBehaviour;
    [Header("Average")]
    [SerializeField]
    private MovementCaracData m_AverageMove;
    [SerializeField]
    private BehaviourCaracsData m_AverageBehaviour;
    [Header("Max")]
    [SerializeField]
    private MovementCaracData m_MaxMove;
    [SerializeField]
    private BehaviourCaracsData m_MaxBehaviour;

    private void Awake()
    {
        // Movement set: max speed, the two angular speed bounds and acceleration from the movement
        // data, plus the touchdown-defence reaction time; all five pass true as the flag.
        Carac[] _MoveCaracs = 
        {
            new Carac(    m_MinMove.m_MaxSpeed             , m_MaxMove.m_MaxSpeed             , m_AverageMove.m_MaxSpeed               , m_StepMove.m_MaxSpeed             , true),
            new Carac(    m_MinMove.m_AngularSpeedMin      , m_MaxMove.m_AngularSpeedMin      , m_AverageMove.m_AngularSpeedMin        , m_StepMove.m_AngularSpeedMin      , true),
            new Carac(    m_MinMove.m_AngularSpeedMax      , m_MaxMove.m_AngularSpeedMax      , m_AverageMove.m_AngularSpeedMax        , m_StepMove.m_AngularSpeedMax      , true),
            new Carac(    m_MinMove.m_Acceleration         , m_MaxMove.m_Acceleration         , m_AverageMove.m_Acceleration           , m_StepMove.m_Acceleration         , true),
            new Carac(m_MinBehaviour.m_DefendTouchDown.m_ReactionTime, m_MaxBehaviour.m_DefendTouchDown.m_ReactionTime, m_AverageBehaviour.m_DefendTouchDown.m_ReactionTime, m_StepBehaviour.m_DefendTouchDown.m_ReactionTime, true),
        };
        // Leader set: the three with-ball movement values pass true as the flag. The four reaction
        // times that follow also use the max asset's value as the third and fourth arguments, and
        // they pass false.
        Carac[] _LeaderCaracs =
        {
            new Carac(    m_MinMove.m_MaxSpeedWithBall     , m_MaxMove.m_MaxSpeedWithBall     , m_AverageMove.m_MaxSpeedWithBall       , m_StepMove.m_MaxSpeedWithBall     , true),
            new Carac(    m_MinMove.m_AngularSpeedWithBall , m_MaxMove.m_AngularSpeedWithBall , m_AverageMove.m_AngularSpeedWithBall   , m_StepMove.m_AngularSpeedWithBall , true),
            new Carac(    m_MinMove.m_AccelerationWithBall , m_MaxMove.m_AccelerationWithBall , m_AverageMove.m_AccelerationWithBall   , m_StepMove.m_AccelerationWithBall , true),

            new Carac(m_MinBehaviour.m_DodgeNearestToSelf.m_ReactionTime, m_MaxBehaviour.m_DodgeNearestToSelf.m_ReactionTime, m_MaxBehaviour.m_DodgeNearestToSelf.m_ReactionTime, m_MaxBehaviour.m_DodgeNearestToSelf.m_ReactionTime, false),
            new Carac(m_MinBehaviour.m_BumpNearestToBall.m_ReactionTime, m_MaxBehaviour.m_BumpNearestToBall.m_ReactionTime, m_MaxBehaviour.m_BumpNearestToBall.m_ReactionTime, m_MaxBehaviour.m_BumpNearestToBall.m_ReactionTime, false),
            new Carac(m_MinBehaviour.m_DefendTouchDown.m_ReactionTime, m_MaxBehaviour.m_DefendTouchDown.m_ReactionTime, m_MaxBehaviour.m_DefendTouchDown.m_ReactionTime, m_MaxBehaviour.m_DefendTouchDown.m_ReactionTime, false),
            new Carac(m_MinBehaviour.m_StraightToBall.m_ReactionTime, m_MaxBehaviour.m_StraightToBall.m_ReactionTime, m_MaxBehaviour.m_StraightToBall.m_ReactionTime, m_MaxBehaviour.m_StraightToBall.m_ReactionTime, false),
        };

        // The resulting manager is stored in a private field.
        m_CaracManager = new CaracManager(_MoveCaracs, _LeaderCaracs);
    }
}

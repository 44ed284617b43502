/// <summary>
/// Groups fixed tuning values in nested static classes: A/B test flag strings, per-behaviour update
/// delays and distances, camera shake levels (1, 2, 3) and slow-motion settings, an economy reward
/// for ranking up, movement tuning and pitch dimensions. Every member is const, so callers in other
/// assemblies keep the old value until they are rebuilt. DefendTouchDown's values 50/70 and 150/250
/// are the bounds of the Inspector slider ranges for the minimum offsets in DefendTouchDownCarac.
/// DodgeNearestToSelf's 30 sits inside that struct's 10–50 detection slider.
/// </summary>
public static class Constants
{
    #region AB Tests

    public static class ABTests
    {
        public static class Balancing
        {
            public const string c_Pyramid2 = "With_Balancing_Pyramid2";
            public const string c_Plateau = "With_Balancing_Plateau";
            public const string c_Scie = "With_Balancing_Scie";
        }

        public static class GameModes
        {
            public const string c_WithTournament60s = "With_AB_Tournament60s";
            public const string c_FourQuarters40 = "With_AB_FourQuarters40s";
            public const string c_BestOfThree60s = "With_AB_BestOfThree60s";
            public const string c_WithTwoQuarters60 = "With_AB_TwoQuarters60s";
            public const string c_WithGame60s = "With_AB_Game60s";
            public const string c_WithGame90s = "With_AB_Game90s";
            public const string c_WithGame120s = "With_AB_Game120s";
        }

        public static class IoStyle
        {
            public const string c_TeamMembersNames = "With_FakeIo_TeamMembersName";
        }

        public static class Monetization
        {
            public const string c_NoAdsFirstGames = "With_NoAdsFirstGames";
        }

        public static class RewardedVideos
        {
            public const string c_CurrencyRV200 = "With_CurrencyRV200";
            public const string c_CurrencyRV400 = "With_CurrencyRV400";
            public const string c_RVSkip10 = "With_SkipRV10";
            public const string c_RVSkip30 = "With_SkipRV30";
        }

        public static class Versions
        {
            public const string c_ControlV6 = "With_Control_V6";
            public const string c_UnlockedShop = "With_AB_AllUnlocks";
        }
    }

    #endregion AB Tests

    #region BehaviourState

    public static class BehaviourState
    {
        public static class BumpNearestToBall
        {
            public const float c_UpdateDelay = 0.2f;
        }

        public static class DefendBallHolder
        {
            public const float c_ProtectionRadiusMin = 10.0f;
            public const float c_ProtectionRadiusMax = 30.0f;
            public const float c_ProtectionForward = 25.0f;
        }

        public static class DefendTouchDown
        {
            public const float c_UpdateDelay = 0.2f;
            public const float c_BallOffSetMin = 50.0f;
            public const float c_BallOffSetMax = 70.0f;
            public const float c_TouchDownOffsetMin = 150.0f;
            public const float c_TouchDownOffsetMax = 250.0f;
        }

        public static class DodgeNearestToSelf
        {
            public const float c_DetectionDistance = 30.0f;
        }

        public static class OrbitingBallHolder
        {
            public const float c_UpdateDelay = 0.2f;
            public const float c_ProtectionRadiusMin = 20.0f;
            public const float c_ProtectionRadiusMax = 25.0f;
        }

        public static class StraightToBall
        {
            public const float c_UpdateDelay = 0.5f;
        }
    }

    #endregion BehaviourState

    #region CameraManager

    public static class Camera
    {
        public static class Shake
        {
            public const float c_Light = 1;
            public const float c_Medium = 2;
            public const float c_Heavy = 3;
        }

        public static class SlowMotion
        {
            public const float c_SpeedTime = 0.07f;
            public const float c_RotationSpeed = 3.0f;
        }
    }

    #endregion CameraManager

    #region Economy

    public static class Economy
    {
        public const int c_NbCxEarnedAtRankUp = 10;
    }

    #endregion Economy

    #region MoveSystem

    public static class MoveSystem
    {
        public const float c_MaxSpeedRandom = 5.0f;
        public const float c_TouchDownOffset = 25.0f;

        public const float c_SqrtDistanceSeparation = 200.0f;
    }

    #endregion MoveSystem

    #region Pitch

    public static class Pitch
    {
        public const float c_Width = 622.0f;
        public const float c_Height = 100.0f;
        public const float c_Lenght = 1300.0f;
    }

    #endregion Pitch
}

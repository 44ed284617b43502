/*
 * Holds debug settings and actions grouped by Category and shares them through the single instance
 * returned by Current. Plain auto-properties only store a value. The Camera, GoaldenGoal and
 * CharacterSize setters push each new value straight into scene singletons, so those singletons
 * must exist whenever the setters run. The parameterless methods fire one-off actions such as
 * resetting rank data, reloading a scene or assigning a fixed A/B cohort. The nested attribute
 * classes only carry metadata (range, step, sort order, display name) for the members they mark.
 */
using System.ComponentModel;
using System;
using UnityEngine.SceneManagement;
/// <summary>
/// Callback when a single property on <see cref="SROptions"/> instance is changed.
/// </summary>
public delegate void SROptionsPropertyChanged(object sender, string propertyName);
public class SROptions {
    public event SROptionsPropertyChanged PropertyChanged;

    /// <summary>
    /// No setter in this class calls this, so subscribers hear of a change only when some code
    /// invokes it explicitly with the property name.
    /// </summary>
    public void OnPropertyChanged(string propertyName) {
        // The null check skips raising the event when nothing has subscribed.
        if (PropertyChanged != null) PropertyChanged(this, propertyName);
    }

    #region Collisions

    [Category("Collision Options")]
    public bool AllyPass { get; set; }

    public bool ShockWave { get; set; }
    #endregion

    #region Camera

    /// <summary>
    /// Only stored here; no other member of this class reads it.
    /// </summary>
    private int m_PitchIndex = 1;

    [Category("Display Options")]
    [SROptions.NumberRangeAttribute(0, 1)]
    public int Pitch {
        get { return m_PitchIndex; }
        set { m_PitchIndex = value; }
    }

    private int m_CameraIndex = 0;
    [Category("Display Options")]
    [SROptions.NumberRangeAttribute(0, 3)]
    public int Camera {
        get { return m_CameraIndex; }
        set {
            m_CameraIndex = value;
            // Forwarded on every assignment, so the camera switches immediately; the attribute
            // marks the intended range as 0 to 3.
            SingletonMB<MainCamera>.Instance.CameraIndex = value;
        }
    }
    #endregion

    #region GameMode

    private int m_NbPlayerA = 6;
    private int m_NbPlayerB = 6;

    private bool m_GoldenGoalActive = true;
    [Category("Game Options")]
    public bool GoaldenGoal {
        get { return m_GoldenGoalActive; }
        set {
            // The game manager is updated before the local copy, so if that singleton is missing
            // the stored value stays unchanged.
            SingletonMB<Managers.GameManager>.Instance.OverTimeActive = value;
            m_GoldenGoalActive = value;
        }
    }

    [Category("Game Options")]
    public void ResetXp() {
        SingletonMB<RankingManager>.Instance.ResetXP();
    }

    [Category("Game Options")]
    public void BecomeChampion() {
        SingletonMB<RankingManager>.Instance.BecomeChampion();
    }

    [Category("Game Options")]
    public void Restart() {
        // Loads the scene at build index 1, which replaces the current scene.
        SceneManager.LoadScene(1);
    }

    private float m_CharacterSize = 1;

    [Category("Game Options")]
    [SROptions.NumberRangeAttribute(1, 6)]
    public float CharacterSize {
        get { return m_CharacterSize; }
        set {
            m_CharacterSize = value;
            // Maps the 1–6 range to a scale of 1 + value/10, so 1 gives 1.1 and 6 gives 1.6.
            SingletonMB<PlayerManager>.Instance.ScaleCharacters(1 + value / 10);
        }
    }
    #endregion

    [Category("Control Mode")]
    public void SetControl() {
        // Each of these methods only reassigns the player's test cohort by name; what changes
        // depends on the code that reads that cohort.
        VoodooSauce.SetPlayerCohort("Control_0");
    }

    [Category("BestOf3")]
    public void SetBestOfThree() {
        VoodooSauce.SetPlayerCohort(Constants.ABTests.GameModes.c_BestOfThree60s);
    }

    [Category("WinStreak")]
    public void SetWinStreak() {
        VoodooSauce.SetPlayerCohort("With_AB13_WinStreak5");
    }

    [Category("TwoHalves")]
    public void SetTwoHalves() {
        VoodooSauce.SetPlayerCohort(Constants.ABTests.GameModes.c_WithTwoQuarters60);
    }

    [Category("FourQuarters")]
    public void SetFourQuarters() {
        VoodooSauce.SetPlayerCohort(Constants.ABTests.GameModes.c_FourQuarters40);
    }

    #region Move System

    [Category("Move Options")]
    public bool AutoRun { get; set; }
    #endregion

    /// <summary>
    /// Created once when the type is first used, so every caller of Current shares the same
    /// settings.
    /// </summary>
    private static readonly SROptions _current = new SROptions();
    public static SROptions Current {
        get { return _current; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NumberRangeAttribute : Attribute {
        public readonly double Max;
        public readonly double Min;

        public NumberRangeAttribute(double min, double max) {
            Min = min;
            Max = max;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IncrementAttribute : Attribute {
        public readonly double Increment;

        public IncrementAttribute(double increment) {
            Increment = increment;
        }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class SortAttribute : Attribute {
        public readonly int SortPriority;

        public SortAttribute(int priority) {
            SortPriority = priority;
        }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class DisplayNameAttribute : Attribute {
        public readonly string Name;

        public DisplayNameAttribute(string name) {
            Name = name;
        }
    }
}

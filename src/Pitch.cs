/*
 * Each pitch object shows itself only while the selected pitch's PitchID matches its own, and a
 * null pitch hides it. Each Init call subscribes to both change events again.
 */
using UnityEngine;

[DefaultExecutionOrder(10)]
public class Pitch : MonoBehaviour
{
    public int  PitchID { get; set; }

    public void    Init(int _ID = -1)
    {
        if (_ID >= 0)
            PitchID = _ID;
        
        SingletonMB<InventoryManager>.Instance.OnPitchChanged += OnPitchChanged;
        SingletonMB<PitchManager>.Instance.OnRandomPitchSelected += OnPitchChanged;
    }

    void    OnPitchChanged(PitchData _Newpitch)
    {
        DisplayPitch(_Newpitch != null && _Newpitch.PitchID == PitchID);
    }

    public void    DisplayPitch(bool _IsDisplayed)
    {
        this.gameObject.SetActive(_IsDisplayed);
    }
}

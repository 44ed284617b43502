/// <summary>
/// Callback for a button click that receives an integer ID.
/// </summary>
public delegate void OnButtonClicked(int _ID);

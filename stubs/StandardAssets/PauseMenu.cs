// Stand-in for Unity Standard Assets' PauseMenu (absent here): MenuOff only logs.
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
	public void MenuOff() { Debug.Log("[PauseMenu] MenuOff"); }
}

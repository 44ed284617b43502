// Stand-in for the Tenjin attribution SDK (absent here): the component that Tenjin.cs adds on Android; Init only logs.
using UnityEngine;

public abstract class BaseTenjin : MonoBehaviour
{
	public void Init(string _ApiKey) { Debug.Log("[Tenjin] Init " + _ApiKey); }

	public void Init(string _ApiKey, string _SharedSecret) { Debug.Log("[Tenjin] Init " + _ApiKey); }
}

public class AndroidTenjin : BaseTenjin { }

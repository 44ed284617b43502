// Stand-in for the MoPub SDK's AbstractNativeAd (absent here): the base of the native ad components in src/.
using UnityEngine;

public abstract class AbstractNativeAd : MonoBehaviour { }

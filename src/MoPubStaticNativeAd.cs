/*
 * Adds nothing to AbstractNativeAd; all behaviour comes from the base class.
 */
using UnityEngine;

public class MoPubStaticNativeAd : AbstractNativeAd
{
}

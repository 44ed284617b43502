/*
 * Declares a native ad type that adds nothing to AbstractNativeAd.
 */
using UnityEngine;

public class FacebookNativeAd : AbstractNativeAd
{
}

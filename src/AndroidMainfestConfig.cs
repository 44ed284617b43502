/*
 * Static Android build settings: orientation flag, company, product and package names, and
 * analytics keys, with separate Chinese-market values.
 */
using UnityEngine;

public class AndroidMainfestConfig
{
    public static bool islandscape = false;

    public static string companeName = "aaaaaaaaaaa";
    public static string productName = "aaaaaaaaaaa";

    public static string packageName = "aaaaaaaaaaa";

    public static string umentKey = "aaaaaaaaaaa";

    public static string chinese_productName = "惊险闯关大挑战";
    public static string chinese_packageName = "com.misatra.jxcgdtz";
    public static string chinese_umentKey = "YOUR_UMENG_APP_KEY";
}

/*
 * Serializable record of one package's metadata and install state; the three NonSerialized fields
 * are runtime-only, with fetchingDesc starting true.
 */
using System;

[Serializable]
public class Package
{
    public string name;
    public string author;
    public string displayName;
    public string description;
    public string version;
    public string unityVersion;
    public string category;
    public int size;
    public bool isInstalled;
    public string localSha;
    public string serverSha;

    [NonSerialized] public int index;
    [NonSerialized] public int showIndex;
    [NonSerialized] public bool fetchingDesc = true;
}

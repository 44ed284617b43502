/*
 * ScriptableObject asset holding a user string, a package list and an index.
 */
using System.Collections.Generic;
using UnityEngine;

public class VoodooStoreData : ScriptableObject
{
    public string user;
    public List<Package> packages;
    public int voodooStoreIndex;
}

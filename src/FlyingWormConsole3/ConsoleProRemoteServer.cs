/*
 * Component whose Awake only logs that the remote console server is disabled. Its port and NAT
 * punch fields are not read by the code shown here.
 */
using UnityEngine;
using System;

namespace FlyingWormConsole3
{
    public class ConsoleProRemoteServer : MonoBehaviour
    {
        public int port = 51000;
        public bool useNATPunch = false;

        public void Awake()
        {
            // DISABLED
            Debug.Log("Console Pro Remote Server is disabled in release mode, please use a Development build or define DEBUG to use it");
        }
    }
}

/*
 * Editor-created asset listing A/B test names, with a selected index and cohort string that are
 * serialized but hidden from the inspector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace RemoteTool
{
	[Serializable]
	[CreateAssetMenu(fileName = "RemoteSettings", menuName = "Remote Settings/New Remote Settings", order = 1)]
	public class RemoteSettings : ScriptableObject
	{
		public List<string> ABTests;

		[HideInInspector]
		public int index;

		[FormerlySerializedAs("debugForcedCohort"), HideInInspector]
		public string cohort;
	}
}

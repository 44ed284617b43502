/*
 * Apply shifts this RectTransform's position by m_Offset, leaving z unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModelException_UIOffset : ModelException
{
	public Vector2 m_Offset;

	protected override void Apply()
	{
		this.GetComponent<RectTransform>().position += (Vector3)m_Offset;
	}
}

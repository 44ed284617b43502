/*
 * Abstract base for per-device adjustments; subclasses override Apply, and m_Model picks a device
 * model.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class ModelException : MonoBehaviour
{
	public Model m_Model;
	public enum Model
	{
		IPAD,
		IPHONE_6,
		IPHONE_X
	}

	protected virtual void Awake()
	{
	}

	protected virtual void Apply()
	{

	}
}

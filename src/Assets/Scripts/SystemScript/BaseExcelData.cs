/*
 * Base asset type for data objects, and Init does nothing unless overridden.
 */
using UnityEngine;

public class BaseExcelData : ScriptableObject {
	
	public virtual void Init(){}

	
}

/*
 * Stores one object's named values of mixed types in a single dictionary, with typed getters and
 * setters.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModelInfo : MonoBehaviour
{
	// An object's named values; a key never set reads false, 0 or the empty string.
	private Dictionary<string, object> values = new Dictionary<string, object>();

	private T GetValue<T>(string key, T not_set)
	{
		object value;
		// All types share one key space, so a value of another type reads as unset: after
		// SetFloat("x", 1), GetFlag("x") gives false. A stored null string fails the type test and
		// reads back as the empty string.
		if(values.TryGetValue(key, out value) && value is T)
		{
			return (T)value;
		}
		return not_set;
	}

	public bool GetFlag(string key)
	{
		return GetValue(key, false);
	}

	public void SetFlag(string key, bool value)
	{
		values[key] = value;
	}

	public float GetFloat(string key)
	{
		return GetValue(key, 0f);
	}

	public void SetFloat(string key, float value)
	{
		values[key] = value;
	}

	public string GetString(string key)
	{
		return GetValue(key, string.Empty);
	}

	public void SetString(string key, string value)
	{
		values[key] = value;
	}

	public Vector3 GetVec3(string key)
	{
		return GetValue(key, Vector3.zero);
	}

	public void SetVec3(string key, Vector3 value)
	{
		values[key] = value;
	}
}

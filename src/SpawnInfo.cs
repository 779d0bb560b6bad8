/*
 * Describes one spawn: a prefab path and an optional position, parsed from a string.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class SpawnInfo
{
	public string spawnPath;
	public List<string> spawnConfigs;
	public bool hasPosition;
	public Vector3 spawnPos;

	public SpawnInfo()
	{
	}

	// Reads "path" or "path||(x, y, z)", the position written as Vector3.ToString() writes it.
	public SpawnInfo(string spawn_info)
	{
		// For example, "FX/special_fire||(1.5, -2.25, 0.1)" gives that path and that position.
		// Anything after a second || is ignored.
		string[] parts = spawn_info.Split("||");
		spawnPath = parts[0];
		if(parts.Length > 1)
		{
			string[] coords = parts[1].Trim('(', ')').Split(',');
			// The invariant culture keeps the point as the decimal separator on any machine.
			spawnPos = new Vector3(float.Parse(coords[0], CultureInfo.InvariantCulture), float.Parse(coords[1], CultureInfo.InvariantCulture), float.Parse(coords[2], CultureInfo.InvariantCulture));
			hasPosition = true;
		}
	}
}

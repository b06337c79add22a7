/*
 * Instantiates the assigned terrain prefab once at start; nothing is created when no prefab is
 * set.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Boo.Lang;

[Serializable]
public class TerrainLoading : MonoBehaviour
{
	public GameObject TerrainPrefab;
	
	public virtual void Start()
	{
		if (TerrainPrefab) {
			GameObject terrain=UnityEngine.Object.Instantiate(TerrainPrefab);
		}
	}
	
	public virtual void Update()
	{
	}
}

/*
 * On Awake, creates count inactive copies of sample; this component keeps no reference to them.
 */
using System;
using UnityEngine;

public class MoleTonnelController : MonoBehaviour
{
	public GameObject[] tonnels;

	public int count;

	public GameObject sample;

	private void Awake()
	{
		for (int i = 0; i < this.count; i++)
		{
			GameObject copy = UnityEngine.Object.Instantiate<GameObject>(this.sample);
			copy.SetActive(false);
		}
	}
}

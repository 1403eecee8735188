/*
 * Four way values, One through Foure, valued 0 to 3.
 */
using UnityEngine;

	public enum Way
	{
		One,
		Two,
		Three,
		Foure
	}

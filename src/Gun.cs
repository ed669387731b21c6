using UnityEngine;

/// <summary>
/// The shooter's gun in the boat-shooting stages of levels 5 and 7.
/// </summary>
public class Gun : MonoBehaviour {
	public bool Zooming;
}

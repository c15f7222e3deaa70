using UnityEngine;

/// <summary>
/// The player's input state; the crouch button sets IsCrouch.
/// </summary>
public class FPSinput : MonoBehaviour
{
	public bool IsCrouch;
}

using System;
using UnityEngine;

/// <summary>
/// Follows the first touch: Aiming when it begins, Released when it ends or is cancelled.
/// </summary>
public class InputManager : MonoBehaviour
{
	public enum InputDetectedState
	{
		Aiming,
		Released
	}

	public static event Action<InputDetectedState> OnInputStateUpdateEvent;

	void Update()
	{
		if (Input.touchCount == 0 || OnInputStateUpdateEvent == null)
		{
			return;
		}
		TouchPhase phase = Input.touches[0].phase;
		if (phase == TouchPhase.Began)
		{
			OnInputStateUpdateEvent(InputDetectedState.Aiming);
		}
		else if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled)
		{
			OnInputStateUpdateEvent(InputDetectedState.Released);
		}
	}
}

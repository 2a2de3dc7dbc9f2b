using UnityEngine;

/// <summary>
/// Runs one State at a time: the current state's End callback may refuse a change, and its Update
/// and FixedUpdate callbacks run every frame.
/// </summary>
public class StateImplementor : MonoBehaviour
{
	protected State currentState;

	protected virtual void Awake()
	{
	}

	protected virtual void UpdateState(State newState)
	{
		if (currentState != null && currentState.OnStateEnded != null && !currentState.OnStateEnded(newState))
		{
			return;
		}
		currentState = newState;
		if (currentState.OnStateBegin != null)
		{
			currentState.OnStateBegin();
		}
	}

	void Update()
	{
		if (currentState != null && currentState.Update != null)
		{
			currentState.Update();
		}
	}

	void FixedUpdate()
	{
		if (currentState != null && currentState.FixedUpdate != null)
		{
			currentState.FixedUpdate();
		}
	}
}

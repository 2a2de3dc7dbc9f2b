// Stand-in for the touch-gesture plugin: a Gesture component in the scene raises onSwipeE from
// Input.touches when a touch ends far enough from where it began to be a swipe.
using System;
using UnityEngine;

public class SwipeInfo
{
	public Vector2 startPoint;
	public Vector2 endPoint;
}

public class Gesture : MonoBehaviour
{
	public static event Action<SwipeInfo> onSwipeE;
	public float minSwipeLength = 50;
	Vector2 startPoint;

	void Update()
	{
		if (Input.touchCount == 0)
			return;
		Touch touch = Input.touches[0];
		float dx = touch.position.x - startPoint.x, dy = touch.position.y - startPoint.y;
		if (touch.phase == TouchPhase.Began)
			startPoint = touch.position;
		else if (touch.phase == TouchPhase.Ended && Math.Sqrt(dx * dx + dy * dy) >= minSwipeLength && onSwipeE != null)
			onSwipeE(new SwipeInfo { startPoint = startPoint, endPoint = touch.position });
	}
}

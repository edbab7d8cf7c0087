// Part of the TouchKit replacement: a swipe recognizer for the directions in its mask.
using System;

[Flags]
public enum TKSwipeDirection {
	Left = 1,
	Right = 2,
	Up = 4,
	Down = 8,
	Horizontal = Left | Right,
	Vertical = Up | Down,
	All = Horizontal | Vertical
}

public class TKSwipeRecognizer {
	public event Action<TKSwipeRecognizer> gestureRecognizedEvent;
	public TKSwipeDirection completedSwipeDirection;
	public readonly TKSwipeDirection swipesToDetect;

	public TKSwipeRecognizer(TKSwipeDirection swipesToDetect) {
		this.swipesToDetect = swipesToDetect;
	}

	/// <summary>
	/// Here the direction is handed in ready-made; TouchKit's recognizer works it out from touch
	/// movement.
	/// </summary>
	internal void recognize(TKSwipeDirection direction) {
		if((swipesToDetect & direction) == 0) {
			return;
		}
		completedSwipeDirection = direction;
		Action<TKSwipeRecognizer> handler = gestureRecognizedEvent;
		if(handler != null) {
			handler(this);
		}
	}
}

// Stand-in for the TouchScript plugin: a touch is the host setting a gesture's state, which raises
// StateChanged on an active gesture.
using System;
using UnityEngine;

namespace TouchScript
{
	public class TouchManager : MonoBehaviour
	{
		public float LiveDPI;
		public float EditorDPI;
	}
}

namespace TouchScript.Events
{
	public class GestureStateChangeEventArgs : EventArgs
	{
		public readonly TouchScript.Gestures.Gesture.GestureState State;
		public readonly TouchScript.Gestures.Gesture.GestureState PreviousState;

		public GestureStateChangeEventArgs(TouchScript.Gestures.Gesture.GestureState state, TouchScript.Gestures.Gesture.GestureState previousState)
		{
			State = state;
			PreviousState = previousState;
		}
	}
}

namespace TouchScript.Gestures
{
	public class Gesture : MonoBehaviour
	{
		public enum GestureState { Possible, Began, Changed, Ended, Cancelled, Failed }

		private GestureState state = GestureState.Possible;
		public Vector2 ScreenPosition;
		public event EventHandler<TouchScript.Events.GestureStateChangeEventArgs> StateChanged;

		public GestureState State
		{
			get { return state; }
			set
			{
				GestureState previous = state;
				state = value;
				if (StateChanged != null && gameObject.activeInHierarchy && enabled) StateChanged(this, new TouchScript.Events.GestureStateChangeEventArgs(value, previous));
			}
		}

		/// <summary>Host side: a finger down and up on this object.</summary>
		public void Tap()
		{
			State = GestureState.Began;
			State = GestureState.Ended;
		}
	}

	public class TapGesture : Gesture
	{
	}

	public class PressGesture : Gesture
	{
	}
}

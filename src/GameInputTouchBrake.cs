/*
 * Reads the touch brake button as two inputs by hold time. Held past 0.25 s, it sets Brake until
 * released. Let go within 0.25 s, it pulses Handbrake for 0.1 s. The static counter tracks
 * overlapping presses, so braking ends only when the last press is released.
 */
using UnityEngine;
using System.Collections;

public class GameInputTouchBrake : MonoBehaviour
{
	private float MaximumHandbrakeTime = .25f;

	private float _delta = 0;
	private static bool _brake = false;
	private static bool _handBrake = false;
	public static bool HandbrakeDown = false;
    private static int _pressed = 0;

    private static bool Pressed
    {
        get { return _pressed > 0; }
    }

	public static bool Brake
	{
		get { return _brake; }
		private set	{ }
	}
	
	public static bool Handbrake
	{
		get { return _handBrake; }
		private set	{ }
	}
	
	void Update() 
	{
		if (Pressed)
		{
			_delta += Time.deltaTime;
			if (_delta > MaximumHandbrakeTime && !_brake)
			{
				_brake = true;
			}
		}
	}
	
	void LateUpdate() 
	{
	}

	void OnPress(bool pressed)
	{
        bool wasPressed = Pressed;

        _pressed += pressed ? 1 : -1;

        // Example: a 0.2 s tap leaves _delta at 0.2, which is not above the limit, so the
        // handbrake coroutine starts.
        if (!Pressed && wasPressed && _delta <= MaximumHandbrakeTime)
		{
			StartCoroutine(EnableHandbrake());
		}

        if ( !Pressed )
        {
            _brake = false;
            _delta = 0;
        }
	}

	IEnumerator EnableHandbrake() 
	{ 
		_handBrake = true;
		yield return new WaitForSeconds(.1f);
		_handBrake = false;
	}
}

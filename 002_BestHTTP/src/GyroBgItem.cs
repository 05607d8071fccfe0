/*
 * Shifts its transform by the change in gyroscope attitude between frames, scales and clamps the
 * shift per axis, and eases toward the target with Lerp.
 */
using UnityEngine;

public class GyroBgItem : GyroItem
{
	public float minX;

	public float maxX;

	public float minY;

	public float maxY;

	public float change = 0.01f;

	public float offsetScale = 10f;

	public float speed = 2f;

	private Vector3 _curAngles;

	private Transform _trans;

	private float offsetX;

	private float offsetY;

	private float posX;

	private float posY;

	protected override void OnInit(Gyroscope gyro)
	{
		base.OnInit(gyro);
		_trans = base.transform;
		_curAngles = gyro.attitude.eulerAngles;
	}

	public override void OnUpdate(Gyroscope gyro)
	{
		base.OnUpdate(gyro);
		Vector3 eulerAngles = gyro.attitude.eulerAngles;
		offsetX = GetOffset(_curAngles.x, eulerAngles.x);
		offsetY = GetOffset(_curAngles.y, eulerAngles.y);
		Vector3 localPosition = _trans.localPosition;
		// Angle changes at or below change, 0.01 degrees by default, are ignored as jitter, so
		// that axis keeps its position.
		if (Mathf.Abs(offsetX) > change)
		{
			// With offsetScale 10, a 0.5-degree turn moves the target 5 units, clamped to minX to
			// maxX.
			localPosition.x = Mathf.Clamp(localPosition.x + offsetX * offsetScale, minX, maxX);
			posX = localPosition.x;
		}
		if (Mathf.Abs(offsetY) > change)
		{
			// Y uses the opposite sign, so a positive turn lowers the target.
			localPosition.y = Mathf.Clamp(localPosition.y - offsetY * offsetScale, minY, maxY);
			posY = localPosition.y;
		}
		// With speed 2 and a 0.02 s frame, the transform covers 4% of the remaining distance this
		// frame.
		_trans.localPosition = Vector3.Lerp(_trans.localPosition, localPosition, Time.deltaTime * speed);
		_curAngles = eulerAngles;
	}

	private float GetOffset(float source, float to)
	{
		float num = to - source;
		// Wraps the difference into about -180 to 180 degrees. From 350 to 10: num is -340, num2
		// is 1, and the result is 20.
		int num2 = (int)(Mathf.Abs(num) / 360f) + 1;
		if (num > 180f)
		{
			num -= 360 * num2;
		}
		else if (num < -180f)
		{
			num += 360 * num2;
		}
		return num;
	}
}

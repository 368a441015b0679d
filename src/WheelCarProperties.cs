/*
 * Engine settings (drive torque, brake torque, RPM cap) plus RPM, which WheelCar.Move overwrites
 * each step.
 */
using UnityEngine;

public class WheelCarProperties
{

	public float dragForce;
	public float brakeForce;
	public float maxRPM;
	public float RPM;
	
	public WheelCarProperties(float _dragForce, float _brakeForce, float _maxRPM)
	{
		dragForce = _dragForce;
		brakeForce = _brakeForce;
		maxRPM = _maxRPM;
	
	}
}

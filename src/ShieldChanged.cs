/// <summary>
/// Handler for GenericCar.onShieldChanged. It receives the car's current shield.
/// </summary>
public delegate void ShieldChanged(float currentShield);

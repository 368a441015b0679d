/// <summary>
/// Handler for GenericCar.onLifeChanged. It receives the car's current life.
/// </summary>
public delegate void LifeChanged(float currentLife);

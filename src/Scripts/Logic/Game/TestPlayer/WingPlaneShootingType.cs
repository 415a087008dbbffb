/// <summary>
/// Four shooting kinds for the wing plane: normal, flame, laser, homing.
/// </summary>
public enum WingPlaneShootingType
{
    Normal,
    Flame,
    Laser,
    Homing,
}

/// <summary>
/// Sound names; EffManager plays Pickup when the player collects an item.
/// </summary>
public enum SoundName
{
    Revive,
    Grenade,
    Bombard,
    Heal,
    Pickup,
    Explosion,
    Thorn,
    Smash,
    Jump,
    Reload,
    touch_lc,
    touch_yh,
    touch_zl,
}

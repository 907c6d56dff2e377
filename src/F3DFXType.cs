/*
 * Kinds of weapon effect, listed under the projectile sounds heading.
 */
using UnityEngine;

public enum F3DFXType
{
    //projectiles sounds
    Vulcan,
    SoloGun,
    Sniper,
    ShotGun,
    Seeker,
    RailGun,
    PlasmaGun,
    PlasmaBeam,
    PlasmaBeamHeavy,
    LightningGun,
    FlameRed,
    LaserImpulse
}

/*
 * Enumerates the animation kinds a character part can use.
 */
namespace SyrovioSetupInfo
{
    public enum CharacterPartAnimationType
    {
        None,
        ConstantRotation,
        SinOscilation
    }
}

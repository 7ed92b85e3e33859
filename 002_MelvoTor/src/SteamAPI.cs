/*
 * Names the native library as a const, so attribute arguments can reference it.
 */
namespace MelvoTor
{
    public class SteamAPI
    {
        public const string SteamDLL = "AlviTraSteamSDK.dylib";
    }
}

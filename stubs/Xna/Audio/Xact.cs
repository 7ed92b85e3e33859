// Stand-in for the in-house XNA port: the XACT types 008's AudioManager keeps as fields (its constructor ignores its
// arguments and never creates them), so they are names only here.
namespace Microsoft.Xna.Framework.Audio
{
    public class AudioEngine
    {
        AudioEngine() { }
    }

    public class WaveBank
    {
        WaveBank() { }
    }

    public class SoundBank
    {
        SoundBank() { }
    }
}

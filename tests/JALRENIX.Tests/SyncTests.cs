/*
 * Drives MusicPlayer with a Player subclass whose playback position is set by hand, and records
 * the names of the listeners it fires. A mark fires only on an Update after the one that first
 * sees the position pass it. A jump far ahead fires every mark passed, in order, including repeats
 * of the same name.
 */
using System.Collections.Generic;
using DragonOgg;
using Ralsalia.JALRENIX;
using Ralsalia.JALRENIX.Fx;
using Ralsalia.JALRENIX.Helpers;
using Xunit;

public class SyncTests
{
    /// <summary>
    /// The playback hooks do nothing, so MusicPlayer is steered only by AmountPlayed, which returns
    /// At.
    /// </summary>
    class Player : OggPlayer
    {
        public float At;
        public override float AmountPlayed { get { return At; } }
        public override void Playback_Play() { }
        public override void Playback_Stop() { }
        public override void Dispose() { }
    }

    [Fact]
    public void MusicPlayer_fires_each_mark_once_a_frame_after_the_music_passes_it()
    {
        var ctx = new DemoContext();
        var fired = new List<string>();
        foreach (var name in new[] { "mark", "plasma", "skiftfarve", "slut" })
            ctx.AddListener(new FxActivator(ctx, () => fired.Add(name)), name);
        var player = new Player();
        var music = new MusicPlayer(ctx, player, new Syncmarks());

        player.At = 8.288f;
        music.Update(0);
        Assert.Empty(fired);
        // Nothing fired on the first Update at the new position; the mark shows up only after
        // further Updates.
        music.Update(0);
        music.Update(0);
        Assert.Equal(new[] { "mark" }, fired);

        // Jumping to 120 s passes many marks at once; all of them arrive in order over the next
        // two Updates.
        player.At = 120f;
        music.Update(0);
        music.Update(0);
        Assert.Equal(new[] { "mark", "mark", "mark", "plasma", "skiftfarve", "mark", "slut" }, fired);
    }
}

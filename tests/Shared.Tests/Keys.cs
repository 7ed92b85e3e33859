using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Xunit;

// The tests below share the static keyboard state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Shared.Tests
{
    /// <summary>
    /// Presses and releases keys the way the game window does (the stand-in's Keyboard.SetKey).
    /// </summary>
    static class KeyPresser
    {
        static readonly MethodInfo setKey = typeof(Keyboard).GetMethod("SetKey", BindingFlags.NonPublic | BindingFlags.Static);

        public static void Down(Keys key) { setKey.Invoke(null, new object[] { key, true }); }
        public static void Up(Keys key) { setKey.Invoke(null, new object[] { key, false }); }
    }
}

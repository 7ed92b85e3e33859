// Stand-in for the in-house XNA port: Microsoft.Xna.Framework.GamerServices. No gamer service exists here: no gamer is
// ever signed in, the sign-in events are never raised and the guide is never visible.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public abstract class Gamer
    {
        static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        public string Gamertag { get; protected set; }

        public static SignedInGamerCollection SignedInGamers { get { return signedInGamers; } }
    }

    public sealed class SignedInGamer : Gamer
    {
        SignedInGamer() { }

        public PlayerIndex PlayerIndex { get; private set; }

        public static event EventHandler<SignedInEventArgs> SignedIn { add { } remove { } }
        public static event EventHandler<SignedOutEventArgs> SignedOut { add { } remove { } }
    }

    public sealed class SignedInGamerCollection : List<SignedInGamer>
    {
        internal SignedInGamerCollection() { }

        public SignedInGamer this[PlayerIndex index] { get { return Find(g => g.PlayerIndex == index); } }
    }

    public class SignedInEventArgs : EventArgs
    {
        public SignedInEventArgs(SignedInGamer gamer) { Gamer = gamer; }

        public SignedInGamer Gamer { get; private set; }
    }

    public class SignedOutEventArgs : EventArgs
    {
        public SignedOutEventArgs(SignedInGamer gamer) { Gamer = gamer; }

        public SignedInGamer Gamer { get; private set; }
    }

    public static class Guide
    {
        public static bool IsVisible { get { return false; } }
    }
}

// Stand-in for the Steam client (the Steamworks API behind TalnoNo's own Steam wrapper): in memory, one local
// user with no friends; lobbies are created, found, joined and left inside this process. As in Steamworks,
// the results of the asynchronous calls (lobby search, creation, entry) and lobby member changes are delivered
// by RunCallbacks, which the game calls once per frame. There is no overlay (user pages, invite dialog).
using System;
using System.Collections.Generic;
using System.Linq;

namespace SteamClient
{
    /// <summary>Steamworks' EChatRoomEnterResponse.</summary>
    public enum ChatRoomEnterResponse { Success = 1, DoesntExist = 2, NotAllowed = 3, Full = 4, Error = 5 }

    /// <summary>Steamworks' EChatMemberStateChange.</summary>
    [Flags]
    public enum ChatMemberStateChange { Entered = 1, Left = 2, Disconnected = 4, Kicked = 8, Banned = 16 }

    public static class SteamApi
    {
        private class Lobby
        {
            public ulong Id;
            public ulong Owner;
            public int MaxMembers;
            public readonly List<ulong> Members = new List<ulong>();
        }

        private static readonly List<Lobby> lobbies = new List<Lobby>();
        private static readonly Queue<Action> pending = new Queue<Action>();
        private static ulong nextLobbyId = 109775240917000001UL;

        /// <summary>The one signed-in user.</summary>
        public static readonly ulong LocalUserId = 76561197960265729UL;

        public static string LocalUserName { get { return Environment.UserName; } }

        /// <summary>Raised from RunCallbacks when someone enters or leaves a lobby the local user is in.</summary>
        public static event Action<ulong, ulong, ChatMemberStateChange> LobbyChatUpdate;

        public static bool OverlayEnabled { get { return false; } }

        /// <summary>Delivers the results of earlier asynchronous calls.</summary>
        public static void RunCallbacks()
        {
            int count = pending.Count;
            for (int i = 0; i < count; i++)
                pending.Dequeue()();
        }

        #region Friends
        public static int GetFriendCount() { return 0; }

        public static ulong GetFriendByIndex(int index) { return 0; }

        /// <summary>App id of the game the user plays now (0: none known).</summary>
        public static uint GetFriendGamePlayed(ulong user) { return 0; }

        public static string GetFriendPersonaName(ulong user)
        {
            return user == LocalUserId ? LocalUserName : string.Empty;
        }

        /// <summary>The lobby the user is in (0: none).</summary>
        public static ulong GetFriendLobby(ulong user)
        {
            var lobby = lobbies.FirstOrDefault(l => l.Members.Contains(user));
            return lobby != null ? lobby.Id : 0;
        }
        #endregion

        #region Matchmaking
        public static void RequestLobbyList(Action<ulong[]> onDone)
        {
            pending.Enqueue(() => onDone(lobbies.Select(l => l.Id).ToArray()));
        }

        public static void CreateLobby(int maxMembers, Action<ulong> onDone)
        {
            pending.Enqueue(() =>
            {
                var lobby = new Lobby { Id = nextLobbyId++, Owner = LocalUserId, MaxMembers = maxMembers };
                lobby.Members.Add(LocalUserId);
                lobbies.Add(lobby);
                onDone(lobby.Id);
            });
        }

        public static void JoinLobby(ulong lobbyId, Action<ChatRoomEnterResponse> onDone)
        {
            pending.Enqueue(() =>
            {
                var lobby = Find(lobbyId);
                if (lobby == null) { onDone(ChatRoomEnterResponse.DoesntExist); return; }
                if (!lobby.Members.Contains(LocalUserId))
                {
                    if (lobby.Members.Count >= lobby.MaxMembers) { onDone(ChatRoomEnterResponse.Full); return; }
                    lobby.Members.Add(LocalUserId);
                }
                onDone(ChatRoomEnterResponse.Success);
                RaiseChatUpdate(lobby.Id, LocalUserId, ChatMemberStateChange.Entered);
            });
        }

        /// <summary>Leaves at once; an empty lobby is gone, and the owner role passes to the next member.</summary>
        public static void LeaveLobby(ulong lobbyId)
        {
            var lobby = Find(lobbyId);
            if (lobby == null || !lobby.Members.Remove(LocalUserId)) return;
            if (lobby.Members.Count == 0)
                lobbies.Remove(lobby);
            else if (lobby.Owner == LocalUserId)
                lobby.Owner = lobby.Members[0];
        }

        public static int GetNumLobbyMembers(ulong lobbyId)
        {
            var lobby = Find(lobbyId);
            return lobby != null && lobby.Members.Contains(LocalUserId) ? lobby.Members.Count : 0;
        }

        public static ulong GetLobbyMemberByIndex(ulong lobbyId, int index)
        {
            var lobby = Find(lobbyId);
            return lobby != null && index >= 0 && index < lobby.Members.Count ? lobby.Members[index] : 0;
        }

        public static ulong GetLobbyOwner(ulong lobbyId)
        {
            var lobby = Find(lobbyId);
            return lobby != null ? lobby.Owner : 0;
        }
        #endregion

        private static Lobby Find(ulong lobbyId) { return lobbies.FirstOrDefault(l => l.Id == lobbyId); }

        private static void RaiseChatUpdate(ulong lobbyId, ulong user, ChatMemberStateChange change)
        {
            var handler = LobbyChatUpdate;
            if (handler != null) handler(lobbyId, user, change);
        }
    }
}

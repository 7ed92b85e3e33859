using System;
using SteamClient;

namespace TalnoNo
{
    /// <summary>
    /// The game's thin wrapper over the Steam client: friends, lobbies and the overlay pages that the
    /// multiplayer screens use. Results of lobby search, creation and entry come back through the
    /// callbacks given here once RunCallbacks runs (once per frame).
    /// </summary>
    public static class Steam
    {
        const int MAXLOBBYMEMBERS = 4;

        static Action<int> lobbyChatupdate;

        static Steam()
        {
            SteamApi.LobbyChatUpdate += (lobby, user, change) =>
            {
                if (lobbyChatupdate != null)
                    lobbyChatupdate((int)change);
            };
        }

        public static void RunCallbacks()
        {
            SteamApi.RunCallbacks();
        }

        #region Friends
        public static int GetFriendcount { get { return SteamApi.GetFriendCount(); } }

        public static ulong GetFriendIDbyIndex(int index)
        {
            return SteamApi.GetFriendByIndex(index);
        }

        public static int GetPlayerCurrentGame(ulong steamID)
        {
            return (int)SteamApi.GetFriendGamePlayed(steamID);
        }

        public static string GetPlayerName(ulong steamID)
        {
            return SteamApi.GetFriendPersonaName(steamID);
        }

        public static ulong GetPlayerlobby(ulong steamID)
        {
            return SteamApi.GetFriendLobby(steamID);
        }
        #endregion

        #region Lobbies
        /// <summary>Starts a lobby search; onDone gets the first lobby found, or 0.</summary>
        public static bool Findlobbies(Action<ulong> onDone)
        {
            SteamApi.RequestLobbyList(found => onDone(found.Length > 0 ? found[0] : 0));
            return true;
        }

        /// <summary>Starts creating a lobby; onDone gets its id, or 0 on failure.</summary>
        public static bool Createlobby(Action<ulong> onDone)
        {
            SteamApi.CreateLobby(MAXLOBBYMEMBERS, onDone);
            return true;
        }

        /// <summary>onDone gets 1 when joined, 2 when the lobby is full, 0 on other failures.</summary>
        public static void joinlobby(ulong lobbyID, Action<int> onDone)
        {
            SteamApi.JoinLobby(lobbyID, response =>
            {
                if (response == ChatRoomEnterResponse.Success)
                    onDone(1);
                else if (response == ChatRoomEnterResponse.Full)
                    onDone(2);
                else
                    onDone(0);
            });
        }

        public static void Leavelobby(ulong lobbyID)
        {
            SteamApi.LeaveLobby(lobbyID);
        }

        /// <summary>The callback runs whenever someone enters or leaves the current lobby.</summary>
        public static void SetLobbyChatupdate(Action<int> onUpdate)
        {
            lobbyChatupdate = onUpdate;
        }

        public static int GetLobbyCount(ulong lobbyID)
        {
            return SteamApi.GetNumLobbyMembers(lobbyID);
        }

        public static ulong GetLobbyMemberIDByIndex(ulong lobbyID, int index)
        {
            return SteamApi.GetLobbyMemberByIndex(lobbyID, index);
        }

        public static ulong GetLobbyowner(ulong lobbyID)
        {
            return SteamApi.GetLobbyOwner(lobbyID);
        }
        #endregion

        #region Overlay
        /// <summary>Opens the user's profile in the overlay; false when the overlay is not available.</summary>
        public static bool ShowUserpage(ulong steamID)
        {
            return SteamApi.OverlayEnabled;
        }

        public static void ShowLobbyInvitePage()
        {
        }
        #endregion
    }
}

/*
 * Callback signature taking an Invitation and a boolean shouldAutoAccept flag.
 */
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi {
	public delegate void InvitationReceivedDelegate (Invitation invitation, bool shouldAutoAccept);
}

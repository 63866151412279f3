using System;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi

{
/// Type for callback that handles invitations.
///
/// Parameters:
/// invitation - Invitation.
/// shouldAutoAccept - If set to <c>true</c> this invitation should
/// be automatically accepted. The user has tapped on a system
/// notification, so they intend to accept the invitation and start
/// playing right away.
public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

}

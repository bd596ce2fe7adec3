// Stand-in for the SmartFox client library's invitations (library not available here): an invitation from one user to another.
using Sfs2X.Entities.Data;

namespace Sfs2X.Entities.Invitation
{
    public interface Invitation
    {
        User Inviter { get; }
        User Invitee { get; }
        int SecondsForAnswer { get; }
        ISFSObject Params { get; }
    }

    public class SFSInvitation : Invitation
    {
        public SFSInvitation(User inviter, User invitee, int secondsForAnswer, ISFSObject parameters)
        {
            Inviter = inviter;
            Invitee = invitee;
            SecondsForAnswer = secondsForAnswer;
            Params = parameters;
        }

        public User Inviter { get; private set; }

        public User Invitee { get; private set; }

        public int SecondsForAnswer { get; private set; }

        public ISFSObject Params { get; private set; }
    }
}

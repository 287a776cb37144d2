// FDPanel's tab is one enum under two names: SearchFriend writes TYPEPANEL.Searching and
// ScrollFDChallengeController compares against FDPanelAchord.TYPEPANEL.CHALLENGER.
global using TYPEPANEL = FDPanelAchord.TYPEPANEL;

namespace FDPanelAchord
{
    public enum TYPEPANEL
    {
        CHALLENGER,
        FRIENDS,
        PENDING,
        Searching,
        Challenge
    }
}

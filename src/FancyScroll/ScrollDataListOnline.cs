/*
 * Data for one online list cell: a text label and the player it shows.
 */
namespace FancyScrollView
{
    public class ScrollDataListOnline
    {
        public string Message;
        public PlayerInfo PlayerInfo;
    }
}

/*
 * Data for one menu cell, which holds only a text message.
 */
namespace FancyScrollView
{
    public class ScrollDataMenu
    {
        public string Message;
    }
}

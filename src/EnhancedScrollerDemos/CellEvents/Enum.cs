/// <summary>
/// Message codes exchanged during a game; odd numbers are sends and the next even number is the
/// matching receive, e.g. send_score 7 pairs with recive_score 8.
/// </summary>
public enum StatusGamePlay
{
    // Send || Recive data form server
    ready = 1,
    /// <summary>
    /// The ready of a new round is sent as ready, and answered with start.
    /// </summary>
    ready_round = 1,
    /// <summary>
    /// Numbers are on the wire, so they must not be renumbered or both players stop agreeing.
    /// </summary>
    start = 2,
    send_voice = 3,
    send_send_voice = 3,
    recive_send_voice = 4,
    stop_voice = 5,
    send_stop_voice = 5,
    recive_stop_voice = 6,
    send_score = 7,
    recive_score = 8,
    send_gameover = 9,
    recive_gameover = 10,
    send_replay = 11,
    recive_replay = 12,
    send_tutorial = 13,
    recive_tutorial = 14,
    send_invite_replay = 15,
    recive_invite_replay = 16,
    send_data_json = 17,
    recive_data_json = 18,
}
public enum SlotPlay
{
    /// <summary>
    /// Values 0 and 1 let a slot double as an index into two-player arrays.
    /// </summary>
    me = 0,
    opponent = 1,
    /// <summary>
    /// The real-time session's peer ids of the two players, which the server's game data gives as
    /// slotPlay.
    /// </summary>
    PLAYER_1 = 1,
    PLAYER_2 = 2
}
public enum UploadImageType
{
    Avatar,
    Photo,
    Report
}
public enum TypeFillter
{
    Model,
    Effect
}
public enum StatusTeacher
{
    Move,
    Rotate,
    Idle,
    Detect
}
namespace EnhancedScrollerDemos.CellEvents
{
    public delegate void CellButtonIntegerClickedDelegate(int value);

    public delegate void CellButtonTextClickedDelegate(string value);
}
namespace EnhancedScrollerDemos.SelectionDemo
{
    public delegate void SelectedDelegate(EnhancedUI.EnhancedScroller.EnhancedScrollerCellView cellView);
    public delegate void SelectedChangedDelegate(bool val);
}

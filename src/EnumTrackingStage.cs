/// <summary>
/// Funnel stages of the rhythm game, logged by name.
/// </summary>
public enum EnumTrackingStage
{
    facebook_login_cannot_login_then_out,
    facebook_login_dont_wanna_login,
    flow_new_loadding,
    flow2_loading,
    flow_new_filter,
    flow2_filter,
    filter_stuck_30s,
    filter_stuck_60s,
    play_how_to_play_0_emotions,
    play_quit_before_33,
    play_quit_after_33,
    play_quit_after_finish,
    score_share_video_then_quit,
    score_save_video_quit_then_back_5mins,
    score_save_vide_quit_then_not_back_30mins
}

/*
 * Base for GameSparks-driven managers: each instance subscribes on construction, and the listener
 * logs and drops null or code-less messages, ignores ones with errors, and hands the rest to
 * OnMessage keyed by ExtCode.
 */
using GameSparks.Api.Messages;
using UnityEngine;

public class BaseMananger
{
    public BaseMananger()
    {
        ScriptMessage.Listener += OnMesseageListener;
    }

    protected virtual void OnMesseageListener(ScriptMessage msg)
    {
        if (msg == null||msg.ExtCode == null)
        {
            Debug.LogError("Something wrong !!! GameSpark Message NULL ...");
            return;
        }
            
        if (!msg.HasErrors)
        {
            OnMessage(msg.ExtCode,msg);
        }
    }
    protected virtual void OnMessage(string key,ScriptMessage message)
    {
    }

    public virtual void InitData()
    {
    }

    public virtual void ResetData()
    {
    }
}

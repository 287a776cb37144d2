/*
 * Starts a tutorial step chain. Only the first StepGroup initialised in a run survives, and only
 * while Model.Instance.Tutorial is true. It hides every step and shows the first, and each
 * StepButton then reveals the next.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StepGroup : BaseView
{
    [SerializeField]
    private StepButton[] _stepButtons;
    /// <summary>
    /// Static, so once set it blocks every later StepGroup for the rest of the run.
    /// </summary>
    private static bool open = false;

    protected override void OnInit()
    {
        base.OnInit();
        if(open || !Model.Instance.Tutorial)
        {
            Destroy(gameObject);
            return;
        }
        open = true;
        foreach (var item in _stepButtons)
        {
            item.gameObject.SetActive(false);
        }

        if(_stepButtons.Length > 0)
            _stepButtons[0].gameObject.SetActive(true);
    }
}

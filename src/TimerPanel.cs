/*
 * Runs a pre-battle countdown while the AI controllers are disabled. After the countdown it shows
 * "Fight!" and fades the text for _fightDelay seconds. It then enables the AI and hides the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimerPanel : MonoBehaviour {

    [SerializeField]
    private float _battleDelay;
    [SerializeField]
    private float _fightDelay;
    [SerializeField]
    private AIUnitController[] _aiController;

    [SerializeField]
    private Text _text;
    [SerializeField]
    private GameObject _panel;

    private float _battleTimer;
    private bool _isStarted;

    private void Start()
    {
        foreach (var controller in _aiController)
        {
            controller.enabled = false;
        }
    }

    private void Update()
    {
        if (!_isStarted)
        {
            if (_battleTimer < _battleDelay)
            {
                // Shows whole seconds left, truncated. With a delay of 3 and a timer of 0.4, it
                // shows "2".
                _text.text = Convert.ToString((int)(_battleDelay - _battleTimer));
                _battleTimer += Time.deltaTime;
            }
            else
            {
                _text.text = "Fight!";
                _isStarted = true;
                // The timer resets so that it can measure the fade phase.
                _battleTimer = 0;
            }
        }
        else if (_battleTimer < _fightDelay)
        {
            _battleTimer += Time.deltaTime;
            // like fade
            _text.color -= new Color(0, 0, 0, 0.01f);
        }
        else
        {
            foreach (var controller in _aiController)
            {
                controller.enabled = true;
            }
            _panel.SetActive(false);
        }
    }
}

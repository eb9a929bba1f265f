/*
 * Every _changeTargetTime seconds, points the SmoothFollow on this camera at a random unit from
 * the AI controller's list.
 */
using UnityEngine;

[RequireComponent(typeof(Camera), typeof(SmoothFollow))]
public class MainMenuChacngeTarget : MonoBehaviour
{
    [SerializeField]
    private AIUnitController _controller;

    [SerializeField]
    private float _changeTargetTime = 3f;
    private float _changeTargetTimer = 0f;

    private SmoothFollow _follow;
    private System.Random _random;
    void Start()
    {
        _follow = GetComponent<SmoothFollow>();
        _random = new System.Random();
    }

    void Update()
    {
        if (_changeTargetTimer < _changeTargetTime)
        {
            _changeTargetTimer += Time.deltaTime;
        }
        else
        {
            // Next's upper bound is exclusive, so any index can be picked, the current target
            // included. The list must be non-empty when the timer fires.
            _follow.target = _controller.Units[_random.Next(0, _controller.Units.Count)].transform;
            _changeTargetTimer = 0f;
        }
    }
}

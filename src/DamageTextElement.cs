/*
 * Moves one pooled damage label upward from a world point for a fixed lifetime, keeping it
 * projected onto the screen, then hides it and returns it to the parent DamageText pool.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DamageTextElement : MonoBehaviour{

    [SerializeField]
    private float _lifeTime = 2f;

    [SerializeField]
    private int _maxLeftSlide = 50;
    
    [SerializeField]
    private int _maxRightSlide = 50;
    
    [SerializeField]
    private float _upSpeed = 0.5f;

    private float _lifeTimer;
    private GameObject _startPoint;
    private Text _text;
    private System.Random _random;
    
    private void Awake(){
        _text = GetComponent<Text>();
        // Starting at the limit makes a label that is active right after instantiation hide itself
        // on its first Update; DestroyText skips it because it isn't in the active list.
        _lifeTimer = _lifeTime;
        _random = new System.Random();
    }

    public void StartMove(GameObject startPoint){
        _lifeTimer = 0;
        // A helper object parented to the target follows it as it moves while the label rises from
        // it; the helper is destroyed when the lifetime ends.
        _startPoint = new GameObject("1");
        _startPoint.transform.position = startPoint.transform.position;
        _startPoint.transform.parent = startPoint.transform;
        _text.rectTransform.position = Camera.main.WorldToScreenPoint(_startPoint.transform.position);
    }
    
    private void Update()
    {
        if (_lifeTimer < _lifeTime)
        {
            _lifeTimer += Time.deltaTime;
            // Speed is world units per second along the helper's own up axis, and the label is
            // re-projected to the screen each frame.
            _startPoint.transform.position += _startPoint.transform.up * _upSpeed * Time.deltaTime;
            _text.rectTransform.position = Camera.main.WorldToScreenPoint(_startPoint.transform.position);
        }
        else
        {
            gameObject.SetActive(false);
            transform.parent.GetComponent<DamageText>().DestroyText(_text);
            Destroy(_startPoint);
        }
    }
}

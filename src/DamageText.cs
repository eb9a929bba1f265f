/*
 * Keeps a fixed pool of floating damage labels, created in Awake as children of this object.
 * ShowDamage takes a free label, writes the damage into it and starts its motion. Each label's
 * DamageTextElement returns itself through DestroyText when its lifetime ends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DamageText : MonoBehaviour{

    [SerializeField]
    private DamageTextElement _damageElement;
    [SerializeField]
    private int _poolSize = 250;

    private List<Text> _pool;
    private List<Text> _activeElements;
    private List<Text> _freeElements;

    private void Awake(){
        _pool = new List<Text>(_poolSize);
        _activeElements = new List<Text>(_poolSize);
        _freeElements = new List<Text>(_poolSize);

        for (int i = 0; i < _poolSize; i++){
            GameObject instance = Instantiate(_damageElement.gameObject, transform);
            _pool.Add(instance.GetComponent<Text>());
            _freeElements.Add(instance.GetComponent<Text>());
        }
    }

    public Text GetDamageText(){
        // The pool never grows; with every label active, reading index 0 of the empty free list
        // throws.
        Text text = _freeElements[0];
        _freeElements.RemoveAt(0);
        _activeElements.Add(text);
        text.gameObject.SetActive(true);
        return text;
    }

    public void DestroyText(Text txt){
        // Labels that aren't active are ignored, so returning one twice doesn't add it to the free
        // list twice.
        if (_activeElements.Contains(txt))
        {
            _activeElements.Remove(txt);
            _freeElements.Add(txt);
            txt.gameObject.SetActive(false);
        }
    }

    public void ShowDamage(GameObject startPoint, float damage){
        Text text = GetDamageText();
        text.text = Convert.ToString(damage);
        text.GetComponent<DamageTextElement>().StartMove(startPoint);
    }
}

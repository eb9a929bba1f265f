/*
 * Shows the progress of a scene-load operation on a slider and as whole-percent text.
 * PanelsController sets the operation when it opens the loading screen.
 */
using UnityEngine;
using UnityEngine.UI;


public class LoadingPanelUIController : MonoBehaviour {

    public const string NullSymbol = "0 %";
    public const string EndSign = " %";

    [SerializeField]
    private Slider _slider;
    [SerializeField]
    private Text _text;

    private bool _isLoaded;

    private AsyncOperation _operation;

    public AsyncOperation Operation
    {
        get
        {
            return _operation;
        }

        set
        {
            _operation = value;
        }
    }

    private void Update()
    {
        if (_operation != null)
        {
            _slider.value = _operation.progress;
            // Progress is truncated, so 0.456 shows as "45 %".
            _text.text = (int)(_operation.progress * 100f) + EndSign;
            if (_operation.progress >= 0.9) // Согласно документации прогресс будет равен 0.9 во время установки флага allowSceneActivation и перехода на другую сцену
            {
                _isLoaded = true;
            }
        }
        else
        {
            // Without an operation the display resets to zero every frame.
            _slider.value = 0;
            _text.text = NullSymbol;
        }
    }
}

/*
 * Provides the dimming backdrop for the panels. Show restarts it at alpha 0, and Update raises
 * alpha at 2 per second up to the alpha of the inspector Color, which is read in Awake. With alpha
 * 0.7 the fade takes 0.35 s. Hide only deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubstrateUI : MonoBehaviour
{
    private const float _alphaMin = 0f;
    private float _alphaMax = 0.7f;
    private const float _speedAlpha = 2f;

    public Image Img;
    public Color Color;

    private float _currAlpha;

    private bool _showAnimGoing = false;

    void Awake()
    {
        _alphaMax = Color.a;
        _currAlpha = 0f;
    }

    // Use this for initialization
    void Start()
    {
    }

    private void UpdateAlpha()
    {
        // Always draws the inspector Color's RGB with the animated alpha, whatever colour the
        // Image held before.
        Img.color = new Color(Color.r, Color.g, Color.b, _currAlpha);
    }

    public void Show()
    {
        _currAlpha = 0f;
        UpdateAlpha();
        gameObject.SetActive(true);
        _showAnimGoing = true;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (!_showAnimGoing)
        {
            return;
        }

        _currAlpha += _speedAlpha * Time.deltaTime;
        if (_currAlpha >= _alphaMax)
        {
            _currAlpha = _alphaMax;
            _showAnimGoing = false;
        }
        UpdateAlpha();
    }
}

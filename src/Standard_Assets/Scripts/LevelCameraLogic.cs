/*
 * Places the camera relative to the hero: Init records the starting local position, and
 * UpdateCameraPos keeps that height while following the hero's Z (+2) and X (+20, clamped). For
 * example, hero X -5 gives 15 and is clamped to 20, and hero X 25 gives 45 and is clamped to 40.
 */
using UnityEngine;

public class LevelCameraLogic : MonoBehaviour
{

    private float CameraLeft = -25;
    private float CameraRight = 30;
    

    private Vector3 _cameraPosition = Vector3.zero;
    private float _camClampTopY = 20;
    private float _camClampBottomY = 40;

	void Start ()
    {
	
	}

    /// <summary>
    /// Must run before UpdateCameraPos, or the camera height comes from Vector3.zero and becomes 0.
    /// </summary>
    public void Init()
    {
        _cameraPosition = gameObject.transform.localPosition;
    }

    public void UpdateCameraPos(HeroMan hero, bool withLerp)
    {
        float basePosZ = hero.transform.localPosition.z + 2;

        float basePosX = hero.transform.localPosition.x + 20;        
        basePosX = basePosX <= _camClampTopY ? _camClampTopY : basePosX;
        basePosX = basePosX >= _camClampBottomY ? _camClampBottomY : basePosX;

        gameObject.transform.localPosition = new Vector3(basePosX, _cameraPosition.y, basePosZ);
   }
}

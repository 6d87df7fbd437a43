/*
 * Collectible key: the first hero entering its trigger marks it collected, notifies the level
 * controller and plays the Float animation, and _isCollected makes later entries do nothing.
 */
using UnityEngine;

public class GoldKeyLogic : MonoBehaviour
{
    public Animator Anim;

	private LevelContoller _controller;
	private bool _isCollected;

	// Use this for initialization
	void Start()
	{
		if (_controller == null)
		{
			var lc = GameObject.FindGameObjectWithTag("LevelController");
			_controller = lc.GetComponent<LevelContoller>();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (this._isCollected == true)
			return;
		var heroMan = other.gameObject.GetComponent<HeroMan>();
		if (heroMan == null)
			return;
		this._isCollected = true;
		_controller.OnGoldKeyCollected();
		this.Anim.SetTrigger("Float");
	}
}

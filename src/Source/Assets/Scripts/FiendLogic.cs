/*
 * Keeps this object's animator frozen while the level controller, found by the LevelController tag
 * at start, reports the game paused.
 */
using UnityEngine;

public class FiendLogic : MonoBehaviour
{
	public Animator Anim;

	private LevelContoller _controller;

	void Start()
	{
		if (_controller == null)
		{
			var lc = GameObject.FindGameObjectWithTag("LevelController");
			_controller = lc.GetComponent<LevelContoller>();
		}
	}

	void Update()
	{
		if (_controller.IsGameOnPause() == true)
		{
			this.Anim.enabled = false;
			return;
		}
		else this.Anim.enabled = true;
	}
}

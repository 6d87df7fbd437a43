/*
 * Level exit that ignores the hero until Activate arms it once and plays its Active animation;
 * after that, a hero entering its trigger calls OnHeroInExit on the assigned Controller.
 */
using UnityEngine;

public class ExitLogic : MonoBehaviour
{
    public Animator Anim;

	public LevelContoller Controller;

	private bool _isActive;

	void Start()
	{

	}

	void OnTriggerEnter(Collider other)
	{
		if (_isActive == false)
			return;

		var heroMan = other.gameObject.GetComponent<HeroMan>();
		if (heroMan != null)
		{
			this.TriggerOn();
			return;
		}
	}


	private void TriggerOn()
	{
		Controller.OnHeroInExit();
	}

	public void Activate()
	{
		if (this._isActive == true)
			return;
		this._isActive = true;
		this.Anim.SetTrigger("Active");
	}
}

/*
 * Shows the player's progress on the level map. Init reads DigoLife.UserState.LevelNumber and
 * turns on every point and connecting dot up to that level. It then moves the CurrentPoint marker
 * onto the highest point reached. Init only activates objects and never deactivates them, so
 * anything already active in the scene stays visible.
 */
using IxradexFramework.Helpers;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Класс отображает текущую карту для пользователя
/// </summary>
public class LevelPointsPanelUI : MonoBehaviour
{
    #region Descendant Properties
    /// <summary>
    /// Marker image that Init moves to the local position of the last point the player has reached.
    /// </summary>
    public Image CurrentPoint;

    /// <summary>
    /// Dots are numbered from 1 because there is no dot before the first point; dot N is turned on
    /// together with point N.
    /// </summary>
    public Image DotLevel1;
    public Image DotLevel2;
    public Image DotLevel3;
    public Image DotLevel4;
    public Image DotLevel5;
    public Image DotLevel6;
    public Image DotLevel7;
    public Image DotLevel8;
    public Image DotLevel9;
    public Image DotLevel10;
    public Image DotLevel11;
    public Image DotLevel12;
    public Image DotLevel13;
    public Image DotLevel14;
    public Image DotLevel15;
    public Image DotLevel16;
    public Image DotLevel17;
    public Image DotLevel18;
    public Image DotLevel19;

    /// <summary>
    /// Twenty points, 0 to 19; level 0 uses PointLevel0 alone.
    /// </summary>
    public Image PointLevel0;
    public Image PointLevel1;
    public Image PointLevel2;
    public Image PointLevel3;
    public Image PointLevel4;
    public Image PointLevel5;
    public Image PointLevel6;
    public Image PointLevel7;
    public Image PointLevel8;
    public Image PointLevel9;
    public Image PointLevel10;
    public Image PointLevel11;
    public Image PointLevel12;
    public Image PointLevel13;
    public Image PointLevel14;
    public Image PointLevel15;
    public Image PointLevel16;
    public Image PointLevel17;
    public Image PointLevel18;
    public Image PointLevel19;
    #endregion
    #region Public Methods

    // Use this for initialization
    private void Start()
    {
    }

	/// <summary>
	/// The level checks are cumulative, not exclusive, so each passed threshold turns on its
	/// objects and overwrites currPos. For example, LevelNumber 3 activates points 0 to 3 and dots
	/// 1 to 3 and leaves the marker on PointLevel3. Any level above 19 stops at PointLevel19.
	/// </summary>
	public void Init()
	{
		// The default position is PointLevel0, so the marker rests there for level 0 and also for
		// a negative level, where nothing is activated.
		Vector3 currPos = PointLevel0.gameObject.transform.localPosition;

		// Level 0 has only a point, with no dot before it.
		if (DigoLife.UserState.LevelNumber >= 0)
		{
			PointLevel0.gameObject.SetActive(true);
		}

		if (DigoLife.UserState.LevelNumber >= 1)
		{
			PointLevel1.gameObject.SetActive(true);
            DotLevel1.gameObject.SetActive(true);

            currPos = PointLevel1.gameObject.transform.localPosition;
		}

		if (DigoLife.UserState.LevelNumber >= 2)
		{
			PointLevel2.gameObject.SetActive(true);
            DotLevel2.gameObject.SetActive(true);

            currPos = PointLevel2.gameObject.transform.localPosition;
		}

		if (DigoLife.UserState.LevelNumber >= 3)
		{
			PointLevel3.gameObject.SetActive(true);
            DotLevel3.gameObject.SetActive(true);

            currPos = PointLevel3.gameObject.transform.localPosition;
		}

		if (DigoLife.UserState.LevelNumber >= 4)
		{
			PointLevel4.gameObject.SetActive(true);
            DotLevel4.gameObject.SetActive(true);

            currPos = PointLevel4.gameObject.transform.localPosition;
		}

		if (DigoLife.UserState.LevelNumber >= 5)
		{
			PointLevel5.gameObject.SetActive(true);
            DotLevel5.gameObject.SetActive(true);

            currPos = PointLevel5.gameObject.transform.localPosition;
		}

		if (DigoLife.UserState.LevelNumber >= 6)
		{
			PointLevel6.gameObject.SetActive(true);
            DotLevel6.gameObject.SetActive(true);

            currPos = PointLevel6.gameObject.transform.localPosition;
		}

		if (DigoLife.UserState.LevelNumber >= 7)
		{
			PointLevel7.gameObject.SetActive(true);
            DotLevel7.gameObject.SetActive(true);

            currPos = PointLevel7.gameObject.transform.localPosition;
		}

		if (DigoLife.UserState.LevelNumber >= 8)
		{
			PointLevel8.gameObject.SetActive(true);
            DotLevel8.gameObject.SetActive(true);

            currPos = PointLevel8.gameObject.transform.localPosition;
		}

		if (DigoLife.UserState.LevelNumber >= 9)
		{
			PointLevel9.gameObject.SetActive(true);
            DotLevel9.gameObject.SetActive(true);

            currPos = PointLevel9.gameObject.transform.localPosition;
		}

		if (DigoLife.UserState.LevelNumber >= 10)
		{
			PointLevel10.gameObject.SetActive(true);
            DotLevel10.gameObject.SetActive(true);

            currPos = PointLevel10.gameObject.transform.localPosition;
		}

		if (DigoLife.UserState.LevelNumber >= 11)
		{
			PointLevel11.gameObject.SetActive(true);
            DotLevel11.gameObject.SetActive(true);

            currPos = PointLevel11.gameObject.transform.localPosition;
		}

		if (DigoLife.UserState.LevelNumber >= 12)
		{
			PointLevel12.gameObject.SetActive(true);
            DotLevel12.gameObject.SetActive(true);

            currPos = PointLevel12.gameObject.transform.localPosition;
		}

		if (DigoLife.UserState.LevelNumber >= 13)
		{
			PointLevel13.gameObject.SetActive(true);
            DotLevel13.gameObject.SetActive(true);

            currPos = PointLevel13.gameObject.transform.localPosition;
		}

		if (DigoLife.UserState.LevelNumber >= 14)
		{
			PointLevel14.gameObject.SetActive(true);
            DotLevel14.gameObject.SetActive(true);

            currPos = PointLevel14.gameObject.transform.localPosition;
		}

		if (DigoLife.UserState.LevelNumber >= 15)
		{
			PointLevel15.gameObject.SetActive(true);
            DotLevel15.gameObject.SetActive(true);

            currPos = PointLevel15.gameObject.transform.localPosition;
		}

		if (DigoLife.UserState.LevelNumber >= 16)
		{
			PointLevel16.gameObject.SetActive(true);
            DotLevel16.gameObject.SetActive(true);

            currPos = PointLevel16.gameObject.transform.localPosition;
		}

		if (DigoLife.UserState.LevelNumber >= 17)
		{
			PointLevel17.gameObject.SetActive(true);
            DotLevel17.gameObject.SetActive(true);

            currPos = PointLevel17.gameObject.transform.localPosition;
		}

		if (DigoLife.UserState.LevelNumber >= 18)
		{
			PointLevel18.gameObject.SetActive(true);
            DotLevel18.gameObject.SetActive(true);

            currPos = PointLevel18.gameObject.transform.localPosition;
		}

		if (DigoLife.UserState.LevelNumber >= 19)
		{
			PointLevel19.gameObject.SetActive(true);
            DotLevel19.gameObject.SetActive(true);

            currPos = PointLevel19.gameObject.transform.localPosition;
		}

        // The position is written once, after all the checks, so only the last threshold passed
        // decides where the marker ends up.
        CurrentPoint.gameObject.transform.localPosition = currPos;
	}

    #endregion

    #region Private Methods

    // Update is called once per frame
    private void Update()
    {
    }
    #endregion
}
